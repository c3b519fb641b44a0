/*
 * Returns shape objects held by this provider for entity, value-object, enum and primitive types,
 * either by checking a runtime Type or through a typed request. Each __Resolve_ method takes a
 * Type and returns a non-generic ITypeShape only for its one exact match, so a caller can try them
 * in turn until one gives a non-null result. Each Create_ method takes no argument and returns a
 * shape typed as ITypeShape<T>. Both families only read shape members of this class, so they keep
 * no state of their own and need no order of calls.
 */
namespace PolyType.SourceGenerator
{
    using System;
    using System.Runtime.CompilerServices;
    using PolyType;
    using PolyType.SourceGenModel;
    
    internal sealed partial class TypeShapeProvider_QR : SourceGenTypeShapeProvider
    {
        /// <summary>
        /// Each __Resolve_ method checks for exactly one type and returns its shape, or null for any
        /// other type, including a type derived from it, since the test is equality on Type rather
        /// than assignability. A null result tells the caller to try the next candidate, so adding
        /// a type means adding its own method rather than widening an existing test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_UOM(Type type) => type == typeof(global::Shared.Common.Entities.UOM) ? UOM : null;

        /// <summary>
        /// LotType is one of several types here, with ProductionRunStatus, User, Series and others,
        /// that has a __Resolve_ method but no Create_ method in this class, so within this code it
        /// is reached only through the Type-based path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_LotType(Type type) => type == typeof(global::Shared.Common.Entities.LotType) ? LotType : null;

        /// <summary>
        /// Type's equality operator returns false when one side is null, so passing a null type to
        /// any __Resolve_ method returns null rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_ProductionRunStatus(Type type) => type == typeof(global::Shared.Common.Entities.ProductionRunStatus) ? ProductionRunStatus : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_User(Type type) => type == typeof(global::Shared.Common.Entities.User) ? User : null;

        /// <summary>
        /// This and __Resolve_String and __Resolve_DateTime compare against the exact primitive
        /// type, so int? or other nullable forms get null here and need their own shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_Int32(Type type) => type == typeof(int) ? Int32 : null;

        /// <summary>
        /// PackagingMaterialAllocation has both a __Resolve_ method and a Create_ method, and both
        /// read the same PackagingMaterialAllocation member, so the Type path and the typed path
        /// give the same shape for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_PackagingMaterialAllocation(Type type) => type == typeof(global::Shared.Common.Entities.PackagingMaterialAllocation) ? PackagingMaterialAllocation : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_EggGraderProductMapping(Type type) => type == typeof(global::Shared.Common.Entities.EggGraderProductMapping) ? EggGraderProductMapping : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_Series(Type type) => type == typeof(global::Shared.Common.Entities.Series) ? Series : null;

        /// <summary>
        /// Only typeof(string) matches, so passing typeof(object), typeof(char[]) or any interface
        /// that string implements gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_String(Type type) => type == typeof(string) ? String : null;

        /// <summary>
        /// typeof binds the fully qualified name under global::Shared.Common.ValueObjects, so a
        /// type with the same simple name in another namespace does not match and gets null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_CarrierType(Type type) => type == typeof(global::Shared.Common.ValueObjects.CarrierType) ? CarrierType : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_DocumentStatusChange(Type type) => type == typeof(global::Shared.Common.Entities.DocumentStatusChange) ? DocumentStatusChange : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_PackSpecMaterial(Type type) => type == typeof(global::Shared.Common.Entities.PackSpecMaterial) ? PackSpecMaterial : null;

        /// <summary>
        /// Only System.DateTime matches, so DateTimeOffset, a related but distinct type, gives null
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_DateTime(Type type) => type == typeof(global::System.DateTime) ? DateTime : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_BOMLine(Type type) => type == typeof(global::Shared.Common.Entities.BOMLine) ? BOMLine : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_ProductPackagingLine(Type type) => type == typeof(global::Shared.Common.Entities.ProductPackagingLine) ? ProductPackagingLine : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_OperationType(Type type) => type == typeof(global::Shared.Common.ValueObjects.OperationType) ? OperationType : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_UOMCategory(Type type) => type == typeof(global::Shared.Common.Entities.UOMCategory) ? UOMCategory : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_TerminalTemplateScreen(Type type) => type == typeof(global::Shared.Common.Entities.TerminalTemplateScreen) ? TerminalTemplateScreen : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_SupplierProductType(Type type) => type == typeof(global::Shared.Common.Entities.SupplierProductType) ? SupplierProductType : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_EggProducerType(Type type) => type == typeof(global::Shared.Common.ValueObjects.EggProducerType) ? EggProducerType : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_LocationType(Type type) => type == typeof(global::Shared.Common.Entities.LocationType) ? LocationType : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_CustomerAddress(Type type) => type == typeof(global::Shared.Common.Entities.CustomerAddress) ? CustomerAddress : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_TerminalDocumentTemplateRule(Type type) => type == typeof(global::Shared.Common.Entities.TerminalDocumentTemplateRule) ? TerminalDocumentTemplateRule : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_Employee(Type type) => type == typeof(global::Shared.Common.Entities.Employee) ? Employee : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_ProductType(Type type) => type == typeof(global::Shared.Common.Entities.ProductType) ? ProductType : null;

        /// <summary>
        /// The test is on the enum type itself, so passing the enum's underlying numeric type gives
        /// null here. Passing this enum to __Resolve_Int32 also gives null, even if its underlying
        /// type is int, because the two Type objects differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_PropertyRequirement(Type type) => type == typeof(global::Shared.Common.Enums.PropertyRequirement) ? PropertyRequirement : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_InfeedTypeCode(Type type) => type == typeof(global::Shared.Common.Enums.InfeedTypeCode) ? InfeedTypeCode : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_BOM(Type type) => type == typeof(global::Shared.Common.Entities.BOM) ? BOM : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_TerminalTemplate(Type type) => type == typeof(global::Shared.Common.Entities.TerminalTemplate) ? TerminalTemplate : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_ProductionRunProductBatch(Type type) => type == typeof(global::Shared.Common.Entities.ProductionRunProductBatch) ? ProductionRunProductBatch : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_EggProducerTypeCode(Type type) => type == typeof(global::Shared.Common.Enums.EggProducerTypeCode) ? EggProducerTypeCode : null;

        /// <summary>
        /// As with every __Resolve_ method, a null result from this last check only means that this
        /// one type did not match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ITypeShape? __Resolve_ProductionState(Type type) => type == typeof(global::Shared.Common.Entities.ProductionState) ? ProductionState : null;

        /// <summary>
        /// Each Create_ method returns its member as ITypeShape&lt;T&gt; for the T it names. The
        /// compiler checks that the member fits that type, so pairing a method with the wrong
        /// member fails at build time rather than at run time.
        /// </summary>
        private ITypeShape<global::Shared.Common.Entities.PackSpecProduct> Create_PackSpecProduct() => PackSpecProduct;
        /// <summary>
        /// PackSpecProduct through ProductionRunSupplyBatch have a Create_ method here but no
        /// __Resolve_ method, so in this code they are reached only through the typed path.
        /// </summary>
        private ITypeShape<global::Shared.Common.Entities.ProductionRunSupply> Create_ProductionRunSupply() => ProductionRunSupply;
        private ITypeShape<global::Shared.Common.Entities.HandlingUnitProduct> Create_HandlingUnitProduct() => HandlingUnitProduct;
        private ITypeShape<global::Shared.Common.Entities.DocumentTypeDocumentStatusMapping> Create_DocumentTypeDocumentStatusMapping() => DocumentTypeDocumentStatusMapping;
        private ITypeShape<global::Shared.Common.Entities.ProductionRunBox> Create_ProductionRunBox() => ProductionRunBox;
        private ITypeShape<global::Shared.Common.Entities.ProductEggSizeMapping> Create_ProductEggSizeMapping() => ProductEggSizeMapping;
        private ITypeShape<global::Shared.Common.Entities.ProductionRunProduct> Create_ProductionRunProduct() => ProductionRunProduct;
        private ITypeShape<global::Shared.Common.Entities.Product> Create_Product() => Product;
        private ITypeShape<global::Shared.Common.Entities.Document> Create_Document() => Document;
        private ITypeShape<global::Shared.Common.Entities.ProductPackaging> Create_ProductPackaging() => ProductPackaging;
        private ITypeShape<global::Shared.Common.Entities.DocumentLine> Create_DocumentLine() => DocumentLine;
        private ITypeShape<global::Shared.Common.Entities.ProductUom> Create_ProductUom() => ProductUom;
        private ITypeShape<global::Shared.Common.Entities.PackSpecWarehouse> Create_PackSpecWarehouse() => PackSpecWarehouse;
        private ITypeShape<global::Shared.Common.Entities.EggGraderEquipmentConsumable> Create_EggGraderEquipmentConsumable() => EggGraderEquipmentConsumable;
        private ITypeShape<global::Shared.Common.Entities.EggGraderEquipment> Create_EggGraderEquipment() => EggGraderEquipment;
        private ITypeShape<global::Shared.Common.Entities.TerminalPrinter> Create_TerminalPrinter() => TerminalPrinter;
        private ITypeShape<global::Shared.Common.Entities.EggGraderProduct> Create_EggGraderProduct() => EggGraderProduct;
        private ITypeShape<global::Shared.Common.Entities.SupplierLayingHouse> Create_SupplierLayingHouse() => SupplierLayingHouse;
        private ITypeShape<global::Shared.Common.Entities.ProductionBatch> Create_ProductionBatch() => ProductionBatch;
        private ITypeShape<global::Shared.Common.Entities.PackSpecLevel> Create_PackSpecLevel() => PackSpecLevel;
        private ITypeShape<global::Shared.Common.Entities.Location> Create_Location() => Location;
        private ITypeShape<global::Shared.Common.Entities.DocumentLineAllocation> Create_DocumentLineAllocation() => DocumentLineAllocation;
        private ITypeShape<global::Shared.Common.Entities.EggGraderLayingHouse> Create_EggGraderLayingHouse() => EggGraderLayingHouse;
        private ITypeShape<global::Shared.Common.Entities.Terminal> Create_Terminal() => Terminal;
        private ITypeShape<global::Shared.Common.Entities.DocumentProductionBatch> Create_DocumentProductionBatch() => DocumentProductionBatch;
        private ITypeShape<global::Shared.Common.Entities.PackSpecOperationType> Create_PackSpecOperationType() => PackSpecOperationType;
        private ITypeShape<global::Shared.Common.Entities.ProductSupplier> Create_ProductSupplier() => ProductSupplier;
        private ITypeShape<global::Shared.Common.Entities.ProductHandlingUnitTypeMapping> Create_ProductHandlingUnitTypeMapping() => ProductHandlingUnitTypeMapping;
        private ITypeShape<global::Shared.Common.Entities.ProductionRunSupplyBatch> Create_ProductionRunSupplyBatch() => ProductionRunSupplyBatch;
        /// <summary>
        /// Create_UOM and __Resolve_UOM read the same UOM member, so a Type lookup and a typed
        /// request for UOM return the same shape.
        /// </summary>
        private ITypeShape<global::Shared.Common.Entities.UOM> Create_UOM() => UOM;
        private ITypeShape<global::Shared.Common.Entities.PackagingMaterialAllocation> Create_PackagingMaterialAllocation() => PackagingMaterialAllocation;
        private ITypeShape<global::Shared.Common.Entities.EggGraderProductMapping> Create_EggGraderProductMapping() => EggGraderProductMapping;
        private ITypeShape<global::Shared.Common.Entities.DocumentStatusChange> Create_DocumentStatusChange() => DocumentStatusChange;
        private ITypeShape<global::Shared.Common.Entities.PackSpecMaterial> Create_PackSpecMaterial() => PackSpecMaterial;
        private ITypeShape<global::Shared.Common.Entities.BOMLine> Create_BOMLine() => BOMLine;
        private ITypeShape<global::Shared.Common.Entities.ProductPackagingLine> Create_ProductPackagingLine() => ProductPackagingLine;
        private ITypeShape<global::Shared.Common.Entities.TerminalTemplateScreen> Create_TerminalTemplateScreen() => TerminalTemplateScreen;
        private ITypeShape<global::Shared.Common.Entities.SupplierProductType> Create_SupplierProductType() => SupplierProductType;
        private ITypeShape<global::Shared.Common.Entities.CustomerAddress> Create_CustomerAddress() => CustomerAddress;
        private ITypeShape<global::Shared.Common.Entities.TerminalDocumentTemplateRule> Create_TerminalDocumentTemplateRule() => TerminalDocumentTemplateRule;
        private ITypeShape<global::Shared.Common.Entities.BOM> Create_BOM() => BOM;
        private ITypeShape<global::Shared.Common.Entities.ProductionRunProductBatch> Create_ProductionRunProductBatch() => ProductionRunProductBatch;
        /// <summary>
        /// Guid, long and decimal have only a Create_ method here, so a Type-based lookup for them
        /// through the methods above returns null.
        /// </summary>
        private ITypeShape<global::System.Guid> Create_Guid() => Guid;
        private ITypeShape<long> Create_Int64() => Int64;
        private ITypeShape<decimal> Create_Decimal() => Decimal;
        /// <summary>
        /// StockMovementType is bound to the type under Data.Entities.Enums, not to the
        /// Shared.Common namespaces that the other types use. A type with the same simple name
        /// elsewhere would need its own method.
        /// </summary>
        private ITypeShape<global::Data.Entities.Enums.StockMovementType> Create_StockMovementType() => StockMovementType;
        /// <summary>
        /// Create_Int32 and __Resolve_Int32 read the same Int32 member, so both paths agree on the
        /// shape for int.
        /// </summary>
        private ITypeShape<int> Create_Int32() => Int32;
        private ITypeShape<global::System.DateTime> Create_DateTime() => DateTime;
        private ITypeShape<global::Shared.Common.Enums.InfeedTypeCode> Create_InfeedTypeCode() => InfeedTypeCode;
        private ITypeShape<global::Shared.Common.Enums.EggProducerTypeCode> Create_EggProducerTypeCode() => EggProducerTypeCode;
        /// <summary>
        /// This and each Create_ method below it return ITypeShape&lt;int&gt; by reading the same
        /// Int32 member that Create_Int32 returns. They carry no shape of their own, so a change to
        /// Int32 changes all of them, and a caller can't tell them apart by the shape they return.
        /// </summary>
        private ITypeShape<int> Create_EggGraderLayingHouseMappingId() => Int32;
        private ITypeShape<int> Create_CustomerAddressId() => Int32;
        private ITypeShape<int> Create_LocationRouteId() => Int32;
        private ITypeShape<int> Create_OtherSupplierId() => Int32;
        /// <summary>
        /// Like the Create_ methods around it, this returns the Int32 shape for int. It is not tied
        /// to any entity, so any int value passed with this shape is handled the same way as any
        /// other int.
        /// </summary>
        private ITypeShape<int> Create_WeighingStationId() => Int32;
        private ITypeShape<int> Create_LocationId() => Int32;
        private ITypeShape<int> Create_CustomLocationId() => Int32;
        private ITypeShape<int> Create_PackingStationId() => Int32;
        private ITypeShape<int> Create_UOMId() => Int32;
        /// <summary>
        /// Adding another Create_ method of this kind means another method that reads Int32. It
        /// gets no separate shape, and __Resolve_Int32 still matches only typeof(int).
        /// </summary>
        private ITypeShape<int> Create_CurrentBoxId() => Int32;
        /// <summary>
        /// Last of the methods that share the Int32 shape; like the others it returns the same
        /// member, so its result matches Create_Int32 for every call.
        /// </summary>
        private ITypeShape<int> Create_CurrentPalletId() => Int32;
    }
}
