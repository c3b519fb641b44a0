/*
 * Tests TraceabilityClaudeVM against a Plant fixture, mostly seeded by SeedEggRun. Setting
 * SearchCode starts a trace, and each test then polls Plant.Until until Items or the mass balance
 * settle and IsBusy clears. The tests cover forward tracing from a raw lot to output lots and
 * shipments, narrowing a code that covers several products, per-document mass balance in base
 * units, the yield fallback when no input is an egg product, and the date range filter.
 */
using System.Globalization;
using Backoffice.UI.Enums;
using Backoffice.UI.ViewModels;
using Shared.Common.Entities;

namespace Backoffice.Tests;

public class ClaudeTraceTests
{
    /// <summary>
    /// The invariant culture gives the expected decimal points in strings such as "98.0%" and "-600
    /// kg"; a culture that writes commas would fail these checks.
    /// </summary>
    public ClaudeTraceTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    [Fact]
    public async Task Forward_trace_follows_consuming_productions_to_their_output_lots_and_shipments()
    {
        using var plant = new Plant();
        var run = plant.SeedEggRun();
        // EX-2 books the same 100 kg out of the store and into the customer.
        var ex2 = Plant.Doc("EX-2", DocumentType.EXId);
        plant.Move(ex2, run.Liquid, 100, Plant.D4, plant.Kg, direction: Data.Entities.Enums.StockMovementDirection.Output);
        plant.Move(ex2, run.Liquid, 100, Plant.D4, plant.Kg, consumed: true);
        plant.Save();
        var vm = await plant.Screen<TraceabilityClaudeVM>();

        vm.IsForward = true;
        vm.SearchCode = "RAW-1";
        // The tree is only complete once IsBusy has cleared as well, so the test waits on both
        // conditions.
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);

        var lp = Assert.Single(vm.Items[0].Children);
        Assert.Equal(("LP-1", "Produção", 100m), (lp.Name, lp.Kind, lp.Quantity));
        // LP-1 produces two output lots. SH-1 has no later movements, so it has no children.
        Assert.Equal(["FP-1", "SH-1"], lp.Children.Select(x => x.Name).Order());
        Assert.Empty(lp.Child("SH-1").Children);
        var shipment = lp.Child("FP-1").Child("EX-1");
        Assert.Equal(("EX-1", "Expedição", "Mercado", "-600 kg"), (shipment.Name, shipment.Kind, shipment.DestinationName, shipment.SignedQuantityDisplay));
        // EX-2 books 100 kg twice, once as Output and once consumed, yet the node shows -100 kg
        // rather than -200 kg, so the pair counts once.
        Assert.Equal("-100 kg", lp.Child("FP-1").Child("EX-2").SignedQuantityDisplay);
    }

    [Fact]
    public async Task Product_filter_narrows_a_code_that_covers_several_products()
    {
        using var plant = new Plant();
        var run = plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityClaudeVM>();

        vm.SearchCode = "TL-9";
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);
        Assert.True(vm.CanSelectProduct);
        Assert.Equal(["Cascas", "Ovo líquido", "Todos"], vm.ProductOptions.Select(x => x.Name).Order());
        Assert.Equal(2, vm.Items[0].Children.Count);

        vm.SelectedProductOption = vm.ProductOptions.Single(x => x.Id == run.Shells.Product!.Id);
        // Changing the selected option reruns the trace, so the test waits for the root to drop to
        // one child.
        await Plant.Until(() => vm.Items.Count == 1 && vm.Items[0].Children.Count == 1);
        Assert.Equal("SH-1", vm.Items[0].Children[0].Name);
        Assert.Contains("Produto: Cascas", vm.ScopeSummary);
    }

    [Fact]
    public async Task Mass_balance_entry_per_production_document_in_base_units()
    {
        using var plant = new Plant();
        plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityClaudeVM>();

        vm.SearchCode = "FP-1";
        await Plant.Until(() => vm.HasMassBalance && !vm.IsBusy);

        // 100 boxes of 10 eggs and 10 cartons (no factor) in; the whole document's outputs, shells included.
        var entry = Assert.Single(vm.MassBalanceEntries);
        // Inputs are 100 boxes times 10 eggs plus 10 cartons at no factor, which is 1010. Egg
        // inputs leave out the cartons, giving 1000. Outputs are 930 + 50 = 980, and yield is 980
        // / 1000 = 98.0%.
        Assert.Equal(("LP-1", Plant.D2, 1010m, 1000m, 980m, 98.0m),
            (entry.DocumentCode, entry.Date, entry.InputsBase, entry.EggInputsBase, entry.OutputsBase, entry.YieldPct));
        // Each coefficient is the output's base quantity over the egg inputs: 930 / 1000 = 93% and
        // 50 / 1000 = 5%.
        Assert.Equal(
            [("Ovo líquido", "OVO", "KG", "Ovo líquido", 930m, 93m), ("Cascas", "CAS", "KG", "Casca", 50m, 5m)],
            entry.OutputLines.Select(x => (x.ProductName, x.ProductCode, x.Unit, x.Category, x.BaseQty, x.MbCoefficientPct!.Value)));
        Assert.Equal("98.0%", vm.MassBalanceTotalYieldDisplay);
        Assert.Equal("Balanço de massa: Rendimento 98.0% · 1 operação(ões) de produção", vm.MassBalanceSummary);
    }

    [Fact]
    public async Task Yield_falls_back_to_all_inputs_when_none_is_an_egg_product()
    {
        using var plant = new Plant();
        var lp = Plant.Doc("LP-5", DocumentType.LPId);
        // A graded product counted in units, so its output adds to base quantity as 40 units.
        var graded = Plant.Product("Ovos classe A", plant.Unit, new EggGrade { Name = "A" }, new EggSize { Name = "M" });
        var output = plant.Lot("OUT-5", graded, LotType.FinishedProductId);
        plant.Move(lp, plant.Lot("PULP-5", Plant.Product("Pasta", plant.Kg)), 50, Plant.D1, plant.Kg, consumed: true, outputLot: output);
        plant.Move(lp, output, 40, Plant.D1, plant.Unit, outputLot: output);
        plant.Save();
        var vm = await plant.Screen<TraceabilityClaudeVM>();

        vm.SearchCode = "L:OUT-5";
        await Plant.Until(() => vm.HasMassBalance && !vm.IsBusy);

        var entry = Assert.Single(vm.MassBalanceEntries);
        // The only input, 50 kg of pulp, is not an egg product, so EggInputsBase falls back to all
        // inputs (50), and yield is 40 / 50 = 80.0%.
        Assert.Equal((50m, 50m, 80.0m), (entry.InputsBase, entry.EggInputsBase, entry.YieldPct));
        // The category joins the grade and size names.
        Assert.Equal("Grau A · M", Assert.Single(entry.OutputLines).Category);
    }

    [Fact]
    public async Task Date_range_filters_the_stock_history()
    {
        using var plant = new Plant();
        plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityClaudeVM>();

        vm.TraceDirection = TraceDirection.Forward;
        // DateTo alone bounds the history from above.
        vm.DateTo = Plant.D1;
        vm.SearchCode = "RAW-1";
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);
        // Only the D1 receipt is in range; the D2 production that consumed RAW-1 is not.
        Assert.Empty(vm.Items[0].Children);
        Assert.Contains("Até: 2026-03-02", vm.ScopeSummary);

        // A range that starts after the last seeded movement, on D4, leaves no history, so the
        // tree empties and the empty state shows.
        vm.DateFrom = Plant.D4.AddDays(1);
        vm.DateTo = null;
        await Plant.Until(() => vm.Items.Count == 0 && !vm.IsBusy);
        Assert.True(vm.ShowEmptyState);
    }
}
