using Data.Entities.Enums;
using Shared.Common.Entities;

namespace Shared.Common.Models;

public class StockMovement
{
    public Guid Id { get; set; }
    public StockMovementDirection Direction { get; set; }
    public Location? ToLocation { get; set; }
    public Document? Document { get; set; }
    public DateTime Date { get; set; }
    public decimal Quantity { get; set; }
    public decimal UOMFactor { get; set; }
    public Guid ProductId { get; set; }
    public Product? Product { get; set; }
    public Lot? Lot { get; set; }
    public Supplier? Supplier { get; set; }
    public Customer? Customer { get; set; }
    public UOM? UOM { get; set; }
    public ProductionBatch? ProductionBatch { get; set; }

    /// <summary>
    /// The output lot of a production document that this movement belongs to: the inputs consumed
    /// for it and the output movement itself.
    /// </summary>
    public Guid? OutputLotId { get; set; }
}
