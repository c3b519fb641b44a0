/*
 * Defines the plain data records that stock and traceability code works on: documents, products
 * with optional egg defect, grade and size, lots with their trade lot and dates, customers,
 * suppliers, locations, units and production batches. The classes hold data only. Navigation
 * properties such as Lot.Product or Product.MeasurementUnit are nullable, so readers must allow
 * for them being absent. Document and lot kinds are plain int constants, compared against
 * Document.DocumentTypeId and Lot.LotTypeId.
 */
namespace Shared.Common.Entities;

public class Document
{
    public Guid? Id { get; set; }
    public string Barcode { get; set; } = string.Empty;
    public int DocumentTypeId { get; set; }
}

public class DocumentType
{
    /// <summary>
    /// Values for Document.DocumentTypeId. The tests build production documents with LPId and
    /// shipments with EXId.
    /// </summary>
    public const int LPId = 1;
    public const int RMId = 2;
    public const int EXId = 3;
}

public class Product
{
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Code { get; set; } = string.Empty;
    /// <summary>
    /// Each egg attribute is optional; a product with none of them set is not described as an egg
    /// product by these fields.
    /// </summary>
    public EggDefect? EggDefect { get; set; }
    public EggGrade? EggGrade { get; set; }
    public EggSize? EggSize { get; set; }
    public UOM? MeasurementUnit { get; set; }
}

public class EggDefect
{
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class EggGrade
{
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class EggSize
{
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class Lot
{
    /// <summary>
    /// Unlike most ids here, Id is nullable, and Code is nullable too, so code that keys on a lot
    /// must handle either one missing.
    /// </summary>
    public Guid? Id { get; set; }
    public string? Code { get; set; }
    public Guid ProductId { get; set; }
    public Product? Product { get; set; }
    public TradeLot? TradeLot { get; set; }
    public int LotTypeId { get; set; }
    public string? SupplierLotCode { get; set; }
    public EggProductionSystem? EggProductionSystem { get; set; }
    public string? EggProducerCode { get; set; }
    public DateTime? LayDate { get; set; }
    public DateTime? ProductionDate { get; set; }
    public DateTime? BestBeforeDate { get; set; }
    public bool IsDeleted { get; set; }
}

public class LotType
{
    /// <summary>
    /// Values for Lot.LotTypeId; LotFilter.LotTypeIds matches against a list of them.
    /// </summary>
    public const int FinishedProductId = 1;
    public const int IndustryEggId = 2;
}

public class TradeLot
{
    public Guid Id { get; set; }
    public string Code { get; set; } = string.Empty;
}

public class EggProductionSystem
{
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class Customer
{
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class Supplier
{
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public class Location
{
    public Guid Id { get; set; }
    public bool IsVirtual { get; set; }
}

public class UOM
{
    public Guid Id { get; set; }
    public string Abbreviation { get; set; } = string.Empty;
    public string Code { get; set; } = string.Empty;
}

public class ProductionBatch
{
    public Guid Id { get; set; }
}
