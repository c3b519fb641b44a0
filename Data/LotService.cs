/*
 * Returns lots from a new no-tracking context per call, loading only the navigation paths the
 * caller names and, unless asked otherwise, leaving out lots marked deleted.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Common.Entities;
using Shared.Common.Filters;
using Shared.Interfaces;

namespace Data;

public class LotService(IDbContextFactory<BackofficeDbContext> contextFactory) : ILotService
{
    public async Task<List<Lot>> GetAllAsync(LotFilter filter, IEnumerable<string>? includes = null, bool filterDeleted = true)
    {
        await using var db = await contextFactory.CreateDbContextAsync();
        IQueryable<Lot> query = db.Lots.AsNoTracking();
        // A null includes list loads no related data.
        foreach (var include in includes ?? [])
        {
            query = query.Include(include);
        }

        if (filterDeleted)
            query = query.Where(x => !x.IsDeleted);
        // A lot with no trade lot never equals a given code, so it drops out.
        if (filter.TradeLotCode is not null)
            query = query.Where(x => x.TradeLot!.Code == filter.TradeLotCode);
        if (filter.LotTypeIds is not null)
            query = query.Where(x => filter.LotTypeIds.Contains(x.LotTypeId));

        return await query.ToListAsync();
    }
}
