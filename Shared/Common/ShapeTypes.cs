/*
 * Declares member-less types across four namespaces: entity classes beside those in Entities.cs,
 * enums, value-object classes, and two more enums in Data.Entities.Enums. With no members they
 * carry no data, so code can name them as types, create them with new or compare references, but
 * can read nothing from them. The entity classes share a namespace with Entities.cs and none is
 * partial, so reusing one of its class names here would fail to compile.
 */
namespace Shared.Common.Entities
{
    public class BOM { }
    public class BOMLine { }
    public class Carrier { }
    public class Country { }
    public class CustomerAddress { }
    public class DocumentLine { }
    public class DocumentLineAllocation { }
    public class DocumentProductionBatch { }
    public class DocumentStatus { }
    public class DocumentStatusChange { }
    public class DocumentTypeDocumentStatusMapping { }
    public class Driver { }
    public class EggGrader { }
    public class EggGraderEquipment { }
    public class EggGraderEquipmentConsumable { }
    public class EggGraderLayingHouse { }
    public class EggGraderProduct { }
    public class EggGraderProductMapping { }
    public class EggGraderType { }
    public class Employee { }
    public class HandlingUnit { }
    public class HandlingUnitProduct { }
    public class HandlingUnitType { }
    public class LocationType { }
    public class PackSpec { }
    public class PackSpecLevel { }
    public class PackSpecMaterial { }
    public class PackSpecOperationType { }
    public class PackSpecProduct { }
    public class PackSpecWarehouse { }
    public class PackagingMaterialAllocation { }
    public class ProductEggSizeMapping { }
    public class ProductHandlingUnitTypeMapping { }
    public class ProductPackaging { }
    public class ProductPackagingLine { }
    public class ProductSupplier { }
    public class ProductType { }
    public class ProductUom { }
    public class ProductionRun { }
    public class ProductionRunBox { }
    public class ProductionRunProduct { }
    public class ProductionRunProductBatch { }
    public class ProductionRunStatus { }
    public class ProductionRunSupply { }
    public class ProductionRunSupplyBatch { }
    public class ProductionRunSupplyStatus { }
    public class ProductionState { }
    public class Series { }
    public class StockTrackingType { }
    public class SupplierLayingHouse { }
    public class SupplierProductType { }
    public class Terminal { }
    public class TerminalDocumentTemplateRule { }
    public class TerminalPrinter { }
    public class TerminalScreen { }
    public class TerminalTemplate { }
    public class TerminalTemplateScreen { }
    public class TerminalType { }
    public class UOMCategory { }
    public class User { }
    public class Vehicle { }
}

namespace Shared.Common.Enums
{
    /// <summary>
    /// These enums declare no members, so their default value is 0 and any other value can only
    /// come from a cast.
    /// </summary>
    public enum CarrierTypeCode { }
    public enum CustomerAddressTypeCode { }
    public enum DocumentLineType { }
    public enum EggProducerTypeCode { }
    public enum HandlingUnitIdentifierScheme { }
    public enum InfeedTypeCode { }
    public enum OperationTypeCode { }
    public enum PackSpecMaterialType { }
    public enum PropertyRequirement { }
}

namespace Shared.Common.ValueObjects
{
    /// <summary>
    /// Equals is not overridden and there are no fields, so two instances are equal only when they
    /// are the same reference.
    /// </summary>
    public class CarrierType { }
    public class EggProducerType { }
    public class OperationType { }
}

namespace Data.Entities.Enums
{
    /// <summary>
    /// This block adds to the same Data.Entities.Enums namespace as Enums.cs; neither name clashes
    /// with StockMovementDirection.
    /// </summary>
    public enum StockMovementType { }
    public enum UomType { }
}
