/*
 * Holds the criteria passed to ILotService.GetAllAsync and IInventoryService.GetStockHistoryAsync;
 * every criterion is nullable or defaults to false.
 */
namespace Shared.Common.Filters;

public class LotFilter
{
    public string? TradeLotCode { get; set; }
    public List<int>? LotTypeIds { get; set; }
}

public class InventoryFilter
{
    public string? LotCode { get; set; }
    public bool IncludeVirtual { get; set; }
    public List<Guid>? ProductIds { get; set; }
    public Guid? DocumentId { get; set; }
    public Guid? OutputLotId { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
