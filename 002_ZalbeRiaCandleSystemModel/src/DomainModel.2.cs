using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainRelationship DataLayerHasPackages
	/// <para>Provides the DataLayerHasPackages relationship between the DataLayer and Package types.</para>
	/// </summary>
	[DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerHasPackages.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerHasPackages.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("a0d65794-8063-4219-85e5-c949729b88d4")]
	[DomainRelationship(IsEmbedding=true)]
	
	public class DataLayerHasPackages : ElementLink
	{
		#region Constructors
		/// <summary>
		/// Constructor linking a DataLayer to a Package
		/// </summary>
		public DataLayerHasPackages(DataLayer source, Package target)
			: base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(DataLayerHasPackages.LayerDomainRoleId, source), new RoleAssignment(DataLayerHasPackages.PackageDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Constructor in the default partition of a store
		/// </summary>
		public DataLayerHasPackages(Store store, params RoleAssignment[] roleAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor in the default partition of a store
		/// </summary>
		public DataLayerHasPackages(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor in a partition
		/// </summary>
		public DataLayerHasPackages(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor in a partition
		/// </summary>
		public DataLayerHasPackages(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region DataLayer domain role

		/// <summary>
		/// DomainRole Layer
		/// <para>Data Layer that contains the package</para>
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, Multiplicity=Multiplicity.ZeroMany, PropertyName="Packages", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.DataLayerHasPackages/Layer.PropertyDisplayName")]
		[DomainObjectId("a3c591eb-8fb1-49ae-b5c2-ed652c5bda92")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerHasPackages/Layer.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerHasPackages/Layer.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		
		public virtual DataLayer Layer
		{
			// DebuggerStepThrough makes the debugger step over these role accessors, so a
			// breakpoint placed inside them is needed to stop here.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The cast assumes the Layer role player is always a DataLayer, which the role
				// declaration on this relationship enforces.
				return ((DataLayer)(DomainRoleInfo.GetRolePlayer(this, DataLayerHasPackages.LayerDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Replacing the role player here re-points this link to another layer. Because the
				// relationship embeds, the package then belongs to the new layer.
				DomainRoleInfo.SetRolePlayer(this, DataLayerHasPackages.LayerDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// GetPackages for DataLayer
		/// <para>Data Layer that contains the package</para>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static LinkedElementCollection<Package> GetPackages(DataLayer element)
		{
			// The collection is a live view over the Layer role, not a snapshot. Adding to it or
			// removing from it creates or deletes DataLayerHasPackages links, so it must be used
			// inside a store transaction.
			return new LinkedElementCollection<Package>(element, DataLayerHasPackages.LayerDomainRoleId);
		}
		
		/// <summary>
		/// GetLinksToPackages
		/// <para>Retrieves the reference to model element(s) implementing Package.</para>
		/// </summary>
		/// <param name="layerInstance">instance of Layer from which to navigate across DataLayerHasPackages.</param>
		/// <returns>Returns a read-only collection of <see cref="DataLayerHasPackages"/> relationships.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DataLayerHasPackages> GetLinksToPackages(DataLayer layerInstance)
		{
			// This returns the link objects themselves rather than the packages. Use it when the
			// link must be deleted or inspected as an element.
			return DomainRoleInfo.GetElementLinks<DataLayerHasPackages>(layerInstance, LayerDomainRoleId);
		}
		#endregion
		#region Package domain role

		/// <summary>
		/// DomainRole Package
		/// <para>package that is inside a data layer</para>
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, Multiplicity=Multiplicity.ZeroOne, PropertyName="Layer", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.DataLayerHasPackages/Package.PropertyDisplayName", PropagatesCopy=true, PropagatesDelete=true)]
		[DomainObjectId("4ac7c1c4-77fe-4a0c-bcc1-7f4ece3ccefa")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerHasPackages/Package.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerHasPackages/Package.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		
		public virtual Package Package
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The cast relies on the Package role being declared for the Package type.
				return ((Package)(DomainRoleInfo.GetRolePlayer(this, DataLayerHasPackages.PackageDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Swapping the package moves which element this link embeds. The previous package
				// is left without this owning link.
				DomainRoleInfo.SetRolePlayer(this, DataLayerHasPackages.PackageDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// GetLayer for Package
		/// <para>package that is inside a data layer</para>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static DataLayer GetLayer(Package element)
		{
			// The "as" cast yields null both when there is no link and when the linked element is
			// not a DataLayer.
			return (DomainRoleInfo.GetLinkedElement(element, PackageDomainRoleId) as DataLayer);
		}
		
		/// <summary>
		/// SetLayer for Package
		/// <para>package that is inside a data layer</para>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetLayer(Package element, DataLayer newLayer)
		{
			// The Package side allows only one layer, so setting a new layer replaces the existing
			// link. It does not add a second link.
			DomainRoleInfo.SetLinkedElement(element, PackageDomainRoleId, newLayer);
		}
		/// <summary>
		/// GetLinkToLayer
		/// <para>Retrieves the reference to the model element implementing Layer from Package.</para>
		/// </summary>
		/// <param name="packageInstance">instance of Package from which to navigate across DataLayerHasPackages.</param>
		/// <returns>Returns the <see cref="DataLayerHasPackages"/> relationship, or null if there is none.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static DataLayerHasPackages GetLinkToLayer(Package packageInstance)
		{
			// The Package role is ZeroOne, so a package has at most one owning layer. Taking the
			// first link is therefore the whole answer.
			global::System.Collections.Generic.IList<DataLayerHasPackages> linksToParents = DomainRoleInfo.GetElementLinks<DataLayerHasPackages>(packageInstance, PackageDomainRoleId);
			// An empty list means the package sits in no layer at all. That is allowed by its
			// ZeroOne multiplicity.
			if (linksToParents.Count == 0)
				return null;
			return linksToParents[0];
		}
		#endregion
		#region Relationship management
		/// <summary>
		/// Get links between these types
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<DataLayerHasPackages> GetLinks(DataLayer source, Package target)
		{
			global::System.Collections.Generic.List<DataLayerHasPackages> retVal = new global::System.Collections.Generic.List<DataLayerHasPackages>();
			// Only links leaving this layer are scanned, so the cost grows with the layer's
			// package count, not with the whole store. For example, a layer with 40 packages costs
			// 40 comparisons.
			global::System.Collections.Generic.IList<DataLayerHasPackages> outLinks = DomainRoleInfo.GetElementLinks<DataLayerHasPackages>(source, DataLayerHasPackages.LayerDomainRoleId);
			foreach(DataLayerHasPackages link in outLinks)
			{
				// This calls Equals on target, so a null target throws once the layer has at least
				// one package link. With no links, the loop never runs and an empty collection
				// comes back.
				if (target.Equals(link.Package))
				{
					retVal.Add(link);
				}
			}
			return retVal.AsReadOnly();
		}
		/// <summary>
		/// Get single link between these element instances
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static DataLayerHasPackages GetLink(DataLayer source, Package target)
		{
			global::System.Collections.Generic.IList<DataLayerHasPackages> outLinks = DomainRoleInfo.GetElementLinks<DataLayerHasPackages>(source, DataLayerHasPackages.LayerDomainRoleId);
			foreach(DataLayerHasPackages link in outLinks)
			{
				// A null target throws here in the same way as in GetLinks. The first matching
				// link wins, so if duplicates exist, the later ones are never returned.
				if (target.Equals(link.Package))
				{
					return link;
				}
			}
			return null;
		}
		#endregion
		#region Constructor, domain class info and domain relationship info
		/// <summary>
		/// This value is the same identifier as the DomainObjectId on the class. The store matches
		/// the relationship by it, so the two must always change together, and saved models that
		/// refer to the old value stop resolving.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xa0d65794, 0x8063, 0x4219, 0x85, 0xe5, 0xc9, 0x49, 0x72, 0x9b, 0x88, 0xd4);
		/// <summary>
		/// The same identifier as the DomainObjectId on the Layer role property. Every lookup and
		/// change below goes through this constant, so it must keep matching that attribute.
		/// </summary>
		public static readonly System.Guid LayerDomainRoleId = new System.Guid(0xa3c591eb, 0x8fb1, 0x49ae, 0xb5, 0xc2, 0xed, 0x65, 0x2c, 0x5b, 0xda, 0x92);
		/// <summary>
		/// The same identifier as the DomainObjectId on the Package role property. Because that
		/// role propagates copy and delete, a mismatch would also change which side owns the
		/// packages.
		/// </summary>
		public static readonly System.Guid PackageDomainRoleId = new System.Guid(0x4ac7c1c4, 0x77fe, 0x4a0c, 0xbc, 0xc1, 0x7f, 0x4e, 0xce, 0x3c, 0xce, 0xfa);
		#endregion
	}
	
	/// <summary>
	/// DomainRelationship CandleModelHasExternalComponents
	/// <para>Provides the CandleModelHasExternalComponents relationship between the CandleModel and ExternalComponent types.</para>
	/// </summary>
	[DescriptionResource("ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("8f820084-65fd-4254-af7c-ede926f5accc")]
	[DomainRelationship(IsEmbedding=true)]
	
	public class CandleModelHasExternalComponents : ElementLink
	{
		#region Constructors
		/// <summary>
		/// Constructor linking a CandleModel to an ExternalComponent
		/// </summary>
		public CandleModelHasExternalComponents(CandleModel source, ExternalComponent target)
			: base((source != null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(CandleModelHasExternalComponents.CandleModelDomainRoleId, source), new RoleAssignment(CandleModelHasExternalComponents.ExternalComponentDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Constructor in the default partition of a store
		/// </summary>
		public CandleModelHasExternalComponents(Store store, params RoleAssignment[] roleAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor in the default partition of a store
		/// </summary>
		public CandleModelHasExternalComponents(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor in a partition
		/// </summary>
		public CandleModelHasExternalComponents(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor in a partition
		/// </summary>
		public CandleModelHasExternalComponents(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region CandleModel domain role

		/// <summary>
		/// DomainRole CandleModel
		/// <para>Model the references an external component</para>
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, Multiplicity=Multiplicity.ZeroMany, PropertyName="ExternalComponents", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents/CandleModel.PropertyDisplayName")]
		[DomainObjectId("4edd11d4-d015-4965-8d44-293a8f0e6dd3")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents/CandleModel.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents/CandleModel.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.CandleModel CandleModel
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The full global:: names avoid a clash between the CandleModel property and the
				// CandleModel type of the same name inside this class.
				return ((global::ZalbeRia.Candle.SystemModel.CandleModel)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.CandleModelDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Reassigning the model moves the embedded component under the new owner through
				// this same link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.CandleModelDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// GetModel for ExternalComponent
		/// <para>Model the references an external component</para>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static CandleModel GetModel(ExternalComponent element)
		{
			// The "as" cast yields null when the component has no owning model.
			return (DomainRoleInfo.GetLinkedElement(element, ExternalComponentDomainRoleId) as CandleModel);
		}
		
		/// <summary>
		/// SetModel for ExternalComponent
		/// <para>Model the references an external component</para>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetModel(ExternalComponent element, CandleModel newCandleModel)
		{
			 // An external component belongs to exactly one model, so this replaces the current
			 // owning link rather than adding another.
			 DomainRoleInfo.SetLinkedElement(element, ExternalComponentDomainRoleId, newCandleModel);
		}
		#endregion
		#region ExternalComponent domain role

		/// <summary>
		/// DomainRole ExternalComponent
		/// <para>ExternalComponent that belongs to the model</para>
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, Multiplicity=Multiplicity.One, PropertyName="Model", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents/ExternalComponent.PropertyDisplayName", PropagatesCopy=true, PropagatesDelete=true)]
		[DomainObjectId("d9375911-7bd7-49f4-873f-03b690657618")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents/ExternalComponent.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents/ExternalComponent.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.ExternalComponent ExternalComponent
		{
			[global::System.Diagnostics.DebuggerStepThrough()]			
			get
			{
				// The fully qualified type avoids a clash with the ExternalComponent property of
				// the same name.
				return ((global::ZalbeRia.Candle.SystemModel.ExternalComponent)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.ExternalComponentDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]			
			set
			{
				// Reassigning the component changes which element this link embeds. The old
				// component loses its required owner.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.ExternalComponentDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// GetExternalComponents for CandleModel
		/// <para>Model the references an external component</para>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]		
		public static LinkedElementCollection<ExternalComponent> GetExternalComponents(CandleModel element)
		{
			// This is a live view keyed by the CandleModel role. Changes made through it create or
			// delete links and need a transaction.
			return new LinkedElementCollection<ExternalComponent>(element, CandleModelHasExternalComponents.CandleModelDomainRoleId);
		}
		
		/// <summary>
		/// GetLinksToExternalComponents
		/// <para>Retrieves the reference to model element(s) implementing ExternalComponent.</para>
		/// </summary>
		/// <param name="candleModelInstance">instance of CandleModel from which to navigate across CandleModelHasExternalComponents.</param>
		/// <returns>Returns a read-only collection of <see cref="CandleModelHasExternalComponents"/> relationships.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]		
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CandleModelHasExternalComponents> GetLinksToExternalComponents(global::ZalbeRia.Candle.SystemModel.CandleModel candleModelInstance)
		{
			// This returns link objects rather than components, which is useful when a particular
			// ownership link has to be removed.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents>(candleModelInstance, CandleModelHasExternalComponents.CandleModelDomainRoleId);
		}
		/// <summary>
		/// GetLinkToModel
		/// <para>Retrieves the reference to the model element implementing CandleModel from ExternalComponent.</para>
		/// </summary>
		/// <param name="externalComponentInstance">instance of ExternalComponent from which to navigate across CandleModelHasExternalComponents.</param>
		/// <returns>Returns the <see cref="CandleModelHasExternalComponents"/> relationship, or null if there is none.</returns>
		[global::System.Diagnostics.DebuggerStepThrough()]		
		public static CandleModelHasExternalComponents GetLinkToModel(global::ZalbeRia.Candle.SystemModel.ExternalComponent externalComponentInstance)
		{
			// The ExternalComponent role is declared One, but a component can still lack its link
			// while it is being created or removed. That case is handled here rather than assumed
			// away.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents> linksToParents = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents>(externalComponentInstance, CandleModelHasExternalComponents.ExternalComponentDomainRoleId);
			// An empty list means no model currently owns this component, so callers get null
			// instead of an exception.
			if (linksToParents.Count == 0)
				return null;
			
			return linksToParents[0];
		}
		#endregion
		#region Relationship management
		/// <summary>
		/// Get links between these types
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CandleModelHasExternalComponents> GetLinks(CandleModel source, ExternalComponent target)
		{
			global::System.Collections.Generic.List<CandleModelHasExternalComponents> retVal = new global::System.Collections.Generic.List<CandleModelHasExternalComponents>();
			// Only links leaving this model are scanned, so the cost grows with the number of
			// external components it holds.
			global::System.Collections.Generic.IList<CandleModelHasExternalComponents> outLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<CandleModelHasExternalComponents>(source, CandleModelHasExternalComponents.CandleModelDomainRoleId);
			foreach(CandleModelHasExternalComponents link in outLinks)
			{
				// This calls Equals on target, so a null target throws as soon as the model has
				// any external component link. A model with none returns an empty collection.
				if (target.Equals(link.ExternalComponent))
				{
					retVal.Add(link);
				}
			}
			return retVal.AsReadOnly();
		}
		/// <summary>
		/// Get single link between these element instances
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]		
		public static CandleModelHasExternalComponents GetLink(CandleModel source, ExternalComponent target)
		{
			global::System.Collections.Generic.IList<CandleModelHasExternalComponents> outLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<CandleModelHasExternalComponents>(source, CandleModelHasExternalComponents.CandleModelDomainRoleId);
			foreach(CandleModelHasExternalComponents link in outLinks)
			{
				// A null target throws here once any link exists. Only the first match is
				// returned, even if more than one link joins the same pair.
				if (target.Equals(link.ExternalComponent))
				{
					return link;
				}
			}
			return null;
		}
		#endregion
		#region Constructor, domain class info and domain relationship info
		/// <summary>
		/// This value is the same identifier as the DomainObjectId on the
		/// CandleModelHasExternalComponents class. Both must always change together, or saved
		/// models that refer to the relationship stop resolving.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x8f820084, 0x65fd, 0x4254, 0xaf, 0x7c, 0xed, 0xe9, 0x26, 0xf5, 0xac, 0xcc);
		/// <summary>
		/// The same identifier as the DomainObjectId on the CandleModel role property. It must keep
		/// matching that attribute.
		/// </summary>
		public static readonly System.Guid CandleModelDomainRoleId = new System.Guid(0x4edd11d4, 0xd015, 0x4965, 0x8d, 0x44, 0x29, 0x3a, 0x8f, 0x0e, 0x6d, 0xd3);
		/// <summary>
		/// The same identifier as the DomainObjectId on the ExternalComponent role property. It
		/// must keep matching that attribute.
		/// </summary>
		public static readonly System.Guid ExternalComponentDomainRoleId = new System.Guid(0xd9375911, 0x7bd7, 0x49f4, 0x87, 0x3f, 0x03, 0xb6, 0x90, 0x65, 0x76, 0x18);
		#endregion
	}
}
