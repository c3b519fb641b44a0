/*
 * Drives the two traceability screens against a seeded Plant. Each test sets SearchCode and polls
 * until Items and IsBusy settle, then checks selection, refresh, clearing, error reporting and an
 * overtaken refresh. Two private IInventoryService replacements go in through the Plant
 * constructor hook: one throws on every query, and the other holds one query until the test
 * releases it.
 */
using System.Globalization;
using Backoffice.UI.ViewModels;
using Data.Entities.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Common.Entities;
using Shared.Common.Filters;
using Shared.Common.Models;
using Shared.Interfaces;

namespace Backoffice.Tests;

public class ScreenStateTests
{
    /// <summary>
    /// The invariant culture keeps quantity strings such as "-100 cx" and "930 kg" stable.
    /// </summary>
    public ScreenStateTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    [Fact]
    public async Task Selecting_a_node_or_a_row_wrapping_it_shows_its_details()
    {
        using var plant = new Plant();
        plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityInvestigationVM>();
        vm.SearchCode = "FP-1";
        // Setting the code is enough to start the search. The test waits for exactly one root and
        // for IsBusy to clear.
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);
        // Under the FP-1 root, LP-1 is the production that made it, and Ovos L is the raw egg
        // component that production consumed in the seeded run.
        var lp = vm.Items[0].Child("LP-1");
        var eggs = lp.Child("Ovos L");

        vm.SelectedRow = eggs;
        Assert.Same(eggs, vm.SelectedLot);
        Assert.True(vm.HasSelection && vm.CanCopySelectedReference && vm.SelectedNodeHasEggSpecificParameters);
        Assert.Equal(("Ovos L", "RAW-1", "Solo", Plant.D1.AddDays(-2)),
            (eggs.Reference, eggs.LotCode, eggs.EggProductionSystemName, eggs.LayDate));
        // The 100 boxes of RAW-1 consumed in LP-1 show as minus, in the box unit "cx".
        Assert.Equal("-100 cx", eggs.SignedQuantityDisplay);

        // A grid row wraps the node in DataItem; a row without one clears the selection.
        vm.SelectedRow = new { DataItem = lp };
        Assert.Same(lp, vm.SelectedLot);
        // The LP-1 node reports the 930 kg of liquid egg that the production wrote into FP-1.
        Assert.Equal(("LP-1", "Ovo líquido", "930 kg"), (lp.Reference, lp.ProductName, lp.FormattedQuantity));
        Assert.True(vm.SelectedNodeHasMassBalance);
        // This object has no DataItem, so the selection clears.
        vm.SelectedRow = new { Other = 1 };
        Assert.Null(vm.SelectedLot);
        Assert.False(vm.HasSelection);
    }

    [Fact]
    public async Task Refresh_reads_the_store_again_and_clearing_the_code_empties_the_screen()
    {
        using var plant = new Plant();
        plant.SeedEggRun();
        var vm = await plant.Screen<TraceabilityClaudeVM>();
        vm.SearchCode = "FP-1";
        await Plant.Until(() => vm.Items.Count == 1 && !vm.IsBusy);

        // Another product shipped under the same code appears only once the screen reads the store again.
        var dozen = new UOM { Abbreviation = "dz" };
        // This adds a second lot that reuses the code FP-1 under a different product and is
        // shipped on D4, after the screen has already loaded.
        plant.Move(Plant.Doc("EX-2", DocumentType.EXId), plant.Lot("FP-1", Plant.Product("Ovo cozido", dozen)), 5, Plant.D4, dozen,
            direction: StockMovementDirection.Output);
        plant.Save();
        // The refresh reads the store again and yields two roots, and product selection becomes
        // available.
        await vm.RefreshCommand.ExecuteAsync(null);
        await Plant.Until(() => vm.Items.Count == 2 && !vm.IsBusy);
        Assert.True(vm.CanSelectProduct);

        vm.CodeClearCommand.Execute(null);
        await Plant.Until(() => vm.Items.Count == 0 && !vm.IsBusy);
        Assert.False(vm.ShowEmptyState);
        Assert.False(vm.HasMassBalance);
        Assert.Equal("Todos", Assert.Single(vm.ProductOptions).Name);
        Assert.Contains("Código: - (-)", vm.ScopeSummary);
    }

    [Fact]
    public async Task A_failing_query_shows_the_error_and_leaves_the_screen_usable()
    {
        // FailingInventory is registered after the app's own services, so it is the one that gets
        // resolved.
        using var plant = new Plant(s => s.AddSingleton<IInventoryService, FailingInventory>());
        var investigation = await plant.Screen<TraceabilityInvestigationVM>();
        investigation.SearchCode = "FP-1";
        // Each screen reports its failure through the recording dialog service, so the second
        // screen raises the count to two.
        await Plant.Until(() => plant.Dialogs.Errors.Count == 1 && !investigation.IsBusy);

        var claude = await plant.Screen<TraceabilityClaudeVM>();
        claude.SearchCode = "FP-1";
        await Plant.Until(() => plant.Dialogs.Errors.Count == 2 && !claude.IsBusy);

        // Each error carries the fixed title and the exception's message.
        Assert.All(plant.Dialogs.Errors, x => Assert.Equal(("Erro ao atualizar", "base indisponível"), x));
        // Both refresh commands stay executable after the failure.
        Assert.True(investigation.RefreshCommand.CanExecute(null) && claude.RefreshCommand.CanExecute(null));
    }

    [Fact]
    public async Task A_refresh_that_was_overtaken_leaves_the_newer_result()
    {
        // HeldInventory wraps the real Data.InventoryService, so results come from the seeded file
        // while one query can be paused.
        using var plant = new Plant(s => s.AddSingleton<IInventoryService>(p =>
            new HeldInventory(new Data.InventoryService(p.GetRequiredService<IDbContextFactory<Data.BackofficeDbContext>>()))));
        plant.SeedEggRun();
        var held = (HeldInventory)plant.Services.GetRequiredService<IInventoryService>();
        var vm = await plant.Screen<TraceabilityInvestigationVM>();

        // SH-1's tree is built and its run waits on the mass balance query when the code is cleared.
        vm.SearchCode = "SH-1";
        // Reached completes when the first query with an OutputLotId arrives.
        await held.Reached.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // The debouncer hands out the running refresh once it has started.
        var stale = Task.CompletedTask;
        // The loop keeps calling RefreshCommand until it returns an incomplete task, which is the
        // running refresh. The variable stale keeps that task.
        await Plant.Until(() => !(stale = vm.RefreshCommand.ExecuteAsync(null)).IsCompleted);
        vm.CodeClearCommand.Execute(null);
        await Plant.Until(() => !vm.IsBusy);
        // The release happens only after the clear has finished, so the held run completes last.
        // The assertions then check that its results do not overwrite the cleared screen.
        held.Release.SetResult();
        await stale;
        Console.Error.WriteLine($"AFTER items={vm.Items.Count} mb={vm.HasMassBalance} stale={stale.Status}");

        Assert.Empty(vm.Items);
        Assert.False(vm.HasMassBalance);
    }

    private sealed class HeldInventory(IInventoryService inner) : IInventoryService
    {
        /// <summary>
        /// Continuations run asynchronously, so SetResult does not run the waiting refresh inline
        /// on the test's thread.
        /// </summary>
        public TaskCompletionSource Reached { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public TaskCompletionSource Release { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public async Task<List<StockMovement>> GetStockHistoryAsync(InventoryFilter filter)
        {
            // TrySetResult succeeds only once, so only the first query with an OutputLotId is
            // held, and later ones pass straight through.
            if (filter.OutputLotId is not null && Reached.TrySetResult())
            {
                Console.Error.WriteLine("HELD " + Environment.StackTrace);
                await Release.Task;
            }

            return await inner.GetStockHistoryAsync(filter);
        }
    }

    private sealed class FailingInventory : IInventoryService
    {
        /// <summary>
        /// The exception is thrown synchronously from the call rather than returned as a faulted
        /// task.
        /// </summary>
        public Task<List<StockMovement>> GetStockHistoryAsync(InventoryFilter filter) => throw new InvalidOperationException("base indisponível");
    }
}
