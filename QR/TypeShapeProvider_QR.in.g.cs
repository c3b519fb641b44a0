namespace PolyType.SourceGenerator;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PolyType.SourceGenerator.PolyTypeGenerator", "1.2.1+ac6dc95871")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
internal sealed partial class TypeShapeProvider_QR : global::PolyType.SourceGenModel.SourceGenTypeShapeProvider
{
    private const global::System.Reflection.BindingFlags __BindingFlags_Instance_All = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic;
    private const global::System.Reflection.BindingFlags __BindingFlags_All = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic;

    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.PackSpecProduct>>? __List_PackSpecProduct;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductionRunSupply>>? __List_ProductionRunSupply;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.HandlingUnitProduct>>? __List_HandlingUnitProduct;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.DocumentTypeDocumentStatusMapping>>? __List_DocumentTypeDocumentStatusMapping;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductionRunBox>>? __List_ProductionRunBox;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductEggSizeMapping>>? __List_ProductEggSizeMapping;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductionRunProduct>>? __List_ProductionRunProduct;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.Product>>? __List_Product;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.Document>>? __List_Document;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductPackaging>>? __List_ProductPackaging;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.DocumentLine>>? __List_DocumentLine;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductUom>>? __List_ProductUom;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.PackSpecWarehouse>>? __List_PackSpecWarehouse;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.EggGraderEquipmentConsumable>>? __List_EggGraderEquipmentConsumable;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.EggGraderEquipment>>? __List_EggGraderEquipment;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.TerminalPrinter>>? __List_TerminalPrinter;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.EggGraderProduct>>? __List_EggGraderProduct;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.SupplierLayingHouse>>? __List_SupplierLayingHouse;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductionBatch>>? __List_ProductionBatch;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.PackSpecLevel>>? __List_PackSpecLevel;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.Location>>? __List_Location;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.DocumentLineAllocation>>? __List_DocumentLineAllocation;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.EggGraderLayingHouse>>? __List_EggGraderLayingHouse;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.Terminal>>? __List_Terminal;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.DocumentProductionBatch>>? __List_DocumentProductionBatch;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.PackSpecOperationType>>? __List_PackSpecOperationType;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductSupplier>>? __List_ProductSupplier;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductHandlingUnitTypeMapping>>? __List_ProductHandlingUnitTypeMapping;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductionRunSupplyBatch>>? __List_ProductionRunSupplyBatch;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.UOM>>? __List_UOM;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.PackagingMaterialAllocation>>? __List_PackagingMaterialAllocation;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.EggGraderProductMapping>>? __List_EggGraderProductMapping;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.DocumentStatusChange>>? __List_DocumentStatusChange;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.PackSpecMaterial>>? __List_PackSpecMaterial;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.BOMLine>>? __List_BOMLine;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductPackagingLine>>? __List_ProductPackagingLine;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.TerminalTemplateScreen>>? __List_TerminalTemplateScreen;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.SupplierProductType>>? __List_SupplierProductType;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.CustomerAddress>>? __List_CustomerAddress;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.TerminalDocumentTemplateRule>>? __List_TerminalDocumentTemplateRule;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.BOM>>? __List_BOM;
    private global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.ProductionRunProductBatch>>? __List_ProductionRunProductBatch;
    private global::PolyType.ITypeShape<global::System.Nullable<global::System.Guid>>? __Nullable_Guid;
    private global::PolyType.ITypeShape<global::System.Nullable<long>>? __Nullable_Int64;
    private global::PolyType.ITypeShape<global::System.Nullable<decimal>>? __Nullable_Decimal;
    private global::PolyType.ITypeShape<global::System.Nullable<global::Data.Entities.Enums.StockMovementType>>? __Nullable_StockMovementType;
    private global::PolyType.ITypeShape<global::System.Nullable<int>>? __Nullable_Int32;
    private global::PolyType.ITypeShape<global::System.Nullable<global::System.DateTime>>? __Nullable_DateTime;
    private global::PolyType.ITypeShape<global::System.Nullable<global::Shared.Common.Enums.InfeedTypeCode>>? __Nullable_InfeedTypeCode;
    private global::PolyType.ITypeShape<global::System.Nullable<global::Shared.Common.Enums.EggProducerTypeCode>>? __Nullable_EggProducerTypeCode;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.PackSpecProduct>? __PackSpecProduct;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRunSupply>? __ProductionRunSupply;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.HandlingUnitProduct>? __HandlingUnitProduct;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.HandlingUnitType>? __HandlingUnitType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.DocumentTypeDocumentStatusMapping>? __DocumentTypeDocumentStatusMapping;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRunBox>? __ProductionRunBox;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductEggSizeMapping>? __ProductEggSizeMapping;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.TerminalType>? __TerminalType;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.CustomerAddressTypeCode>? __CustomerAddressTypeCode;
    private global::PolyType.ITypeShape<double>? __Double;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGraderType>? __EggGraderType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRunProduct>? __ProductionRunProduct;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Carrier>? __Carrier;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Product>? __Product;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Document>? __Document;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductPackaging>? __ProductPackaging;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.DocumentLine>? __DocumentLine;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Supplier>? __Supplier;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductUom>? __ProductUom;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.PackSpecWarehouse>? __PackSpecWarehouse;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.StockTrackingType>? __StockTrackingType;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.PackSpecMaterialType>? __PackSpecMaterialType;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.CarrierTypeCode>? __CarrierTypeCode;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggSize>? __EggSize;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRunSupplyStatus>? __ProductionRunSupplyStatus;
    private const ulong __RequiredMembersMask_ProductionRunSupplyStatus = 7UL;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGraderEquipmentConsumable>? __EggGraderEquipmentConsumable;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGraderEquipment>? __EggGraderEquipment;
    private global::PolyType.ITypeShape<global::Data.Entities.Enums.UomType>? __UomType;
    private global::PolyType.ITypeShape<global::System.Guid>? __Guid;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Customer>? __Customer;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.TerminalPrinter>? __TerminalPrinter;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGrade>? __EggGrade;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.HandlingUnit>? __HandlingUnit;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.TerminalScreen>? __TerminalScreen;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Country>? __Country;
    private const ulong __RequiredMembersMask_Country = 15UL;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.DocumentStatus>? __DocumentStatus;
    private global::PolyType.ITypeShape<ulong>? __UInt64;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGraderProduct>? __EggGraderProduct;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.SupplierLayingHouse>? __SupplierLayingHouse;
    private global::PolyType.ITypeShape<long>? __Int64;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Driver>? __Driver;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionBatch>? __ProductionBatch;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.TradeLot>? __TradeLot;
    private global::PolyType.ITypeShape<bool>? __Boolean;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.PackSpecLevel>? __PackSpecLevel;
    private global::PolyType.ITypeShape<decimal>? __Decimal;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Location>? __Location;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggProductionSystem>? __EggProductionSystem;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Lot>? __Lot;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.DocumentLineAllocation>? __DocumentLineAllocation;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGrader>? __EggGrader;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGraderLayingHouse>? __EggGraderLayingHouse;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Vehicle>? __Vehicle;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.PackSpec>? __PackSpec;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.OperationTypeCode>? __OperationTypeCode;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Terminal>? __Terminal;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.DocumentProductionBatch>? __DocumentProductionBatch;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.DocumentType>? __DocumentType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.PackSpecOperationType>? __PackSpecOperationType;
    private global::PolyType.ITypeShape<global::Data.Entities.Enums.StockMovementType>? __StockMovementType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductSupplier>? __ProductSupplier;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductHandlingUnitTypeMapping>? __ProductHandlingUnitTypeMapping;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggDefect>? __EggDefect;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRunSupplyBatch>? __ProductionRunSupplyBatch;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRun>? __ProductionRun;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.HandlingUnitIdentifierScheme>? __HandlingUnitIdentifierScheme;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.DocumentLineType>? __DocumentLineType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.UOM>? __UOM;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.LotType>? __LotType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRunStatus>? __ProductionRunStatus;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.User>? __User;
    private global::PolyType.ITypeShape<int>? __Int32;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.PackagingMaterialAllocation>? __PackagingMaterialAllocation;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.EggGraderProductMapping>? __EggGraderProductMapping;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Series>? __Series;
    private global::PolyType.ITypeShape<string>? __String;
    private global::PolyType.ITypeShape<global::Shared.Common.ValueObjects.CarrierType>? __CarrierType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.DocumentStatusChange>? __DocumentStatusChange;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.PackSpecMaterial>? __PackSpecMaterial;
    private global::PolyType.ITypeShape<global::System.DateTime>? __DateTime;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.BOMLine>? __BOMLine;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductPackagingLine>? __ProductPackagingLine;
    private global::PolyType.ITypeShape<global::Shared.Common.ValueObjects.OperationType>? __OperationType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.UOMCategory>? __UOMCategory;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.TerminalTemplateScreen>? __TerminalTemplateScreen;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.SupplierProductType>? __SupplierProductType;
    private global::PolyType.ITypeShape<global::Shared.Common.ValueObjects.EggProducerType>? __EggProducerType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.LocationType>? __LocationType;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.CustomerAddress>? __CustomerAddress;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.TerminalDocumentTemplateRule>? __TerminalDocumentTemplateRule;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.Employee>? __Employee;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductType>? __ProductType;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.PropertyRequirement>? __PropertyRequirement;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.InfeedTypeCode>? __InfeedTypeCode;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.BOM>? __BOM;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.TerminalTemplate>? __TerminalTemplate;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionRunProductBatch>? __ProductionRunProductBatch;
    private global::PolyType.ITypeShape<global::Shared.Common.Enums.EggProducerTypeCode>? __EggProducerTypeCode;
    private global::PolyType.ITypeShape<global::Shared.Common.Entities.ProductionState>? __ProductionState;
    private const ulong __RequiredMembersMask_ProductionState = 7UL;

    private TypeShapeProvider_QR()
    {
    }

    private T __Init_Singleton<T>(ref T? field, T value) where T : class
    {
        T? result = global::System.Threading.Interlocked.CompareExchange(ref field, value, null);
        result ??= value;
        return result;
    }

    public override global::PolyType.ITypeShape? GetTypeShape(global::System.Type type)
    {
        switch (type?.ToString())
        {
        case "System.Collections.Generic.List`1[Shared.Common.Entities.PackSpecProduct]":
            return this.__Resolve_List_PackSpecProduct(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductionRunSupply]":
            return this.__Resolve_List_ProductionRunSupply(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.HandlingUnitProduct]":
            return this.__Resolve_List_HandlingUnitProduct(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.DocumentTypeDocumentStatusMapping]":
            return this.__Resolve_List_DocumentTypeDocumentStatusMapping(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductionRunBox]":
            return this.__Resolve_List_ProductionRunBox(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductEggSizeMapping]":
            return this.__Resolve_List_ProductEggSizeMapping(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductionRunProduct]":
            return this.__Resolve_List_ProductionRunProduct(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.Product]":
            return this.__Resolve_List_Product(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.Document]":
            return this.__Resolve_List_Document(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductPackaging]":
            return this.__Resolve_List_ProductPackaging(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.DocumentLine]":
            return this.__Resolve_List_DocumentLine(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductUom]":
            return this.__Resolve_List_ProductUom(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.PackSpecWarehouse]":
            return this.__Resolve_List_PackSpecWarehouse(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.EggGraderEquipmentConsumable]":
            return this.__Resolve_List_EggGraderEquipmentConsumable(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.EggGraderEquipment]":
            return this.__Resolve_List_EggGraderEquipment(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.TerminalPrinter]":
            return this.__Resolve_List_TerminalPrinter(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.EggGraderProduct]":
            return this.__Resolve_List_EggGraderProduct(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.SupplierLayingHouse]":
            return this.__Resolve_List_SupplierLayingHouse(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductionBatch]":
            return this.__Resolve_List_ProductionBatch(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.PackSpecLevel]":
            return this.__Resolve_List_PackSpecLevel(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.Location]":
            return this.__Resolve_List_Location(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.DocumentLineAllocation]":
            return this.__Resolve_List_DocumentLineAllocation(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.EggGraderLayingHouse]":
            return this.__Resolve_List_EggGraderLayingHouse(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.Terminal]":
            return this.__Resolve_List_Terminal(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.DocumentProductionBatch]":
            return this.__Resolve_List_DocumentProductionBatch(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.PackSpecOperationType]":
            return this.__Resolve_List_PackSpecOperationType(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductSupplier]":
            return this.__Resolve_List_ProductSupplier(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductHandlingUnitTypeMapping]":
            return this.__Resolve_List_ProductHandlingUnitTypeMapping(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductionRunSupplyBatch]":
            return this.__Resolve_List_ProductionRunSupplyBatch(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.UOM]":
            return this.__Resolve_List_UOM(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.PackagingMaterialAllocation]":
            return this.__Resolve_List_PackagingMaterialAllocation(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.EggGraderProductMapping]":
            return this.__Resolve_List_EggGraderProductMapping(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.DocumentStatusChange]":
            return this.__Resolve_List_DocumentStatusChange(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.PackSpecMaterial]":
            return this.__Resolve_List_PackSpecMaterial(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.BOMLine]":
            return this.__Resolve_List_BOMLine(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductPackagingLine]":
            return this.__Resolve_List_ProductPackagingLine(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.TerminalTemplateScreen]":
            return this.__Resolve_List_TerminalTemplateScreen(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.SupplierProductType]":
            return this.__Resolve_List_SupplierProductType(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.CustomerAddress]":
            return this.__Resolve_List_CustomerAddress(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.TerminalDocumentTemplateRule]":
            return this.__Resolve_List_TerminalDocumentTemplateRule(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.BOM]":
            return this.__Resolve_List_BOM(type);
        case "System.Collections.Generic.List`1[Shared.Common.Entities.ProductionRunProductBatch]":
            return this.__Resolve_List_ProductionRunProductBatch(type);
        case "System.Nullable`1[System.Guid]":
            return this.__Resolve_Nullable_Guid(type);
        case "System.Nullable`1[System.Int64]":
            return this.__Resolve_Nullable_Int64(type);
        case "System.Nullable`1[System.Decimal]":
            return this.__Resolve_Nullable_Decimal(type);
        case "System.Nullable`1[Data.Entities.Enums.StockMovementType]":
            return this.__Resolve_Nullable_StockMovementType(type);
        case "System.Nullable`1[System.Int32]":
            return this.__Resolve_Nullable_Int32(type);
        case "System.Nullable`1[System.DateTime]":
            return this.__Resolve_Nullable_DateTime(type);
        case "System.Nullable`1[Shared.Common.Enums.InfeedTypeCode]":
            return this.__Resolve_Nullable_InfeedTypeCode(type);
        case "System.Nullable`1[Shared.Common.Enums.EggProducerTypeCode]":
            return this.__Resolve_Nullable_EggProducerTypeCode(type);
        case "Shared.Common.Entities.PackSpecProduct":
            return this.__Resolve_PackSpecProduct(type);
        case "Shared.Common.Entities.ProductionRunSupply":
            return this.__Resolve_ProductionRunSupply(type);
        case "Shared.Common.Entities.HandlingUnitProduct":
            return this.__Resolve_HandlingUnitProduct(type);
        case "Shared.Common.Entities.HandlingUnitType":
            return this.__Resolve_HandlingUnitType(type);
        case "Shared.Common.Entities.DocumentTypeDocumentStatusMapping":
            return this.__Resolve_DocumentTypeDocumentStatusMapping(type);
        case "Shared.Common.Entities.ProductionRunBox":
            return this.__Resolve_ProductionRunBox(type);
        case "Shared.Common.Entities.ProductEggSizeMapping":
            return this.__Resolve_ProductEggSizeMapping(type);
        case "Shared.Common.Entities.TerminalType":
            return this.__Resolve_TerminalType(type);
        case "Shared.Common.Enums.CustomerAddressTypeCode":
            return this.__Resolve_CustomerAddressTypeCode(type);
        case "System.Double":
            return this.__Resolve_Double(type);
        case "Shared.Common.Entities.EggGraderType":
            return this.__Resolve_EggGraderType(type);
        case "Shared.Common.Entities.ProductionRunProduct":
            return this.__Resolve_ProductionRunProduct(type);
        case "Shared.Common.Entities.Carrier":
            return this.__Resolve_Carrier(type);
        case "Shared.Common.Entities.Product":
            return this.__Resolve_Product(type);
        case "Shared.Common.Entities.Document":
            return this.__Resolve_Document(type);
        case "Shared.Common.Entities.ProductPackaging":
            return this.__Resolve_ProductPackaging(type);
        case "Shared.Common.Entities.DocumentLine":
            return this.__Resolve_DocumentLine(type);
        case "Shared.Common.Entities.Supplier":
            return this.__Resolve_Supplier(type);
        case "Shared.Common.Entities.ProductUom":
            return this.__Resolve_ProductUom(type);
        case "Shared.Common.Entities.PackSpecWarehouse":
            return this.__Resolve_PackSpecWarehouse(type);
        case "Shared.Common.Entities.StockTrackingType":
            return this.__Resolve_StockTrackingType(type);
        case "Shared.Common.Enums.PackSpecMaterialType":
            return this.__Resolve_PackSpecMaterialType(type);
        case "Shared.Common.Enums.CarrierTypeCode":
            return this.__Resolve_CarrierTypeCode(type);
        case "Shared.Common.Entities.EggSize":
            return this.__Resolve_EggSize(type);
        case "Shared.Common.Entities.ProductionRunSupplyStatus":
            return this.__Resolve_ProductionRunSupplyStatus(type);
        case "Shared.Common.Entities.EggGraderEquipmentConsumable":
            return this.__Resolve_EggGraderEquipmentConsumable(type);
        case "Shared.Common.Entities.EggGraderEquipment":
            return this.__Resolve_EggGraderEquipment(type);
        case "Data.Entities.Enums.UomType":
            return this.__Resolve_UomType(type);
        case "System.Guid":
            return this.__Resolve_Guid(type);
        case "Shared.Common.Entities.Customer":
            return this.__Resolve_Customer(type);
        case "Shared.Common.Entities.TerminalPrinter":
            return this.__Resolve_TerminalPrinter(type);
        case "Shared.Common.Entities.EggGrade":
            return this.__Resolve_EggGrade(type);
        case "Shared.Common.Entities.HandlingUnit":
            return this.__Resolve_HandlingUnit(type);
        case "Shared.Common.Entities.TerminalScreen":
            return this.__Resolve_TerminalScreen(type);
        case "Shared.Common.Entities.Country":
            return this.__Resolve_Country(type);
        case "Shared.Common.Entities.DocumentStatus":
            return this.__Resolve_DocumentStatus(type);
        case "System.UInt64":
            return this.__Resolve_UInt64(type);
        case "Shared.Common.Entities.EggGraderProduct":
            return this.__Resolve_EggGraderProduct(type);
        case "Shared.Common.Entities.SupplierLayingHouse":
            return this.__Resolve_SupplierLayingHouse(type);
        case "System.Int64":
            return this.__Resolve_Int64(type);
        case "Shared.Common.Entities.Driver":
            return this.__Resolve_Driver(type);
        case "Shared.Common.Entities.ProductionBatch":
            return this.__Resolve_ProductionBatch(type);
        case "Shared.Common.Entities.TradeLot":
            return this.__Resolve_TradeLot(type);
        case "System.Boolean":
            return this.__Resolve_Boolean(type);
        case "Shared.Common.Entities.PackSpecLevel":
            return this.__Resolve_PackSpecLevel(type);
        case "System.Decimal":
            return this.__Resolve_Decimal(type);
        case "Shared.Common.Entities.Location":
            return this.__Resolve_Location(type);
        case "Shared.Common.Entities.EggProductionSystem":
            return this.__Resolve_EggProductionSystem(type);
        case "Shared.Common.Entities.Lot":
            return this.__Resolve_Lot(type);
        case "Shared.Common.Entities.DocumentLineAllocation":
            return this.__Resolve_DocumentLineAllocation(type);
        case "Shared.Common.Entities.EggGrader":
            return this.__Resolve_EggGrader(type);
        case "Shared.Common.Entities.EggGraderLayingHouse":
            return this.__Resolve_EggGraderLayingHouse(type);
        case "Shared.Common.Entities.Vehicle":
            return this.__Resolve_Vehicle(type);
        case "Shared.Common.Entities.PackSpec":
            return this.__Resolve_PackSpec(type);
        case "Shared.Common.Enums.OperationTypeCode":
            return this.__Resolve_OperationTypeCode(type);
        case "Shared.Common.Entities.Terminal":
            return this.__Resolve_Terminal(type);
        case "Shared.Common.Entities.DocumentProductionBatch":
            return this.__Resolve_DocumentProductionBatch(type);
        case "Shared.Common.Entities.DocumentType":
            return this.__Resolve_DocumentType(type);
        case "Shared.Common.Entities.PackSpecOperationType":
            return this.__Resolve_PackSpecOperationType(type);
        case "Data.Entities.Enums.StockMovementType":
            return this.__Resolve_StockMovementType(type);
        case "Shared.Common.Entities.ProductSupplier":
            return this.__Resolve_ProductSupplier(type);
        case "Shared.Common.Entities.ProductHandlingUnitTypeMapping":
            return this.__Resolve_ProductHandlingUnitTypeMapping(type);
        case "Shared.Common.Entities.EggDefect":
            return this.__Resolve_EggDefect(type);
        case "Shared.Common.Entities.ProductionRunSupplyBatch":
            return this.__Resolve_ProductionRunSupplyBatch(type);
        case "Shared.Common.Entities.ProductionRun":
            return this.__Resolve_ProductionRun(type);
        case "Shared.Common.Enums.HandlingUnitIdentifierScheme":
            return this.__Resolve_HandlingUnitIdentifierScheme(type);
        case "Shared.Common.Enums.DocumentLineType":
            return this.__Resolve_DocumentLineType(type);
        case "Shared.Common.Entities.UOM":
            return this.__Resolve_UOM(type);
        case "Shared.Common.Entities.LotType":
            return this.__Resolve_LotType(type);
        case "Shared.Common.Entities.ProductionRunStatus":
            return this.__Resolve_ProductionRunStatus(type);
        case "Shared.Common.Entities.User":
            return this.__Resolve_User(type);
        case "System.Int32":
            return this.__Resolve_Int32(type);
        case "Shared.Common.Entities.PackagingMaterialAllocation":
            return this.__Resolve_PackagingMaterialAllocation(type);
        case "Shared.Common.Entities.EggGraderProductMapping":
            return this.__Resolve_EggGraderProductMapping(type);
        case "Shared.Common.Entities.Series":
            return this.__Resolve_Series(type);
        case "System.String":
            return this.__Resolve_String(type);
        case "Shared.Common.ValueObjects.CarrierType":
            return this.__Resolve_CarrierType(type);
        case "Shared.Common.Entities.DocumentStatusChange":
            return this.__Resolve_DocumentStatusChange(type);
        case "Shared.Common.Entities.PackSpecMaterial":
            return this.__Resolve_PackSpecMaterial(type);
        case "System.DateTime":
            return this.__Resolve_DateTime(type);
        case "Shared.Common.Entities.BOMLine":
            return this.__Resolve_BOMLine(type);
        case "Shared.Common.Entities.ProductPackagingLine":
            return this.__Resolve_ProductPackagingLine(type);
        case "Shared.Common.ValueObjects.OperationType":
            return this.__Resolve_OperationType(type);
        case "Shared.Common.Entities.UOMCategory":
            return this.__Resolve_UOMCategory(type);
        case "Shared.Common.Entities.TerminalTemplateScreen":
            return this.__Resolve_TerminalTemplateScreen(type);
        case "Shared.Common.Entities.SupplierProductType":
            return this.__Resolve_SupplierProductType(type);
        case "Shared.Common.ValueObjects.EggProducerType":
            return this.__Resolve_EggProducerType(type);
        case "Shared.Common.Entities.LocationType":
            return this.__Resolve_LocationType(type);
        case "Shared.Common.Entities.CustomerAddress":
            return this.__Resolve_CustomerAddress(type);
        case "Shared.Common.Entities.TerminalDocumentTemplateRule":
            return this.__Resolve_TerminalDocumentTemplateRule(type);
        case "Shared.Common.Entities.Employee":
            return this.__Resolve_Employee(type);
        case "Shared.Common.Entities.ProductType":
            return this.__Resolve_ProductType(type);
        case "Shared.Common.Enums.PropertyRequirement":
            return this.__Resolve_PropertyRequirement(type);
        case "Shared.Common.Enums.InfeedTypeCode":
            return this.__Resolve_InfeedTypeCode(type);
        case "Shared.Common.Entities.BOM":
            return this.__Resolve_BOM(type);
        case "Shared.Common.Entities.TerminalTemplate":
            return this.__Resolve_TerminalTemplate(type);
        case "Shared.Common.Entities.ProductionRunProductBatch":
            return this.__Resolve_ProductionRunProductBatch(type);
        case "Shared.Common.Enums.EggProducerTypeCode":
            return this.__Resolve_EggProducerTypeCode(type);
        case "Shared.Common.Entities.ProductionState":
            return this.__Resolve_ProductionState(type);
        default:
            return null;
        }
    }

    public global::PolyType.ITypeShape<global::System.Collections.Generic.List<global::Shared.Common.Entities.PackSpecProduct>> List_PackSpecProduct => this.__List_PackSpecProduct ?? this.__Init_Singleton(ref this.__List_PackSpecProduct, this.__Create_List_PackSpecProduct());
}
