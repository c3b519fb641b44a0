/*
 * Pins the display rules of a traceability tree node and of a mass balance line without any
 * database. Each test builds the object in memory and compares its computed strings and flags with
 * fixed expectations.
 */
using System.Globalization;
using Backoffice.UI.ViewModels;
using Data.Entities.Enums;
using Shared.Common.Entities;

namespace Backoffice.Tests;

public class NodeRulesTests
{
    /// <summary>
    /// The invariant culture is set before any formatting, so the decimal point in expected strings
    /// such as "92.0 %" holds on every machine.
    /// </summary>
    public NodeRulesTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    /// <summary>
    /// The cases expect the reference to depend on the kind. A component shows its product name, or
    /// the node Name when that name is empty. A lot shows its lot code, a production shows its
    /// document barcode, and a trade lot falls back to Name.
    /// </summary>
    [Theory]
    [InlineData("Componente", "Ovos L", "Ovos L")]
    [InlineData("Componente", "", "name")]
    [InlineData("Lote", "", "LOT-1")]
    [InlineData("Produção", "", "LP-7")]
    [InlineData("TradeLot", "", "name")]
    public void Reference_follows_the_kind(string kind, string productName, string expected)
    {
        // A document is attached only for the production kind, so no other kind can pick up the
        // barcode by accident.
        var node = new TraceabilityLotInv
        {
            Name = "name",
            Kind = kind,
            Product = new Product { Name = productName },
            Lot = new Lot { Code = "LOT-1" },
            Document = kind == "Produção" ? new Document { Barcode = "LP-7" } : null
        };

        Assert.Equal(expected, node.Reference);
    }

    /// <summary>
    /// The sign comes from the direction, not from the stored quantity. Out and Debit give minus
    /// whether the quantity is 5 or -5, Credit turns -5 into +5, and with no direction a positive
    /// quantity keeps its plus.
    /// </summary>
    [Theory]
    [InlineData(StockMovementDirection.Out, 5, "-5 kg")]
    [InlineData(StockMovementDirection.Debit, -5, "-5 kg")]
    [InlineData(StockMovementDirection.Credit, -5, "+5 kg")]
    [InlineData(null, 5, "+5 kg")]
    public void Signed_quantity_comes_from_the_direction(StockMovementDirection? direction, int quantity, string expected)
    {
        var node = new TraceabilityLotInv { Name = "n", Quantity = quantity, MovementDirection = direction, UOM = new UOM { Abbreviation = "kg" } };

        Assert.Equal(expected, node.SignedQuantityDisplay);
        // FormattedQuantity keeps the raw sign instead and shows a negative quantity in
        // parentheses, so -5 becomes "(5) kg".
        Assert.Equal(quantity < 0 ? "(5) kg" : "5 kg", node.FormattedQuantity);
    }

    [Fact]
    public void Zero_quantity_shows_empty_but_signed_shows_zero()
    {
        // Quantity stays at its default of zero, and no unit is set.
        var node = new TraceabilityLotInv { Name = "n", MovementDirection = StockMovementDirection.Output };

        // A zero quantity formats as empty, while the signed form still shows a bare "0" with no
        // sign.
        Assert.Equal(string.Empty, node.FormattedQuantity);
        Assert.Equal("0", node.SignedQuantityDisplay);
    }

    [Fact]
    public void Lot_parameter_flags()
    {
        // An industry-egg lot type alone marks the lot as egg related, but it raises no parameter
        // flag.
        var none = new TraceabilityLotInv { Name = "n", Lot = new Lot { LotTypeId = LotType.IndustryEggId } };
        var laid = new TraceabilityLotInv { Name = "n", Lot = new Lot { LayDate = new DateTime(2026, 1, 2) } };
        var commercial = new TraceabilityLotInv { Name = "n", Lot = new Lot { BestBeforeDate = new DateTime(2026, 2, 1) } };

        Assert.True(none.IsEggRelatedLot);
        Assert.False(none.HasEggSpecificParameters);
        Assert.False(none.HasAnyParameters);
        Assert.True(laid.HasLayDate && laid.IsEggRelatedLot && laid.HasEggSpecificParameters && laid.HasAnyParameters);
        Assert.False(laid.HasCommercialDates);
        Assert.True(commercial.HasBestBeforeDate && commercial.HasCommercialDates && commercial.HasAnyParameters);
        // A best-before date alone implies neither a production date nor an egg-related lot.
        Assert.False(commercial.HasProductionDate || commercial.IsEggRelatedLot);
        // A node with no lot at all has no parameters.
        Assert.False(new TraceabilityLotInv { Name = "n" }.HasAnyParameters);
    }

    [Fact]
    public void Mass_balance_line_signs_delta_and_shows_yield()
    {
        // The arguments are unit, input and output. The delta is output minus input, 92 - 100 =
        // -8, and the yield is 92 / 100 shown with one decimal.
        var line = new MassBalanceLineVM("kg", 100m, 92m);

        Assert.Equal(-8m, line.DeltaQuantity);
        Assert.Equal("-8 kg", line.DeltaDisplay);
        Assert.Equal("92.0 %", line.YieldDisplay);
        Assert.Equal("kg: Entradas 100 kg · Saídas 92 kg · Δ -8 kg · Rendimento 92.0 %", line.Summary);
    }

    [Fact]
    public void Mass_balance_line_without_input_has_no_yield()
    {
        // With zero input there is no yield ratio, so the summary leaves out the yield part. The
        // empty unit drops the unit suffix from every amount, and the delta of +40 keeps an
        // explicit plus.
        var line = new MassBalanceLineVM("", 0m, 40m);

        Assert.False(line.HasYield);
        Assert.Null(line.YieldRatio);
        Assert.Equal(string.Empty, line.YieldDisplay);
        Assert.Equal(": Entradas 0 · Saídas 40 · Δ +40", line.Summary);
    }
}
