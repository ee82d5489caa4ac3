/*
 * Describes a domain model to the Microsoft.VisualStudio.Modeling Store. Overridden reflection
 * methods list its classes, relationships, diagram, shape, link and rule types, the domain
 * properties each type carries and the two ends of every relationship. When the store needs a new
 * instance it calls CreateElement or CreateElementLink, which look the requested Type up in a
 * lazily built static dictionary and switch on the resulting index to run the matching
 * constructor. Display text comes from one shared ResourceManager, copy and delete get cached
 * chained visitor filters, and two static helpers enable or disable the eight diagram rules
 * together for one store.
 */
#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainModel CandleDomainModel
	/// Description for ZalbeRia.Candle.SystemModel.CandleDomainModel
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.CandleDomainModel.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("5c5acb63-d99c-4e4a-9d6a-b61acb347d12")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.CandleDomainModel.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class CandleDomainModel : Microsoft.VisualStudio.Modeling.DomainModel
	{
		#region Constructor, domain model Id

		/// <summary>
		/// CandleDomainModel domain model Id.
		/// </summary>
		public static readonly System.Guid DomainModelId = new System.Guid(0x5c5acb63, 0xd99c, 0x4e4a, 0x9d, 0x6a, 0xb6, 0x1a, 0xcb, 0x34, 0x7d, 0x12);

		/// <summary>
		/// DomainModel CandleDomainModel
		/// Constructor.
		/// </summary>
		public CandleDomainModel(Microsoft.VisualStudio.Modeling.Store store) : 
				base(store, DomainModelId)
		{
		}
		#endregion

		#region Domain model reflection

		/// <summary>
		/// Returns Custom Domain Types.
		/// </summary>
		protected override global::System.Type[] GetCustomDomainModelTypes()
		{
			// Returns the static CustomTypes array itself rather than a new one, so every call
			// hands back the same instance, and code inside the assembly that changed an element
			// of it would change what later calls report. This is how the diagram and Rules types
			// listed in CustomTypes reach the base DomainModel alongside the list below. Unlike
			// the three generated-list methods that follow, this override is not sealed, so a
			// class deriving from CandleDomainModel could still replace it.
			return CustomTypes;
		}

		/// <summary>
		/// Returns the list of generated DomainClasses.
		/// </summary>
		protected sealed override global::System.Type[] GetGeneratedDomainModelTypes()
		{
			// Builds a fresh array on every call. Entries run in groups: domain classes first,
			// then relationships from OperationHasArguments to Generalization, then
			// ComponentModelDiagram, the link types, the shape types, and finally the eight rule
			// types that EnableDiagramRules and DisableDiagramRules switch. Several class entries,
			// such as NamedElement, CandleElement, TypeMember, DataType, Layer and SoftwareLayer,
			// have no slot in createElementMap, so CreateElement rejects them with
			// ArgumentException even though they are registered here. Association and Action sit
			// in the relationship group, and CreateElementLink, not CreateElement, builds them.
			return new System.Type[] {
				typeof(CandleModel),
				typeof(SoftwareComponent),
				typeof(NamedElement),
				typeof(BusinessLayer),
				typeof(DataAccessLayer),
				typeof(PresentationLayer),
				typeof(CandleElement),
				typeof(DataLayer),
				typeof(TypeMember),
				typeof(Argument),
				typeof(Operation),
				typeof(Package),
				typeof(DataType),
				typeof(Property),
				typeof(ExternalComponent),
				typeof(DependencyProperty),
				typeof(ExternalPublicPort),
				typeof(Enumeration),
				typeof(UIWorkflowLayer),
				typeof(Scenario),
				typeof(UIView),
				typeof(DotNetAssembly),
				typeof(AbstractLayer),
				typeof(Entity),
				typeof(EnumValue),
				typeof(Artifact),
				typeof(BinaryComponent),
				typeof(LayerPackage),
				typeof(ConfigurationPart),
				typeof(ForeignKey),
				typeof(TypeWithOperations),
				typeof(ServiceContract),
				typeof(InterfaceLayer),
				typeof(Component),
				typeof(Layer),
				typeof(SoftwareLayer),
				typeof(ClassImplementation),
				typeof(Process),
				typeof(ExternalServiceContract),
				typeof(OperationHasArguments),
				typeof(PackageHasTypes),
				typeof(DataLayerHasPackages),
				typeof(Association),
				typeof(CandleModelHasExternalComponents),
				typeof(ScenarioHasUIView),
				typeof(AppWorkflowLayerHasScenarios),
				typeof(Action),
				typeof(EnumHasValues),
				typeof(EntityHasProperties),
				typeof(ElementHasDependencyProperties),
				typeof(AssemblyReferencesAssemblies),
				typeof(AssociationHasProperties),
				typeof(ActionHasDependencyProperties),
				typeof(AssociationHasForeignKeys),
				typeof(ForeignKeyReferencesProperty),
				typeof(ForeignKeyReferencesPrimaryKey),
				typeof(TypeWithOperationsHasOperations),
				typeof(ModelRootHasComponent),
				typeof(ExternalServiceReference),
				typeof(LayerHasArtifacts),
				typeof(InterfaceLayerHasContracts),
				typeof(ExternalServiceReferenceHasDependencyProperties),
				typeof(LayerPackageContainsLayers),
				typeof(SoftwareComponentHasLayers),
				typeof(BinaryComponentHasAssemblies),
				typeof(ComponentHasLayerPackages),
				typeof(LayerHasClassImplementations),
				typeof(Implementation),
				typeof(ClassImplementationReferencesAssociatedEntity),
				typeof(ImplementationHasDependencyProperties),
				typeof(LayerPackageReferencesInterfaceLayer),
				typeof(LayerHasConfigurationParts),
				typeof(ExternalComponentHasPublicPorts),
				typeof(ScenarioUsesContracts),
				typeof(ClassUsesOperations),
				typeof(ClassUsesOperationsHasDependencyProperties),
				typeof(DataLayerReferencesExternalComponent),
				typeof(EntityHasSubClasses),
				typeof(Generalization),
				typeof(ComponentModelDiagram),
				typeof(AssociationLink),
				typeof(ActionLink),
				typeof(AssemblyReferencesAssemblyLink),
				typeof(ImplementationLink),
				typeof(ExternalServiceReferenceLink),
				typeof(ClassUsesOperationLink),
				typeof(ScenarioUsesContractsLink),
				typeof(DataLayerReferencesExternalComponentLink),
				typeof(GeneralizationLink),
				typeof(SoftwareComponentShape),
				typeof(BusinessLayerShape),
				typeof(DataAccessLayerShape),
				typeof(PresentationLayerShape),
				typeof(DataLayerShape),
				typeof(PackageShape),
				typeof(ExternalComponentShape),
				typeof(ScenarioShape),
				typeof(UiViewShape),
				typeof(UIWorkflowLayerShape),
				typeof(DotnetAssemblyShape),
				typeof(BinaryComponentShape),
				typeof(LayerPackageShape),
				typeof(InterfaceLayerShape),
				typeof(ProcessShape),
				typeof(ScenarioThumbnailShape),
				typeof(EntityShape),
				typeof(EnumTypeShape),
				typeof(ServiceContractShape),
				typeof(ClassImplementationShape),
				typeof(ExternalPublicPortShape),
				typeof(ExternalServiceContractShape),
				typeof(FixUpDiagram),
				typeof(DecoratorPropertyChanged),
				typeof(ConnectorRolePlayerChanged),
				typeof(CompartmentItemAddRule),
				typeof(CompartmentItemDeleteRule),
				typeof(CompartmentItemRolePlayerChangeRule),
				typeof(CompartmentItemRolePlayerPositionChangeRule),
				typeof(CompartmentItemChangeRule),
			};
		}

		/// <summary>
		/// Returns list of generated DomainProperties (attributes).
		/// </summary>
		protected sealed override Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Each DomainMemberInfo ties together a declaring type, the property name, that type's
			// DomainPropertyId field and the nested handler type that reads and writes the value.
			// Names repeat across types: Name is registered for NamedElement, DependencyProperty,
			// ConfigurationPart, Action, Implementation, ScenarioUsesContracts and
			// ClassUsesOperations, and Version for CandleModel, ExternalComponent and
			// DotNetAssembly, each one kept distinct by its declaring type and its own identifier.
			// Relationship types carry properties too; the entries from Association onward belong
			// to relationships, for example Scope on AssemblyReferencesAssemblies and Singleton on
			// ClassUsesOperations. A new array is built on every call.
			return new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] {
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "Path", CandleModel.PathDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.PathPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "Url", CandleModel.UrlDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.UrlPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "Version", CandleModel.VersionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.VersionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "StrategyTemplate", CandleModel.StrategyTemplateDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.StrategyTemplatePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "DotNetFrameworkVersion", CandleModel.DotNetFrameworkVersionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.DotNetFrameworkVersionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "Visibility", CandleModel.VisibilityDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.VisibilityPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "ComponentType", CandleModel.ComponentTypeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.ComponentTypePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "IsLibrary", CandleModel.IsLibraryDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.IsLibraryPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleModel), "BaseAddress", CandleModel.BaseAddressDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleModel.BaseAddressPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(NamedElement), "Name", NamedElement.NameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.NamedElement.NamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(NamedElement), "Comment", NamedElement.CommentDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.NamedElement.CommentPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(CandleElement), "RootName", CandleElement.RootNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.CandleElement.RootNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DataLayer), "XmlNamespace", DataLayer.XmlNamespaceDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DataLayer.XmlNamespacePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(TypeMember), "Type", TypeMember.TypeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.TypeMember.TypePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(TypeMember), "IsCollection", TypeMember.IsCollectionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.TypeMember.IsCollectionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(TypeMember), "DisplayName", TypeMember.DisplayNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.TypeMember.DisplayNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(TypeMember), "XmlName", TypeMember.XmlNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.TypeMember.XmlNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Argument), "Direction", Argument.DirectionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Argument.DirectionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Operation), "CustomAttributes", Operation.CustomAttributesDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Operation.CustomAttributesPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Property), "Nullable", Property.NullableDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Property.NullablePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Property), "IsPrimaryKey", Property.IsPrimaryKeyDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Property.IsPrimaryKeyPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Property), "CustomAttributes", Property.CustomAttributesDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Property.CustomAttributesPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Property), "ColumnName", Property.ColumnNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Property.ColumnNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Property), "ServerType", Property.ServerTypeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Property.ServerTypePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Property), "IsAutoIncrement", Property.IsAutoIncrementDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Property.IsAutoIncrementPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalComponent), "Version", ExternalComponent.VersionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalComponent.VersionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalComponent), "ModelMoniker", ExternalComponent.ModelMonikerDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalComponent.ModelMonikerPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalComponent), "IsLastVersion", ExternalComponent.IsLastVersionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalComponent.IsLastVersionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalComponent), "Description", ExternalComponent.DescriptionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalComponent.DescriptionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalComponent), "Namespace", ExternalComponent.NamespaceDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalComponent.NamespacePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DependencyProperty), "StrategyId", DependencyProperty.StrategyIdDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DependencyProperty.StrategyIdPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DependencyProperty), "Name", DependencyProperty.NameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DependencyProperty.NamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DependencyProperty), "Value", DependencyProperty.ValueDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DependencyProperty.ValuePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalPublicPort), "ComponentPortMoniker", ExternalPublicPort.ComponentPortMonikerDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalPublicPort.ComponentPortMonikerPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalPublicPort), "IsInGac", ExternalPublicPort.IsInGacDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalPublicPort.IsInGacPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Enumeration), "IsFlag", Enumeration.IsFlagDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Enumeration.IsFlagPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(UIView), "Description", UIView.DescriptionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.UIView.DescriptionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DotNetAssembly), "FullName", DotNetAssembly.FullNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DotNetAssembly.FullNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DotNetAssembly), "IsInGac", DotNetAssembly.IsInGacDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DotNetAssembly.IsInGacPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DotNetAssembly), "Version", DotNetAssembly.VersionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DotNetAssembly.VersionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DotNetAssembly), "InitialLocation", DotNetAssembly.InitialLocationDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DotNetAssembly.InitialLocationPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DotNetAssembly), "Visibility", DotNetAssembly.VisibilityDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DotNetAssembly.VisibilityPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(AbstractLayer), "AssemblyName", AbstractLayer.AssemblyNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.AbstractLayer.AssemblyNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Entity), "BaseType", Entity.BaseTypeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Entity.BaseTypePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Entity), "IsAbstract", Entity.IsAbstractDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Entity.IsAbstractPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Entity), "CustomAttributes", Entity.CustomAttributesDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Entity.CustomAttributesPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Entity), "TableName", Entity.TableNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Entity.TableNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Entity), "TableOwner", Entity.TableOwnerDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Entity.TableOwnerPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Entity), "DatabaseType", Entity.DatabaseTypeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Entity.DatabaseTypePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(EnumValue), "Value", EnumValue.ValueDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.EnumValue.ValuePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(EnumValue), "HasValue", EnumValue.HasValueDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.EnumValue.HasValuePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Artifact), "FileName", Artifact.FileNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Artifact.FileNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Artifact), "Type", Artifact.TypeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Artifact.TypePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Artifact), "InitialFileName", Artifact.InitialFileNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Artifact.InitialFileNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Artifact), "Scope", Artifact.ScopeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Artifact.ScopePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Artifact), "ConfigurationMode", Artifact.ConfigurationModeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Artifact.ConfigurationModePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(LayerPackage), "Level", LayerPackage.LevelDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.LayerPackage.LevelPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ConfigurationPart), "XmlContent", ConfigurationPart.XmlContentDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ConfigurationPart.XmlContentPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ConfigurationPart), "Name", ConfigurationPart.NameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ConfigurationPart.NamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ConfigurationPart), "Enabled", ConfigurationPart.EnabledDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ConfigurationPart.EnabledPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ConfigurationPart), "Visibility", ConfigurationPart.VisibilityDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ConfigurationPart.VisibilityPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(TypeWithOperations), "CustomAttributes", TypeWithOperations.CustomAttributesDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.TypeWithOperations.CustomAttributesPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(InterfaceLayer), "Level", InterfaceLayer.LevelDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.InterfaceLayer.LevelPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Component), "Namespace", Component.NamespaceDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Component.NamespacePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Layer), "HostingContext", Layer.HostingContextDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Layer.HostingContextPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Layer), "StartupProject", Layer.StartupProjectDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Layer.StartupProjectPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(SoftwareLayer), "Template", SoftwareLayer.TemplateDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.SoftwareLayer.TemplatePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(SoftwareLayer), "Namespace", SoftwareLayer.NamespaceDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.SoftwareLayer.NamespacePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(SoftwareLayer), "VSProjectName", SoftwareLayer.VSProjectNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.SoftwareLayer.VSProjectNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Association), "XmlName", Association.XmlNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Association.XmlNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Association), "SourceRoleName", Association.SourceRoleNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Association.SourceRoleNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Association), "TargetRoleName", Association.TargetRoleNameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Association.TargetRoleNamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Association), "TargetMultiplicity", Association.TargetMultiplicityDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Association.TargetMultiplicityPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Association), "SourceMultiplicity", Association.SourceMultiplicityDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Association.SourceMultiplicityPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Association), "Sort", Association.SortDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Association.SortPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Action), "Name", Action.NameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Action.NamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Action), "Roles", Action.RolesDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Action.RolesPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Action), "Description", Action.DescriptionDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Action.DescriptionPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(AssemblyReferencesAssemblies), "Scope", AssemblyReferencesAssemblies.ScopeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.ScopePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalServiceReference), "ConfigurationMode", ExternalServiceReference.ConfigurationModeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalServiceReference.ConfigurationModePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ExternalServiceReference), "Scope", ExternalServiceReference.ScopeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ExternalServiceReference.ScopePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Implementation), "Name", Implementation.NameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Implementation.NamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(Implementation), "ConfigurationMode", Implementation.ConfigurationModeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.Implementation.ConfigurationModePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ScenarioUsesContracts), "Name", ScenarioUsesContracts.NameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.NamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ScenarioUsesContracts), "ConfigurationMode", ScenarioUsesContracts.ConfigurationModeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ConfigurationModePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ClassUsesOperations), "Name", ClassUsesOperations.NameDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ClassUsesOperations.NamePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ClassUsesOperations), "ConfigurationMode", ClassUsesOperations.ConfigurationModeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ClassUsesOperations.ConfigurationModePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ClassUsesOperations), "Singleton", ClassUsesOperations.SingletonDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ClassUsesOperations.SingletonPropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(ClassUsesOperations), "Scope", ClassUsesOperations.ScopeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.ClassUsesOperations.ScopePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DataLayerReferencesExternalComponent), "ConfigurationMode", DataLayerReferencesExternalComponent.ConfigurationModeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ConfigurationModePropertyHandler)),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DataLayerReferencesExternalComponent), "Scope", DataLayerReferencesExternalComponent.ScopeDomainPropertyId, typeof(ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ScopePropertyHandler)),
			};
		}

		/// <summary>
		/// Returns list of generated DomainRoles (roles).
		/// </summary>
		protected sealed override Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Registers both ends of each relationship as a role name paired with its
			// DomainRoleId. Every one of the 40 relationship types in createElementLinkMap appears
			// here exactly twice, in the same order as that map; OperationHasArguments, for
			// example, contributes Operation and then Argument. The order inside a pair does not
			// always read source first: AssemblyReferencesAssemblies lists TargetAssembly before
			// SourceAssembly. Within this file a relationship is named in four places,
			// GetGeneratedDomainModelTypes, this list, createElementLinkMap and the
			// CreateElementLink switch, so adding or removing one means keeping all four in step.
			return new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] {
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(OperationHasArguments), "Operation", OperationHasArguments.OperationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(OperationHasArguments), "Argument", OperationHasArguments.ArgumentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(PackageHasTypes), "Package", PackageHasTypes.PackageDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(PackageHasTypes), "TypeModel", PackageHasTypes.TypeModelDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(DataLayerHasPackages), "Layer", DataLayerHasPackages.LayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(DataLayerHasPackages), "Package", DataLayerHasPackages.PackageDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Association), "Source", Association.SourceDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Association), "Target", Association.TargetDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(CandleModelHasExternalComponents), "CandleModel", CandleModelHasExternalComponents.CandleModelDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(CandleModelHasExternalComponents), "ExternalComponent", CandleModelHasExternalComponents.ExternalComponentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ScenarioHasUIView), "Scenario", ScenarioHasUIView.ScenarioDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ScenarioHasUIView), "View", ScenarioHasUIView.ViewDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AppWorkflowLayerHasScenarios), "Layer", AppWorkflowLayerHasScenarios.LayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AppWorkflowLayerHasScenarios), "Scenario", AppWorkflowLayerHasScenarios.ScenarioDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Action), "ViewSource", Action.ViewSourceDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Action), "ViewTarget", Action.ViewTargetDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(EnumHasValues), "Parent", EnumHasValues.ParentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(EnumHasValues), "Value", EnumHasValues.ValueDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(EntityHasProperties), "Parent", EntityHasProperties.ParentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(EntityHasProperties), "Property", EntityHasProperties.PropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ElementHasDependencyProperties), "Parent", ElementHasDependencyProperties.ParentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ElementHasDependencyProperties), "DependencyProperty", ElementHasDependencyProperties.DependencyPropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AssemblyReferencesAssemblies), "TargetAssembly", AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AssemblyReferencesAssemblies), "SourceAssembly", AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AssociationHasProperties), "Association", AssociationHasProperties.AssociationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AssociationHasProperties), "DependencyProperty", AssociationHasProperties.DependencyPropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ActionHasDependencyProperties), "Action", ActionHasDependencyProperties.ActionDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ActionHasDependencyProperties), "DependencyProperty", ActionHasDependencyProperties.DependencyPropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AssociationHasForeignKeys), "Association", AssociationHasForeignKeys.AssociationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(AssociationHasForeignKeys), "ForeignKey", AssociationHasForeignKeys.ForeignKeyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ForeignKeyReferencesProperty), "ForeignKey", ForeignKeyReferencesProperty.ForeignKeyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ForeignKeyReferencesProperty), "Property", ForeignKeyReferencesProperty.PropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ForeignKeyReferencesPrimaryKey), "ForeignKey", ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ForeignKeyReferencesPrimaryKey), "Property", ForeignKeyReferencesPrimaryKey.PropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(TypeWithOperationsHasOperations), "Parent", TypeWithOperationsHasOperations.ParentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(TypeWithOperationsHasOperations), "Operation", TypeWithOperationsHasOperations.OperationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ModelRootHasComponent), "CandleModel", ModelRootHasComponent.CandleModelDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ModelRootHasComponent), "Component", ModelRootHasComponent.ComponentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ExternalServiceReference), "Client", ExternalServiceReference.ClientDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ExternalServiceReference), "ExternalPublicPort", ExternalServiceReference.ExternalPublicPortDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerHasArtifacts), "AbstractLayer", LayerHasArtifacts.AbstractLayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerHasArtifacts), "Artifact", LayerHasArtifacts.ArtifactDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(InterfaceLayerHasContracts), "InterfaceLayer", InterfaceLayerHasContracts.InterfaceLayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(InterfaceLayerHasContracts), "ServiceContract", InterfaceLayerHasContracts.ServiceContractDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ExternalServiceReferenceHasDependencyProperties), "ExternalServiceReference", ExternalServiceReferenceHasDependencyProperties.ExternalServiceReferenceDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ExternalServiceReferenceHasDependencyProperties), "DependencyProperty", ExternalServiceReferenceHasDependencyProperties.DependencyPropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerPackageContainsLayers), "LayerPackage", LayerPackageContainsLayers.LayerPackageDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerPackageContainsLayers), "Layer", LayerPackageContainsLayers.LayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(SoftwareComponentHasLayers), "SoftwareComponent", SoftwareComponentHasLayers.SoftwareComponentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(SoftwareComponentHasLayers), "SoftwareLayer", SoftwareComponentHasLayers.SoftwareLayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(BinaryComponentHasAssemblies), "BinaryComponent", BinaryComponentHasAssemblies.BinaryComponentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(BinaryComponentHasAssemblies), "DotNetAssembly", BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ComponentHasLayerPackages), "Component", ComponentHasLayerPackages.ComponentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ComponentHasLayerPackages), "LayerPackage", ComponentHasLayerPackages.LayerPackageDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerHasClassImplementations), "Layer", LayerHasClassImplementations.LayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerHasClassImplementations), "ClassImplementation", LayerHasClassImplementations.ClassImplementationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Implementation), "ClassImplementation", Implementation.ClassImplementationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Implementation), "Contract", Implementation.ContractDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ClassImplementationReferencesAssociatedEntity), "ClassImplementation", ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ClassImplementationReferencesAssociatedEntity), "Entity", ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ImplementationHasDependencyProperties), "Implementation", ImplementationHasDependencyProperties.ImplementationDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ImplementationHasDependencyProperties), "DependencyProperty", ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerPackageReferencesInterfaceLayer), "LayerPackage", LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerPackageReferencesInterfaceLayer), "InterfaceLayer", LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerHasConfigurationParts), "AbstractLayer", LayerHasConfigurationParts.AbstractLayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(LayerHasConfigurationParts), "ConfigurationPart", LayerHasConfigurationParts.ConfigurationPartDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ExternalComponentHasPublicPorts), "Parent", ExternalComponentHasPublicPorts.ParentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ExternalComponentHasPublicPorts), "Port", ExternalComponentHasPublicPorts.PortDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ScenarioUsesContracts), "Scenario", ScenarioUsesContracts.ScenarioDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ScenarioUsesContracts), "Service", ScenarioUsesContracts.ServiceDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ClassUsesOperations), "Source", ClassUsesOperations.SourceDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ClassUsesOperations), "TargetService", ClassUsesOperations.TargetServiceDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ClassUsesOperationsHasDependencyProperties), "ClassUsesOperations", ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(ClassUsesOperationsHasDependencyProperties), "DependencyProperty", ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(DataLayerReferencesExternalComponent), "DataLayer", DataLayerReferencesExternalComponent.DataLayerDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(DataLayerReferencesExternalComponent), "ReferencedExternalComponent", DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(EntityHasSubClasses), "SuperClass", EntityHasSubClasses.SuperClassDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(EntityHasSubClasses), "SubClass", EntityHasSubClasses.SubClassDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Generalization), "SuperClass", Generalization.SuperClassDomainRoleId),
				new Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(Generalization), "SubClass", Generalization.SubClassDomainRoleId),
			};
		}
		#endregion

		#region Factory methods
		/// <summary>
		/// Type-to-index table for CreateElement. Being static, it is shared by every
		/// CandleDomainModel in every store; it stays null until the first CreateElement call fills
		/// it, and nothing in this class sets it back to null, so its contents last for the life of
		/// the process.
		/// </summary>
		private static System.Collections.Generic.Dictionary<System.Type, int> createElementMap;

		/// <summary>
		/// Factory method for ModelElements.
		/// </summary>
		/// <param name="partition">Partition in which a new element is to be created.</param>
		/// <param name="elementType">Type of element to be instantiated.</param>
		/// <param name="propertyAssignments">Optional initial property assignments.</param>
		/// <returns>ModelElement</returns>
		/// <exception cref="System.ArgumentNullException">elementType</exception>
		/// <exception cref="System.ArgumentException">elementType is not recognized as a type of domain class which belongs to this domain model.</exception>
		public sealed override Microsoft.VisualStudio.Modeling.ModelElement CreateElement(
				Microsoft.VisualStudio.Modeling.Partition partition, 
				global::System.Type elementType, 
				Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			// The null check runs before the map is built or read, because Dictionary.TryGetValue
			// throws on a null key; this way the caller always gets the documented
			// ArgumentNullException naming elementType.
			if (elementType == null)
			{
				throw new System.ArgumentNullException("elementType");
			}

			// Only the first call takes this branch and fills the map; every later call finds it
			// non-null and goes straight to the lookup below. An entry added to the list therefore
			// takes effect only when the process starts over.
			if (createElementMap == null) 
			{
				// The capacity of 71 is only an initial size hint for the dictionary. The map ends
				// up holding 62 entries, indices 0 through 61, one per type this method can
				// construct: model classes, the diagram, the link types and the shapes.
				createElementMap = new System.Collections.Generic.Dictionary<System.Type, int>(71);
				// Each number given here must equal the case label that builds the same type in
				// the switch below: CandleModel gets 0 and case 0 returns a new CandleModel.
				// Renumbering one entry without its case would make a request for one class
				// silently construct another.
				createElementMap.Add(typeof(CandleModel), 0);
				createElementMap.Add(typeof(SoftwareComponent), 1);
				createElementMap.Add(typeof(BusinessLayer), 2);
				createElementMap.Add(typeof(DataAccessLayer), 3);
				createElementMap.Add(typeof(PresentationLayer), 4);
				createElementMap.Add(typeof(DataLayer), 5);
				createElementMap.Add(typeof(Argument), 6);
				createElementMap.Add(typeof(Operation), 7);
				createElementMap.Add(typeof(Package), 8);
				createElementMap.Add(typeof(Property), 9);
				createElementMap.Add(typeof(ExternalComponent), 10);
				createElementMap.Add(typeof(DependencyProperty), 11);
				createElementMap.Add(typeof(ExternalPublicPort), 12);
				// Enumeration (13) and EnumValue (19) are separate entries; the link between them
				// is built by CreateElementLink as EnumHasValues, index 8 in the other map.
				createElementMap.Add(typeof(Enumeration), 13);
				createElementMap.Add(typeof(UIWorkflowLayer), 14);
				createElementMap.Add(typeof(Scenario), 15);
				createElementMap.Add(typeof(UIView), 16);
				createElementMap.Add(typeof(DotNetAssembly), 17);
				// Worked example: a request for typeof(Entity) finds 18 here, the switch jumps to
				// case 18, and the method returns new Entity(partition, propertyAssignments).
				createElementMap.Add(typeof(Entity), 18);
				createElementMap.Add(typeof(EnumValue), 19);
				createElementMap.Add(typeof(Artifact), 20);
				createElementMap.Add(typeof(BinaryComponent), 21);
				createElementMap.Add(typeof(LayerPackage), 22);
				createElementMap.Add(typeof(ConfigurationPart), 23);
				createElementMap.Add(typeof(ForeignKey), 24);
				createElementMap.Add(typeof(ServiceContract), 25);
				createElementMap.Add(typeof(InterfaceLayer), 26);
				// ClassImplementation gets 27 while its shape, ClassImplementationShape, gets 59;
				// a model class and its shape have unrelated indices, and nothing in this method
				// derives one from the other.
				createElementMap.Add(typeof(ClassImplementation), 27);
				createElementMap.Add(typeof(Process), 28);
				createElementMap.Add(typeof(ExternalServiceContract), 29);
				// From index 30 the entries are presentation types: the diagram at 30, the link
				// types from 31 to 39 and the shapes from 40 to 61. The same factory therefore
				// creates both model elements and the diagram elements that show them; only the
				// requested type decides which comes back.
				createElementMap.Add(typeof(ComponentModelDiagram), 30);
				createElementMap.Add(typeof(AssociationLink), 31);
				createElementMap.Add(typeof(ActionLink), 32);
				createElementMap.Add(typeof(AssemblyReferencesAssemblyLink), 33);
				createElementMap.Add(typeof(ImplementationLink), 34);
				createElementMap.Add(typeof(ExternalServiceReferenceLink), 35);
				createElementMap.Add(typeof(ClassUsesOperationLink), 36);
				createElementMap.Add(typeof(ScenarioUsesContractsLink), 37);
				createElementMap.Add(typeof(DataLayerReferencesExternalComponentLink), 38);
				createElementMap.Add(typeof(GeneralizationLink), 39);
				// Shapes run from 40 to 61 without gaps. A new shape appended here would take 62
				// and needs a matching case 62 in the switch below plus a typeof entry in
				// GetGeneratedDomainModelTypes.
				createElementMap.Add(typeof(SoftwareComponentShape), 40);
				createElementMap.Add(typeof(BusinessLayerShape), 41);
				createElementMap.Add(typeof(DataAccessLayerShape), 42);
				createElementMap.Add(typeof(PresentationLayerShape), 43);
				createElementMap.Add(typeof(DataLayerShape), 44);
				createElementMap.Add(typeof(PackageShape), 45);
				createElementMap.Add(typeof(ExternalComponentShape), 46);
				createElementMap.Add(typeof(ScenarioShape), 47);
				createElementMap.Add(typeof(UiViewShape), 48);
				createElementMap.Add(typeof(UIWorkflowLayerShape), 49);
				createElementMap.Add(typeof(DotnetAssemblyShape), 50);
				createElementMap.Add(typeof(BinaryComponentShape), 51);
				createElementMap.Add(typeof(LayerPackageShape), 52);
				createElementMap.Add(typeof(InterfaceLayerShape), 53);
				createElementMap.Add(typeof(ProcessShape), 54);
				// Scenario has two shape types, ScenarioShape at 47 and ScenarioThumbnailShape at
				// 55, each requested and constructed on its own.
				createElementMap.Add(typeof(ScenarioThumbnailShape), 55);
				createElementMap.Add(typeof(EntityShape), 56);
				createElementMap.Add(typeof(EnumTypeShape), 57);
				createElementMap.Add(typeof(ServiceContractShape), 58);
				createElementMap.Add(typeof(ClassImplementationShape), 59);
				createElementMap.Add(typeof(ExternalPublicPortShape), 60);
				createElementMap.Add(typeof(ExternalServiceContractShape), 61);
			}
			int index;
			// TryGetValue is used instead of the indexer so that an unknown type surfaces as the
			// documented ArgumentException rather than KeyNotFoundException. This covers
			// relationship types such as Association, which belong to CreateElementLink,
			// registered types without a slot such as NamedElement or Layer, and the rule types
			// such as FixUpDiagram.
			if (!createElementMap.TryGetValue(elementType, out index)) 
			{
				throw new System.ArgumentException("elementType is not recognized as a type of domain class which belongs to this domain model.");
			}
			// One dictionary lookup turns the Type into an int, and the switch on that int picks
			// the constructor. Every case passes partition and propertyAssignments through
			// unchanged; this method checks neither of them for null, leaving that to the
			// constructed class.
			switch (index)
			{
				// Case labels mirror the map one for one, 0 through 61, each constructing exactly
				// the type that was given that number above.
				case 0:
					return new CandleModel(partition, propertyAssignments);
				case 1:
					return new SoftwareComponent(partition, propertyAssignments);
				case 2:
					return new BusinessLayer(partition, propertyAssignments);
				case 3:
					return new DataAccessLayer(partition, propertyAssignments);
				case 4:
					return new PresentationLayer(partition, propertyAssignments);
				case 5:
					return new DataLayer(partition, propertyAssignments);
				case 6:
					return new Argument(partition, propertyAssignments);
				case 7:
					return new Operation(partition, propertyAssignments);
				case 8:
					return new Package(partition, propertyAssignments);
				case 9:
					return new Property(partition, propertyAssignments);
				case 10:
					return new ExternalComponent(partition, propertyAssignments);
				case 11:
					return new DependencyProperty(partition, propertyAssignments);
				case 12:
					return new ExternalPublicPort(partition, propertyAssignments);
				case 13:
					return new Enumeration(partition, propertyAssignments);
				case 14:
					return new UIWorkflowLayer(partition, propertyAssignments);
				case 15:
					return new Scenario(partition, propertyAssignments);
				case 16:
					return new UIView(partition, propertyAssignments);
				case 17:
					return new DotNetAssembly(partition, propertyAssignments);
				case 18:
					return new Entity(partition, propertyAssignments);
				case 19:
					return new EnumValue(partition, propertyAssignments);
				case 20:
					return new Artifact(partition, propertyAssignments);
				case 21:
					return new BinaryComponent(partition, propertyAssignments);
				case 22:
					return new LayerPackage(partition, propertyAssignments);
				case 23:
					return new ConfigurationPart(partition, propertyAssignments);
				case 24:
					return new ForeignKey(partition, propertyAssignments);
				case 25:
					return new ServiceContract(partition, propertyAssignments);
				case 26:
					return new InterfaceLayer(partition, propertyAssignments);
				case 27:
					return new ClassImplementation(partition, propertyAssignments);
				case 28:
					return new Process(partition, propertyAssignments);
				case 29:
					return new ExternalServiceContract(partition, propertyAssignments);
				case 30:
					// The diagram comes through the same path as model elements, with the same two
					// arguments; nothing here treats it differently.
					return new ComponentModelDiagram(partition, propertyAssignments);
				case 31:
					return new AssociationLink(partition, propertyAssignments);
				case 32:
					return new ActionLink(partition, propertyAssignments);
				case 33:
					return new AssemblyReferencesAssemblyLink(partition, propertyAssignments);
				case 34:
					return new ImplementationLink(partition, propertyAssignments);
				case 35:
					return new ExternalServiceReferenceLink(partition, propertyAssignments);
				case 36:
					return new ClassUsesOperationLink(partition, propertyAssignments);
				case 37:
					return new ScenarioUsesContractsLink(partition, propertyAssignments);
				case 38:
					return new DataLayerReferencesExternalComponentLink(partition, propertyAssignments);
				case 39:
					return new GeneralizationLink(partition, propertyAssignments);
				case 40:
					return new SoftwareComponentShape(partition, propertyAssignments);
				case 41:
					return new BusinessLayerShape(partition, propertyAssignments);
				case 42:
					return new DataAccessLayerShape(partition, propertyAssignments);
				case 43:
					return new PresentationLayerShape(partition, propertyAssignments);
				case 44:
					return new DataLayerShape(partition, propertyAssignments);
				case 45:
					return new PackageShape(partition, propertyAssignments);
				case 46:
					return new ExternalComponentShape(partition, propertyAssignments);
				case 47:
					return new ScenarioShape(partition, propertyAssignments);
				case 48:
					return new UiViewShape(partition, propertyAssignments);
				case 49:
					return new UIWorkflowLayerShape(partition, propertyAssignments);
				case 50:
					return new DotnetAssemblyShape(partition, propertyAssignments);
				case 51:
					return new BinaryComponentShape(partition, propertyAssignments);
				case 52:
					return new LayerPackageShape(partition, propertyAssignments);
				case 53:
					return new InterfaceLayerShape(partition, propertyAssignments);
				case 54:
					return new ProcessShape(partition, propertyAssignments);
				case 55:
					return new ScenarioThumbnailShape(partition, propertyAssignments);
				case 56:
					return new EntityShape(partition, propertyAssignments);
				case 57:
					return new EnumTypeShape(partition, propertyAssignments);
				case 58:
					return new ServiceContractShape(partition, propertyAssignments);
				case 59:
					return new ClassImplementationShape(partition, propertyAssignments);
				case 60:
					return new ExternalPublicPortShape(partition, propertyAssignments);
				case 61:
					return new ExternalServiceContractShape(partition, propertyAssignments);
				default:
					return null;
			}
		}
		/// <summary>
		/// Relationship counterpart of createElementMap: static, null until the first
		/// CreateElementLink call fills it, and then reused by every later call in every store.
		/// </summary>
		private static System.Collections.Generic.Dictionary<System.Type, int> createElementLinkMap;

		/// <summary>
		/// Factory method for ElementLinks.
		/// </summary>
		/// <param name="partition">Partition in which a new element is to be created.</param>
		/// <param name="elementLinkType">Type of element to be instantiated.</param>
		/// <param name="roleAssignments">Role assignments.</param>
		/// <param name="propertyAssignments">Optional initial property assignments.</param>
		/// <returns>ElementLink</returns>
		/// <exception cref="System.ArgumentNullException">elementType</exception>
		/// <exception cref="System.ArgumentNullException">roleAssignments</exception>
		/// <exception cref="System.ArgumentException">elementLinkType is not recognized as a type of domain relationship which belongs to this domain model.</exception>
		public sealed override Microsoft.VisualStudio.Modeling.ElementLink CreateElementLink(
				Microsoft.VisualStudio.Modeling.Partition partition, 
				global::System.Type elementLinkType, 
				Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments,
				Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			// Both null checks run before the map is built or read, so a null type or a null role
			// array fails the same way on the first call as on any later one.
			if (elementLinkType == null)
			{
				throw new System.ArgumentNullException("elementType");
			}
			// Role assignments are checked here while property assignments are not; a call that
			// supplies the ends of the link but no properties passes a null propertyAssignments
			// straight on to the relationship constructor.
			if (roleAssignments == null)
			{
				throw new System.ArgumentNullException("roleAssignments");
			}

			// Filled on the first call only, with the same build-once pattern as createElementMap.
			if (createElementLinkMap == null) 
			{
				// Forty slots for exactly 40 relationships, indices 0 through 39, listed in the
				// same order as the relationship group in GetGeneratedDomainModelTypes and the
				// role pairs in GetGeneratedDomainRoles.
				createElementLinkMap = new System.Collections.Generic.Dictionary<System.Type, int>(40);
				// OperationHasArguments takes 0, and case 0 below builds it; as in
				// createElementMap each number must match its case label.
				createElementLinkMap.Add(typeof(OperationHasArguments), 0);
				createElementLinkMap.Add(typeof(PackageHasTypes), 1);
				createElementLinkMap.Add(typeof(DataLayerHasPackages), 2);
				// Association is a relationship, with Source and Target roles and its own
				// properties such as XmlName and Sort, so it is built here and a CreateElement
				// call with typeof(Association) throws ArgumentException.
				createElementLinkMap.Add(typeof(Association), 3);
				createElementLinkMap.Add(typeof(CandleModelHasExternalComponents), 4);
				createElementLinkMap.Add(typeof(ScenarioHasUIView), 5);
				createElementLinkMap.Add(typeof(AppWorkflowLayerHasScenarios), 6);
				// Action is likewise a relationship, between a ViewSource and a ViewTarget, and
				// carries its own Name, Roles and Description properties.
				createElementLinkMap.Add(typeof(Action), 7);
				createElementLinkMap.Add(typeof(EnumHasValues), 8);
				createElementLinkMap.Add(typeof(EntityHasProperties), 9);
				createElementLinkMap.Add(typeof(ElementHasDependencyProperties), 10);
				createElementLinkMap.Add(typeof(AssemblyReferencesAssemblies), 11);
				createElementLinkMap.Add(typeof(AssociationHasProperties), 12);
				createElementLinkMap.Add(typeof(ActionHasDependencyProperties), 13);
				createElementLinkMap.Add(typeof(AssociationHasForeignKeys), 14);
				createElementLinkMap.Add(typeof(ForeignKeyReferencesProperty), 15);
				createElementLinkMap.Add(typeof(ForeignKeyReferencesPrimaryKey), 16);
				createElementLinkMap.Add(typeof(TypeWithOperationsHasOperations), 17);
				createElementLinkMap.Add(typeof(ModelRootHasComponent), 18);
				// ExternalServiceReference joins a Client to an ExternalPublicPort and owns
				// ConfigurationMode and Scope properties, so it is created with both role and
				// property assignments.
				createElementLinkMap.Add(typeof(ExternalServiceReference), 19);
				createElementLinkMap.Add(typeof(LayerHasArtifacts), 20);
				createElementLinkMap.Add(typeof(InterfaceLayerHasContracts), 21);
				createElementLinkMap.Add(typeof(ExternalServiceReferenceHasDependencyProperties), 22);
				createElementLinkMap.Add(typeof(LayerPackageContainsLayers), 23);
				createElementLinkMap.Add(typeof(SoftwareComponentHasLayers), 24);
				createElementLinkMap.Add(typeof(BinaryComponentHasAssemblies), 25);
				createElementLinkMap.Add(typeof(ComponentHasLayerPackages), 26);
				createElementLinkMap.Add(typeof(LayerHasClassImplementations), 27);
				// Implementation links a ClassImplementation to a Contract and also carries Name
				// and ConfigurationMode properties.
				createElementLinkMap.Add(typeof(Implementation), 28);
				createElementLinkMap.Add(typeof(ClassImplementationReferencesAssociatedEntity), 29);
				createElementLinkMap.Add(typeof(ImplementationHasDependencyProperties), 30);
				createElementLinkMap.Add(typeof(LayerPackageReferencesInterfaceLayer), 31);
				createElementLinkMap.Add(typeof(LayerHasConfigurationParts), 32);
				createElementLinkMap.Add(typeof(ExternalComponentHasPublicPorts), 33);
				createElementLinkMap.Add(typeof(ScenarioUsesContracts), 34);
				createElementLinkMap.Add(typeof(ClassUsesOperations), 35);
				createElementLinkMap.Add(typeof(ClassUsesOperationsHasDependencyProperties), 36);
				createElementLinkMap.Add(typeof(DataLayerReferencesExternalComponent), 37);
				// EntityHasSubClasses and Generalization both name their roles SuperClass and
				// SubClass, but each has its own role identifiers and its own index, 38 and 39, so
				// the two are never confused here.
				createElementLinkMap.Add(typeof(EntityHasSubClasses), 38);
				// Worked example: typeof(Generalization) maps to 39, and case 39 returns new
				// Generalization(partition, roleAssignments, propertyAssignments).
				createElementLinkMap.Add(typeof(Generalization), 39);
			}
			int index;
			// As in CreateElement, an unrecognised type becomes ArgumentException; this includes a
			// domain class such as Entity passed here by mistake.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out index)) 
			{
				throw new System.ArgumentException("elementLinkType is not recognized as a type of domain relationship which belongs to this domain model.");
			}
			// Every case forwards partition, roleAssignments and propertyAssignments, in that
			// order, to the constructor of the relationship chosen by the index.
			switch (index)
			{
				case 0:
					return new OperationHasArguments(partition, roleAssignments, propertyAssignments);
				case 1:
					return new PackageHasTypes(partition, roleAssignments, propertyAssignments);
				case 2:
					return new DataLayerHasPackages(partition, roleAssignments, propertyAssignments);
				case 3:
					return new Association(partition, roleAssignments, propertyAssignments);
				case 4:
					return new CandleModelHasExternalComponents(partition, roleAssignments, propertyAssignments);
				case 5:
					return new ScenarioHasUIView(partition, roleAssignments, propertyAssignments);
				case 6:
					return new AppWorkflowLayerHasScenarios(partition, roleAssignments, propertyAssignments);
				case 7:
					return new Action(partition, roleAssignments, propertyAssignments);
				case 8:
					return new EnumHasValues(partition, roleAssignments, propertyAssignments);
				case 9:
					return new EntityHasProperties(partition, roleAssignments, propertyAssignments);
				case 10:
					return new ElementHasDependencyProperties(partition, roleAssignments, propertyAssignments);
				case 11:
					return new AssemblyReferencesAssemblies(partition, roleAssignments, propertyAssignments);
				case 12:
					return new AssociationHasProperties(partition, roleAssignments, propertyAssignments);
				case 13:
					return new ActionHasDependencyProperties(partition, roleAssignments, propertyAssignments);
				case 14:
					return new AssociationHasForeignKeys(partition, roleAssignments, propertyAssignments);
				case 15:
					return new ForeignKeyReferencesProperty(partition, roleAssignments, propertyAssignments);
				case 16:
					return new ForeignKeyReferencesPrimaryKey(partition, roleAssignments, propertyAssignments);
				case 17:
					return new TypeWithOperationsHasOperations(partition, roleAssignments, propertyAssignments);
				case 18:
					return new ModelRootHasComponent(partition, roleAssignments, propertyAssignments);
				case 19:
					return new ExternalServiceReference(partition, roleAssignments, propertyAssignments);
				case 20:
					return new LayerHasArtifacts(partition, roleAssignments, propertyAssignments);
				case 21:
					return new InterfaceLayerHasContracts(partition, roleAssignments, propertyAssignments);
				case 22:
					return new ExternalServiceReferenceHasDependencyProperties(partition, roleAssignments, propertyAssignments);
				case 23:
					return new LayerPackageContainsLayers(partition, roleAssignments, propertyAssignments);
				case 24:
					return new SoftwareComponentHasLayers(partition, roleAssignments, propertyAssignments);
				case 25:
					return new BinaryComponentHasAssemblies(partition, roleAssignments, propertyAssignments);
				case 26:
					return new ComponentHasLayerPackages(partition, roleAssignments, propertyAssignments);
				case 27:
					return new LayerHasClassImplementations(partition, roleAssignments, propertyAssignments);
				case 28:
					return new Implementation(partition, roleAssignments, propertyAssignments);
				case 29:
					return new ClassImplementationReferencesAssociatedEntity(partition, roleAssignments, propertyAssignments);
				case 30:
					return new ImplementationHasDependencyProperties(partition, roleAssignments, propertyAssignments);
				case 31:
					return new LayerPackageReferencesInterfaceLayer(partition, roleAssignments, propertyAssignments);
				case 32:
					return new LayerHasConfigurationParts(partition, roleAssignments, propertyAssignments);
				case 33:
					return new ExternalComponentHasPublicPorts(partition, roleAssignments, propertyAssignments);
				case 34:
					return new ScenarioUsesContracts(partition, roleAssignments, propertyAssignments);
				case 35:
					return new ClassUsesOperations(partition, roleAssignments, propertyAssignments);
				case 36:
					return new ClassUsesOperationsHasDependencyProperties(partition, roleAssignments, propertyAssignments);
				case 37:
					return new DataLayerReferencesExternalComponent(partition, roleAssignments, propertyAssignments);
				case 38:
					return new EntityHasSubClasses(partition, roleAssignments, propertyAssignments);
				case 39:
					return new Generalization(partition, roleAssignments, propertyAssignments);
				default:
					return null;
			}
		}
		#endregion

		#region Resource manager

		/// <summary>
		/// Cached ResourceManager, created on the first read of SingletonResourceManager and then
		/// shared by every instance of this class.
		/// </summary>
		private static System.Resources.ResourceManager resourceManager;
		/// <summary>
		/// Base name of the resource set looked up in this class's assembly. The
		/// DisplayNameResource and DescriptionResource attributes on the class repeat the same text
		/// as a literal instead of using this constant, so renaming the resource set means changing
		/// all three places.
		/// </summary>
		public const string ResourceBaseName = "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx";
		
		// <summary>
		// Gets the singleton ResourceManager used by this domain model.
		// </summary>
		public override System.Resources.ResourceManager ResourceManager
		{
			// DebuggerStepThrough makes the debugger step over this getter rather than into it.
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The instance property hands back the static one, so every CandleDomainModel,
				// whatever store it belongs to, reads display text from the same ResourceManager.
				return SingletonResourceManager;
			}
		}
		
		/// <summary>
		/// The singleton ResourceManager for the model containing this DomainModel
		/// </summary>
		public static System.Resources.ResourceManager SingletonResourceManager
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Built on the first read only; every later read returns the stored instance.
				if ((resourceManager == null))
				{
					// The neutral resources for ResourceBaseName are looked up in the assembly
					// that contains CandleDomainModel, not in the assembly of whoever calls this
					// property.
					resourceManager = new System.Resources.ResourceManager(ResourceBaseName, typeof(CandleDomainModel).Assembly);
				}
				return resourceManager;
			}
		}
		#endregion
		
		#region GetClosureFilter        

		/// <summary>
		/// Copy and delete filters, each built once on first use and kept for the life of the
		/// process; removeClosure backs the DeleteClosure property.
		/// </summary>
		private static Microsoft.VisualStudio.Modeling.IElementVisitorFilter copyClosure;
		private static Microsoft.VisualStudio.Modeling.IElementVisitorFilter removeClosure;
		
		/// <summary>
		/// Retrieves a filter that defines the closures for the supplied closure type.
		/// </summary>
		/// <param name="type">An enumeration that defines the type of the closure, which indicates the
		/// operation for which the closure was defined.</param>
		/// <param name="rootElements">A collection of root elements to be passed to the element visitor.</param>
		/// <returns></returns>
		public override Microsoft.VisualStudio.Modeling.IElementVisitorFilter GetClosureFilter(Microsoft.VisualStudio.Modeling.ClosureType type, System.Collections.Generic.ICollection<Microsoft.VisualStudio.Modeling.ModelElement> rootElements)
		{
			// Only copy and delete are answered here, from the cached filters, and those two cases
			// ignore rootElements. Serialization and any other closure type fall through to the
			// base DomainModel, which does receive rootElements.
			switch (type)
			{
				case Microsoft.VisualStudio.Modeling.ClosureType.CopyClosure:
					return CopyClosure;
				case Microsoft.VisualStudio.Modeling.ClosureType.DeleteClosure:
					return DeleteClosure;
				// SerializationClosure is listed only to make its fall-through to the base
				// visible; it behaves exactly like default.
				case Microsoft.VisualStudio.Modeling.ClosureType.SerializationClosure:
				default:
					// The base call gets the original type and root elements unchanged.
					return base.GetClosureFilter(type, rootElements);
			}
		}
		
		/// <summary>
		/// Defines the Copy closure and saves it in global::ZalbeRia.Candle.SystemModel.CandleDomainModel.copyClosure.
		/// </summary>
		private static Microsoft.VisualStudio.Modeling.IElementVisitorFilter CopyClosure
		{
			get
			{
				// Built on the first copy request; every later copy reuses the same filter object.
				if (copyClosure == null)
				{
					// A ChainingElementVisitorFilter combines several filters, so that both the
					// model's own copy closure and the design surface's copy closure decide which
					// elements are copied.
					Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter elementVisitorFilter = new Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					// CandleCopyClosure is added first and CoreDesignSurfaceCopyClosure second, so
					// the model's own filter comes first in the chain.
					elementVisitorFilter.AddFilter(new CandleCopyClosure());
					elementVisitorFilter.AddFilter(new Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceCopyClosure());
					// The field is assigned only after both filters have been added, so a reader
					// never gets a chain that holds one filter.
					copyClosure = elementVisitorFilter;
				}
				return copyClosure;
			}
		}

		/// <summary>
		/// Defines the Delete closure and saves it in global::ZalbeRia.Candle.SystemModel.CandleDomainModel.removeClosure.
		/// </summary>
		private static Microsoft.VisualStudio.Modeling.IElementVisitorFilter DeleteClosure
		{
			get
			{
				// Same build-once pattern as CopyClosure, for delete operations.
				if (removeClosure == null)
				{
					Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter elementVisitorFilter = new Microsoft.VisualStudio.Modeling.ChainingElementVisitorFilter();
					// CandleDeleteClosure goes in ahead of CoreDesignSurfaceDeleteClosure,
					// mirroring the order used for copy.
					elementVisitorFilter.AddFilter(new CandleDeleteClosure());
					elementVisitorFilter.AddFilter(new Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDeleteClosure());
					// As with copy, the cached field is set only once the chain is complete.
					removeClosure = elementVisitorFilter;
				}
				return removeClosure;
			}
		}
		#endregion
		
		#region EnableRules/DisableRules Calls

		/// <summary>
		/// Enables all diagram rules in this DomainModel.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"><paramref name="store"/> is null.</exception>
		public static void EnableDiagramRules(Microsoft.VisualStudio.Modeling.Store store)
		{
			// A null store is rejected before any rule is touched, so the method never enables
			// only some of the rules.
			if ((store == null))
			{
				throw new System.ArgumentNullException("store");
			}
			// RuleManager is read once and reused for all eight calls. The rules enabled are
			// exactly the eight rule types at the end of GetGeneratedDomainModelTypes; the Rules
			// types listed in CustomTypes are not touched by this method or by
			// DisableDiagramRules.
			Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			// The order of these calls mirrors DisableDiagramRules line for line, which makes it
			// easy to check that both methods cover the same types.
			ruleManager.EnableRule(typeof(FixUpDiagram));
			ruleManager.EnableRule(typeof(DecoratorPropertyChanged));
			ruleManager.EnableRule(typeof(ConnectorRolePlayerChanged));
			ruleManager.EnableRule(typeof(CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			// A new diagram rule added to GetGeneratedDomainModelTypes is not switched by these
			// helpers unless it is also added here and in DisableDiagramRules; adding it to only
			// one of them leaves it stuck on or off after the other runs.
			ruleManager.EnableRule(typeof(CompartmentItemChangeRule));
		}

		/// <summary>
		/// Disables all diagram rules in this DomainModel.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"><paramref name="store"/> is null.</exception>
		public static void DisableDiagramRules(Microsoft.VisualStudio.Modeling.Store store)
		{
			// Same null check as EnableDiagramRules, with the same exception.
			if ((store == null))
			{
				throw new System.ArgumentNullException("store");
			}
			// Disables the same eight types EnableDiagramRules enables, through the store's single
			// RuleManager, so a call to one followed by a call to the other switches the same set
			// of rules.
			Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			ruleManager.DisableRule(typeof(FixUpDiagram));
			ruleManager.DisableRule(typeof(DecoratorPropertyChanged));
			ruleManager.DisableRule(typeof(ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.DisableRule(typeof(CompartmentItemChangeRule));
		}
		
		#endregion

		/// <summary>
		/// Array of types that are specified as a CustomDomainModelType in this domain model.
		/// </summary>
		internal static global::System.Type[] CustomTypes = new global::System.Type[] {
				typeof(DataLayerDiagram),
				typeof(UIWorkflowLayerDiagram),
				typeof(Rules.ExternalComponentShapeInsertRule),
				typeof(Rules.ExternalComponentChangeRule),
				typeof(Rules.GeneralizationSuperClassChangeRole),
				typeof(Rules.CustomizableElementInsertRule),
				typeof(Rules.CustomizableElementDeleteRule),
				typeof(Rules.LayerServicePortChangeRule),
				typeof(Rules.LayerNameChangeRule),
				typeof(Rules.ExternalAssemblyShapeInsertRule),
				typeof(Rules.EnumValueChangeRule),
				typeof(Rules.XmlNameChangeRule),
				typeof(Rules.LayerDeleteRule),
				typeof(Rules.ClassUsesOperationsInsertRule),
				typeof(Rules.LayerPackageInsertRule),
				typeof(Rules.AssociationInsertRule),
				typeof(Rules.LayerChangeRule),
				typeof(Rules.SoftwareComponentInsertRule),
				typeof(Rules.SoftwareComponentChangeRule),
				typeof(Rules.ParentShapeContainsNestedChildShapesInsertRule),
				typeof(Rules.ParentShapeContainsNestedChildShapesDeleteRule),
				typeof(Rules.LayerPackageDeleteRule),
				typeof(Rules.CustomizableElementChangeRule),
				typeof(Rules.ExternalServiceReferenceAddRule),
			};
	}
}
