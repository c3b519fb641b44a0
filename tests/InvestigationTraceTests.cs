/*
 * Tests TraceabilityInvestigationVM, which traces backward unless TraceDirection is set to
 * Forward. The tests check that a backward trace keeps only receipts that came before a lot was
 * consumed, and how the TL: and L: prefixes and unprefixed codes choose the root. They also check
 * the per-unit mass balance scoped to the output lot, and that a forward trace from one production
 * batch balances that whole batch while a rework loop ends.
 */
using System.Globalization;
using Backoffice.UI.Enums;
using Backoffice.UI.ViewModels;
using Shared.Common.Entities;

namespace Backoffice.Tests;

public class InvestigationTraceTests
{
    public InvestigationTraceTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    [Fact]
    public async Task Backward_trace_follows_creators_and_components_up_to_the_consumption_date()
    {
        using var plant = new Plant();
        plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityInvestigationVM>();

        vm.SearchCode = "FP-1";
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);

        var root = vm.Items[0];
        Assert.Equal("Lote", root.Kind);
        // Going backward, a lot's child is the production that created it; 930 is the kg of FP-1
        // that LP-1 produced.
        var lp = root.Child("LP-1");
        Assert.Equal("Produção", lp.Kind);
        Assert.Equal(930m, lp.Quantity);
        // Component nodes are named by product, and LotCode gives the lot that was consumed.
        var eggs = lp.Child("Ovos L");
        Assert.Equal("Componente", eggs.Kind);
        Assert.Equal("RAW-1", eggs.LotCode);
        // RM-2 came in after RAW-1 was broken on D2, so it cannot have supplied LP-1.
        var receipt = Assert.Single(eggs.Children);
        Assert.Equal(("RM-1", "Recebimento", "Quinta"), (receipt.Name, receipt.Kind, receipt.OriginName));
        // Nothing is traced behind the cartons component.
        Assert.Empty(lp.Child("Cartão").Children);
        // The five nodes are FP-1, LP-1, the two components and the RM-1 receipt.
        Assert.Contains("Raízes: 1 · Nós: 5", vm.ScopeSummary);
    }

    [Fact]
    public async Task Trade_lot_code_starts_from_a_synthetic_root_over_its_lots()
    {
        using var plant = new Plant();
        plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityInvestigationVM>();

        // The prefix is matched without regard to case and surrounding spaces are trimmed; the
        // root name is written back as TL:TL-9.
        vm.SearchCode = " tl: TL-9 ";
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);
        var root = vm.Items[0];
        Assert.Equal(("TL:TL-9", "TradeLot"), (root.Name, root.Kind));
        Assert.Equal(["FP-1", "SH-1"], root.Children.Select(x => x.Name).Order());
        Assert.Contains("(Lote comercial)", vm.ScopeSummary);

        // "L:" forces a lot code, and no lot is coded TL-9.
        vm.SearchCode = "L:TL-9";
        await Plant.Until(() => vm.Items.Count == 0 && !vm.IsBusy);
        Assert.True(vm.ShowEmptyState);

        // Unprefixed codes are tried as a trade lot first.
        vm.SearchCode = "TL-9";
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);
        Assert.Equal(("TL:TL-9", "TradeLot"), (vm.Items[0].Name, vm.Items[0].Kind));
    }

    [Fact]
    public async Task Mass_balance_per_unit_scoped_to_the_output_lot()
    {
        using var plant = new Plant();
        plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityInvestigationVM>();

        vm.SearchCode = "FP-1";
        await Plant.Until(() => vm.HasMassBalance && !vm.IsBusy);

        Assert.Equal("Balanço de massa do lote", vm.MassBalanceTitle);
        Assert.Equal("Escopo: 1 lote traçado(s) · 1 produção · Produto: Ovo líquido", vm.MassBalanceScopeText);
        Assert.Equal("Para trás: 1 produção(ões) balanceada(s) ao nível do lote de saída.", vm.MassBalanceNote);
        // Units are never added together; the SH-1 shells belong to another output lot of LP-1.
        Assert.Equal(
            [new MassBalanceLineVM("cx", 100, 0), new MassBalanceLineVM("kg", 0, 930), new MassBalanceLineVM("un", 10, 0)],
            vm.MassBalanceLines);
        var lp = vm.Items[0].Child("LP-1");
        vm.SelectedRow = lp;
        // Selecting a row switches the node-level texts to that production's output lot.
        Assert.Equal("Escopo: lote de saída FP-1", vm.SelectedNodeMassBalanceScopeText);
        // Δ is outputs minus inputs, so cx gives 0 - 100 = -100. Yield appears only for units with
        // inputs (cx: 0 / 100 = 0.0 %); kg has no inputs and shows no yield.
        Assert.Equal(
            string.Join(Environment.NewLine, "cx: Entradas 100 cx · Saídas 0 cx · Δ -100 cx · Rendimento 0.0 %",
                "kg: Entradas 0 kg · Saídas 930 kg · Δ +930 kg", "un: Entradas 10 un · Saídas 0 un · Δ -10 un · Rendimento 0.0 %"),
            vm.SelectedNodeMassBalanceSummary);
    }

    [Fact]
    public async Task Forward_trace_of_one_batch_balances_the_whole_batch()
    {
        using var plant = new Plant();
        var eggs = Plant.Product("Ovos M", plant.Unit);
        var pulp = Plant.Product("Pasta", plant.Kg);
        var lp = Plant.Doc("LP-2", DocumentType.LPId);
        // Two batches in one document, LP-2, each with its own input and output lot.
        ProductionBatch first = new(), second = new();
        var raw = plant.Lot("RAW-2", eggs);
        plant.Move(lp, raw, 100, Plant.D1, plant.Unit, consumed: true, batch: first);
        plant.Move(lp, plant.Lot("OUT-A", pulp), 6, Plant.D1, plant.Kg, batch: first);
        plant.Move(lp, plant.Lot("RAW-3", eggs), 200, Plant.D1, plant.Unit, consumed: true, batch: second);
        plant.Move(lp, plant.Lot("OUT-B", pulp), 12, Plant.D1, plant.Kg, batch: second);
        // A rework: OUT-A goes back into LP-3 and comes out under the same code; the visited keys stop the loop.
        var rework = Plant.Doc("LP-3", DocumentType.LPId);
        var outA = plant.Lot("OUT-A", pulp);
        plant.Move(rework, outA, 6, Plant.D2, plant.Kg, consumed: true);
        plant.Move(rework, outA, 6, Plant.D2, plant.Kg);
        // EX-3 books the same 2 kg out of the store and into the customer.
        var ex3 = Plant.Doc("EX-3", DocumentType.EXId);
        plant.Move(ex3, outA, 2, Plant.D3, plant.Kg, direction: Data.Entities.Enums.StockMovementDirection.Output);
        plant.Move(ex3, outA, 2, Plant.D3, plant.Kg, consumed: true);
        plant.Save();
        var vm = await plant.Screen<TraceabilityInvestigationVM>();

        vm.TraceDirection = TraceDirection.Forward;
        vm.SearchCode = "RAW-2";
        await Plant.Until(() => vm.HasMassBalance && !vm.IsBusy);

        var lpNode = vm.Items[0].Child("LP-2");
        // The production node carries the batch in which RAW-2 was consumed, which is the first
        // batch.
        Assert.Equal(first.Id, lpNode.ProductionBatchId);
        // Only OUT-A is reached; OUT-B belongs to the second batch.
        var outNode = Assert.Single(lpNode.Children);
        Assert.Equal("OUT-A", outNode.Name);
        Assert.Equal(["EX-3", "LP-3"], outNode.Children.Select(x => x.Name));
        // As with EX-2, the paired Output and consumed movements show once, as -2 kg.
        Assert.Equal("-2 kg", outNode.Child("EX-3").SignedQuantityDisplay);
        Assert.Equal("Escopo: lote de produção completo", lpNode.MassBalanceScopeText);
        // Only the first batch is balanced, with 100 un in rather than 300. For kg, 6 goes in
        // through the LP-3 rework, and 6 + 6 comes out: OUT-A from LP-2 and again from LP-3. The
        // EX-3 shipment is not part of it.
        Assert.Equal([new MassBalanceLineVM("kg", 6, 6 + 6), new MassBalanceLineVM("un", 100, 0)], vm.MassBalanceLines);
        Assert.StartsWith("Para frente:", vm.MassBalanceNote);
    }
}
