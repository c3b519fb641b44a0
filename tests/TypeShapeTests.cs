/*
 * Checks the TypeShapeProvider_QR shape provider. Reflection finds one ITypeShape field per
 * supported type, and every such type must resolve to a shape for itself, while other types
 * resolve to null.
 */
using System.Reflection;
using PolyType;
using PolyType.Abstractions;
using PolyType.SourceGenerator;
using Shared.Common.Entities;
using Shared.Common.Models;

namespace Backoffice.Tests;

public class TypeShapeTests
{
    [Fact]
    public void Every_switch_type_resolves_to_its_own_shape()
    {
        // The provider keeps one __X backing field of type ITypeShape<X> per type in its GetTypeShape switch.
        var types = typeof(TypeShapeProvider_QR).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
            .Where(x => x.FieldType.IsGenericType && x.FieldType.GetGenericTypeDefinition() == typeof(ITypeShape<>))
            .Select(x => x.FieldType.GetGenericArguments()[0])
            .ToList();

        // 149 is the number of shape fields found, so adding or removing a shaped type changes
        // this count.
        Assert.Equal(149, types.Count);
        Assert.All(types, type =>
        {
            var shape = TypeShapeProvider_QR.Default.GetTypeShape(type);
            Assert.Equal(type, shape?.Type);
            // A second lookup returns the very same shape instance.
            Assert.Same(shape, TypeShapeProvider_QR.Default.GetTypeShape(type));
        });
    }

    [Fact]
    public void Type_outside_the_switch_has_no_shape()
    {
        // Types outside the switch return null, and that includes a generic list of a shaped type.
        Assert.Null(TypeShapeProvider_QR.Default.GetTypeShape(typeof(StockMovement)));
        Assert.Null(TypeShapeProvider_QR.Default.GetTypeShape(typeof(List<Lot>)));
    }

    [Fact]
    public void Lot_property_shapes_read_its_values()
    {
        var shape = (IObjectTypeShape<Lot>)TypeShapeProvider_QR.Default.GetTypeShape(typeof(Lot))!;
        var lot = new Lot { Code = "LOT-1", LayDate = new DateTime(2024, 5, 1) };

        var code = (IPropertyShape<Lot, string>)shape.Properties.Single(p => p.Name == "Code");
        var layDate = (IPropertyShape<Lot, DateTime?>)shape.Properties.Single(p => p.Name == "LayDate");

        Assert.Equal("LOT-1", code.GetGetter()(ref lot));
        Assert.Equal(new DateTime(2024, 5, 1), layDate.GetGetter()(ref lot));
        // Lot exposes exactly 13 property shapes.
        Assert.Equal(13, shape.Properties.Count);
    }
}
