/*
 * Registers with the modeling Store what the framework needs to know about this dependencies
 * language: its element, relationship, diagram, shape and rule types, its domain properties and
 * its roles. The framework reads these through the reflection overrides. The two factory methods
 * turn a requested Type into a new instance by looking it up in a lazily built type-to-number map
 * and switching on that number. Localized strings, including the error text for unknown types,
 * come from one shared ResourceManager. Copy and delete closure filters are built once and cached
 * in static fields, and two static helpers turn the diagram fixup rules on and off for a given
 * store.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Resources;

	#region VisualStudioDependenciesManagerDomainModel domain model

	/// <summary>
	/// VisualStudioDependenciesManager domain model.
	/// </summary>
	[DomainObjectId("3584bf8d-5fc4-4e8f-8c94-75b84a4da9d2")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public partial class VisualStudioDependenciesManagerDomainModel : DomainModel
	{
		#region Constructor

		/// <summary>
		/// VisualStudioDependenciesManager domain model.
		/// </summary>
		public VisualStudioDependenciesManagerDomainModel(Store store)
			: base(store, DomainModelId)
		{
		}

		#endregion
		#region Domain model reflection

		/// <summary>
		/// Returns a collection of element types this domain model contains.
		/// </summary>
		protected sealed override System.Type[] GetGeneratedDomainModelTypes()
		{
			// Lists every class the store must know for this language: model elements,
			// relationships, the diagram, connectors, shapes, and the two fixup rule types that
			// EnableDiagramRules and DisableDiagramRules toggle. Only some of these can be built
			// through CreateElement or CreateElementLink. Types such as ExternalElement,
			// InternalElement, Element and AbstractInternalElementShape appear here but have no
			// entry in either factory map, so asking the factories for them throws.
			return new Type[]{
				typeof(DependencyModel),
				typeof(ExternalElement),
				typeof(ExternalComponent),
				typeof(ArtifactElement),
				typeof(VSProjectElement),
				typeof(InternalElement),
				typeof(Element),
				typeof(AssemblyElement),
				typeof(ExternalComponentPort),
				typeof(VSWebSiteElement),
				typeof(Installer),
				typeof(SubModel),
				typeof(ExternalComponentHasPorts),
				typeof(DependencyModelHasInternalElements),
				typeof(DependencyModelHasExternalElements),
				typeof(Reference),
				typeof(DependencyModelHasInstaller),
				typeof(ProjectReference),
				typeof(SubModelReference),
				typeof(DependencyModelHasPublicationRoot),
				typeof(DependenciesModelDiagram),
				typeof(ReferenceLink),
				typeof(SubModelReferenceLink),
				typeof(SingleReferenceLink),
				typeof(VSProjectShape),
				typeof(AssemblyElementShape),
				typeof(VSWebSiteElementShape),
				typeof(AbstractInternalElementShape),
				typeof(InstallerShape),
				typeof(ExternalComponentShape),
				typeof(SubModelShape),
				typeof(ExternalComponentPortShape),
				typeof(ArtifactShape),
				typeof(FixUpDiagram),
				typeof(ConnectorRolePlayerChanged),
			};
		}



		/// <summary>
		/// Returns a collection of properties this domain model contains.
		/// </summary>
		protected sealed override DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Each entry binds a class, a property name, the property's Guid id and the handler
			// type that gets and sets the value. Several ids and handlers live on the Base classes
			// (DependencyModelBase, ExternalComponentBase, VSProjectElementBase,
			// DependenciesModelDiagramBase), while the entry names the derived class. The same
			// name can appear on different classes, as Name on DependencyModel and Element, or
			// Version on four classes; each is a separate property with its own id. The AutoLayout
			// entry is the property that AutolayoutDiagramChangeRule watches.
			return new DomainMemberInfo[]{
				new DomainMemberInfo(typeof(DependencyModel),"Name", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.NameDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.NamePropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"Version", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.VersionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.VersionPropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"Description", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.DescriptionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.DescriptionPropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"RepositoryPath", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.RepositoryPathDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.RepositoryPathPropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"DocUrl", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.DocUrlDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.DocUrlPropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"Kind", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.KindDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.KindPropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"Visibility", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.VisibilityDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.VisibilityPropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"ModelVersion", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.ModelVersionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.ModelVersionPropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"Template", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.TemplateDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.TemplatePropertyHandler)),
				new DomainMemberInfo(typeof(DependencyModel),"DefaultNamespace", global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.DefaultNamespaceDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.DefaultNamespacePropertyHandler)),
				new DomainMemberInfo(typeof(ExternalComponent),"ModelMoniker", global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.ModelMonikerDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.ModelMonikerPropertyHandler)),
				new DomainMemberInfo(typeof(ExternalComponent),"IsLastVersion", global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.IsLastVersionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.IsLastVersionPropertyHandler)),
				new DomainMemberInfo(typeof(ExternalComponent),"Location", global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.LocationDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.LocationPropertyHandler)),
				new DomainMemberInfo(typeof(ExternalComponent),"Version", global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.VersionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.VersionPropertyHandler)),
				new DomainMemberInfo(typeof(ExternalComponent),"IsSubComponent", global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.IsSubComponentDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentBase.IsSubComponentPropertyHandler)),
				new DomainMemberInfo(typeof(ArtifactElement),"FilePath", global::ZalbeRia.VSDM.DependenciesModel.ArtifactElement.FilePathDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ArtifactElement.FilePathPropertyHandler)),
				new DomainMemberInfo(typeof(VSProjectElement),"ProjectGuid", global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.ProjectGuidDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.ProjectGuidPropertyHandler)),
				new DomainMemberInfo(typeof(VSProjectElement),"Template", global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.TemplateDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.TemplatePropertyHandler)),
				new DomainMemberInfo(typeof(VSProjectElement),"DefaultNamespace", global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.DefaultNamespaceDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.DefaultNamespacePropertyHandler)),
				new DomainMemberInfo(typeof(VSProjectElement),"SolutionFolder", global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.SolutionFolderDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.SolutionFolderPropertyHandler)),
				new DomainMemberInfo(typeof(VSProjectElement),"OutputFolder", global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.OutputFolderDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBase.OutputFolderPropertyHandler)),
				new DomainMemberInfo(typeof(InternalElement),"Visibility", global::ZalbeRia.VSDM.DependenciesModel.InternalElement.VisibilityDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.InternalElement.VisibilityPropertyHandler)),
				new DomainMemberInfo(typeof(Element),"Name", global::ZalbeRia.VSDM.DependenciesModel.Element.NameDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Element.NamePropertyHandler)),
				new DomainMemberInfo(typeof(Element),"DisplayName", global::ZalbeRia.VSDM.DependenciesModel.Element.DisplayNameDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Element.DisplayNamePropertyHandler)),
				new DomainMemberInfo(typeof(AssemblyElement),"InitialLocation", global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement.InitialLocationDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement.InitialLocationPropertyHandler)),
				new DomainMemberInfo(typeof(AssemblyElement),"Version", global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement.VersionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement.VersionPropertyHandler)),
				new DomainMemberInfo(typeof(AssemblyElement),"StrongName", global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement.StrongNameDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.AssemblyElement.StrongNamePropertyHandler)),
				new DomainMemberInfo(typeof(ExternalComponentPort),"PortMoniker", global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort.PortMonikerDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort.PortMonikerPropertyHandler)),
				new DomainMemberInfo(typeof(ExternalComponentPort),"Version", global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort.VersionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort.VersionPropertyHandler)),
				new DomainMemberInfo(typeof(Installer),"Command", global::ZalbeRia.VSDM.DependenciesModel.Installer.CommandDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Installer.CommandPropertyHandler)),
				new DomainMemberInfo(typeof(Installer),"Description", global::ZalbeRia.VSDM.DependenciesModel.Installer.DescriptionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Installer.DescriptionPropertyHandler)),
				new DomainMemberInfo(typeof(Installer),"Condition", global::ZalbeRia.VSDM.DependenciesModel.Installer.ConditionDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Installer.ConditionPropertyHandler)),
				new DomainMemberInfo(typeof(Installer),"Arguments", global::ZalbeRia.VSDM.DependenciesModel.Installer.ArgumentsDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Installer.ArgumentsPropertyHandler)),
				new DomainMemberInfo(typeof(Installer),"Order", global::ZalbeRia.VSDM.DependenciesModel.Installer.OrderDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Installer.OrderPropertyHandler)),
				new DomainMemberInfo(typeof(Reference),"ConfigurationName", global::ZalbeRia.VSDM.DependenciesModel.Reference.ConfigurationNameDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Reference.ConfigurationNamePropertyHandler)),
				new DomainMemberInfo(typeof(Reference),"Scope", global::ZalbeRia.VSDM.DependenciesModel.Reference.ScopeDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.Reference.ScopePropertyHandler)),
				new DomainMemberInfo(typeof(ProjectReference),"InternalsVisible", global::ZalbeRia.VSDM.DependenciesModel.ProjectReference.InternalsVisibleDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.ProjectReference.InternalsVisiblePropertyHandler)),
				new DomainMemberInfo(typeof(DependenciesModelDiagram),"AutoLayout", global::ZalbeRia.VSDM.DependenciesModel.DependenciesModelDiagramBase.AutoLayoutDomainPropertyId, typeof(global::ZalbeRia.VSDM.DependenciesModel.DependenciesModelDiagramBase.AutoLayoutPropertyHandler)),
			};
		}

		/// <summary>
		/// Returns a collection of roles this domain model contains.
		/// </summary>
		protected sealed override DomainRolePlayerInfo[] GetGeneratedDomainRoles ()
		{
			// There are two entries per relationship, one for each end, giving the role name and
			// role id. The eight relationships here are the same eight that CreateElementLink can
			// build, so there are 16 entries in all.
			return new DomainRolePlayerInfo[]{
				new DomainRolePlayerInfo(typeof(ExternalComponentHasPorts), "ExternalComponent", ExternalComponentHasPorts.ExternalComponentDomainRoleId),
				new DomainRolePlayerInfo(typeof(ExternalComponentHasPorts), "Port", ExternalComponentHasPorts.PortDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasInternalElements), "DependencyModel", DependencyModelHasInternalElements.DependencyModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasInternalElements), "InternalElement", DependencyModelHasInternalElements.InternalElementDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasExternalElements), "DependencyModel", DependencyModelHasExternalElements.DependencyModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasExternalElements), "ExternalElement", DependencyModelHasExternalElements.ExternalElementDomainRoleId),
				new DomainRolePlayerInfo(typeof(Reference), "ReferenceSource", Reference.ReferenceSourceDomainRoleId),
				new DomainRolePlayerInfo(typeof(Reference), "ReferenceTarget", Reference.ReferenceTargetDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasInstaller), "DependencyModel", DependencyModelHasInstaller.DependencyModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasInstaller), "Installer", DependencyModelHasInstaller.InstallerDomainRoleId),
				new DomainRolePlayerInfo(typeof(ProjectReference), "ReferencedBy", ProjectReference.ReferencedByDomainRoleId),
				new DomainRolePlayerInfo(typeof(ProjectReference), "Reference", ProjectReference.ReferenceDomainRoleId),
				new DomainRolePlayerInfo(typeof(SubModelReference), "SourceSubModel", SubModelReference.SourceSubModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(SubModelReference), "TargetSubModel", SubModelReference.TargetSubModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasPublicationRoot), "DependencyModel", DependencyModelHasPublicationRoot.DependencyModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(DependencyModelHasPublicationRoot), "InternalElement", DependencyModelHasPublicationRoot.InternalElementDomainRoleId),
			};
		}

		#endregion

		#region Factory methods

		/// <summary>
		/// Maps each constructible element type to its case number in the switch in CreateElement.
		/// It is null until the first call fills it, and it is shared by all instances because it
		/// is static.
		/// </summary>
		private static Dictionary<Type, int> createElementMap;

		/// <summary>
		/// Creates a new element of the specified element type.
		/// </summary>
		/// <param name="partition">Partition where element to be created.</param>
		/// <param name="elementType">Element type, one of compatible types for this domain model.</param>
		/// <param name="propertyAssignments">New element property assigments.</param>
		/// <returns>ModelElement instance.</returns>
		public sealed override ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			// Only the type is checked here; partition and propertyAssignments go straight to the
			// element constructor.
			if (elementType == null) throw new ArgumentNullException("elementType");

			// The map is built once, on the first call, and reused afterwards.
			if (createElementMap == null)
			{
				// Capacity 25 leaves room beyond the 21 entries added below.
				Dictionary<Type, int> map = new Dictionary<Type, int>(25);

				// Each number must match the case below that builds the same type, so adding a
				// type means adding both a map entry and a case. Example: typeof(ArtifactShape)
				// looks up 20, and case 20 constructs an ArtifactShape.
				map.Add(typeof(DependencyModel), 0);
				map.Add(typeof(ExternalComponent), 1);
				map.Add(typeof(ArtifactElement), 2);
				map.Add(typeof(VSProjectElement), 3);
				map.Add(typeof(AssemblyElement), 4);
				map.Add(typeof(ExternalComponentPort), 5);
				map.Add(typeof(VSWebSiteElement), 6);
				map.Add(typeof(Installer), 7);
				map.Add(typeof(SubModel), 8);
				map.Add(typeof(DependenciesModelDiagram), 9);
				map.Add(typeof(ReferenceLink), 10);
				map.Add(typeof(SubModelReferenceLink), 11);
				map.Add(typeof(SingleReferenceLink), 12);
				map.Add(typeof(VSProjectShape), 13);
				map.Add(typeof(AssemblyElementShape), 14);
				map.Add(typeof(VSWebSiteElementShape), 15);
				map.Add(typeof(InstallerShape), 16);
				map.Add(typeof(ExternalComponentShape), 17);
				map.Add(typeof(SubModelShape), 18);
				map.Add(typeof(ExternalComponentPortShape), 19);
				map.Add(typeof(ArtifactShape), 20);

				// The field is assigned only after all entries have been added, so it never points
				// at a half-filled map.
				createElementMap = map;
			}
			int index;
			// Lookup is by exact type. A subclass of a listed type, or a relationship type such as
			// Reference, is not found and leads to the exception below.
			if (!createElementMap.TryGetValue(elementType, out index))
			{
				// The message is the UnrecognizedElementType resource string with the type's short
				// name formatted in under the current culture; the resource is fetched through
				// SingletonResourceManager.
				string message = string.Format(CultureInfo.CurrentCulture, SingletonResourceManager.GetString("UnrecognizedElementType"), elementType.Name);
				throw new ArgumentException(message, "elementType");
			}

			// Dispatches on the number found in the map to the matching constructor. Each case
			// passes partition and propertyAssignments through unchanged.
			switch (index)
			{
				case 0:
					return new DependencyModel(partition, propertyAssignments);
				case 1:
					return new ExternalComponent(partition, propertyAssignments);
				case 2:
					return new ArtifactElement(partition, propertyAssignments);
				case 3:
					return new VSProjectElement(partition, propertyAssignments);
				case 4:
					return new AssemblyElement(partition, propertyAssignments);
				case 5:
					return new ExternalComponentPort(partition, propertyAssignments);
				case 6:
					return new VSWebSiteElement(partition, propertyAssignments);
				case 7:
					return new Installer(partition, propertyAssignments);
				case 8:
					return new SubModel(partition, propertyAssignments);
				case 9:
					return new DependenciesModelDiagram(partition, propertyAssignments);
				case 10:
					return new ReferenceLink(partition, propertyAssignments);
				case 11:
					return new SubModelReferenceLink(partition, propertyAssignments);
				case 12:
					return new SingleReferenceLink(partition, propertyAssignments);
				case 13:
					return new VSProjectShape(partition, propertyAssignments);
				case 14:
					return new AssemblyElementShape(partition, propertyAssignments);
				case 15:
					return new VSWebSiteElementShape(partition, propertyAssignments);
				case 16:
					return new InstallerShape(partition, propertyAssignments);
				case 17:
					return new ExternalComponentShape(partition, propertyAssignments);
				case 18:
					return new SubModelShape(partition, propertyAssignments);
				case 19:
					return new ExternalComponentPortShape(partition, propertyAssignments);
				case 20:
					return new ArtifactShape(partition, propertyAssignments);
			}
			// Every index in the map has a case, so this null is reached only if the map and the
			// switch fall out of step.
			return null;
		}

		/// <summary>
		/// The same kind of lazily built type-to-case map as createElementMap, but for the
		/// relationship types handled by CreateElementLink.
		/// </summary>
		private static Dictionary<Type, int> createElementLinkMap;

		/// <summary>
		/// Creates a new element link of the specified element link type.
		/// </summary>
		/// <param name="partition">Partition where element link to be created.</param>
		/// <param name="elementLinkType">ElementLink type, one of compatible types for this domain model.</param>
		/// <param name="roleAssignments">New element link role assigments.</param>
		/// <param name="propertyAssignments">New element link property assigments.</param>
		/// <returns>ModelElement instance.</returns>
		public sealed override ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			// Both the link type and the role assignments must be non-null; propertyAssignments is
			// passed on unchecked.
			if (elementLinkType == null) throw new ArgumentNullException("elementLinkType");
			if (roleAssignments == null) throw new ArgumentNullException("roleAssignments");

			// Built once on the first call and reused, as in CreateElement.
			if (createElementLinkMap == null)
			{
				// Capacity 8 equals the eight relationship entries added below.
				Dictionary<Type, int> map = new Dictionary<Type, int>(8);

				map.Add(typeof(ExternalComponentHasPorts), 0);
				map.Add(typeof(DependencyModelHasInternalElements), 1);
				map.Add(typeof(DependencyModelHasExternalElements), 2);
				map.Add(typeof(Reference), 3);
				map.Add(typeof(DependencyModelHasInstaller), 4);
				map.Add(typeof(ProjectReference), 5);
				map.Add(typeof(SubModelReference), 6);
				map.Add(typeof(DependencyModelHasPublicationRoot), 7);

				createElementLinkMap = map;
			}
			int index;
			// Only the eight relationship types in the map are accepted. Any other type, including
			// the element types that CreateElement accepts, throws with the
			// UnrecognizedElementLinkType resource text.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out index))
			{
				string message = string.Format(CultureInfo.CurrentCulture, SingletonResourceManager.GetString("UnrecognizedElementLinkType"), elementLinkType.Name);
				throw new ArgumentException(message, "elementLinkType");
			}

			// Each case passes partition, roleAssignments and propertyAssignments unchanged to the
			// constructor of the chosen relationship.
			switch (index)
			{
				case 0:
					return new ExternalComponentHasPorts(partition, roleAssignments, propertyAssignments);
				case 1:
					return new DependencyModelHasInternalElements(partition, roleAssignments, propertyAssignments);
				case 2:
					return new DependencyModelHasExternalElements(partition, roleAssignments, propertyAssignments);
				case 3:
					return new Reference(partition, roleAssignments, propertyAssignments);
				case 4:
					return new DependencyModelHasInstaller(partition, roleAssignments, propertyAssignments);
				case 5:
					return new ProjectReference(partition, roleAssignments, propertyAssignments);
				case 6:
					return new SubModelReference(partition, roleAssignments, propertyAssignments);
				case 7:
					return new DependencyModelHasPublicationRoot(partition, roleAssignments, propertyAssignments);
			}
			// As in CreateElement, this is reached only if the map lists an index that has no
			// case.
			return null;
		}
		#endregion

		#region Resource manager and string localization

		/// <summary>
		/// Backing field for SingletonResourceManager; it stays null until the first read.
		/// </summary>
		private static ResourceManager resourceManager;

		/// <summary>
		/// The base name of the resources for the VisualStudioDependenciesManager domain model.
		/// </summary>
		public const string ResourceBaseName = "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx";

		/// <summary>
		/// Get ResourceManager for string localization.
		/// </summary>
		public override System.Resources.ResourceManager ResourceManager
		{
			// DebuggerStepThrough makes the debugger step over this getter. Every instance returns
			// the same static ResourceManager, so the framework and the factory error messages
			// read from the same resources.
			[DebuggerStepThrough]
			get { return SingletonResourceManager; }
		}

		/// <summary>
		/// Singleton ResourceManager for string localization.
		/// </summary>
		public static ResourceManager SingletonResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				// Created on first use and then kept for as long as the type stays loaded.
				if (resourceManager == null)
				{
					// Resources are looked up by ResourceBaseName in the assembly that contains
					// this class, so the resource set must be embedded under exactly that name.
					resourceManager = new ResourceManager(ResourceBaseName, typeof(VisualStudioDependenciesManagerDomainModel).Assembly);
				}
				return resourceManager;
			}
		}

		#endregion

		#region Deserialization Fixup

		/// <summary>
		/// Cached chained filters for copy and delete. Each one is built on first request by its
		/// property below.
		/// </summary>
		private static IElementVisitorFilter copyClosure;
		private static IElementVisitorFilter removeClosure;

		/// <summary>
		/// Retrieves the deserialization fixup filter for the specified closure
		/// type.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="rootElements">This should be null when the global fixup filter is requested</param>
		/// <returns></returns>
		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{ 
			// Only copy and delete closures are answered here, and rootElements is not used for
			// them: the same cached filter comes back whatever roots are passed.
			switch (type)
			{
				case ClosureType.CopyClosure:
					return CopyClosure;
				case ClosureType.DeleteClosure:
					return DeleteClosure;
			}
			// Any other closure type is left to the DomainModel base class, which does receive
			// rootElements.
			return base.GetClosureFilter(type, rootElements);
		}
		/// <summary>
		/// A filter that defines the copy closure for the
		/// VisualStudioDependenciesManager domain model.
		/// </summary>
		private static IElementVisitorFilter CopyClosure
		{
			get
			{
				// Built once, so every copy request in the process shares one filter instance.
				if (copyClosure == null)
				{
					// The chain combines this language's copy closure with the core design surface
					// copy closure, added in that order.
					ChainingElementVisitorFilter copyFilter = new ChainingElementVisitorFilter();
					copyFilter.AddFilter(new VisualStudioDependenciesManagerCopyClosure());
					copyFilter.AddFilter(new CoreDesignSurfaceCopyClosure());
					copyClosure = copyFilter;
				}
				return copyClosure;
			}
		}
		/// <summary>
		/// A filter that defines the cascade delete closure for the
		/// VisualStudioDependenciesManager domain model.
		/// </summary>
		private static IElementVisitorFilter DeleteClosure
		{
			get
			{
				// Mirrors CopyClosure: the filter is built once on first request and cached in
				// removeClosure.
				if (removeClosure == null)
				{
					ChainingElementVisitorFilter removeFilter = new ChainingElementVisitorFilter();
					// Chains this language's delete closure ahead of the core design surface
					// delete closure, in the same order as the copy chain.
					removeFilter.AddFilter(new VisualStudioDependenciesManagerDeleteClosure());
					removeFilter.AddFilter(new CoreDesignSurfaceDeleteClosure());
					removeClosure = removeFilter;
				}
				return removeClosure;
			}
		}

		#endregion

		#region Diagram Rule Helpers

		/// <summary>
		/// Enables rules in this domain model related to diagram fixup. Should be called by any code that is
		/// performing painting operations on the diagram that could cause changes to the underlying model.
		/// </summary>
		/// <param name="store">Store</param>
		public static void EnableDiagramRules(Store store)
		{
			// A null store throws at once, before any rule state changes.
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			// Rules are switched on the store's RuleManager by type, so the change applies across
			// the whole store and not to a single diagram.
			RuleManager ruleManager = store.RuleManager;
			// FixUpDiagram and ConnectorRolePlayerChanged are the two rule types also registered
			// in GetGeneratedDomainModelTypes. Enabling them here undoes an earlier
			// DisableDiagramRules on the same store.
			ruleManager.EnableRule(typeof(global::ZalbeRia.VSDM.DependenciesModel.FixUpDiagram));
			ruleManager.EnableRule(typeof(global::ZalbeRia.VSDM.DependenciesModel.ConnectorRolePlayerChanged));
		}

		/// <summary>
		/// Disables rules in this domain model related to diagram fixup. Should be called by any code that is
		/// performing painting operations on the diagram that could cause changes to the underlying model.
		/// </summary>
		/// <param name="store">Store</param>
		public static void DisableDiagramRules(Store store)
		{
			// Same null check as EnableDiagramRules, done before any rule is touched.
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			RuleManager ruleManager = store.RuleManager;
			// Turns off the same two rules that EnableDiagramRules turns on. They stay off for
			// this store until EnableDiagramRules is called.
			ruleManager.DisableRule(typeof(global::ZalbeRia.VSDM.DependenciesModel.FixUpDiagram));
			ruleManager.DisableRule(typeof(global::ZalbeRia.VSDM.DependenciesModel.ConnectorRolePlayerChanged));
		}

		#endregion
	}
	#endregion
}
