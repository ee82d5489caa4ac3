#pragma warning disable 1591
namespace ZalbeRia.Candle.SystemModel
{
	#region ComponentHasLayerPackages domain relationship
	/// <summary>
	/// The ComponentHasLayerPackages domain relationship between a SoftwareComponent and a LayerPackage.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("16f750c4-9f39-4fab-a952-5f4a76570339")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class ComponentHasLayerPackages : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region DomainClass Id
		/// <summary>
		/// ComponentHasLayerPackages domain relationship Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x16f750c4, 0x9f39, 0x4fab, 0xa9, 0x52, 0x5f, 0x4a, 0x76, 0x57, 0x03, 0x39);
		#endregion
		#region Constructor
		/// <summary>
		/// ComponentHasLayerPackages domain relationship constructor.
		/// </summary>
		/// <param name="source">Source end of ComponentHasLayerPackages relationship.</param>
		/// <param name="target">Target end of ComponentHasLayerPackages relationship.</param>
		public ComponentHasLayerPackages(SoftwareComponent source, LayerPackage target)
			: base(source == null ? null :source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(ComponentDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(LayerPackageDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// ComponentHasLayerPackages domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public ComponentHasLayerPackages(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartition), roleAssignments, null)
		{
		}

		/// <summary>
		/// ComponentHasLayerPackages domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public ComponentHasLayerPackages(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// ComponentHasLayerPackages domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public ComponentHasLayerPackages(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// ComponentHasLayerPackages domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public ComponentHasLayerPackages(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region DomainRole Id properties
		/// <summary>
		/// Component DomainRole Id.
		/// </summary>
		public static readonly new global::System.Guid ComponentDomainRoleId = new global::System.Guid(0x57469885, 0xee48, 0x498b, 0xae, 0x75, 0x86, 0x83, 0x90, 0xcd, 0xd0, 0xa8);
		/// <summary>
		/// LayerPackage DomainRole Id.
		/// </summary>
		public static readonly new global::System.Guid LayerPackageDomainRoleId = new global::System.Guid(0x4fe7a91f, 0x2a33, 0x4cda, 0x84, 0x64, 0x39, 0x6a, 0x9a, 0xad, 0xa5, 0xa5);
		#endregion
		#region Static methods
		/// <summary>
		/// Gets LayerPackage collection instance.
		/// </summary>
		/// <param name="element">SoftwareComponent instance.</param>
		/// <returns>LinkedElementCollection instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.LayerPackage> GetLayerPackages(SoftwareComponent element)
		{
			// The collection is a live view over the links in which the element plays the
			// Component (source) role, so adding to it creates a ComponentHasLayerPackages link
			// and removing from it removes one. A new wrapper is built on every call, but all
			// wrappers show the same underlying links.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.LayerPackage>(element, ComponentHasLayerPackages.ComponentDomainRoleId);
		}

		/// <summary>
		/// Gets a list of all the ComponentHasLayerPackages links that have the given SoftwareComponent as their Component role player.
		/// </summary>
		/// <param name="componentInstance">SoftwareComponent that plays the source role.</param>
		/// <returns>Read only list of ComponentHasLayerPackages links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages> GetLinksToLayerPackages(SoftwareComponent componentInstance)
		{
			// The role id names the role the given element plays, here the source end. Each link
			// in the list is one embedded package, in the order the store keeps them. A component
			// with no packages gives an empty list, not null.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ComponentHasLayerPackages>(componentInstance, ComponentHasLayerPackages.ComponentDomainRoleId);
		}

		/// <summary>
		/// Gets the ComponentHasLayerPackages relationship that has the given LayerPackage as its LayerPackage role player.
		/// </summary>
		/// <param name="layerPackageInstance">LayerPackage that plays the LayerPackage role.</param>
		/// <returns>ComponentHasLayerPackages link, or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages GetLinkToComponent(LayerPackage layerPackageInstance)
		{
			// The lookup is from the package side, so the role id is the LayerPackage (target)
			// role rather than the Component role.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages>(layerPackageInstance, ComponentHasLayerPackages.LayerPackageDomainRoleId);
			// The LayerPackage role has multiplicity One, so a package in a consistent model has
			// exactly one owning link. The list can still be empty, for example while a package is
			// being created or removed inside a transaction, so this case must return null rather
			// than index into an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			// Because of the multiplicity One rule, the first link is the only one. Any extra
			// links are ignored here.
			return links[0];
			}

		/// <summary>
		/// Gets the Component for the given LayerPackage instance.
		/// </summary>
		/// <param name="element">LayerPackage instance.</param>
		/// <returns>Component instance, or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static SoftwareComponent GetComponent(LayerPackage element)
		{
			// The lookup goes through the package's own role id. The "as" cast gives null both
			// when there is no owning link and when the element at the other end is not a
			// SoftwareComponent, so callers must handle a null result.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, ComponentHasLayerPackages.LayerPackageDomainRoleId) as SoftwareComponent;
		}

		/// <summary>
		/// Sets the Component for the given LayerPackage instance.
		/// </summary>
		/// <param name="element">LayerPackage instance.</param>
		/// <param name="newComponent">New link to set.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetComponent(LayerPackage element, SoftwareComponent newComponent)
		{
			// The LayerPackage role has multiplicity One, so this replaces the package's current
			// owning link instead of adding a second one. It changes the store, so it must run
			// inside a store transaction like any other model change.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, ComponentHasLayerPackages.LayerPackageDomainRoleId, newComponent);
		}

		/// <summary>
		/// Find link instance given source and target.
		/// </summary>
		/// <param name="source">Sourc of instance.</param>
		/// <param name="target">Target of instance.</param>
		/// <returns>ComponentHasLayerPackages instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages GetLink(SoftwareComponent source, LayerPackage target)
		{
			// Only links that start at the source component are searched, so the cost grows with
			// the number of packages that component owns. A null source or a package owned by
			// another component never yields a match.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages>(source, ComponentHasLayerPackages.ComponentDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages link in links)
			{
				// target must not be null, because Equals is called on it. The comparison uses
				// LayerPackage.Equals on the element, not the link.
				if (target.Equals(link.LayerPackage))
				{
					// The first matching link wins. With an embedding, a package has only one
					// owning link, so at most one match is expected.
					return link;
				}
			}
			// Null means the component does not own this package, or owns nothing at all.
			return null;
		}

		/// <summary>
		/// Find links instance given source and target.
		/// </summary>
		/// <param name="source">Source of instance.</param>
		/// <param name="target">Target of instance.</param>
		/// <returns>List of ComponentHasLayerPackages instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages> GetLinks(SoftwareComponent source, LayerPackage target)
		{
			// A fresh list is built on each call, so the returned read-only wrapper is a snapshot.
			// Later changes to the model do not show up in it.
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages> linksList = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages>();
			// As in GetLink, the search starts from the source component's role and filters on the
			// target end.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages>(source, ComponentHasLayerPackages.ComponentDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages link in links)
			{
				// target must not be null, for the same reason as in GetLink.
				if (target.Equals(link.LayerPackage))
				{
					linksList.Add(link);
				}
			}
			// If nothing matches, the result is an empty read-only collection, never null.
			return linksList.AsReadOnly();			
		}

		#endregion
		#region Association
		/// <summary>
		/// ModelElement reference to the related Component instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("57469885-ee48-498b-ae75-868390cdd0a8")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "LayerPackages", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages/Component.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages/Component.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages/Component.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual SoftwareComponent Component
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast throws if the role player is not a SoftwareComponent. It returns null
				// only if the store holds no player for this role.
				return (SoftwareComponent)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ComponentHasLayerPackages.ComponentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning here re-points this existing link to a different component, moving the
				// package under a new owner. It runs under the store's transaction rules like any
				// other model change.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ComponentHasLayerPackages.ComponentDomainRoleId, value);
			}
		}

		/// <summary>
		/// ModelElement reference to the related LayerPackage instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("4fe7a91f-2a33-4cda-8464-396a9aada5a5")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Component", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages/LayerPackage.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages/LayerPackage.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages/LayerPackage.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual LayerPackage LayerPackage
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This getter reads the target end of the link. The cast fails loudly if the
				// player has an unexpected type.
				return (LayerPackage)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ComponentHasLayerPackages.LayerPackageDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-pointing the target end moves this link to another package. Because the
				// LayerPackage role allows only one owning link, the new package must not already
				// be owned elsewhere.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ComponentHasLayerPackages.LayerPackageDomainRoleId, value);
			}
		}

		#endregion
	}
	#endregion
	#region LayerHasClassImplementations domain relationship
	/// <summary>
	/// The LayerHasClassImplementations domain relationship between a Layer and a ClassImplementation.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("fcf8160a-e530-427a-8c67-9ae6e5a55967")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerHasClassImplementations.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.LayerHasClassImplementations.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class LayerHasClassImplementations : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region DomainClass Id
		/// <summary>
		/// LayerHasClassImplementations domain relationship Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xfcf8160a, 0xe530, 0x427a, 0x8c, 0x67, 0x9a, 0xe6, 0xe5, 0xa5, 0x59, 0x67);
		#endregion
		#region Constructor
		/// <summary>
		/// LayerHasClassImplementations domain relationship constructor.
		/// </summary>
		/// <param name="source">Source end of LayerHasClassImplementations relationship.</param>
		/// <param name="target">Target end of LayerHasClassImplementations relationship.</param>
		public LayerHasClassImplementations(Layer source, ClassImplementation target)
			: base(source == null ? null :source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(LayerDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(ClassImplementationDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// LayerHasClassImplementations domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public LayerHasClassImplementations(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartition), roleAssignments, null)
		{
		}

		/// <summary>
		/// LayerHasClassImplementations domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public LayerHasClassImplementations(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// LayerHasClassImplementations domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public LayerHasClassImplementations(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// LayerHasClassImplementations domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the link is created.</param>
		public LayerHasClassImplementations(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region DomainRole Id properties
		/// <summary>
		/// Layer DomainRole Id.
		/// </summary>
		public static readonly new global::System.Guid LayerDomainRoleId = new global::System.Guid(0xa37ca1c2, 0x5498, 0x4a99, 0xb7, 0x86, 0x0b, 0x59, 0xd7, 0xcf, 0x73, 0x12);
		/// <summary>
		/// ClassImplementation DomainRole Id.
		/// </summary>
		public static readonly new global::System.Guid ClassImplementationDomainRoleId = new global::System.Guid(0x035ca443, 0xb893, 0x4d13, 0x8b, 0x33, 0x4c, 0xce, 0xce, 0x0f, 0x06, 0x37);
		#endregion
		#region Static methods
		/// <summary>
		/// Gets Class collection instance.
		/// </summary>
		/// <param name="element">Layer instance.</param>
		/// <returns>LinkedElementCollection instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ClassImplementation> GetClasses(Layer element)
		{
			// Like GetLayerPackages, this returns a live view keyed on the Layer (source) role.
			// Adding or removing class implementations through it creates or deletes
			// LayerHasClassImplementations links.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ClassImplementation>(element, LayerHasClassImplementations.LayerDomainRoleId);
		}

		/// <summary>
		/// Gets a list of all the LayerHasClassImplementations links that have the given Layer as their Layer role player.
		/// </summary>
		/// <param name="layerInstance">Layer that plays the source role.</param>
		/// <returns>Read only list of LayerHasClassImplementations links.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations> GetLinksToClasses(Layer layerInstance)
		{
			// The links are listed from the layer side. A layer with no classes gives an empty
			// list.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<LayerHasClassImplementations>(layerInstance, LayerHasClassImplementations.LayerDomainRoleId);
		}

		/// <summary>
		/// Gets the LayerHasClassImplementations relationship that has the given ClassImplementation as its ClassImplementation role player.
		/// </summary>
		/// <param name="classImplementationInstance">ClassImplementation that plays the ClassImplementation role.</param>
		/// <returns>LayerHasClassImplementations link, or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations GetLinkToLayer(ClassImplementation classImplementationInstance)
		{
			// The lookup is from the class implementation side, using the ClassImplementation
			// (target) role id.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations>(classImplementationInstance, LayerHasClassImplementations.ClassImplementationDomainRoleId);
			// The ClassImplementation role has multiplicity One, but the list can be empty while
			// the element is not yet embedded or is being removed, so this check must come before
			// the index.
			if (links.Count == 0)
			{
				return null;
			}
			// Only one owning link is expected, so the first entry is taken.
			return links[0];
			}

		/// <summary>
		/// Gets the Layer for the given ClassImplementation instance.
		/// </summary>
		/// <param name="element">ClassImplementation instance.</param>
		/// <returns>Layer instance, or null.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Layer GetLayer(ClassImplementation element)
		{
			// The result is null when no owning link exists or when the other end is not a Layer.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, LayerHasClassImplementations.ClassImplementationDomainRoleId) as Layer;
		}

		/// <summary>
		/// Sets the Layer for the given ClassImplementation instance.
		/// </summary>
		/// <param name="element">ClassImplementation instance.</param>
		/// <param name="newLayer">New link to set.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetLayer(ClassImplementation element, Layer newLayer)
		{
			// With multiplicity One on this role, this replaces the current owning layer instead
			// of adding a second one. It has to run inside a store transaction.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, LayerHasClassImplementations.ClassImplementationDomainRoleId, newLayer);
		}

		/// <summary>
		/// Find link instance given source and target.
		/// </summary>
		/// <param name="source">Sourc of instance.</param>
		/// <param name="target">Target of instance.</param>
		/// <returns>LayerHasClassImplementations instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations GetLink(Layer source, ClassImplementation target)
		{
			// The search is limited to links leaving the given layer. Its cost grows with the
			// number of classes that layer owns.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations>(source, LayerHasClassImplementations.LayerDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations link in links)
			{
				// target must be non-null, because Equals is called on it.
				if (target.Equals(link.ClassImplementation))
				{
					// The first match is returned. Embedding allows only one owning link per class
					// implementation.
					return link;
				}
			}
			// Null means this layer does not own the given class implementation.
			return null;
		}

		/// <summary>
		/// Find links instance given source and target.
		/// </summary>
		/// <param name="source">Source of instance.</param>
		/// <param name="target">Target of instance.</param>
		/// <returns>List of LayerHasClassImplementations instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations> GetLinks(Layer source, ClassImplementation target)
		{
			// A new list is built per call, so the result is a snapshot that later model changes
			// do not update.
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations> linksList = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations>();
			// The same source-side enumeration as in GetLink, filtered on the target end.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations>(source, LayerHasClassImplementations.LayerDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.LayerHasClassImplementations link in links)
			{
				// target must not be null here either.
				if (target.Equals(link.ClassImplementation))
				{
					linksList.Add(link);
				}
			}
			// If nothing matches, the result is an empty read-only collection rather than null.
			return linksList.AsReadOnly();			
		}

		#endregion
		#region Association
		/// <summary>
		/// ModelElement reference to the related Layer instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a37ca1c2-5498-4a99-b786-0b59d7cf7312")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Classes", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.LayerHasClassImplementations/Layer.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerHasClassImplementations/Layer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.LayerHasClassImplementations/Layer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual Layer Layer
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast throws if the source player is not a Layer.
				return (Layer)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, LayerHasClassImplementations.LayerDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning here moves this class implementation under another layer by
				// re-pointing the existing link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, LayerHasClassImplementations.LayerDomainRoleId, value);
			}
		}

		/// <summary>
		/// ModelElement reference to the related ClassImplementation instance.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("035ca443-b893-4d13-8b33-4ccece0f0637")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Layer", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.LayerHasClassImplementations/ClassImplementation.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerHasClassImplementations/ClassImplementation.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.LayerHasClassImplementations/ClassImplementation.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual ClassImplementation ClassImplementation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This getter reads the target end of the link. The cast throws on an unexpected
				// type.
				return (ClassImplementation)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, LayerHasClassImplementations.ClassImplementationDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The new class implementation must not already have an owning layer, since its
				// role allows exactly one link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, LayerHasClassImplementations.ClassImplementationDomainRoleId, value);
			}
		}

		#endregion
	}
	#endregion
}
#pragma warning restore 1591
