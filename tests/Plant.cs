using Backoffice.UI.ViewModels;
using Data;
using Data.Entities.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Shared.Common.Entities;
using Shared.Common.Helpers;
using Shared.Common.Models;
using Shared.Ui.Interfaces;

namespace Backoffice.Tests;

/// <summary>
/// A plant's stock history in a temporary SQLite file, with the services composed through the app's
/// registration method. Only the WPF host is stood in for: the UI-thread helper is made off any
/// synchronization context, so it runs actions in place, and the dialog service records errors.
/// </summary>
internal sealed class Plant : IDisposable
{
    public static readonly DateTime D1 = new(2026, 3, 2, 8, 0, 0), D2 = D1.AddDays(1), D3 = D1.AddDays(2), D4 = D1.AddDays(3);

    private readonly string _file = Path.Combine(Path.GetTempPath(), $"plant-{Guid.NewGuid():N}.db");
    private readonly List<object> _rows = [];

    public Plant(Action<IServiceCollection>? replace = null)
    {
        var services = new ServiceCollection()
            .AddDataServices($"Data Source={_file};Pooling=False")
            .AddSingleton<IMessageDialogService>(Dialogs)
            .AddSingleton<IUIThreadHelper, UIThreadHelper>()
            .AddTransient<TraceabilityInvestigationVM>()
            .AddTransient<TraceabilityClaudeVM>();
        replace?.Invoke(services);
        Services = services.BuildServiceProvider();
        using var db = Services.GetRequiredService<IDbContextFactory<BackofficeDbContext>>().CreateDbContext();
        db.Database.EnsureCreated();
    }

    public ServiceProvider Services { get; }
    public RecordingDialogs Dialogs { get; } = new();
    public Location Store { get; } = new();
    public Location Consumed { get; } = new() { IsVirtual = true };
    public UOM Box { get; } = new() { Abbreviation = "cx", Code = "CX" };
    public UOM Kg { get; } = new() { Abbreviation = "kg", Code = "KG" };
    public UOM Unit { get; } = new() { Abbreviation = "un", Code = "UN" };

    public static Product Product(string name, UOM unit, EggGrade? grade = null, EggSize? size = null, EggDefect? defect = null) =>
        new() { Name = name, Code = name[..3].ToUpperInvariant(), MeasurementUnit = unit, EggGrade = grade, EggSize = size, EggDefect = defect };

    public Lot Lot(string code, Product product, int lotTypeId = 0, TradeLot? tradeLot = null) =>
        Add(new Lot { Id = Guid.NewGuid(), Code = code, Product = product, LotTypeId = lotTypeId, TradeLot = tradeLot });

    public static Document Doc(string barcode, int documentTypeId) => new() { Id = Guid.NewGuid(), Barcode = barcode, DocumentTypeId = documentTypeId };

    /// <summary>
    /// Direction Input into the store unless told otherwise; consumed sends it to the virtual location.
    /// </summary>
    public StockMovement Move(Document doc, Lot lot, decimal quantity, DateTime date, UOM unit, bool consumed = false,
        Lot? outputLot = null, decimal factor = 0, ProductionBatch? batch = null, Customer? customer = null,
        Supplier? supplier = null, StockMovementDirection direction = StockMovementDirection.Input) =>
        Add(new StockMovement
        {
            Document = doc, Lot = lot, Product = lot.Product, Quantity = quantity, Date = date, UOM = unit, UOMFactor = factor,
            Direction = direction, ToLocation = direction == StockMovementDirection.Output ? null : consumed ? Consumed : Store,
            OutputLotId = outputLot?.Id, ProductionBatch = batch, Customer = customer, Supplier = supplier
        });

    private T Add<T>(T row) where T : class
    {
        _rows.Add(row);
        return row;
    }

    public void Save()
    {
        using var db = Services.GetRequiredService<IDbContextFactory<BackofficeDbContext>>().CreateDbContext();
        db.AddRange(_rows);
        db.SaveChanges();
        _rows.Clear();
    }

    /// <summary>
    /// The view model is made on a pool thread, so its UI-thread helper captures no context.
    /// </summary>
    public Task<T> Screen<T>() where T : notnull => Task.Run(() => Services.GetRequiredService<T>());

    public static async Task Until(Func<bool> condition)
    {
        for (var waited = 0; !condition(); waited += 20)
        {
            Assert.True(waited < 10_000, "timed out waiting for the screen");
            await Task.Delay(20);
        }
    }

    public void Dispose()
    {
        Services.Dispose();
        File.Delete(_file);
    }

    /// <summary>
    /// One egg-breaking run: RAW-1 (boxes of 10 eggs) is received on D1 and again on D4, broken on D2
    /// in LP-1 with PK-1 cartons into FP-1 liquid egg (trade lot TL-9) and SH-1 shells (also in TL-9),
    /// and FP-1 is shipped on D3.
    /// </summary>
    public EggRun SeedEggRun()
    {
        var eggs = Product("Ovos L", Box, new EggGrade { Name = "A" }, new EggSize { Name = "L" });
        var tradeLot = new TradeLot { Code = "TL-9" };
        var run = new EggRun(
            Lot("RAW-1", eggs, LotType.IndustryEggId),
            Lot("PK-1", Product("Cartão", Unit)),
            Lot("FP-1", Product("Ovo líquido", Kg), LotType.FinishedProductId, tradeLot),
            Lot("SH-1", Product("Cascas", Kg, defect: new EggDefect { Name = "Casca" }), tradeLot: tradeLot),
            Doc("LP-1", DocumentType.LPId));
        run.Raw.EggProductionSystem = new EggProductionSystem { Name = "Solo" };
        run.Raw.LayDate = D1.AddDays(-2);

        Move(Doc("RM-1", DocumentType.RMId), run.Raw, 120, D1, Box, factor: 10, supplier: new Supplier { Name = "Quinta" });
        Move(Doc("RM-2", DocumentType.RMId), run.Raw, 30, D4, Box, factor: 10);
        Move(run.Lp, run.Raw, 100, D2, Box, consumed: true, outputLot: run.Liquid, factor: 10);
        Move(run.Lp, run.Carton, 10, D2, Unit, consumed: true, outputLot: run.Liquid);
        Move(run.Lp, run.Liquid, 930, D2, Kg, outputLot: run.Liquid, factor: 1);
        Move(run.Lp, run.Shells, 50, D2, Kg, outputLot: run.Shells, factor: 1);
        Move(Doc("EX-1", DocumentType.EXId), run.Liquid, 600, D3, Kg, customer: new Customer { Name = "Mercado" },
            direction: StockMovementDirection.Output);
        Save();
        return run;
    }
}

internal sealed record EggRun(Lot Raw, Lot Carton, Lot Liquid, Lot Shells, Document Lp);

internal sealed class RecordingDialogs : IMessageDialogService
{
    public List<(string Title, string Message)> Errors { get; } = [];

    public void ShowError(string title, string message) => Errors.Add((title, message));
}

internal static class TreeExtensions
{
    public static TraceabilityLotInv Child(this TraceabilityLotInv node, string name) => Assert.Single(node.Children, x => x.Name == name);
}
