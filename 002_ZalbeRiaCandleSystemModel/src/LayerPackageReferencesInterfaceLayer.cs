using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing; // Color
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainRelationship LayerPackageReferencesInterfaceLayer in DomainModel CandleDomainModel
	/// </summary>
	[DomainObjectId("548b0054-8d70-40b8-ad5e-d80e93ef0e20")]
	[CLSCompliant(true)]
	[DisplayNameResource(@"ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource(@"ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainRelationship]
	public class LayerPackageReferencesInterfaceLayer : ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// DomainClass id for DomainRelationship LayerPackageReferencesInterfaceLayer.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x548b0054, 0x8d70, 0x40b8, 0xad, 0x5e, 0xd8, 0x0e, 0x93, 0xef, 0x0e, 0x20);
			
		/// <summary>
		/// Initializes a new <see cref="LayerPackageReferencesInterfaceLayer"/> instance.
		/// </summary>
		public LayerPackageReferencesInterfaceLayer(LayerPackage source, InterfaceLayer target)
			: base(((source != null) ? source.Partition : null), new RoleAssignment[]{
				new RoleAssignment(LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId, source),
				new RoleAssignment(LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId, target)
				}, null)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerPackageReferencesInterfaceLayer"/> instance.
		/// </summary>
		public LayerPackageReferencesInterfaceLayer(Store store, params RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerPackageReferencesInterfaceLayer"/> instance.
		/// </summary>
		public LayerPackageReferencesInterfaceLayer(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerPackageReferencesInterfaceLayer"/> instance.
		/// </summary>
		public LayerPackageReferencesInterfaceLayer(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerPackageReferencesInterfaceLayer"/> instance.
		/// </summary>
		public LayerPackageReferencesInterfaceLayer(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#region LayerPackage domain role

		/// <summary>
		/// DomainRole LayerPackage
		/// </summary>
		[DomainObjectId("efcd8b86-5624-42de-a399-d5fb2723d1dd")]
		[Browsable(false)]
		[DisplayNameResource(@"ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer/LayerPackage.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource(@"ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer/LayerPackage.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder = 0, PropertyName="InterfaceLayer", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer/LayerPackage.PropertyDisplayName", Multiplicity=Multiplicity.ZeroOne)]
		public virtual LayerPackage LayerPackage
		{
			[DebuggerStepThrough]
			get
			{
				// The cast is safe only because role assignment is typed by the LayerPackage role;
				// a null result means the link has no player in that role yet.
				return (LayerPackage)DomainRoleInfo.GetRolePlayer(this, LayerPackageDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Setting the role player re-points this existing link rather than creating a new
				// one, so the link keeps its identity while its source changes.
				DomainRoleInfo.SetRolePlayer(this, LayerPackageDomainRoleId, value);
			}
		}
		/// <summary>
		/// GetLayerPackage is a convenience method for getting the LayerPackage in associations where the InterfaceLayer has Multiplicity 1.
		/// </summary>
		/// <param name="element">LayerPackageReferencesInterfaceLayer.InterfaceLayer instance.</param>
		/// <returns>LayerPackage instance that is this instance's LayerPackage.</returns>
		[DebuggerStepThrough]
		public static LayerPackage GetLayerPackage(InterfaceLayer element)
		{
			// The lookup goes through the InterfaceLayer role, so it walks from the target back to
			// its source; "as" yields null when no link exists instead of throwing.
			return DomainRoleInfo.GetLinkedElement(element, LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId) as LayerPackage;
		}
		/// <summary>
		/// SetLayerPackage is a convenience method for settting the LayerPackage in associations where the InterfaceLayer has Multiplicity 1.
		/// </summary>
		/// <param name="element">LayerPackageReferencesInterfaceLayer.InterfaceLayer instance.</param> 
		/// <param name="newLayerPackage">LayerPackage instance that will be the new accessor target.</param>
		[DebuggerStepThrough]
		public static void SetLayerPackage(InterfaceLayer element, LayerPackage newLayerPackage)
		{
			// SetLinkedElement replaces whatever link the InterfaceLayer already has in this role,
			// which keeps the Multiplicity One rule on the InterfaceLayer side of the
			// relationship.
			DomainRoleInfo.SetLinkedElement(element, LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId, newLayerPackage);
		}
		#endregion
		#region InterfaceLayer domain role


		/// <summary>
		/// DomainRole InterfaceLayer
		/// </summary>
		[DomainObjectId("e14683ae-82f0-4d40-8345-9ae5a43138e3")]
		[Browsable(false)]
		[DisplayNameResource(@"ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer/InterfaceLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource(@"ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer/InterfaceLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder = DomainRoleOrder.Target, PropertyName="LayerPackage", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerPackageReferencesInterfaceLayer/InterfaceLayer.PropertyDisplayName", Multiplicity=Multiplicity.One)]
		public virtual InterfaceLayer InterfaceLayer 
		{
			[DebuggerStepThrough]
			get
			{
				// The role id must be the InterfaceLayer one; swapping it with the LayerPackage id
				// would return the wrong end of the link and make the cast fail.
				return (InterfaceLayer)DomainRoleInfo.GetRolePlayer(this, LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Re-points the target of this link in place; the LayerPackage side is left
				// unchanged.
				DomainRoleInfo.SetRolePlayer(this, LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId, value);
			}
		}
		/// <summary>
		/// GetInterfaceLayer is a convenience method for getting the InterfaceLayer in associations where the LayerPackage has Multiplicity 1.
		/// </summary>
		/// <param name="element">LayerPackageReferencesInterfaceLayer.LayerPackage instance.</param>
		/// <returns>InterfaceLayer instance that is this instance's InterfaceLayer.</returns>
		[DebuggerStepThrough]
		public static InterfaceLayer GetInterfaceLayer(LayerPackage element)
		{
			// Navigates from the LayerPackage to its single InterfaceLayer; null when the package
			// references none, which the ZeroOne multiplicity allows.
			return DomainRoleInfo.GetLinkedElement(element, LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId) as InterfaceLayer;
		}
		/// <summary>
		/// SetInterfaceLayer is a convenience method for settting the InterfaceLayer in associations where the LayerPackage has Multiplicity 1.
		/// </summary>
		/// <param name="element">LayerPackageReferencesInterfaceLayer.LayerPackage instance.</param> 
		/// <param name="newInterfaceLayer">InterfaceLayer instance that will be the new accessor target.</param>
		[DebuggerStepThrough]
		public static void SetInterfaceLayer(LayerPackage element, InterfaceLayer newInterfaceLayer)
		{
			// Because the LayerPackage role is ZeroOne, setting a new InterfaceLayer replaces any
			// existing link from this package rather than adding a second one.
			DomainRoleInfo.SetLinkedElement(element, LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId, newInterfaceLayer);
		}

		#endregion
		#region LayerPackage link accessor
		/// <summary>
		/// Get the LayerPackageReferencesInterfaceLayer link to a LayerPackage.
		/// </summary>
		[DebuggerStepThrough]
		public static LayerPackageReferencesInterfaceLayer GetLinkToInterfaceLayer(LayerPackage layerPackageInstance)
		{
			IList<LayerPackageReferencesInterfaceLayer> links = DomainRoleInfo.GetElementLinks<LayerPackageReferencesInterfaceLayer>(layerPackageInstance, LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId);
			// An empty list means the package references no interface layer; callers get null
			// rather than an exception.
			if (links.Count == 0)
			{
				return null;
			}
			// Only the first link is returned; the ZeroOne multiplicity on this role means at most
			// one should exist.
			return links[0];
		}
		#endregion
		#region InterfaceLayer link accessor
		/// <summary>
		/// Get the LayerPackageReferencesInterfaceLayer link to a InterfaceLayer.
		/// </summary>
		[DebuggerStepThrough]
		public static LayerPackageReferencesInterfaceLayer GetLinkToLayerPackage(InterfaceLayer interfaceLayerInstance)
		{
			IList<LayerPackageReferencesInterfaceLayer> links = DomainRoleInfo.GetElementLinks<LayerPackageReferencesInterfaceLayer>(interfaceLayerInstance, LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId);
			// Zero links means the InterfaceLayer is not yet attached to a package, even though
			// its role is declared with Multiplicity One.
			if (links.Count == 0)
			{
				return null;
			}
			// The first link is taken on the assumption that the One multiplicity leaves exactly
			// one.
			return links[0];
		}
		#endregion
		#region LayerPackageReferencesInterfaceLayer instance accessors

		/// <summary>
		/// Get any LayerPackageReferencesInterfaceLayer links between a given LayerPackage and a InterfaceLayer.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<LayerPackageReferencesInterfaceLayer> GetLinks(LayerPackage source, InterfaceLayer target)
		{
			List<LayerPackageReferencesInterfaceLayer> outLinks = new List<LayerPackageReferencesInterfaceLayer>();
			// Links are gathered from the source side only, so the cost grows with the number of
			// links on the package, not on the target.
			IList<LayerPackageReferencesInterfaceLayer> links = DomainRoleInfo.GetElementLinks<LayerPackageReferencesInterfaceLayer>(source, LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId);
			foreach (LayerPackageReferencesInterfaceLayer link in links)
			{
				// target is dereferenced here, so a null target throws once the package has any
				// link; with no links the method returns an empty collection.
				if (target.Equals(link.InterfaceLayer))
				{
					outLinks.Add(link);
				}
			}
			// A read-only wrapper is returned so callers cannot add or remove entries; the links
			// themselves can still be changed through the store.
			return outLinks.AsReadOnly();
		}
		/// <summary>
		/// Get the one LayerPackageReferencesInterfaceLayer link between a given LayerPackage and InterfaceLayer.
		/// </summary>
		[DebuggerStepThrough]
		public static LayerPackageReferencesInterfaceLayer GetLink(LayerPackage source, InterfaceLayer target)
		{
			IList<LayerPackageReferencesInterfaceLayer> links = DomainRoleInfo.GetElementLinks<LayerPackageReferencesInterfaceLayer>(source, LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId);
			foreach (LayerPackageReferencesInterfaceLayer link in links)
			{
				// Returns the first match only; a null target throws here as soon as the package
				// has at least one link.
				if (target.Equals(link.InterfaceLayer))
				{
					return link;
				}
			}
			return null;
		}

		#endregion
		#region DomainRoleId

		/// <summary>
		/// DomainRole LayerPackage Id.
		/// </summary>
		public static readonly Guid LayerPackageDomainRoleId = new Guid(0xefcd8b86, 0x5624, 0x42de, 0xa3, 0x99, 0xd5, 0xfb, 0x27, 0x23, 0xd1, 0xdd);
		/// <summary>
		/// DomainRole InterfaceLayer Id.
		/// </summary>
		public static readonly Guid InterfaceLayerDomainRoleId = new Guid(0xe14683ae, 0x82f0, 0x4d40, 0x83, 0x45, 0x9a, 0xe5, 0xa4, 0x31, 0x38, 0xe3);

		#endregion
	}
}
