namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainRelationship LayerPackageContainsLayers.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationship()]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("2f142ad9-cb6b-47b6-bf8f-9c2ba54d44fd")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	public class LayerPackageContainsLayers : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// LayerPackageContainsLayers Constructor.
		/// </summary>
		/// <param name="source">Source model element for the ElementLink.</param>
		/// <param name="target">Target model element for the ElementLink.</param>
		public LayerPackageContainsLayers(global::ZalbeRia.Candle.SystemModel.LayerPackage source, global::ZalbeRia.Candle.SystemModel.Layer target) : 
				base(source != null ? source.Partition : null,
					new Microsoft.VisualStudio.Modeling.RoleAssignment(LayerPackageDomainRoleId, source),
					new Microsoft.VisualStudio.Modeling.RoleAssignment(LayerDomainRoleId, target)
					)
		{
		}
		/// <summary>
		/// LayerPackageContainsLayers Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public LayerPackageContainsLayers(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// LayerPackageContainsLayers Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship.</param>
		public LayerPackageContainsLayers(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// LayerPackageContainsLayers Constructor.
		/// </summary>
		/// <param name="partition">partition in which to create the relationship.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public LayerPackageContainsLayers(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// LayerPackageContainsLayers Constructor.
		/// </summary>
		/// <param name="partition">partition in which to create the relationship.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship.</param>
		public LayerPackageContainsLayers(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Role targets
		/// <summary>
		/// Role property for LayerPackageContainsLayers.LayerPackage role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute((Microsoft.VisualStudio.Modeling.DomainRoleOrder)0, PropertyName="Layers", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers/LayerPackage.PropertyDisplayName", Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity)0)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers/LayerPackage.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers/LayerPackage.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("d215b379-0279-469f-80ef-b8dcb02b738a")]
		public virtual global::ZalbeRia.Candle.SystemModel.LayerPackage LayerPackage
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The cast assumes the store holds a LayerPackage in this role and throws
				// InvalidCastException for any other type.
				return ((global::ZalbeRia.Candle.SystemModel.LayerPackage)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, LayerPackageDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Reassigning the role player moves the existing link to another package rather
				// than creating a new one.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, LayerPackageDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the LayerPackage linked by LayerPackageContainsLayers to the specified target.
		/// </summary>
		/// <param name="element">The target model element of the relationship.</param>
		/// <returns>The LayerPackage.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.LayerPackage GetLayerPackage(global::ZalbeRia.Candle.SystemModel.Layer element)
		{
			// A Layer has at most one package under this relationship; "as" yields null when the
			// layer is not in any package.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, LayerDomainRoleId) as global::ZalbeRia.Candle.SystemModel.LayerPackage;
		}
		/// <summary>
		/// Sets the LayerPackageContainsLayers source of the specified target.
		/// </summary>
		/// <param name="element">The target model element of the relationship.</param>
		/// <param name="newLayerPackage">A new model element for that role.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static void SetLayerPackage(global::ZalbeRia.Candle.SystemModel.Layer element, global::ZalbeRia.Candle.SystemModel.LayerPackage newLayerPackage)
		{
			// Passing null detaches the layer from its package; otherwise any existing link is
			// replaced, since a Layer takes only one.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, LayerDomainRoleId, newLayerPackage);
		}
		/// <summary>
		/// Role property for LayerPackageContainsLayers.Layer role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute((Microsoft.VisualStudio.Modeling.DomainRoleOrder)1, PropertyName="LayerPackage", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers/Layer.PropertyDisplayName", Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity)2)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers/Layer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers/Layer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("f0b1e9ce-abc8-4ae0-97fd-f5dced513697")]
		public virtual global::ZalbeRia.Candle.SystemModel.Layer Layer
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This relationship is not embedding, so no delete or copy propagation is declared
				// on the Layer role; removing the link leaves the Layer itself in the store.
				return ((global::ZalbeRia.Candle.SystemModel.Layer)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, LayerDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Retargeting moves the link onto another Layer, which then belongs to this
				// package in place of the previous one.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, LayerDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets a LinkedElementCollection&lt;Layer&gt; wrapper for the opposite role instances referenced by the LayerPackageDomainRoleId role.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Layer> GetLayers(global::ZalbeRia.Candle.SystemModel.LayerPackage element)
		{
			// A live wrapper over the store; changes made through it create or delete links
			// instead of changing a local list.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Layer>(element, LayerPackageDomainRoleId);
		}
		/// <summary>
		/// Finds the LayerPackageContainsLayers instances targeting the specified LayerPackage instance. Returns an empty list if no instances reference the target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers> GetLinksToLayers(global::ZalbeRia.Candle.SystemModel.LayerPackage layerPackageInstance)
		{
			// The returned collection is read-only; membership changes go through GetLayers or
			// link creation and deletion.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers>(layerPackageInstance, LayerPackageDomainRoleId);
		}
		/// <summary>
		/// Finds the LayerPackageContainsLayers instance targeting the specified element. Returns null if no instances reference the target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers GetLinkToLayerPackage(global::ZalbeRia.Candle.SystemModel.Layer layerInstance)
		{
			// Searched from the Layer side, where one link at most is allowed.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers>(layerInstance, LayerDomainRoleId);
			// A layer that is not in any package has no link, and null is returned here.
			if (links.Count == 0)
			{
				return null;
			}
			// The one-link multiplicity on the Layer role makes the first entry the only one.
			return links[0];
		}
		/// <summary>
		/// Find instances of LayerPackageContainsLayers where LayerPackageDomainRoleId in the source and LayerDomainRoleId in the target.  Returns an empty list if no instances reference the input.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers> GetLinks(global::ZalbeRia.Candle.SystemModel.LayerPackage source, global::ZalbeRia.Candle.SystemModel.Layer target)
		{
			System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers> links = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers>();
			// All of the package's links are scanned and then filtered by target, so the cost is
			// linear in the number of layers.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers>(source, LayerPackageDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers link in elementLinks)
			{
				// A null target throws NullReferenceException once the package has any link; a
				// package with no links returns empty without checking target.
				if (target.Equals(link.Layer))
				{
					links.Add(link);
				}
			}
			// Every link to the same layer is kept, in store order, as the only filtering is by
			// target.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Find the instance of LayerPackageContainsLayers where LayerPackageDomainRoleId in the source and LayerDomainRoleId in the target. Returns null if no instances reference the input.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers GetLink(global::ZalbeRia.Candle.SystemModel.LayerPackage source, global::ZalbeRia.Candle.SystemModel.Layer target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers>(source, LayerPackageDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.LayerPackageContainsLayers link in elementLinks)
			{
				// A null target throws here as in GetLinks; the first match in store order is
				// returned.
				if (target.Equals(link.Layer))
				{
					return link;
				}
			}
			// Null means the package and layer are not linked.
			return null;
		}
		#endregion

		#region Constants
		#region DomainClass Id

		/// <summary>
		/// Domain Class Id for LayerPackageContainsLayers.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x2f142ad9, 0xcb6b, 0x47b6, 0xbf, 0x8f, 0x9c, 0x2b, 0xa5, 0x4d, 0x44, 0xfd);
		#endregion
		/// <summary>
		/// Role Id for LayerPackageContainsLayers's LayerPackage role.
		/// </summary>
		public static readonly System.Guid LayerPackageDomainRoleId = new System.Guid(0xd215b379, 0x0279, 0x469f, 0x80, 0xef, 0xb8, 0xdc, 0xb0, 0x2b, 0x73, 0x8a);
		/// <summary>
		/// Role Id for LayerPackageContainsLayers's Layer role.
		/// </summary>
		public static readonly System.Guid LayerDomainRoleId = new System.Guid(0xf0b1e9ce, 0xabc8, 0x4ae0, 0x97, 0xfd, 0xf5, 0xdc, 0xed, 0x51, 0x36, 0x97);
		#endregion
	}
}
