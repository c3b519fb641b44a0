using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Common.Entities;
using Shared.Common.Models;
using Shared.Interfaces;

namespace Data;

public class BackofficeDbContext(DbContextOptions<BackofficeDbContext> options) : DbContext(options)
{
    public DbSet<StockMovement> StockMovements => Set<StockMovement>();
    public DbSet<Lot> Lots => Set<Lot>();
    public DbSet<Product> Products => Set<Product>();
    public DbSet<Document> Documents => Set<Document>();
}

public static class DataServiceCollectionExtensions
{
    /// <summary>
    /// The services create one context per query, so an older refresh still reading cannot share a
    /// context with a newer one.
    /// </summary>
    public static IServiceCollection AddDataServices(this IServiceCollection services, string connectionString)
    {
        services.AddDbContextFactory<BackofficeDbContext>(options => options.UseSqlite(connectionString));
        services.AddSingleton<IInventoryService, InventoryService>();
        services.AddSingleton<ILotService, LotService>();
        return services;
    }
}
