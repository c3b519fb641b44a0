/*
 * Describes one node of a traceability tree, holding the linked document, product, lot, parties,
 * locations, quantity and unit as set by its caller, plus nested Children of the same type.
 * Read-only properties turn these into display text, giving empty strings instead of nulls, and
 * pick a Reference according to Kind. Lot parameter flags tell which lot details are present, and
 * the quantity properties format Quantity either plainly or with a sign taken from
 * MovementDirection.
 */
namespace Backoffice.UI.ViewModels;

public partial class TraceabilityLotInv
{
    public required string Name { get; set; }
    public string Kind { get; set; } = string.Empty;

    public string MassBalanceSummary { get; set; } = string.Empty;
    public string MassBalanceScopeText { get; set; } = string.Empty;

    public Shared.Common.Entities.Document? Document { get; set; }

    public Shared.Common.Entities.Product? Product { get; set; }
    public DateTime? Date { get; set; }

    public Shared.Common.Entities.Lot? Lot { get; set; }

    public Shared.Common.Entities.Customer? Customer { get; set; }
    public Shared.Common.Entities.Supplier? Supplier { get; set; }

    public Shared.Common.Entities.Location? OriginLocation { get; set; }
    public Shared.Common.Entities.Location? DestinationLocation { get; set; }

    public decimal Quantity { get; set; }
    public Shared.Common.Entities.UOM? UOM { get; set; }
    public Data.Entities.Enums.StockMovementDirection? MovementDirection { get; set; }
    public List<TraceabilityLotInv> Children { get; set; } = [];

    public Guid? ProductionBatchId { get; set; }
    
    /// <summary>
    /// True only once a caller fills MassBalanceSummary; a whitespace-only summary counts as
    /// absent.
    /// </summary>
    public bool HasMassBalance => !string.IsNullOrWhiteSpace(MassBalanceSummary);

    public string DocumentCode => Document?.Barcode ?? string.Empty;

    public string ProductName => Product?.Name ?? string.Empty;
    public string LotCode => Lot?.Code ?? string.Empty;

    /// <summary>
    /// Origin and destination names come from Supplier and Customer, not from OriginLocation or
    /// DestinationLocation.
    /// </summary>
    public string OriginName => Supplier?.Name ?? string.Empty;
    public string DestinationName => Customer?.Name ?? string.Empty;

    /// <summary>
    /// For a Componente the product name is used, for a Lote the lot code, and for any other Kind
    /// the document barcode; each falls back to Name when blank.
    /// </summary>
    public string Reference => Kind switch
    {
        "Componente" => string.IsNullOrWhiteSpace(ProductName) ? Name : ProductName,
        "Lote" => !string.IsNullOrWhiteSpace(LotCode) ? LotCode : Name,
        _ => !string.IsNullOrWhiteSpace(DocumentCode) ? DocumentCode : Name
    };

    /// <summary>
    /// Quantity's own sign is dropped: Out makes it negative and any other direction or null makes
    /// it positive, so -5 with In gives 5.
    /// </summary>
    public decimal SignedQuantity =>
        MovementDirection == Data.Entities.Enums.StockMovementDirection.Out
            ? -Math.Abs(Quantity)
            : Math.Abs(Quantity);

    public bool HasLot => Lot is not null;
    public bool IsTradeLotGroup => Kind == "TradeLot";
    public bool IsProductionDocument => Document?.DocumentTypeId == Shared.Common.Entities.DocumentType.LPId;
    #region Lot parameters helper
    public string SupplierLotCode => Lot?.SupplierLotCode ?? string.Empty;
    public bool HasSupplierLotCode => !string.IsNullOrWhiteSpace(SupplierLotCode);

    public bool HasEggProductionSystem => Lot?.EggProductionSystem is not null;
    public string EggProductionSystemName => Lot?.EggProductionSystem?.Name ?? string.Empty;

    public bool HasEggProducerCode => !string.IsNullOrWhiteSpace(Lot?.EggProducerCode);
    public string EggProducerCode => Lot?.EggProducerCode ?? string.Empty;

    public DateTime? LayDate => Lot?.LayDate;
    public DateTime? ProductionDate => Lot?.ProductionDate;
    public DateTime? BestBeforeDate => Lot?.BestBeforeDate;

    public bool HasLayDate => LayDate.HasValue;
    public bool HasProductionDate => ProductionDate.HasValue;
    public bool HasBestBeforeDate => BestBeforeDate.HasValue;

    /// <summary>
    /// The lot type alone can mark an egg lot with no egg fields set; HasEggSpecificParameters
    /// still needs at least one of those fields.
    /// </summary>
    public bool IsEggRelatedLot =>
        Lot?.LotTypeId == Shared.Common.Entities.LotType.IndustryEggId ||
        HasEggProductionSystem ||
        HasEggProducerCode ||
        HasLayDate;

    public bool HasEggSpecificParameters =>
        IsEggRelatedLot &&
        (HasEggProductionSystem || HasEggProducerCode || HasLayDate);

    public bool HasCommercialDates => HasProductionDate || HasBestBeforeDate;

    public bool HasAnyParameters =>
        HasLot &&
        (HasSupplierLotCode ||
         HasEggSpecificParameters ||
         HasCommercialDates);
    #endregion

    /// <summary>
    /// Returns the same text as FormattedQuantity under another spelling.
    /// </summary>
    public string FormatedQuantity => FormattedQuantity;
    public string FormattedQuantity
    {
        get
        {
            // Zero shows as blank here, while SignedQuantityDisplay shows it as 0.
            if (Quantity == 0) { return string.Empty; }

            var qty = Math.Abs(Quantity).ToString("0.######");

            // A Quantity of -2.5 becomes (2.5); unlike SignedQuantityDisplay, no group separators
            // are used.
            if (Quantity < 0) { qty = "(" + qty + ")"; }

            if (UOM is not null && !string.IsNullOrWhiteSpace(UOM.Abbreviation))
            {
                qty += " " + UOM.Abbreviation;
            }

            return qty;
        }
    }

    public string SignedQuantityDisplay
    {
        get
        {
            // The sign comes from SignedQuantity, so 1500 with direction Out reads -1,500,
            // followed by the unit abbreviation when one is set.
            var qty = SignedQuantity.ToString("+#,##0.######;-#,##0.######;0");

            if (UOM is not null && !string.IsNullOrWhiteSpace(UOM.Abbreviation))
            {
                qty += " " + UOM.Abbreviation;
            }

            return qty;
        }
    }
}
