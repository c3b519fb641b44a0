/*
 * Describes entity, list, nullable, enum and primitive types as PolyType type shapes. Each shape
 * property returns its backing field when set, and otherwise builds the shape with its __Create
 * method and passes it, with the field by reference, to __Init_Singleton. Every __Create method
 * uses one of five builders, Value, EnumOf, NullableOf, ListOf or ObjectOf, and Prop adds members
 * to the entities that list any. Element types, declaring types and property lists go in as
 * lambdas, so shapes that refer to each other are looked up only when asked for. Each __Resolve
 * method maps one exact Type to its shape and gives null otherwise.
 */
namespace PolyType.SourceGenerator
{
    using System;
    using System.Collections.Generic;
    using Data.Entities.Enums;
    using PolyType;
    using PolyType.Abstractions;
    using PolyType.SourceGenModel;
    using Shared.Common.Entities;
    using Shared.Common.Enums;
    using Shared.Common.ValueObjects;

    internal sealed partial class TypeShapeProvider_QR
    {
        /// <summary>
        /// Shared instance made when the class is first used. The builders set each shape's
        /// Provider to the instance that built it, so shapes read through Default name Default as
        /// their provider, while another instance made with new builds and caches its own set.
        /// </summary>
        public static TypeShapeProvider_QR Default { get; } = new();

        /// <summary>
        /// Leaf shape for the primitive types here, such as int, long, decimal, bool, Guid,
        /// DateTime and string: only the provider is set, with no properties factory and no
        /// constructor factory, so nothing below the value itself is described.
        /// </summary>
        private ITypeShape<T> Value<T>() => new SourceGenObjectTypeShape<T> { Provider = this };

        /// <summary>
        /// Enum shape with int as its underlying type. Members is a new, empty dictionary, so the
        /// shape carries no name-to-value pairs, only the type; the enums built here, such as
        /// StockMovementType, DocumentLineType and PropertyRequirement, are all described this way.
        /// </summary>
        private ITypeShape<T> EnumOf<T>() where T : struct, Enum => new SourceGenEnumTypeShape<T, int>
        {
            // A factory rather than the Int32 shape itself, so building an enum shape does not
            // also build the int shape; once read, it is the same cached Int32 that the int
            // properties use.
            UnderlyingTypeFactory = () => Int32,
            Members = new Dictionary<string, int>(),
            Provider = this,
        };

        /// <summary>
        /// Shape for T? on top of the shape of T. NoneConstructor gives null and SomeConstructor
        /// wraps a value; the deconstructor reports HasValue and writes the value, or default(T)
        /// when empty, to its out parameter, so an int? holding null yields false with 0 and one
        /// holding 7 yields true with 7.
        /// </summary>
        private ITypeShape<T?> NullableOf<T>(Func<ITypeShape<T>> element) where T : struct => new SourceGenOptionalTypeShape<T?, T>
        {
            // Passed on unchanged, so the element shape, for example Guid inside Nullable_Guid, is
            // not built until something asks the nullable shape for its element.
            ElementTypeFactory = element,
            NoneConstructor = static () => null,
            SomeConstructor = static t => t,
            Deconstructor = static (T? optional, out T value) => { value = optional.GetValueOrDefault(); return optional.HasValue; },
            Provider = this,
        };

        /// <summary>
        /// Shape for List&lt;T&gt; filled by appending. The default constructor sizes the list from
        /// the capacity hint, or from 0 when there is none, so a hint of 12 gives new
        /// List&lt;T&gt;(12); the appender adds each item and reports success every time;
        /// enumerating returns the list itself; Rank 1 marks a single dimension and no comparer is
        /// offered for the elements.
        /// </summary>
        private ITypeShape<List<T>> ListOf<T>(Func<ITypeShape<T>> element) => new SourceGenEnumerableTypeShape<List<T>, T>
        {
            ElementTypeFactory = element,
            ConstructionStrategy = CollectionConstructionStrategy.Mutable,
            DefaultConstructor = static (in CollectionConstructionOptions<T> options) => new List<T>(options.Capacity ?? 0),
            SupportedComparer = CollectionComparerOptions.None,
            GetEnumerable = static obj => obj,
            Appender = static (ref List<T> obj, T value) => { obj.Add(value); return true; },
            Rank = 1,
            Provider = this,
        };

        /// <summary>An object shape with the type's public default constructor and, if given, its properties.</summary>
        private ITypeShape<T> ObjectOf<T>(Func<ITypeShape<T>> self, Func<IPropertyShape[]>? properties = null) where T : new() => new SourceGenObjectTypeShape<T>
        {
            // Left null when no property list is passed; Product, Document, Supplier, Customer,
            // EggSize, EggGrade, EggDefect, ProductionBatch, TradeLot, Location,
            // EggProductionSystem, Lot and UOM are the shapes built with one. The constructor
            // shape reads self() only when it is requested: reading the property while its own
            // __Create method is still running would find the backing field null and start
            // building the same shape again. It creates objects with new T() and finds the
            // parameterless constructor by reflection on demand.
            PropertiesFactory = properties,
            ConstructorFactory = () => new SourceGenConstructorShape<T, EmptyArgumentState>
            {
                DeclaringType = (IObjectTypeShape<T>)self(),
                DefaultConstructor = static () => new T(),
                MethodBaseFactory = static () => typeof(T).GetConstructor(__BindingFlags_Instance_All, null, Type.EmptyTypes, null),
                IsPublic = true,
            },
            Provider = this,
        };

        /// <summary>A public get/set property; nonNullable marks a value type or a reference type not annotated nullable.</summary>
        private static IPropertyShape Prop<T, TProperty>(ITypeShape<T> declaringType, int position, string name, ITypeShape<TProperty> propertyType,
            Getter<T, TProperty> getter, Setter<T, TProperty> setter, bool nonNullable = false) => new SourceGenPropertyShape<T, TProperty>
        {
            Position = position,
            Name = name,
            DeclaringType = (IObjectTypeShape<T>)declaringType,
            PropertyType = propertyType,
            Getter = getter,
            Setter = setter,
            MemberInfoFactory = () => typeof(T).GetProperty(name, __BindingFlags_Instance_All, null, typeof(TProperty), Type.EmptyTypes, null),
            IsGetterPublic = true,
            IsSetterPublic = true,
            IsGetterNonNullable = nonNullable,
            IsSetterNonNullable = nonNullable,
        };

        /// <summary>
        /// Lists are built with ListOf and an element lambda, so List&lt;PackSpecProduct&gt; and
        /// PackSpecProduct sit in separate cached fields and reading the list shape does not build
        /// the element shape.
        /// </summary>
        private ITypeShape<List<PackSpecProduct>> __Create_List_PackSpecProduct() => ListOf(() => PackSpecProduct);
        /// <summary>
        /// Exact match only: typeof(List&lt;PackSpecProduct&gt;) returns the list shape, while
        /// List&lt;object&gt;, a subclass of the list or PackSpecProduct itself returns null. A
        /// match reads the property, so resolving a type is also what first builds its shape.
        /// </summary>
        private ITypeShape? __Resolve_List_PackSpecProduct(Type type) => type == typeof(List<PackSpecProduct>) ? List_PackSpecProduct : null;

        /// <summary>
        /// The ?? returns the cached field when set; __Create_List_ProductionRunSupply runs only
        /// while the field is null, and the new shape goes with the field by reference to
        /// __Init_Singleton, whose result the property returns.
        /// </summary>
        public ITypeShape<List<ProductionRunSupply>> List_ProductionRunSupply => __List_ProductionRunSupply ?? __Init_Singleton(ref __List_ProductionRunSupply, __Create_List_ProductionRunSupply());
        /// <summary>
        /// ListOf receives a lambda for the element, so reading List_ProductionRunSupply does not
        /// yet touch the ProductionRunSupply property.
        /// </summary>
        private ITypeShape<List<ProductionRunSupply>> __Create_List_ProductionRunSupply() => ListOf(() => ProductionRunSupply);
        /// <summary>
        /// Calling this with typeof(List&lt;ProductionRunSupply&gt;) reads and so builds the list
        /// shape; any other type returns null without building anything.
        /// </summary>
        private ITypeShape? __Resolve_List_ProductionRunSupply(Type type) => type == typeof(List<ProductionRunSupply>) ? List_ProductionRunSupply : null;

        /// <summary>
        /// Same pattern for HandlingUnitProduct; its element shape has no property list, so the
        /// items are creatable but none of their members are described.
        /// </summary>
        public ITypeShape<List<HandlingUnitProduct>> List_HandlingUnitProduct => __List_HandlingUnitProduct ?? __Init_Singleton(ref __List_HandlingUnitProduct, __Create_List_HandlingUnitProduct());
        private ITypeShape<List<HandlingUnitProduct>> __Create_List_HandlingUnitProduct() => ListOf(() => HandlingUnitProduct);
        private ITypeShape? __Resolve_List_HandlingUnitProduct(Type type) => type == typeof(List<HandlingUnitProduct>) ? List_HandlingUnitProduct : null;

        /// <summary>
        /// The element shape DocumentTypeDocumentStatusMapping is declared further down; member
        /// order does not matter because the element lambda runs only when the element is first
        /// asked for.
        /// </summary>
        public ITypeShape<List<DocumentTypeDocumentStatusMapping>> List_DocumentTypeDocumentStatusMapping => __List_DocumentTypeDocumentStatusMapping ?? __Init_Singleton(ref __List_DocumentTypeDocumentStatusMapping, __Create_List_DocumentTypeDocumentStatusMapping());
        private ITypeShape<List<DocumentTypeDocumentStatusMapping>> __Create_List_DocumentTypeDocumentStatusMapping() => ListOf(() => DocumentTypeDocumentStatusMapping);
        private ITypeShape? __Resolve_List_DocumentTypeDocumentStatusMapping(Type type) => type == typeof(List<DocumentTypeDocumentStatusMapping>) ? List_DocumentTypeDocumentStatusMapping : null;

        /// <summary>
        /// List shape over ProductionRunBox, whose element shape is an ObjectOf with a constructor
        /// and no members.
        /// </summary>
        public ITypeShape<List<ProductionRunBox>> List_ProductionRunBox => __List_ProductionRunBox ?? __Init_Singleton(ref __List_ProductionRunBox, __Create_List_ProductionRunBox());
        private ITypeShape<List<ProductionRunBox>> __Create_List_ProductionRunBox() => ListOf(() => ProductionRunBox);
        private ITypeShape? __Resolve_List_ProductionRunBox(Type type) => type == typeof(List<ProductionRunBox>) ? List_ProductionRunBox : null;

        /// <summary>
        /// List of ProductEggSizeMapping; the element shape offers creation through the type's
        /// parameterless constructor and describes no members.
        /// </summary>
        public ITypeShape<List<ProductEggSizeMapping>> List_ProductEggSizeMapping => __List_ProductEggSizeMapping ?? __Init_Singleton(ref __List_ProductEggSizeMapping, __Create_List_ProductEggSizeMapping());
        private ITypeShape<List<ProductEggSizeMapping>> __Create_List_ProductEggSizeMapping() => ListOf(() => ProductEggSizeMapping);
        private ITypeShape? __Resolve_List_ProductEggSizeMapping(Type type) => type == typeof(List<ProductEggSizeMapping>) ? List_ProductEggSizeMapping : null;

        /// <summary>
        /// List of ProductionRunProduct, cached apart from the ProductionRunProduct shape it points
        /// at.
        /// </summary>
        public ITypeShape<List<ProductionRunProduct>> List_ProductionRunProduct => __List_ProductionRunProduct ?? __Init_Singleton(ref __List_ProductionRunProduct, __Create_List_ProductionRunProduct());
        private ITypeShape<List<ProductionRunProduct>> __Create_List_ProductionRunProduct() => ListOf(() => ProductionRunProduct);
        private ITypeShape? __Resolve_List_ProductionRunProduct(Type type) => type == typeof(List<ProductionRunProduct>) ? List_ProductionRunProduct : null;

        /// <summary>
        /// Unlike most lists here, its element shape lists members, so each product in the list is
        /// described by Id, Name, Code and its egg defect, grade, size and measurement unit.
        /// </summary>
        public ITypeShape<List<Product>> List_Product => __List_Product ?? __Init_Singleton(ref __List_Product, __Create_List_Product());
        /// <summary>
        /// () =&gt; Product defers to the Product property, whose property array is itself
        /// deferred, so building this list shape builds no member shapes at all.
        /// </summary>
        private ITypeShape<List<Product>> __Create_List_Product() => ListOf(() => Product);
        /// <summary>
        /// Only typeof(List&lt;Product&gt;) matches; typeof(Product[]) or
        /// IEnumerable&lt;Product&gt; return null here.
        /// </summary>
        private ITypeShape? __Resolve_List_Product(Type type) => type == typeof(List<Product>) ? List_Product : null;

        /// <summary>
        /// Elements are described by Document's Id, Barcode and DocumentTypeId only.
        /// </summary>
        public ITypeShape<List<Document>> List_Document => __List_Document ?? __Init_Singleton(ref __List_Document, __Create_List_Document());
        /// <summary>
        /// Document's members go through Nullable_Guid, String and Int32, all reached only when the
        /// element's members are asked for.
        /// </summary>
        private ITypeShape<List<Document>> __Create_List_Document() => ListOf(() => Document);
        private ITypeShape? __Resolve_List_Document(Type type) => type == typeof(List<Document>) ? List_Document : null;

        /// <summary>
        /// List of ProductPackaging, whose element shape describes no members.
        /// </summary>
        public ITypeShape<List<ProductPackaging>> List_ProductPackaging => __List_ProductPackaging ?? __Init_Singleton(ref __List_ProductPackaging, __Create_List_ProductPackaging());
        private ITypeShape<List<ProductPackaging>> __Create_List_ProductPackaging() => ListOf(() => ProductPackaging);
        private ITypeShape? __Resolve_List_ProductPackaging(Type type) => type == typeof(List<ProductPackaging>) ? List_ProductPackaging : null;

        /// <summary>
        /// List of DocumentLine; the element shape exposes a constructor and no members.
        /// </summary>
        public ITypeShape<List<DocumentLine>> List_DocumentLine => __List_DocumentLine ?? __Init_Singleton(ref __List_DocumentLine, __Create_List_DocumentLine());
        private ITypeShape<List<DocumentLine>> __Create_List_DocumentLine() => ListOf(() => DocumentLine);
        private ITypeShape? __Resolve_List_DocumentLine(Type type) => type == typeof(List<DocumentLine>) ? List_DocumentLine : null;

        /// <summary>
        /// List of ProductUom, built and cached independently of the ProductUom shape.
        /// </summary>
        public ITypeShape<List<ProductUom>> List_ProductUom => __List_ProductUom ?? __Init_Singleton(ref __List_ProductUom, __Create_List_ProductUom());
        private ITypeShape<List<ProductUom>> __Create_List_ProductUom() => ListOf(() => ProductUom);
        private ITypeShape? __Resolve_List_ProductUom(Type type) => type == typeof(List<ProductUom>) ? List_ProductUom : null;

        /// <summary>
        /// List of PackSpecWarehouse; the element lambda is the only link to its element shape.
        /// </summary>
        public ITypeShape<List<PackSpecWarehouse>> List_PackSpecWarehouse => __List_PackSpecWarehouse ?? __Init_Singleton(ref __List_PackSpecWarehouse, __Create_List_PackSpecWarehouse());
        private ITypeShape<List<PackSpecWarehouse>> __Create_List_PackSpecWarehouse() => ListOf(() => PackSpecWarehouse);
        private ITypeShape? __Resolve_List_PackSpecWarehouse(Type type) => type == typeof(List<PackSpecWarehouse>) ? List_PackSpecWarehouse : null;

        /// <summary>
        /// List of EggGraderEquipmentConsumable, with an element shape that has a constructor and
        /// no members.
        /// </summary>
        public ITypeShape<List<EggGraderEquipmentConsumable>> List_EggGraderEquipmentConsumable => __List_EggGraderEquipmentConsumable ?? __Init_Singleton(ref __List_EggGraderEquipmentConsumable, __Create_List_EggGraderEquipmentConsumable());
        private ITypeShape<List<EggGraderEquipmentConsumable>> __Create_List_EggGraderEquipmentConsumable() => ListOf(() => EggGraderEquipmentConsumable);
        private ITypeShape? __Resolve_List_EggGraderEquipmentConsumable(Type type) => type == typeof(List<EggGraderEquipmentConsumable>) ? List_EggGraderEquipmentConsumable : null;

        /// <summary>
        /// List of EggGraderEquipment; nothing is built for the element until the element factory
        /// is called.
        /// </summary>
        public ITypeShape<List<EggGraderEquipment>> List_EggGraderEquipment => __List_EggGraderEquipment ?? __Init_Singleton(ref __List_EggGraderEquipment, __Create_List_EggGraderEquipment());
        private ITypeShape<List<EggGraderEquipment>> __Create_List_EggGraderEquipment() => ListOf(() => EggGraderEquipment);
        private ITypeShape? __Resolve_List_EggGraderEquipment(Type type) => type == typeof(List<EggGraderEquipment>) ? List_EggGraderEquipment : null;

        /// <summary>
        /// List of TerminalPrinter, following the same cache-then-create pattern.
        /// </summary>
        public ITypeShape<List<TerminalPrinter>> List_TerminalPrinter => __List_TerminalPrinter ?? __Init_Singleton(ref __List_TerminalPrinter, __Create_List_TerminalPrinter());
        private ITypeShape<List<TerminalPrinter>> __Create_List_TerminalPrinter() => ListOf(() => TerminalPrinter);
        private ITypeShape? __Resolve_List_TerminalPrinter(Type type) => type == typeof(List<TerminalPrinter>) ? List_TerminalPrinter : null;

        /// <summary>
        /// List of EggGraderProduct over a constructor-only element shape.
        /// </summary>
        public ITypeShape<List<EggGraderProduct>> List_EggGraderProduct => __List_EggGraderProduct ?? __Init_Singleton(ref __List_EggGraderProduct, __Create_List_EggGraderProduct());
        private ITypeShape<List<EggGraderProduct>> __Create_List_EggGraderProduct() => ListOf(() => EggGraderProduct);
        private ITypeShape? __Resolve_List_EggGraderProduct(Type type) => type == typeof(List<EggGraderProduct>) ? List_EggGraderProduct : null;

        /// <summary>
        /// List of SupplierLayingHouse; a new List&lt;SupplierLayingHouse&gt; is made with the
        /// capacity hint, or 0 without one.
        /// </summary>
        public ITypeShape<List<SupplierLayingHouse>> List_SupplierLayingHouse => __List_SupplierLayingHouse ?? __Init_Singleton(ref __List_SupplierLayingHouse, __Create_List_SupplierLayingHouse());
        private ITypeShape<List<SupplierLayingHouse>> __Create_List_SupplierLayingHouse() => ListOf(() => SupplierLayingHouse);
        private ITypeShape? __Resolve_List_SupplierLayingHouse(Type type) => type == typeof(List<SupplierLayingHouse>) ? List_SupplierLayingHouse : null;

        /// <summary>
        /// Elements are described by ProductionBatch's Id alone.
        /// </summary>
        public ITypeShape<List<ProductionBatch>> List_ProductionBatch => __List_ProductionBatch ?? __Init_Singleton(ref __List_ProductionBatch, __Create_List_ProductionBatch());
        private ITypeShape<List<ProductionBatch>> __Create_List_ProductionBatch() => ListOf(() => ProductionBatch);
        private ITypeShape? __Resolve_List_ProductionBatch(Type type) => type == typeof(List<ProductionBatch>) ? List_ProductionBatch : null;

        /// <summary>
        /// List of PackSpecLevel, each item appended through the list's Add.
        /// </summary>
        public ITypeShape<List<PackSpecLevel>> List_PackSpecLevel => __List_PackSpecLevel ?? __Init_Singleton(ref __List_PackSpecLevel, __Create_List_PackSpecLevel());
        private ITypeShape<List<PackSpecLevel>> __Create_List_PackSpecLevel() => ListOf(() => PackSpecLevel);
        private ITypeShape? __Resolve_List_PackSpecLevel(Type type) => type == typeof(List<PackSpecLevel>) ? List_PackSpecLevel : null;

        /// <summary>
        /// Elements carry Location's Id and IsVirtual.
        /// </summary>
        public ITypeShape<List<Location>> List_Location => __List_Location ?? __Init_Singleton(ref __List_Location, __Create_List_Location());
        private ITypeShape<List<Location>> __Create_List_Location() => ListOf(() => Location);
        private ITypeShape? __Resolve_List_Location(Type type) => type == typeof(List<Location>) ? List_Location : null;

        /// <summary>
        /// List of DocumentLineAllocation; enumerating it yields the list object itself, with no
        /// copy.
        /// </summary>
        public ITypeShape<List<DocumentLineAllocation>> List_DocumentLineAllocation => __List_DocumentLineAllocation ?? __Init_Singleton(ref __List_DocumentLineAllocation, __Create_List_DocumentLineAllocation());
        private ITypeShape<List<DocumentLineAllocation>> __Create_List_DocumentLineAllocation() => ListOf(() => DocumentLineAllocation);
        private ITypeShape? __Resolve_List_DocumentLineAllocation(Type type) => type == typeof(List<DocumentLineAllocation>) ? List_DocumentLineAllocation : null;

        /// <summary>
        /// List of EggGraderLayingHouse, cached in its own backing field.
        /// </summary>
        public ITypeShape<List<EggGraderLayingHouse>> List_EggGraderLayingHouse => __List_EggGraderLayingHouse ?? __Init_Singleton(ref __List_EggGraderLayingHouse, __Create_List_EggGraderLayingHouse());
        private ITypeShape<List<EggGraderLayingHouse>> __Create_List_EggGraderLayingHouse() => ListOf(() => EggGraderLayingHouse);
        private ITypeShape? __Resolve_List_EggGraderLayingHouse(Type type) => type == typeof(List<EggGraderLayingHouse>) ? List_EggGraderLayingHouse : null;

        /// <summary>
        /// List of Terminal over a constructor-only Terminal shape.
        /// </summary>
        public ITypeShape<List<Terminal>> List_Terminal => __List_Terminal ?? __Init_Singleton(ref __List_Terminal, __Create_List_Terminal());
        private ITypeShape<List<Terminal>> __Create_List_Terminal() => ListOf(() => Terminal);
        private ITypeShape? __Resolve_List_Terminal(Type type) => type == typeof(List<Terminal>) ? List_Terminal : null;

        /// <summary>
        /// List of DocumentProductionBatch; like every list here, Rank is 1 and no element comparer
        /// is offered.
        /// </summary>
        public ITypeShape<List<DocumentProductionBatch>> List_DocumentProductionBatch => __List_DocumentProductionBatch ?? __Init_Singleton(ref __List_DocumentProductionBatch, __Create_List_DocumentProductionBatch());
        private ITypeShape<List<DocumentProductionBatch>> __Create_List_DocumentProductionBatch() => ListOf(() => DocumentProductionBatch);
        private ITypeShape? __Resolve_List_DocumentProductionBatch(Type type) => type == typeof(List<DocumentProductionBatch>) ? List_DocumentProductionBatch : null;

        /// <summary>
        /// List of PackSpecOperationType, whose element shape describes no members.
        /// </summary>
        public ITypeShape<List<PackSpecOperationType>> List_PackSpecOperationType => __List_PackSpecOperationType ?? __Init_Singleton(ref __List_PackSpecOperationType, __Create_List_PackSpecOperationType());
        private ITypeShape<List<PackSpecOperationType>> __Create_List_PackSpecOperationType() => ListOf(() => PackSpecOperationType);
        private ITypeShape? __Resolve_List_PackSpecOperationType(Type type) => type == typeof(List<PackSpecOperationType>) ? List_PackSpecOperationType : null;

        /// <summary>
        /// List of ProductSupplier; the appender never rejects an item.
        /// </summary>
        public ITypeShape<List<ProductSupplier>> List_ProductSupplier => __List_ProductSupplier ?? __Init_Singleton(ref __List_ProductSupplier, __Create_List_ProductSupplier());
        private ITypeShape<List<ProductSupplier>> __Create_List_ProductSupplier() => ListOf(() => ProductSupplier);
        private ITypeShape? __Resolve_List_ProductSupplier(Type type) => type == typeof(List<ProductSupplier>) ? List_ProductSupplier : null;

        /// <summary>
        /// List of ProductHandlingUnitTypeMapping, resolved only for the exact closed list type.
        /// </summary>
        public ITypeShape<List<ProductHandlingUnitTypeMapping>> List_ProductHandlingUnitTypeMapping => __List_ProductHandlingUnitTypeMapping ?? __Init_Singleton(ref __List_ProductHandlingUnitTypeMapping, __Create_List_ProductHandlingUnitTypeMapping());
        private ITypeShape<List<ProductHandlingUnitTypeMapping>> __Create_List_ProductHandlingUnitTypeMapping() => ListOf(() => ProductHandlingUnitTypeMapping);
        private ITypeShape? __Resolve_List_ProductHandlingUnitTypeMapping(Type type) => type == typeof(List<ProductHandlingUnitTypeMapping>) ? List_ProductHandlingUnitTypeMapping : null;

        /// <summary>
        /// List of ProductionRunSupplyBatch, built by the same ListOf builder as the other lists.
        /// </summary>
        public ITypeShape<List<ProductionRunSupplyBatch>> List_ProductionRunSupplyBatch => __List_ProductionRunSupplyBatch ?? __Init_Singleton(ref __List_ProductionRunSupplyBatch, __Create_List_ProductionRunSupplyBatch());
        private ITypeShape<List<ProductionRunSupplyBatch>> __Create_List_ProductionRunSupplyBatch() => ListOf(() => ProductionRunSupplyBatch);
        private ITypeShape? __Resolve_List_ProductionRunSupplyBatch(Type type) => type == typeof(List<ProductionRunSupplyBatch>) ? List_ProductionRunSupplyBatch : null;

        /// <summary>
        /// Elements carry UOM's Id, Abbreviation and Code, the same shape used for
        /// Product.MeasurementUnit.
        /// </summary>
        public ITypeShape<List<UOM>> List_UOM => __List_UOM ?? __Init_Singleton(ref __List_UOM, __Create_List_UOM());
        /// <summary>
        /// UOM's three members use the Guid and String leaf shapes.
        /// </summary>
        private ITypeShape<List<UOM>> __Create_List_UOM() => ListOf(() => UOM);
        private ITypeShape? __Resolve_List_UOM(Type type) => type == typeof(List<UOM>) ? List_UOM : null;

        /// <summary>
        /// List of PackagingMaterialAllocation over a constructor-only element shape.
        /// </summary>
        public ITypeShape<List<PackagingMaterialAllocation>> List_PackagingMaterialAllocation => __List_PackagingMaterialAllocation ?? __Init_Singleton(ref __List_PackagingMaterialAllocation, __Create_List_PackagingMaterialAllocation());
        private ITypeShape<List<PackagingMaterialAllocation>> __Create_List_PackagingMaterialAllocation() => ListOf(() => PackagingMaterialAllocation);
        private ITypeShape? __Resolve_List_PackagingMaterialAllocation(Type type) => type == typeof(List<PackagingMaterialAllocation>) ? List_PackagingMaterialAllocation : null;

        /// <summary>
        /// List of EggGraderProductMapping; its element shape is created on first use of the
        /// element factory.
        /// </summary>
        public ITypeShape<List<EggGraderProductMapping>> List_EggGraderProductMapping => __List_EggGraderProductMapping ?? __Init_Singleton(ref __List_EggGraderProductMapping, __Create_List_EggGraderProductMapping());
        private ITypeShape<List<EggGraderProductMapping>> __Create_List_EggGraderProductMapping() => ListOf(() => EggGraderProductMapping);
        private ITypeShape? __Resolve_List_EggGraderProductMapping(Type type) => type == typeof(List<EggGraderProductMapping>) ? List_EggGraderProductMapping : null;

        /// <summary>
        /// List of DocumentStatusChange, cached separately from its element shape.
        /// </summary>
        public ITypeShape<List<DocumentStatusChange>> List_DocumentStatusChange => __List_DocumentStatusChange ?? __Init_Singleton(ref __List_DocumentStatusChange, __Create_List_DocumentStatusChange());
        private ITypeShape<List<DocumentStatusChange>> __Create_List_DocumentStatusChange() => ListOf(() => DocumentStatusChange);
        private ITypeShape? __Resolve_List_DocumentStatusChange(Type type) => type == typeof(List<DocumentStatusChange>) ? List_DocumentStatusChange : null;

        /// <summary>
        /// List of PackSpecMaterial; the element shape is an object shape, while
        /// PackSpecMaterialType is an enum shape of its own.
        /// </summary>
        public ITypeShape<List<PackSpecMaterial>> List_PackSpecMaterial => __List_PackSpecMaterial ?? __Init_Singleton(ref __List_PackSpecMaterial, __Create_List_PackSpecMaterial());
        private ITypeShape<List<PackSpecMaterial>> __Create_List_PackSpecMaterial() => ListOf(() => PackSpecMaterial);
        private ITypeShape? __Resolve_List_PackSpecMaterial(Type type) => type == typeof(List<PackSpecMaterial>) ? List_PackSpecMaterial : null;

        /// <summary>
        /// List of BOMLine, whose element shape describes no members.
        /// </summary>
        public ITypeShape<List<BOMLine>> List_BOMLine => __List_BOMLine ?? __Init_Singleton(ref __List_BOMLine, __Create_List_BOMLine());
        private ITypeShape<List<BOMLine>> __Create_List_BOMLine() => ListOf(() => BOMLine);
        private ITypeShape? __Resolve_List_BOMLine(Type type) => type == typeof(List<BOMLine>) ? List_BOMLine : null;

        /// <summary>
        /// List of ProductPackagingLine, built with the mutable construction strategy like all list
        /// shapes here.
        /// </summary>
        public ITypeShape<List<ProductPackagingLine>> List_ProductPackagingLine => __List_ProductPackagingLine ?? __Init_Singleton(ref __List_ProductPackagingLine, __Create_List_ProductPackagingLine());
        private ITypeShape<List<ProductPackagingLine>> __Create_List_ProductPackagingLine() => ListOf(() => ProductPackagingLine);
        private ITypeShape? __Resolve_List_ProductPackagingLine(Type type) => type == typeof(List<ProductPackagingLine>) ? List_ProductPackagingLine : null;

        /// <summary>
        /// List of TerminalTemplateScreen over a constructor-only element shape.
        /// </summary>
        public ITypeShape<List<TerminalTemplateScreen>> List_TerminalTemplateScreen => __List_TerminalTemplateScreen ?? __Init_Singleton(ref __List_TerminalTemplateScreen, __Create_List_TerminalTemplateScreen());
        private ITypeShape<List<TerminalTemplateScreen>> __Create_List_TerminalTemplateScreen() => ListOf(() => TerminalTemplateScreen);
        private ITypeShape? __Resolve_List_TerminalTemplateScreen(Type type) => type == typeof(List<TerminalTemplateScreen>) ? List_TerminalTemplateScreen : null;

        /// <summary>
        /// List of SupplierProductType, cached in its own field.
        /// </summary>
        public ITypeShape<List<SupplierProductType>> List_SupplierProductType => __List_SupplierProductType ?? __Init_Singleton(ref __List_SupplierProductType, __Create_List_SupplierProductType());
        private ITypeShape<List<SupplierProductType>> __Create_List_SupplierProductType() => ListOf(() => SupplierProductType);
        private ITypeShape? __Resolve_List_SupplierProductType(Type type) => type == typeof(List<SupplierProductType>) ? List_SupplierProductType : null;

        /// <summary>
        /// List of CustomerAddress; the CustomerAddressTypeCode enum shape is not reached through
        /// this list, since the element shape lists no members.
        /// </summary>
        public ITypeShape<List<CustomerAddress>> List_CustomerAddress => __List_CustomerAddress ?? __Init_Singleton(ref __List_CustomerAddress, __Create_List_CustomerAddress());
        private ITypeShape<List<CustomerAddress>> __Create_List_CustomerAddress() => ListOf(() => CustomerAddress);
        private ITypeShape? __Resolve_List_CustomerAddress(Type type) => type == typeof(List<CustomerAddress>) ? List_CustomerAddress : null;

        /// <summary>
        /// List of TerminalDocumentTemplateRule, following the same lazy pattern.
        /// </summary>
        public ITypeShape<List<TerminalDocumentTemplateRule>> List_TerminalDocumentTemplateRule => __List_TerminalDocumentTemplateRule ?? __Init_Singleton(ref __List_TerminalDocumentTemplateRule, __Create_List_TerminalDocumentTemplateRule());
        private ITypeShape<List<TerminalDocumentTemplateRule>> __Create_List_TerminalDocumentTemplateRule() => ListOf(() => TerminalDocumentTemplateRule);
        private ITypeShape? __Resolve_List_TerminalDocumentTemplateRule(Type type) => type == typeof(List<TerminalDocumentTemplateRule>) ? List_TerminalDocumentTemplateRule : null;

        /// <summary>
        /// List of BOM, distinct from List_BOMLine and from the BOM shape itself.
        /// </summary>
        public ITypeShape<List<BOM>> List_BOM => __List_BOM ?? __Init_Singleton(ref __List_BOM, __Create_List_BOM());
        private ITypeShape<List<BOM>> __Create_List_BOM() => ListOf(() => BOM);
        private ITypeShape? __Resolve_List_BOM(Type type) => type == typeof(List<BOM>) ? List_BOM : null;

        /// <summary>
        /// List of ProductionRunProductBatch; the element lambda refers to a shape declared near
        /// the end of the class.
        /// </summary>
        public ITypeShape<List<ProductionRunProductBatch>> List_ProductionRunProductBatch => __List_ProductionRunProductBatch ?? __Init_Singleton(ref __List_ProductionRunProductBatch, __Create_List_ProductionRunProductBatch());
        private ITypeShape<List<ProductionRunProductBatch>> __Create_List_ProductionRunProductBatch() => ListOf(() => ProductionRunProductBatch);
        private ITypeShape? __Resolve_List_ProductionRunProductBatch(Type type) => type == typeof(List<ProductionRunProductBatch>) ? List_ProductionRunProductBatch : null;

        /// <summary>
        /// Guid? shape used for Lot.Id and Document.Id, where the id may be unset and is then
        /// described as null.
        /// </summary>
        public ITypeShape<Guid?> Nullable_Guid => __Nullable_Guid ?? __Init_Singleton(ref __Nullable_Guid, __Create_Nullable_Guid());
        /// <summary>
        /// The element is the same cached Guid shape that backs the non-null Id properties.
        /// </summary>
        private ITypeShape<Guid?> __Create_Nullable_Guid() => NullableOf(() => Guid);
        /// <summary>
        /// typeof(Guid?) differs from typeof(Guid), so a Guid? lookup matches here and never in
        /// __Resolve_Guid.
        /// </summary>
        private ITypeShape? __Resolve_Nullable_Guid(Type type) => type == typeof(Guid?) ? Nullable_Guid : null;

        /// <summary>
        /// long? over the Int64 leaf shape; an unset value deconstructs to false and 0.
        /// </summary>
        public ITypeShape<long?> Nullable_Int64 => __Nullable_Int64 ?? __Init_Singleton(ref __Nullable_Int64, __Create_Nullable_Int64());
        /// <summary>
        /// The Int64 element is built only when the optional shape's element factory is called.
        /// </summary>
        private ITypeShape<long?> __Create_Nullable_Int64() => NullableOf(() => Int64);
        private ITypeShape? __Resolve_Nullable_Int64(Type type) => type == typeof(long?) ? Nullable_Int64 : null;

        /// <summary>
        /// decimal? over the Decimal leaf shape; null deconstructs to false with 0m, and 2.5m to
        /// true with 2.5m.
        /// </summary>
        public ITypeShape<decimal?> Nullable_Decimal => __Nullable_Decimal ?? __Init_Singleton(ref __Nullable_Decimal, __Create_Nullable_Decimal());
        /// <summary>
        /// The deconstructor returns HasValue, so a stored 0m still reports true, unlike null.
        /// </summary>
        private ITypeShape<decimal?> __Create_Nullable_Decimal() => NullableOf(() => Decimal);
        private ITypeShape? __Resolve_Nullable_Decimal(Type type) => type == typeof(decimal?) ? Nullable_Decimal : null;

        /// <summary>
        /// Optional over the StockMovementType enum shape, which has no named members; null gives
        /// false, a set value gives true with that value.
        /// </summary>
        public ITypeShape<StockMovementType?> Nullable_StockMovementType => __Nullable_StockMovementType ?? __Init_Singleton(ref __Nullable_StockMovementType, __Create_Nullable_StockMovementType());
        private ITypeShape<StockMovementType?> __Create_Nullable_StockMovementType() => NullableOf(() => StockMovementType);
        /// <summary>
        /// StockMovementType? is its own Type, matched here and not by __Resolve_StockMovementType.
        /// </summary>
        private ITypeShape? __Resolve_Nullable_StockMovementType(Type type) => type == typeof(StockMovementType?) ? Nullable_StockMovementType : null;

        /// <summary>
        /// int? over the same Int32 shape that enum shapes use as their underlying type.
        /// </summary>
        public ITypeShape<int?> Nullable_Int32 => __Nullable_Int32 ?? __Init_Singleton(ref __Nullable_Int32, __Create_Nullable_Int32());
        /// <summary>
        /// For an int? holding 0 the deconstructor reports true with 0; only null reports false,
        /// also with 0.
        /// </summary>
        private ITypeShape<int?> __Create_Nullable_Int32() => NullableOf(() => Int32);
        private ITypeShape? __Resolve_Nullable_Int32(Type type) => type == typeof(int?) ? Nullable_Int32 : null;

        /// <summary>
        /// DateTime? used for Lot.LayDate, ProductionDate and BestBeforeDate; an unset date
        /// deconstructs to false with default(DateTime).
        /// </summary>
        public ITypeShape<DateTime?> Nullable_DateTime => __Nullable_DateTime ?? __Init_Singleton(ref __Nullable_DateTime, __Create_Nullable_DateTime());
        private ITypeShape<DateTime?> __Create_Nullable_DateTime() => NullableOf(() => DateTime);
        private ITypeShape? __Resolve_Nullable_DateTime(Type type) => type == typeof(DateTime?) ? Nullable_DateTime : null;

        /// <summary>
        /// Optional over the InfeedTypeCode enum shape, itself built by EnumOf with int underlying
        /// values.
        /// </summary>
        public ITypeShape<InfeedTypeCode?> Nullable_InfeedTypeCode => __Nullable_InfeedTypeCode ?? __Init_Singleton(ref __Nullable_InfeedTypeCode, __Create_Nullable_InfeedTypeCode());
        private ITypeShape<InfeedTypeCode?> __Create_Nullable_InfeedTypeCode() => NullableOf(() => InfeedTypeCode);
        private ITypeShape? __Resolve_Nullable_InfeedTypeCode(Type type) => type == typeof(InfeedTypeCode?) ? Nullable_InfeedTypeCode : null;

        /// <summary>
        /// Optional over EggProducerTypeCode; the underlying enum shape is declared at the end of
        /// the class.
        /// </summary>
        public ITypeShape<EggProducerTypeCode?> Nullable_EggProducerTypeCode => __Nullable_EggProducerTypeCode ?? __Init_Singleton(ref __Nullable_EggProducerTypeCode, __Create_Nullable_EggProducerTypeCode());
        private ITypeShape<EggProducerTypeCode?> __Create_Nullable_EggProducerTypeCode() => NullableOf(() => EggProducerTypeCode);
        private ITypeShape? __Resolve_Nullable_EggProducerTypeCode(Type type) => type == typeof(EggProducerTypeCode?) ? Nullable_EggProducerTypeCode : null;

        /// <summary>
        /// Built by ObjectOf without a property list: the shape can create a PackSpecProduct
        /// through its parameterless constructor but describes none of its members.
        /// </summary>
        public ITypeShape<PackSpecProduct> PackSpecProduct => __PackSpecProduct ?? __Init_Singleton(ref __PackSpecProduct, __Create_PackSpecProduct());
        /// <summary>
        /// () =&gt; PackSpecProduct is the self factory ObjectOf hands to the constructor shape as
        /// its declaring type.
        /// </summary>
        private ITypeShape<PackSpecProduct> __Create_PackSpecProduct() => ObjectOf(() => PackSpecProduct);
        private ITypeShape? __Resolve_PackSpecProduct(Type type) => type == typeof(PackSpecProduct) ? PackSpecProduct : null;

        /// <summary>
        /// ProductionRunSupply shape, creatable and with no members; List_ProductionRunSupply
        /// reaches it through its element lambda.
        /// </summary>
        public ITypeShape<ProductionRunSupply> ProductionRunSupply => __ProductionRunSupply ?? __Init_Singleton(ref __ProductionRunSupply, __Create_ProductionRunSupply());
        private ITypeShape<ProductionRunSupply> __Create_ProductionRunSupply() => ObjectOf(() => ProductionRunSupply);
        private ITypeShape? __Resolve_ProductionRunSupply(Type type) => type == typeof(ProductionRunSupply) ? ProductionRunSupply : null;

        /// <summary>
        /// HandlingUnitProduct shape: creatable through new HandlingUnitProduct(), with no members
        /// described.
        /// </summary>
        public ITypeShape<HandlingUnitProduct> HandlingUnitProduct => __HandlingUnitProduct ?? __Init_Singleton(ref __HandlingUnitProduct, __Create_HandlingUnitProduct());
        private ITypeShape<HandlingUnitProduct> __Create_HandlingUnitProduct() => ObjectOf(() => HandlingUnitProduct);
        private ITypeShape? __Resolve_HandlingUnitProduct(Type type) => type == typeof(HandlingUnitProduct) ? HandlingUnitProduct : null;

        /// <summary>
        /// HandlingUnitType shape; the where T : new() constraint on ObjectOf means the type has a
        /// public parameterless constructor for new T().
        /// </summary>
        public ITypeShape<HandlingUnitType> HandlingUnitType => __HandlingUnitType ?? __Init_Singleton(ref __HandlingUnitType, __Create_HandlingUnitType());
        private ITypeShape<HandlingUnitType> __Create_HandlingUnitType() => ObjectOf(() => HandlingUnitType);
        private ITypeShape? __Resolve_HandlingUnitType(Type type) => type == typeof(HandlingUnitType) ? HandlingUnitType : null;

        /// <summary>
        /// Object shape for DocumentTypeDocumentStatusMapping, also the element of its list shape.
        /// </summary>
        public ITypeShape<DocumentTypeDocumentStatusMapping> DocumentTypeDocumentStatusMapping => __DocumentTypeDocumentStatusMapping ?? __Init_Singleton(ref __DocumentTypeDocumentStatusMapping, __Create_DocumentTypeDocumentStatusMapping());
        private ITypeShape<DocumentTypeDocumentStatusMapping> __Create_DocumentTypeDocumentStatusMapping() => ObjectOf(() => DocumentTypeDocumentStatusMapping);
        private ITypeShape? __Resolve_DocumentTypeDocumentStatusMapping(Type type) => type == typeof(DocumentTypeDocumentStatusMapping) ? DocumentTypeDocumentStatusMapping : null;

        /// <summary>
        /// ProductionRunBox shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductionRunBox> ProductionRunBox => __ProductionRunBox ?? __Init_Singleton(ref __ProductionRunBox, __Create_ProductionRunBox());
        private ITypeShape<ProductionRunBox> __Create_ProductionRunBox() => ObjectOf(() => ProductionRunBox);
        private ITypeShape? __Resolve_ProductionRunBox(Type type) => type == typeof(ProductionRunBox) ? ProductionRunBox : null;

        /// <summary>
        /// ProductEggSizeMapping shape, constructor only, and the element of
        /// List_ProductEggSizeMapping.
        /// </summary>
        public ITypeShape<ProductEggSizeMapping> ProductEggSizeMapping => __ProductEggSizeMapping ?? __Init_Singleton(ref __ProductEggSizeMapping, __Create_ProductEggSizeMapping());
        private ITypeShape<ProductEggSizeMapping> __Create_ProductEggSizeMapping() => ObjectOf(() => ProductEggSizeMapping);
        private ITypeShape? __Resolve_ProductEggSizeMapping(Type type) => type == typeof(ProductEggSizeMapping) ? ProductEggSizeMapping : null;

        /// <summary>
        /// TerminalType as an object shape, not an enum shape.
        /// </summary>
        public ITypeShape<TerminalType> TerminalType => __TerminalType ?? __Init_Singleton(ref __TerminalType, __Create_TerminalType());
        private ITypeShape<TerminalType> __Create_TerminalType() => ObjectOf(() => TerminalType);
        private ITypeShape? __Resolve_TerminalType(Type type) => type == typeof(TerminalType) ? TerminalType : null;

        /// <summary>
        /// Built by EnumOf, so it is described as int-backed with no member names.
        /// </summary>
        public ITypeShape<CustomerAddressTypeCode> CustomerAddressTypeCode => __CustomerAddressTypeCode ?? __Init_Singleton(ref __CustomerAddressTypeCode, __Create_CustomerAddressTypeCode());
        /// <summary>
        /// EnumOf takes no factory argument, since an enum shape points at nothing but the Int32
        /// shape.
        /// </summary>
        private ITypeShape<CustomerAddressTypeCode> __Create_CustomerAddressTypeCode() => EnumOf<CustomerAddressTypeCode>();
        private ITypeShape? __Resolve_CustomerAddressTypeCode(Type type) => type == typeof(CustomerAddressTypeCode) ? CustomerAddressTypeCode : null;

        /// <summary>
        /// Leaf shape for double, with no properties or constructor.
        /// </summary>
        public ITypeShape<double> Double => __Double ?? __Init_Singleton(ref __Double, __Create_Double());
        private ITypeShape<double> __Create_Double() => Value<double>();
        private ITypeShape? __Resolve_Double(Type type) => type == typeof(double) ? Double : null;

        /// <summary>
        /// EggGraderType as an object shape with a constructor and no members.
        /// </summary>
        public ITypeShape<EggGraderType> EggGraderType => __EggGraderType ?? __Init_Singleton(ref __EggGraderType, __Create_EggGraderType());
        private ITypeShape<EggGraderType> __Create_EggGraderType() => ObjectOf(() => EggGraderType);
        private ITypeShape? __Resolve_EggGraderType(Type type) => type == typeof(EggGraderType) ? EggGraderType : null;

        /// <summary>
        /// ProductionRunProduct shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductionRunProduct> ProductionRunProduct => __ProductionRunProduct ?? __Init_Singleton(ref __ProductionRunProduct, __Create_ProductionRunProduct());
        private ITypeShape<ProductionRunProduct> __Create_ProductionRunProduct() => ObjectOf(() => ProductionRunProduct);
        private ITypeShape? __Resolve_ProductionRunProduct(Type type) => type == typeof(ProductionRunProduct) ? ProductionRunProduct : null;

        /// <summary>
        /// Carrier shape; CarrierType and CarrierTypeCode have their own shapes, not linked from
        /// this one.
        /// </summary>
        public ITypeShape<Carrier> Carrier => __Carrier ?? __Init_Singleton(ref __Carrier, __Create_Carrier());
        private ITypeShape<Carrier> __Create_Carrier() => ObjectOf(() => Carrier);
        private ITypeShape? __Resolve_Carrier(Type type) => type == typeof(Carrier) ? Carrier : null;

        /// <summary>
        /// Product shape, the one reached through Lot.Product and List_Product.
        /// </summary>
        public ITypeShape<Product> Product => __Product ?? __Init_Singleton(ref __Product, __Create_Product());
        /// <summary>
        /// The property array sits in a lambda, so each Prop(Product, ...) reads the Product
        /// property only when members are first asked for, after the object shape exists. Positions
        /// 0 to 6 follow the array. Id, Name and Code are flagged non-nullable; EggDefect,
        /// EggGrade, EggSize and MeasurementUnit are not, and the ! in their getters has no runtime
        /// effect, so a product without a grade still yields null. MeasurementUnit is described
        /// with the UOM shape.
        /// </summary>
        private ITypeShape<Product> __Create_Product() => ObjectOf(() => Product, () => new[]
        {
            Prop(Product, 0, "Id", Guid, static (ref Product o) => o.Id, static (ref Product o, Guid v) => o.Id = v, true),
            Prop(Product, 1, "Name", String, static (ref Product o) => o.Name, static (ref Product o, string v) => o.Name = v, true),
            Prop(Product, 2, "Code", String, static (ref Product o) => o.Code, static (ref Product o, string v) => o.Code = v, true),
            Prop(Product, 3, "EggDefect", EggDefect, static (ref Product o) => o.EggDefect!, static (ref Product o, EggDefect v) => o.EggDefect = v),
            Prop(Product, 4, "EggGrade", EggGrade, static (ref Product o) => o.EggGrade!, static (ref Product o, EggGrade v) => o.EggGrade = v),
            Prop(Product, 5, "EggSize", EggSize, static (ref Product o) => o.EggSize!, static (ref Product o, EggSize v) => o.EggSize = v),
            Prop(Product, 6, "MeasurementUnit", UOM, static (ref Product o) => o.MeasurementUnit!, static (ref Product o, UOM v) => o.MeasurementUnit = v),
        });
        /// <summary>
        /// Matches only typeof(Product); a type derived from Product returns null.
        /// </summary>
        private ITypeShape? __Resolve_Product(Type type) => type == typeof(Product) ? Product : null;

        /// <summary>
        /// Document shape, reached through List_Document.
        /// </summary>
        public ITypeShape<Document> Document => __Document ?? __Init_Singleton(ref __Document, __Create_Document());
        /// <summary>
        /// Id uses Nullable_Guid and is not flagged, so a document may have no id; Barcode and
        /// DocumentTypeId are flagged non-nullable. Only these three members are described, at
        /// positions 0 to 2.
        /// </summary>
        private ITypeShape<Document> __Create_Document() => ObjectOf(() => Document, () => new[]
        {
            Prop(Document, 0, "Id", Nullable_Guid, static (ref Document o) => o.Id!, static (ref Document o, Guid? v) => o.Id = v),
            Prop(Document, 1, "Barcode", String, static (ref Document o) => o.Barcode, static (ref Document o, string v) => o.Barcode = v, true),
            Prop(Document, 2, "DocumentTypeId", Int32, static (ref Document o) => o.DocumentTypeId, static (ref Document o, int v) => o.DocumentTypeId = v, true),
        });
        private ITypeShape? __Resolve_Document(Type type) => type == typeof(Document) ? Document : null;

        /// <summary>
        /// ProductPackaging shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductPackaging> ProductPackaging => __ProductPackaging ?? __Init_Singleton(ref __ProductPackaging, __Create_ProductPackaging());
        private ITypeShape<ProductPackaging> __Create_ProductPackaging() => ObjectOf(() => ProductPackaging);
        private ITypeShape? __Resolve_ProductPackaging(Type type) => type == typeof(ProductPackaging) ? ProductPackaging : null;

        /// <summary>
        /// DocumentLine shape, constructor only; DocumentLineType is a separate enum shape.
        /// </summary>
        public ITypeShape<DocumentLine> DocumentLine => __DocumentLine ?? __Init_Singleton(ref __DocumentLine, __Create_DocumentLine());
        private ITypeShape<DocumentLine> __Create_DocumentLine() => ObjectOf(() => DocumentLine);
        private ITypeShape? __Resolve_DocumentLine(Type type) => type == typeof(DocumentLine) ? DocumentLine : null;

        /// <summary>
        /// Supplier shape, described by two members.
        /// </summary>
        public ITypeShape<Supplier> Supplier => __Supplier ?? __Init_Singleton(ref __Supplier, __Create_Supplier());
        /// <summary>
        /// Id and Name, both flagged non-nullable, at positions 0 and 1.
        /// </summary>
        private ITypeShape<Supplier> __Create_Supplier() => ObjectOf(() => Supplier, () => new[]
        {
            Prop(Supplier, 0, "Id", Guid, static (ref Supplier o) => o.Id, static (ref Supplier o, Guid v) => o.Id = v, true),
            Prop(Supplier, 1, "Name", String, static (ref Supplier o) => o.Name, static (ref Supplier o, string v) => o.Name = v, true),
        });
        private ITypeShape? __Resolve_Supplier(Type type) => type == typeof(Supplier) ? Supplier : null;

        /// <summary>
        /// ProductUom shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductUom> ProductUom => __ProductUom ?? __Init_Singleton(ref __ProductUom, __Create_ProductUom());
        private ITypeShape<ProductUom> __Create_ProductUom() => ObjectOf(() => ProductUom);
        private ITypeShape? __Resolve_ProductUom(Type type) => type == typeof(ProductUom) ? ProductUom : null;

        /// <summary>
        /// PackSpecWarehouse shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<PackSpecWarehouse> PackSpecWarehouse => __PackSpecWarehouse ?? __Init_Singleton(ref __PackSpecWarehouse, __Create_PackSpecWarehouse());
        private ITypeShape<PackSpecWarehouse> __Create_PackSpecWarehouse() => ObjectOf(() => PackSpecWarehouse);
        private ITypeShape? __Resolve_PackSpecWarehouse(Type type) => type == typeof(PackSpecWarehouse) ? PackSpecWarehouse : null;

        /// <summary>
        /// StockTrackingType as an object shape with no members.
        /// </summary>
        public ITypeShape<StockTrackingType> StockTrackingType => __StockTrackingType ?? __Init_Singleton(ref __StockTrackingType, __Create_StockTrackingType());
        private ITypeShape<StockTrackingType> __Create_StockTrackingType() => ObjectOf(() => StockTrackingType);
        private ITypeShape? __Resolve_StockTrackingType(Type type) => type == typeof(StockTrackingType) ? StockTrackingType : null;

        /// <summary>
        /// Built by EnumOf with int underlying values and no member names.
        /// </summary>
        public ITypeShape<PackSpecMaterialType> PackSpecMaterialType => __PackSpecMaterialType ?? __Init_Singleton(ref __PackSpecMaterialType, __Create_PackSpecMaterialType());
        private ITypeShape<PackSpecMaterialType> __Create_PackSpecMaterialType() => EnumOf<PackSpecMaterialType>();
        private ITypeShape? __Resolve_PackSpecMaterialType(Type type) => type == typeof(PackSpecMaterialType) ? PackSpecMaterialType : null;

        /// <summary>
        /// Enum shape for CarrierTypeCode, in the same empty-member form as the other EnumOf
        /// shapes.
        /// </summary>
        public ITypeShape<CarrierTypeCode> CarrierTypeCode => __CarrierTypeCode ?? __Init_Singleton(ref __CarrierTypeCode, __Create_CarrierTypeCode());
        private ITypeShape<CarrierTypeCode> __Create_CarrierTypeCode() => EnumOf<CarrierTypeCode>();
        private ITypeShape? __Resolve_CarrierTypeCode(Type type) => type == typeof(CarrierTypeCode) ? CarrierTypeCode : null;

        /// <summary>
        /// EggSize shape, the one Product.EggSize points at.
        /// </summary>
        public ITypeShape<EggSize> EggSize => __EggSize ?? __Init_Singleton(ref __EggSize, __Create_EggSize());
        /// <summary>
        /// Id and Name, both flagged non-nullable.
        /// </summary>
        private ITypeShape<EggSize> __Create_EggSize() => ObjectOf(() => EggSize, () => new[]
        {
            Prop(EggSize, 0, "Id", Guid, static (ref EggSize o) => o.Id, static (ref EggSize o, Guid v) => o.Id = v, true),
            Prop(EggSize, 1, "Name", String, static (ref EggSize o) => o.Name, static (ref EggSize o, string v) => o.Name = v, true),
        });
        private ITypeShape? __Resolve_EggSize(Type type) => type == typeof(EggSize) ? EggSize : null;

        /// <summary>
        /// ProductionRunSupplyStatus as an object shape, constructor only.
        /// </summary>
        public ITypeShape<ProductionRunSupplyStatus> ProductionRunSupplyStatus => __ProductionRunSupplyStatus ?? __Init_Singleton(ref __ProductionRunSupplyStatus, __Create_ProductionRunSupplyStatus());
        private ITypeShape<ProductionRunSupplyStatus> __Create_ProductionRunSupplyStatus() => ObjectOf(() => ProductionRunSupplyStatus);
        private ITypeShape? __Resolve_ProductionRunSupplyStatus(Type type) => type == typeof(ProductionRunSupplyStatus) ? ProductionRunSupplyStatus : null;

        public ITypeShape<EggGraderEquipmentConsumable> EggGraderEquipmentConsumable => __EggGraderEquipmentConsumable ?? __Init_Singleton(ref __EggGraderEquipmentConsumable, __Create_EggGraderEquipmentConsumable());
        private ITypeShape<EggGraderEquipmentConsumable> __Create_EggGraderEquipmentConsumable() => ObjectOf(() => EggGraderEquipmentConsumable);
        private ITypeShape? __Resolve_EggGraderEquipmentConsumable(Type type) => type == typeof(EggGraderEquipmentConsumable) ? EggGraderEquipmentConsumable : null;

        /// <summary>
        /// EggGraderEquipment shape, constructor only, and the element of List_EggGraderEquipment.
        /// </summary>
        public ITypeShape<EggGraderEquipment> EggGraderEquipment => __EggGraderEquipment ?? __Init_Singleton(ref __EggGraderEquipment, __Create_EggGraderEquipment());
        private ITypeShape<EggGraderEquipment> __Create_EggGraderEquipment() => ObjectOf(() => EggGraderEquipment);
        private ITypeShape? __Resolve_EggGraderEquipment(Type type) => type == typeof(EggGraderEquipment) ? EggGraderEquipment : null;

        /// <summary>
        /// UomType enum shape; the UOM object shape does not reach it, since UOM lists only Id,
        /// Abbreviation and Code.
        /// </summary>
        public ITypeShape<UomType> UomType => __UomType ?? __Init_Singleton(ref __UomType, __Create_UomType());
        private ITypeShape<UomType> __Create_UomType() => EnumOf<UomType>();
        private ITypeShape? __Resolve_UomType(Type type) => type == typeof(UomType) ? UomType : null;

        /// <summary>
        /// One cached Guid leaf shape backs every non-null Id property, Lot.ProductId and, through
        /// NullableOf, Nullable_Guid.
        /// </summary>
        public ITypeShape<Guid> Guid => __Guid ?? __Init_Singleton(ref __Guid, __Create_Guid());
        private ITypeShape<Guid> __Create_Guid() => Value<Guid>();
        private ITypeShape? __Resolve_Guid(Type type) => type == typeof(Guid) ? Guid : null;

        /// <summary>
        /// Customer shape, described by two members.
        /// </summary>
        public ITypeShape<Customer> Customer => __Customer ?? __Init_Singleton(ref __Customer, __Create_Customer());
        /// <summary>
        /// Id and Name, both flagged non-nullable, the same pair as Supplier.
        /// </summary>
        private ITypeShape<Customer> __Create_Customer() => ObjectOf(() => Customer, () => new[]
        {
            Prop(Customer, 0, "Id", Guid, static (ref Customer o) => o.Id, static (ref Customer o, Guid v) => o.Id = v, true),
            Prop(Customer, 1, "Name", String, static (ref Customer o) => o.Name, static (ref Customer o, string v) => o.Name = v, true),
        });
        private ITypeShape? __Resolve_Customer(Type type) => type == typeof(Customer) ? Customer : null;

        /// <summary>
        /// TerminalPrinter shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<TerminalPrinter> TerminalPrinter => __TerminalPrinter ?? __Init_Singleton(ref __TerminalPrinter, __Create_TerminalPrinter());
        private ITypeShape<TerminalPrinter> __Create_TerminalPrinter() => ObjectOf(() => TerminalPrinter);
        private ITypeShape? __Resolve_TerminalPrinter(Type type) => type == typeof(TerminalPrinter) ? TerminalPrinter : null;

        /// <summary>
        /// EggGrade shape, the one Product.EggGrade points at.
        /// </summary>
        public ITypeShape<EggGrade> EggGrade => __EggGrade ?? __Init_Singleton(ref __EggGrade, __Create_EggGrade());
        private ITypeShape<EggGrade> __Create_EggGrade() => ObjectOf(() => EggGrade, () => new[]
        {
            Prop(EggGrade, 0, "Id", Guid, static (ref EggGrade o) => o.Id, static (ref EggGrade o, Guid v) => o.Id = v, true),
            Prop(EggGrade, 1, "Name", String, static (ref EggGrade o) => o.Name, static (ref EggGrade o, string v) => o.Name = v, true),
        });
        private ITypeShape? __Resolve_EggGrade(Type type) => type == typeof(EggGrade) ? EggGrade : null;

        /// <summary>
        /// HandlingUnit shape, constructor only; HandlingUnitProduct and HandlingUnitType have
        /// shapes of their own.
        /// </summary>
        public ITypeShape<HandlingUnit> HandlingUnit => __HandlingUnit ?? __Init_Singleton(ref __HandlingUnit, __Create_HandlingUnit());
        private ITypeShape<HandlingUnit> __Create_HandlingUnit() => ObjectOf(() => HandlingUnit);
        private ITypeShape? __Resolve_HandlingUnit(Type type) => type == typeof(HandlingUnit) ? HandlingUnit : null;

        /// <summary>
        /// TerminalScreen shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<TerminalScreen> TerminalScreen => __TerminalScreen ?? __Init_Singleton(ref __TerminalScreen, __Create_TerminalScreen());
        private ITypeShape<TerminalScreen> __Create_TerminalScreen() => ObjectOf(() => TerminalScreen);
        private ITypeShape? __Resolve_TerminalScreen(Type type) => type == typeof(TerminalScreen) ? TerminalScreen : null;

        /// <summary>
        /// Country shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<Country> Country => __Country ?? __Init_Singleton(ref __Country, __Create_Country());
        private ITypeShape<Country> __Create_Country() => ObjectOf(() => Country);
        private ITypeShape? __Resolve_Country(Type type) => type == typeof(Country) ? Country : null;

        /// <summary>
        /// DocumentStatus as an object shape; DocumentStatusChange has a separate one.
        /// </summary>
        public ITypeShape<DocumentStatus> DocumentStatus => __DocumentStatus ?? __Init_Singleton(ref __DocumentStatus, __Create_DocumentStatus());
        private ITypeShape<DocumentStatus> __Create_DocumentStatus() => ObjectOf(() => DocumentStatus);
        private ITypeShape? __Resolve_DocumentStatus(Type type) => type == typeof(DocumentStatus) ? DocumentStatus : null;

        /// <summary>
        /// Leaf shape for ulong.
        /// </summary>
        public ITypeShape<ulong> UInt64 => __UInt64 ?? __Init_Singleton(ref __UInt64, __Create_UInt64());
        private ITypeShape<ulong> __Create_UInt64() => Value<ulong>();
        private ITypeShape? __Resolve_UInt64(Type type) => type == typeof(ulong) ? UInt64 : null;

        public ITypeShape<EggGraderProduct> EggGraderProduct => __EggGraderProduct ?? __Init_Singleton(ref __EggGraderProduct, __Create_EggGraderProduct());
        private ITypeShape<EggGraderProduct> __Create_EggGraderProduct() => ObjectOf(() => EggGraderProduct);
        private ITypeShape? __Resolve_EggGraderProduct(Type type) => type == typeof(EggGraderProduct) ? EggGraderProduct : null;

        public ITypeShape<SupplierLayingHouse> SupplierLayingHouse => __SupplierLayingHouse ?? __Init_Singleton(ref __SupplierLayingHouse, __Create_SupplierLayingHouse());
        private ITypeShape<SupplierLayingHouse> __Create_SupplierLayingHouse() => ObjectOf(() => SupplierLayingHouse);
        private ITypeShape? __Resolve_SupplierLayingHouse(Type type) => type == typeof(SupplierLayingHouse) ? SupplierLayingHouse : null;

        /// <summary>
        /// Leaf shape for long, also the element of Nullable_Int64.
        /// </summary>
        public ITypeShape<long> Int64 => __Int64 ?? __Init_Singleton(ref __Int64, __Create_Int64());
        private ITypeShape<long> __Create_Int64() => Value<long>();
        private ITypeShape? __Resolve_Int64(Type type) => type == typeof(long) ? Int64 : null;

        /// <summary>
        /// Driver shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<Driver> Driver => __Driver ?? __Init_Singleton(ref __Driver, __Create_Driver());
        private ITypeShape<Driver> __Create_Driver() => ObjectOf(() => Driver);
        private ITypeShape? __Resolve_Driver(Type type) => type == typeof(Driver) ? Driver : null;

        /// <summary>
        /// ProductionBatch shape, the one reached through List_ProductionBatch.
        /// </summary>
        public ITypeShape<ProductionBatch> ProductionBatch => __ProductionBatch ?? __Init_Singleton(ref __ProductionBatch, __Create_ProductionBatch());
        /// <summary>
        /// Only Id is described, flagged non-nullable at position 0.
        /// </summary>
        private ITypeShape<ProductionBatch> __Create_ProductionBatch() => ObjectOf(() => ProductionBatch, () => new[]
        {
            Prop(ProductionBatch, 0, "Id", Guid, static (ref ProductionBatch o) => o.Id, static (ref ProductionBatch o, Guid v) => o.Id = v, true),
        });
        private ITypeShape? __Resolve_ProductionBatch(Type type) => type == typeof(ProductionBatch) ? ProductionBatch : null;

        /// <summary>
        /// TradeLot shape, the one Lot.TradeLot points at.
        /// </summary>
        public ITypeShape<TradeLot> TradeLot => __TradeLot ?? __Init_Singleton(ref __TradeLot, __Create_TradeLot());
        /// <summary>
        /// Id and Code, both flagged non-nullable; these are the two members the trade lot search
        /// window uses to remove duplicates, sort and filter.
        /// </summary>
        private ITypeShape<TradeLot> __Create_TradeLot() => ObjectOf(() => TradeLot, () => new[]
        {
            Prop(TradeLot, 0, "Id", Guid, static (ref TradeLot o) => o.Id, static (ref TradeLot o, Guid v) => o.Id = v, true),
            Prop(TradeLot, 1, "Code", String, static (ref TradeLot o) => o.Code, static (ref TradeLot o, string v) => o.Code = v, true),
        });
        private ITypeShape? __Resolve_TradeLot(Type type) => type == typeof(TradeLot) ? TradeLot : null;

        /// <summary>
        /// Leaf shape for bool, used for Location.IsVirtual and Lot.IsDeleted.
        /// </summary>
        public ITypeShape<bool> Boolean => __Boolean ?? __Init_Singleton(ref __Boolean, __Create_Boolean());
        private ITypeShape<bool> __Create_Boolean() => Value<bool>();
        private ITypeShape? __Resolve_Boolean(Type type) => type == typeof(bool) ? Boolean : null;

        /// <summary>
        /// PackSpecLevel shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<PackSpecLevel> PackSpecLevel => __PackSpecLevel ?? __Init_Singleton(ref __PackSpecLevel, __Create_PackSpecLevel());
        private ITypeShape<PackSpecLevel> __Create_PackSpecLevel() => ObjectOf(() => PackSpecLevel);
        private ITypeShape? __Resolve_PackSpecLevel(Type type) => type == typeof(PackSpecLevel) ? PackSpecLevel : null;

        /// <summary>
        /// Leaf shape for decimal, also the element of Nullable_Decimal.
        /// </summary>
        public ITypeShape<decimal> Decimal => __Decimal ?? __Init_Singleton(ref __Decimal, __Create_Decimal());
        private ITypeShape<decimal> __Create_Decimal() => Value<decimal>();
        private ITypeShape? __Resolve_Decimal(Type type) => type == typeof(decimal) ? Decimal : null;

        /// <summary>
        /// Location shape, reached through List_Location.
        /// </summary>
        public ITypeShape<Location> Location => __Location ?? __Init_Singleton(ref __Location, __Create_Location());
        /// <summary>
        /// Id and IsVirtual, both flagged non-nullable at positions 0 and 1.
        /// </summary>
        private ITypeShape<Location> __Create_Location() => ObjectOf(() => Location, () => new[]
        {
            Prop(Location, 0, "Id", Guid, static (ref Location o) => o.Id, static (ref Location o, Guid v) => o.Id = v, true),
            Prop(Location, 1, "IsVirtual", Boolean, static (ref Location o) => o.IsVirtual, static (ref Location o, bool v) => o.IsVirtual = v, true),
        });
        private ITypeShape? __Resolve_Location(Type type) => type == typeof(Location) ? Location : null;

        /// <summary>
        /// EggProductionSystem shape, the one Lot.EggProductionSystem points at.
        /// </summary>
        public ITypeShape<EggProductionSystem> EggProductionSystem => __EggProductionSystem ?? __Init_Singleton(ref __EggProductionSystem, __Create_EggProductionSystem());
        /// <summary>
        /// Id and Name, both flagged non-nullable.
        /// </summary>
        private ITypeShape<EggProductionSystem> __Create_EggProductionSystem() => ObjectOf(() => EggProductionSystem, () => new[]
        {
            Prop(EggProductionSystem, 0, "Id", Guid, static (ref EggProductionSystem o) => o.Id, static (ref EggProductionSystem o, Guid v) => o.Id = v, true),
            Prop(EggProductionSystem, 1, "Name", String, static (ref EggProductionSystem o) => o.Name, static (ref EggProductionSystem o, string v) => o.Name = v, true),
        });
        private ITypeShape? __Resolve_EggProductionSystem(Type type) => type == typeof(EggProductionSystem) ? EggProductionSystem : null;

        /// <summary>
        /// Lot shape, with the longest property list in the class.
        /// </summary>
        public ITypeShape<Lot> Lot => __Lot ?? __Init_Singleton(ref __Lot, __Create_Lot());
        /// <summary>
        /// Thirteen members at positions 0 to 12. Id uses Nullable_Guid; ProductId, LotTypeId and
        /// IsDeleted are flagged non-nullable; Code, SupplierLotCode and EggProducerCode are
        /// strings not flagged, and Product, TradeLot and EggProductionSystem are references not
        /// flagged, so each may be null despite the ! in its getter. The three dates use
        /// Nullable_DateTime. TradeLot, LotTypeId and IsDeleted are the members the lot query
        /// filters on.
        /// </summary>
        private ITypeShape<Lot> __Create_Lot() => ObjectOf(() => Lot, () => new[]
        {
            Prop(Lot, 0, "Id", Nullable_Guid, static (ref Lot o) => o.Id!, static (ref Lot o, Guid? v) => o.Id = v),
            Prop(Lot, 1, "Code", String, static (ref Lot o) => o.Code!, static (ref Lot o, string v) => o.Code = v),
            Prop(Lot, 2, "ProductId", Guid, static (ref Lot o) => o.ProductId, static (ref Lot o, Guid v) => o.ProductId = v, true),
            Prop(Lot, 3, "Product", Product, static (ref Lot o) => o.Product!, static (ref Lot o, Product v) => o.Product = v),
            Prop(Lot, 4, "TradeLot", TradeLot, static (ref Lot o) => o.TradeLot!, static (ref Lot o, TradeLot v) => o.TradeLot = v),
            Prop(Lot, 5, "LotTypeId", Int32, static (ref Lot o) => o.LotTypeId, static (ref Lot o, int v) => o.LotTypeId = v, true),
            Prop(Lot, 6, "SupplierLotCode", String, static (ref Lot o) => o.SupplierLotCode!, static (ref Lot o, string v) => o.SupplierLotCode = v),
            Prop(Lot, 7, "EggProductionSystem", EggProductionSystem, static (ref Lot o) => o.EggProductionSystem!, static (ref Lot o, EggProductionSystem v) => o.EggProductionSystem = v),
            Prop(Lot, 8, "EggProducerCode", String, static (ref Lot o) => o.EggProducerCode!, static (ref Lot o, string v) => o.EggProducerCode = v),
            Prop(Lot, 9, "LayDate", Nullable_DateTime, static (ref Lot o) => o.LayDate!, static (ref Lot o, DateTime? v) => o.LayDate = v),
            Prop(Lot, 10, "ProductionDate", Nullable_DateTime, static (ref Lot o) => o.ProductionDate!, static (ref Lot o, DateTime? v) => o.ProductionDate = v),
            Prop(Lot, 11, "BestBeforeDate", Nullable_DateTime, static (ref Lot o) => o.BestBeforeDate!, static (ref Lot o, DateTime? v) => o.BestBeforeDate = v),
            Prop(Lot, 12, "IsDeleted", Boolean, static (ref Lot o) => o.IsDeleted, static (ref Lot o, bool v) => o.IsDeleted = v, true),
        });
        /// <summary>
        /// Matches typeof(Lot) alone.
        /// </summary>
        private ITypeShape? __Resolve_Lot(Type type) => type == typeof(Lot) ? Lot : null;

        /// <summary>
        /// DocumentLineAllocation shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<DocumentLineAllocation> DocumentLineAllocation => __DocumentLineAllocation ?? __Init_Singleton(ref __DocumentLineAllocation, __Create_DocumentLineAllocation());
        private ITypeShape<DocumentLineAllocation> __Create_DocumentLineAllocation() => ObjectOf(() => DocumentLineAllocation);
        private ITypeShape? __Resolve_DocumentLineAllocation(Type type) => type == typeof(DocumentLineAllocation) ? DocumentLineAllocation : null;

        /// <summary>
        /// EggGrader shape; the EggGraderType, equipment, product and laying house types each have
        /// their own shape, not linked from this one.
        /// </summary>
        public ITypeShape<EggGrader> EggGrader => __EggGrader ?? __Init_Singleton(ref __EggGrader, __Create_EggGrader());
        private ITypeShape<EggGrader> __Create_EggGrader() => ObjectOf(() => EggGrader);
        private ITypeShape? __Resolve_EggGrader(Type type) => type == typeof(EggGrader) ? EggGrader : null;

        /// <summary>
        /// EggGraderLayingHouse shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<EggGraderLayingHouse> EggGraderLayingHouse => __EggGraderLayingHouse ?? __Init_Singleton(ref __EggGraderLayingHouse, __Create_EggGraderLayingHouse());
        private ITypeShape<EggGraderLayingHouse> __Create_EggGraderLayingHouse() => ObjectOf(() => EggGraderLayingHouse);
        private ITypeShape? __Resolve_EggGraderLayingHouse(Type type) => type == typeof(EggGraderLayingHouse) ? EggGraderLayingHouse : null;

        /// <summary>
        /// Vehicle shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<Vehicle> Vehicle => __Vehicle ?? __Init_Singleton(ref __Vehicle, __Create_Vehicle());
        private ITypeShape<Vehicle> __Create_Vehicle() => ObjectOf(() => Vehicle);
        private ITypeShape? __Resolve_Vehicle(Type type) => type == typeof(Vehicle) ? Vehicle : null;

        /// <summary>
        /// PackSpec shape; its levels, materials, warehouses, products and operation types are
        /// separate shapes not linked from it.
        /// </summary>
        public ITypeShape<PackSpec> PackSpec => __PackSpec ?? __Init_Singleton(ref __PackSpec, __Create_PackSpec());
        private ITypeShape<PackSpec> __Create_PackSpec() => ObjectOf(() => PackSpec);
        private ITypeShape? __Resolve_PackSpec(Type type) => type == typeof(PackSpec) ? PackSpec : null;

        /// <summary>
        /// OperationTypeCode as an int-backed enum shape; OperationType is a separate object shape.
        /// </summary>
        public ITypeShape<OperationTypeCode> OperationTypeCode => __OperationTypeCode ?? __Init_Singleton(ref __OperationTypeCode, __Create_OperationTypeCode());
        private ITypeShape<OperationTypeCode> __Create_OperationTypeCode() => EnumOf<OperationTypeCode>();
        private ITypeShape? __Resolve_OperationTypeCode(Type type) => type == typeof(OperationTypeCode) ? OperationTypeCode : null;

        /// <summary>
        /// Terminal shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<Terminal> Terminal => __Terminal ?? __Init_Singleton(ref __Terminal, __Create_Terminal());
        private ITypeShape<Terminal> __Create_Terminal() => ObjectOf(() => Terminal);
        private ITypeShape? __Resolve_Terminal(Type type) => type == typeof(Terminal) ? Terminal : null;

        /// <summary>
        /// DocumentProductionBatch shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<DocumentProductionBatch> DocumentProductionBatch => __DocumentProductionBatch ?? __Init_Singleton(ref __DocumentProductionBatch, __Create_DocumentProductionBatch());
        private ITypeShape<DocumentProductionBatch> __Create_DocumentProductionBatch() => ObjectOf(() => DocumentProductionBatch);
        private ITypeShape? __Resolve_DocumentProductionBatch(Type type) => type == typeof(DocumentProductionBatch) ? DocumentProductionBatch : null;

        /// <summary>
        /// DocumentType as an object shape; Document.DocumentTypeId is described as a plain int,
        /// not through this shape.
        /// </summary>
        public ITypeShape<DocumentType> DocumentType => __DocumentType ?? __Init_Singleton(ref __DocumentType, __Create_DocumentType());
        private ITypeShape<DocumentType> __Create_DocumentType() => ObjectOf(() => DocumentType);
        private ITypeShape? __Resolve_DocumentType(Type type) => type == typeof(DocumentType) ? DocumentType : null;

        /// <summary>
        /// PackSpecOperationType shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<PackSpecOperationType> PackSpecOperationType => __PackSpecOperationType ?? __Init_Singleton(ref __PackSpecOperationType, __Create_PackSpecOperationType());
        private ITypeShape<PackSpecOperationType> __Create_PackSpecOperationType() => ObjectOf(() => PackSpecOperationType);
        private ITypeShape? __Resolve_PackSpecOperationType(Type type) => type == typeof(PackSpecOperationType) ? PackSpecOperationType : null;

        /// <summary>
        /// StockMovementType as an int-backed enum shape, also the element of
        /// Nullable_StockMovementType.
        /// </summary>
        public ITypeShape<StockMovementType> StockMovementType => __StockMovementType ?? __Init_Singleton(ref __StockMovementType, __Create_StockMovementType());
        private ITypeShape<StockMovementType> __Create_StockMovementType() => EnumOf<StockMovementType>();
        private ITypeShape? __Resolve_StockMovementType(Type type) => type == typeof(StockMovementType) ? StockMovementType : null;

        /// <summary>
        /// ProductSupplier shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductSupplier> ProductSupplier => __ProductSupplier ?? __Init_Singleton(ref __ProductSupplier, __Create_ProductSupplier());
        private ITypeShape<ProductSupplier> __Create_ProductSupplier() => ObjectOf(() => ProductSupplier);
        private ITypeShape? __Resolve_ProductSupplier(Type type) => type == typeof(ProductSupplier) ? ProductSupplier : null;

        public ITypeShape<ProductHandlingUnitTypeMapping> ProductHandlingUnitTypeMapping => __ProductHandlingUnitTypeMapping ?? __Init_Singleton(ref __ProductHandlingUnitTypeMapping, __Create_ProductHandlingUnitTypeMapping());
        private ITypeShape<ProductHandlingUnitTypeMapping> __Create_ProductHandlingUnitTypeMapping() => ObjectOf(() => ProductHandlingUnitTypeMapping);
        private ITypeShape? __Resolve_ProductHandlingUnitTypeMapping(Type type) => type == typeof(ProductHandlingUnitTypeMapping) ? ProductHandlingUnitTypeMapping : null;

        /// <summary>
        /// EggDefect shape, the one Product.EggDefect points at.
        /// </summary>
        public ITypeShape<EggDefect> EggDefect => __EggDefect ?? __Init_Singleton(ref __EggDefect, __Create_EggDefect());
        /// <summary>
        /// Like EggGrade and EggSize, only Id and Name, both flagged non-nullable.
        /// </summary>
        private ITypeShape<EggDefect> __Create_EggDefect() => ObjectOf(() => EggDefect, () => new[]
        {
            Prop(EggDefect, 0, "Id", Guid, static (ref EggDefect o) => o.Id, static (ref EggDefect o, Guid v) => o.Id = v, true),
            Prop(EggDefect, 1, "Name", String, static (ref EggDefect o) => o.Name, static (ref EggDefect o, string v) => o.Name = v, true),
        });
        private ITypeShape? __Resolve_EggDefect(Type type) => type == typeof(EggDefect) ? EggDefect : null;

        /// <summary>
        /// ProductionRunSupplyBatch shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductionRunSupplyBatch> ProductionRunSupplyBatch => __ProductionRunSupplyBatch ?? __Init_Singleton(ref __ProductionRunSupplyBatch, __Create_ProductionRunSupplyBatch());
        private ITypeShape<ProductionRunSupplyBatch> __Create_ProductionRunSupplyBatch() => ObjectOf(() => ProductionRunSupplyBatch);
        private ITypeShape? __Resolve_ProductionRunSupplyBatch(Type type) => type == typeof(ProductionRunSupplyBatch) ? ProductionRunSupplyBatch : null;

        /// <summary>
        /// ProductionRun shape; its status, products, supplies and boxes have shapes of their own,
        /// not linked from it.
        /// </summary>
        public ITypeShape<ProductionRun> ProductionRun => __ProductionRun ?? __Init_Singleton(ref __ProductionRun, __Create_ProductionRun());
        private ITypeShape<ProductionRun> __Create_ProductionRun() => ObjectOf(() => ProductionRun);
        private ITypeShape? __Resolve_ProductionRun(Type type) => type == typeof(ProductionRun) ? ProductionRun : null;

        /// <summary>
        /// HandlingUnitIdentifierScheme as an int-backed enum shape with no member names.
        /// </summary>
        public ITypeShape<HandlingUnitIdentifierScheme> HandlingUnitIdentifierScheme => __HandlingUnitIdentifierScheme ?? __Init_Singleton(ref __HandlingUnitIdentifierScheme, __Create_HandlingUnitIdentifierScheme());
        private ITypeShape<HandlingUnitIdentifierScheme> __Create_HandlingUnitIdentifierScheme() => EnumOf<HandlingUnitIdentifierScheme>();
        private ITypeShape? __Resolve_HandlingUnitIdentifierScheme(Type type) => type == typeof(HandlingUnitIdentifierScheme) ? HandlingUnitIdentifierScheme : null;

        /// <summary>
        /// DocumentLineType as an int-backed enum shape.
        /// </summary>
        public ITypeShape<DocumentLineType> DocumentLineType => __DocumentLineType ?? __Init_Singleton(ref __DocumentLineType, __Create_DocumentLineType());
        private ITypeShape<DocumentLineType> __Create_DocumentLineType() => EnumOf<DocumentLineType>();
        private ITypeShape? __Resolve_DocumentLineType(Type type) => type == typeof(DocumentLineType) ? DocumentLineType : null;

        /// <summary>
        /// UOM shape, used both for List_UOM elements and for Product.MeasurementUnit.
        /// </summary>
        public ITypeShape<UOM> UOM => __UOM ?? __Init_Singleton(ref __UOM, __Create_UOM());
        /// <summary>
        /// Id, Abbreviation and Code, all flagged non-nullable at positions 0 to 2.
        /// </summary>
        private ITypeShape<UOM> __Create_UOM() => ObjectOf(() => UOM, () => new[]
        {
            Prop(UOM, 0, "Id", Guid, static (ref UOM o) => o.Id, static (ref UOM o, Guid v) => o.Id = v, true),
            Prop(UOM, 1, "Abbreviation", String, static (ref UOM o) => o.Abbreviation, static (ref UOM o, string v) => o.Abbreviation = v, true),
            Prop(UOM, 2, "Code", String, static (ref UOM o) => o.Code, static (ref UOM o, string v) => o.Code = v, true),
        });

        /// <summary>
        /// LotType as an object shape; Lot describes its type only through the int LotTypeId.
        /// </summary>
        public ITypeShape<LotType> LotType => __LotType ?? __Init_Singleton(ref __LotType, __Create_LotType());
        private ITypeShape<LotType> __Create_LotType() => ObjectOf(() => LotType);

        /// <summary>
        /// ProductionRunStatus shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductionRunStatus> ProductionRunStatus => __ProductionRunStatus ?? __Init_Singleton(ref __ProductionRunStatus, __Create_ProductionRunStatus());
        private ITypeShape<ProductionRunStatus> __Create_ProductionRunStatus() => ObjectOf(() => ProductionRunStatus);

        /// <summary>
        /// User shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<User> User => __User ?? __Init_Singleton(ref __User, __Create_User());
        private ITypeShape<User> __Create_User() => ObjectOf(() => User);

        /// <summary>
        /// Leaf shape for int, used for Document.DocumentTypeId and Lot.LotTypeId, as the element
        /// of Nullable_Int32 and as the underlying type of every EnumOf shape.
        /// </summary>
        public ITypeShape<int> Int32 => __Int32 ?? __Init_Singleton(ref __Int32, __Create_Int32());
        private ITypeShape<int> __Create_Int32() => Value<int>();

        /// <summary>
        /// PackagingMaterialAllocation shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<PackagingMaterialAllocation> PackagingMaterialAllocation => __PackagingMaterialAllocation ?? __Init_Singleton(ref __PackagingMaterialAllocation, __Create_PackagingMaterialAllocation());
        private ITypeShape<PackagingMaterialAllocation> __Create_PackagingMaterialAllocation() => ObjectOf(() => PackagingMaterialAllocation);

        /// <summary>
        /// EggGraderProductMapping shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<EggGraderProductMapping> EggGraderProductMapping => __EggGraderProductMapping ?? __Init_Singleton(ref __EggGraderProductMapping, __Create_EggGraderProductMapping());
        private ITypeShape<EggGraderProductMapping> __Create_EggGraderProductMapping() => ObjectOf(() => EggGraderProductMapping);

        /// <summary>
        /// Series shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<Series> Series => __Series ?? __Init_Singleton(ref __Series, __Create_Series());
        private ITypeShape<Series> __Create_Series() => ObjectOf(() => Series);

        /// <summary>
        /// string gets a leaf shape like the numeric types, so it is described as a single value;
        /// it backs Name, Code, Barcode, Abbreviation and the string members of Lot.
        /// </summary>
        public ITypeShape<string> String => __String ?? __Init_Singleton(ref __String, __Create_String());
        private ITypeShape<string> __Create_String() => Value<string>();

        /// <summary>
        /// CarrierType as an object shape, separate from the CarrierTypeCode enum shape.
        /// </summary>
        public ITypeShape<CarrierType> CarrierType => __CarrierType ?? __Init_Singleton(ref __CarrierType, __Create_CarrierType());
        private ITypeShape<CarrierType> __Create_CarrierType() => ObjectOf(() => CarrierType);

        /// <summary>
        /// DocumentStatusChange shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<DocumentStatusChange> DocumentStatusChange => __DocumentStatusChange ?? __Init_Singleton(ref __DocumentStatusChange, __Create_DocumentStatusChange());
        private ITypeShape<DocumentStatusChange> __Create_DocumentStatusChange() => ObjectOf(() => DocumentStatusChange);

        /// <summary>
        /// PackSpecMaterial shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<PackSpecMaterial> PackSpecMaterial => __PackSpecMaterial ?? __Init_Singleton(ref __PackSpecMaterial, __Create_PackSpecMaterial());
        private ITypeShape<PackSpecMaterial> __Create_PackSpecMaterial() => ObjectOf(() => PackSpecMaterial);

        /// <summary>
        /// Leaf shape for DateTime, also the element of Nullable_DateTime.
        /// </summary>
        public ITypeShape<DateTime> DateTime => __DateTime ?? __Init_Singleton(ref __DateTime, __Create_DateTime());
        private ITypeShape<DateTime> __Create_DateTime() => Value<DateTime>();

        /// <summary>
        /// BOMLine shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<BOMLine> BOMLine => __BOMLine ?? __Init_Singleton(ref __BOMLine, __Create_BOMLine());
        private ITypeShape<BOMLine> __Create_BOMLine() => ObjectOf(() => BOMLine);

        /// <summary>
        /// ProductPackagingLine shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductPackagingLine> ProductPackagingLine => __ProductPackagingLine ?? __Init_Singleton(ref __ProductPackagingLine, __Create_ProductPackagingLine());
        private ITypeShape<ProductPackagingLine> __Create_ProductPackagingLine() => ObjectOf(() => ProductPackagingLine);

        /// <summary>
        /// OperationType shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<OperationType> OperationType => __OperationType ?? __Init_Singleton(ref __OperationType, __Create_OperationType());
        private ITypeShape<OperationType> __Create_OperationType() => ObjectOf(() => OperationType);

        /// <summary>
        /// UOMCategory shape, not reached from the UOM shape, which lists no category.
        /// </summary>
        public ITypeShape<UOMCategory> UOMCategory => __UOMCategory ?? __Init_Singleton(ref __UOMCategory, __Create_UOMCategory());
        private ITypeShape<UOMCategory> __Create_UOMCategory() => ObjectOf(() => UOMCategory);

        /// <summary>
        /// TerminalTemplateScreen shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<TerminalTemplateScreen> TerminalTemplateScreen => __TerminalTemplateScreen ?? __Init_Singleton(ref __TerminalTemplateScreen, __Create_TerminalTemplateScreen());
        private ITypeShape<TerminalTemplateScreen> __Create_TerminalTemplateScreen() => ObjectOf(() => TerminalTemplateScreen);

        /// <summary>
        /// SupplierProductType shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<SupplierProductType> SupplierProductType => __SupplierProductType ?? __Init_Singleton(ref __SupplierProductType, __Create_SupplierProductType());
        private ITypeShape<SupplierProductType> __Create_SupplierProductType() => ObjectOf(() => SupplierProductType);

        /// <summary>
        /// EggProducerType as an object shape, separate from the EggProducerTypeCode enum shape.
        /// </summary>
        public ITypeShape<EggProducerType> EggProducerType => __EggProducerType ?? __Init_Singleton(ref __EggProducerType, __Create_EggProducerType());
        private ITypeShape<EggProducerType> __Create_EggProducerType() => ObjectOf(() => EggProducerType);

        /// <summary>
        /// LocationType shape, not reached from Location, which lists only Id and IsVirtual.
        /// </summary>
        public ITypeShape<LocationType> LocationType => __LocationType ?? __Init_Singleton(ref __LocationType, __Create_LocationType());
        private ITypeShape<LocationType> __Create_LocationType() => ObjectOf(() => LocationType);

        /// <summary>
        /// CustomerAddress shape, not reached from Customer, which lists only Id and Name.
        /// </summary>
        public ITypeShape<CustomerAddress> CustomerAddress => __CustomerAddress ?? __Init_Singleton(ref __CustomerAddress, __Create_CustomerAddress());
        private ITypeShape<CustomerAddress> __Create_CustomerAddress() => ObjectOf(() => CustomerAddress);

        /// <summary>
        /// TerminalDocumentTemplateRule shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<TerminalDocumentTemplateRule> TerminalDocumentTemplateRule => __TerminalDocumentTemplateRule ?? __Init_Singleton(ref __TerminalDocumentTemplateRule, __Create_TerminalDocumentTemplateRule());
        private ITypeShape<TerminalDocumentTemplateRule> __Create_TerminalDocumentTemplateRule() => ObjectOf(() => TerminalDocumentTemplateRule);

        /// <summary>
        /// Employee shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<Employee> Employee => __Employee ?? __Init_Singleton(ref __Employee, __Create_Employee());
        private ITypeShape<Employee> __Create_Employee() => ObjectOf(() => Employee);

        /// <summary>
        /// ProductType shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<ProductType> ProductType => __ProductType ?? __Init_Singleton(ref __ProductType, __Create_ProductType());
        private ITypeShape<ProductType> __Create_ProductType() => ObjectOf(() => ProductType);

        /// <summary>
        /// PropertyRequirement as an int-backed enum shape with no member names.
        /// </summary>
        public ITypeShape<PropertyRequirement> PropertyRequirement => __PropertyRequirement ?? __Init_Singleton(ref __PropertyRequirement, __Create_PropertyRequirement());
        private ITypeShape<PropertyRequirement> __Create_PropertyRequirement() => EnumOf<PropertyRequirement>();

        /// <summary>
        /// InfeedTypeCode enum shape, also the element of Nullable_InfeedTypeCode.
        /// </summary>
        public ITypeShape<InfeedTypeCode> InfeedTypeCode => __InfeedTypeCode ?? __Init_Singleton(ref __InfeedTypeCode, __Create_InfeedTypeCode());
        private ITypeShape<InfeedTypeCode> __Create_InfeedTypeCode() => EnumOf<InfeedTypeCode>();

        /// <summary>
        /// BOM shape; its lines have the separate BOMLine shape.
        /// </summary>
        public ITypeShape<BOM> BOM => __BOM ?? __Init_Singleton(ref __BOM, __Create_BOM());
        private ITypeShape<BOM> __Create_BOM() => ObjectOf(() => BOM);

        /// <summary>
        /// TerminalTemplate shape: creatable, with no members described.
        /// </summary>
        public ITypeShape<TerminalTemplate> TerminalTemplate => __TerminalTemplate ?? __Init_Singleton(ref __TerminalTemplate, __Create_TerminalTemplate());
        private ITypeShape<TerminalTemplate> __Create_TerminalTemplate() => ObjectOf(() => TerminalTemplate);

        /// <summary>
        /// ProductionRunProductBatch shape, the element of List_ProductionRunProductBatch.
        /// </summary>
        public ITypeShape<ProductionRunProductBatch> ProductionRunProductBatch => __ProductionRunProductBatch ?? __Init_Singleton(ref __ProductionRunProductBatch, __Create_ProductionRunProductBatch());
        private ITypeShape<ProductionRunProductBatch> __Create_ProductionRunProductBatch() => ObjectOf(() => ProductionRunProductBatch);

        /// <summary>
        /// EggProducerTypeCode enum shape, also the element of Nullable_EggProducerTypeCode.
        /// </summary>
        public ITypeShape<EggProducerTypeCode> EggProducerTypeCode => __EggProducerTypeCode ?? __Init_Singleton(ref __EggProducerTypeCode, __Create_EggProducerTypeCode());
        private ITypeShape<EggProducerTypeCode> __Create_EggProducerTypeCode() => EnumOf<EggProducerTypeCode>();

        /// <summary>
        /// ProductionState shape, constructor only, and the last shape the class defines.
        /// </summary>
        public ITypeShape<ProductionState> ProductionState => __ProductionState ?? __Init_Singleton(ref __ProductionState, __Create_ProductionState());
        private ITypeShape<ProductionState> __Create_ProductionState() => ObjectOf(() => ProductionState);
    }
}
