/*
 * Checks that the data services apply each filter member against the seeded egg run in a real
 * SQLite file. Results are reduced to "barcode:lot" strings or lot codes, so both order and
 * membership are compared directly.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Common.Entities;
using Shared.Common.Filters;
using Shared.Interfaces;

namespace Backoffice.Tests;

public class ServiceFilterTests
{
    [Fact]
    public async Task Inventory_filter_members_are_honoured()
    {
        using var plant = new Plant();
        var run = plant.SeedEggRun();
        var inventory = plant.Services.GetRequiredService<IInventoryService>();
        async Task<string[]> Documents(InventoryFilter filter) =>
            (await inventory.GetStockHistoryAsync(filter)).Select(x => $"{x.Document!.Barcode}:{x.Lot!.Code}").ToArray();

        // Without IncludeVirtual, the LP-1 consumption into the virtual location is left out. With
        // it, the rows come back in date order: D1, D2, D4.
        Assert.Equal(["RM-1:RAW-1", "RM-2:RAW-1"], await Documents(new InventoryFilter { LotCode = "RAW-1" }));
        Assert.Equal(["RM-1:RAW-1", "LP-1:RAW-1", "RM-2:RAW-1"], await Documents(new InventoryFilter { LotCode = "RAW-1", IncludeVirtual = true }));
        Assert.Equal(["LP-1:RAW-1", "RM-2:RAW-1"],
            await Documents(new InventoryFilter { LotCode = "RAW-1", IncludeVirtual = true, StartDate = Plant.D2, EndDate = Plant.D4 }));
        // The output lot narrows LP-1's four moves to the shells line.
        Assert.Equal(["LP-1:SH-1"], await Documents(new InventoryFilter { DocumentId = run.Lp.Id, OutputLotId = run.Shells.Id }));
        Assert.Equal(["LP-1:PK-1"],
            await Documents(new InventoryFilter { DocumentId = run.Lp.Id, IncludeVirtual = true, ProductIds = [run.Carton.Product!.Id] }));

        // Equal start and end dates still return the D3 shipment, with its customer, trade lot and
        // product unit loaded.
        var shipment = Assert.Single(await inventory.GetStockHistoryAsync(new InventoryFilter { LotCode = "FP-1", EndDate = Plant.D3, StartDate = Plant.D3 }));
        Assert.Equal(("Mercado", "TL-9", "KG"), (shipment.Customer!.Name, shipment.Lot!.TradeLot!.Code, shipment.Product!.MeasurementUnit!.Code));
    }

    [Fact]
    public async Task Lot_filter_members_includes_and_deleted_lots()
    {
        using var plant = new Plant();
        var run = plant.SeedEggRun();
        var gone = plant.Lot("FP-0", run.Liquid.Product!, LotType.FinishedProductId, run.Liquid.TradeLot);
        gone.IsDeleted = true;
        plant.Save();
        var lots = plant.Services.GetRequiredService<ILotService>();

        // By default deleted lots are filtered out, and with no includes TradeLot stays null.
        var live = await lots.GetAllAsync(new LotFilter { TradeLotCode = "TL-9" });
        Assert.Equal(["FP-1", "SH-1"], live.Select(x => x.Code).Order());
        Assert.All(live, x => Assert.Null(x.TradeLot));
        // Passing filterDeleted: false brings FP-0 back. The finished-product type drops SH-1,
        // which was seeded with type 0, and the named includes load TradeLot and Product.
        var all = await lots.GetAllAsync(new LotFilter { TradeLotCode = "TL-9", LotTypeIds = [LotType.FinishedProductId] }, ["TradeLot", "Product"], filterDeleted: false);
        Assert.Equal(["FP-0", "FP-1"], all.Select(x => x.Code).Order());
        Assert.All(all, x => Assert.Equal(("TL-9", "Ovo líquido"), (x.TradeLot!.Code, x.Product!.Name)));
    }
}
