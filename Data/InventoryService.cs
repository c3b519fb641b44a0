/*
 * Reads stock movements through a new context per call, without change tracking, loading each
 * movement's document, product details, lot, parties, unit, location and batch, applying only the
 * filter values that are set and sorting by date.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Common.Filters;
using Shared.Common.Models;
using Shared.Interfaces;

namespace Data;

public class InventoryService(IDbContextFactory<BackofficeDbContext> contextFactory) : IInventoryService
{
    /// <summary>
    /// Navigation paths passed to Include as strings; a dotted path such as "Product.EggGrade"
    /// loads the product and then its grade.
    /// </summary>
    private static readonly string[] Includes =
    [
        "Document", "Product.EggGrade", "Product.EggSize", "Product.EggDefect", "Product.MeasurementUnit",
        "Lot.TradeLot", "Lot.EggProductionSystem", "Supplier", "Customer", "UOM", "ToLocation", "ProductionBatch"
    ];

    public async Task<List<StockMovement>> GetStockHistoryAsync(InventoryFilter filter)
    {
        await using var db = await contextFactory.CreateDbContextAsync();
        IQueryable<StockMovement> query = db.StockMovements.AsNoTracking();
        foreach (var include in Includes)
        {
            query = query.Include(include);
        }

        if (filter.LotCode is not null)
            query = query.Where(x => x.Lot!.Code == filter.LotCode);
        // When virtual locations are excluded, movements with no destination location stay in;
        // only those into a virtual location are dropped.
        if (!filter.IncludeVirtual)
            query = query.Where(x => x.ToLocation == null || !x.ToLocation.IsVirtual);
        if (filter.ProductIds is not null)
            query = query.Where(x => filter.ProductIds.Contains(x.ProductId));
        if (filter.DocumentId is not null)
            query = query.Where(x => x.Document!.Id == filter.DocumentId);
        if (filter.OutputLotId is not null)
            query = query.Where(x => x.OutputLotId == filter.OutputLotId);
        // Both date bounds are inclusive, so a movement dated exactly on StartDate or EndDate is
        // kept.
        if (filter.StartDate is not null)
            query = query.Where(x => x.Date >= filter.StartDate);
        if (filter.EndDate is not null)
            query = query.Where(x => x.Date <= filter.EndDate);

        return await query.OrderBy(x => x.Date).ToListAsync();
    }
}
