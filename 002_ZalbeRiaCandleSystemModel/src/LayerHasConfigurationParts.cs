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
	/// DomainRelationship LayerHasConfigurationParts in DomainModel CandleDomainModel
	/// </summary>
	[DomainObjectId("e54a56d6-2ea1-45d1-86ac-1558ef556c43")]
	[CLSCompliant(true)]
	[DisplayNameResource(@"ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource(@"ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainRelationship(IsEmbedding = true)]
	public class LayerHasConfigurationParts : ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// DomainClass id for DomainRelationship LayerHasConfigurationParts.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xe54a56d6, 0x2ea1, 0x45d1, 0x86, 0xac, 0x15, 0x58, 0xef, 0x55, 0x6c, 0x43);
			
		/// <summary>
		/// Initializes a new <see cref="LayerHasConfigurationParts"/> instance.
		/// </summary>
		public LayerHasConfigurationParts(AbstractLayer source, ConfigurationPart target)
			: base(((source != null) ? source.Partition : null), new RoleAssignment[]{
				new RoleAssignment(LayerHasConfigurationParts.AbstractLayerDomainRoleId, source),
				new RoleAssignment(LayerHasConfigurationParts.ConfigurationPartDomainRoleId, target)
				}, null)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerHasConfigurationParts"/> instance.
		/// </summary>
		public LayerHasConfigurationParts(Store store, params RoleAssignment[] roleAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerHasConfigurationParts"/> instance.
		/// </summary>
		public LayerHasConfigurationParts(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerHasConfigurationParts"/> instance.
		/// </summary>
		public LayerHasConfigurationParts(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new <see cref="LayerHasConfigurationParts"/> instance.
		/// </summary>
		public LayerHasConfigurationParts(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion

		#region AbstractLayer domain role


		/// <summary>
		/// DomainRole AbstractLayer
		/// </summary>
		[DomainObjectId("ddc7735b-c4bb-40c3-932d-85d15cb606d3")]
		[DisplayNameResource(@"ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts/AbstractLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource(@"ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts/AbstractLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder = 0, PropertyName="Configurations", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts/AbstractLayer.PropertyDisplayName", Multiplicity=Multiplicity.ZeroMany)]
		public virtual AbstractLayer AbstractLayer 
		{
			[DebuggerStepThrough]
			get
			{
				// The AbstractLayer role is ZeroMany, so one layer may be the source of many such
				// links; each link still has exactly one layer.
				return (AbstractLayer)DomainRoleInfo.GetRolePlayer(this, LayerHasConfigurationParts.AbstractLayerDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Moving a ConfigurationPart to another layer through this setter keeps the same
				// link and changes only its owner.
				DomainRoleInfo.SetRolePlayer(this, LayerHasConfigurationParts.AbstractLayerDomainRoleId, value);
			}
		}
		/// <summary>
		/// GetLayer is a convenience method for getting the AbstractLayer in associations where the ConfigurationPart has Multiplicity 1.
		/// </summary>
		/// <param name="element">LayerHasConfigurationParts.ConfigurationPart instance.</param>
		/// <returns>AbstractLayer instance that is this instance's Layer.</returns>
		[DebuggerStepThrough]
		public static AbstractLayer GetLayer(ConfigurationPart element)
		{
			// Walks from a part up to its owning layer; null when the part is not yet embedded in
			// any layer.
			return DomainRoleInfo.GetLinkedElement(element, LayerHasConfigurationParts.ConfigurationPartDomainRoleId) as AbstractLayer;
		}
		/// <summary>
		/// SetLayer is a convenience method for settting the AbstractLayer in associations where the ConfigurationPart has Multiplicity 1.
		/// </summary>
		/// <param name="element">LayerHasConfigurationParts.ConfigurationPart instance.</param> 
		/// <param name="newAbstractLayer">AbstractLayer instance that will be the new accessor target.</param>
		[DebuggerStepThrough]
		public static void SetLayer(ConfigurationPart element, AbstractLayer newAbstractLayer)
		{
			// Reassigns the part's single owner, since the ConfigurationPart role allows exactly
			// one embedding link.
			DomainRoleInfo.SetLinkedElement(element, LayerHasConfigurationParts.ConfigurationPartDomainRoleId, newAbstractLayer);
		}

		#endregion
		#region ConfigurationPart domain role


		/// <summary>
		/// DomainRole ConfigurationPart
		/// </summary>
		[DomainObjectId("aa44360d-df89-4af7-b74b-0c348bb0224b")]
		[DisplayNameResource(@"ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts/ConfigurationPart.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource(@"ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts/ConfigurationPart.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), @"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder = DomainRoleOrder.Target, PropertyName="Layer", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerHasConfigurationParts/ConfigurationPart.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity=Multiplicity.One)]
		public virtual ConfigurationPart ConfigurationPart 
		{
			[DebuggerStepThrough]
			get
			{
				// PropagatesDelete and PropagatesCopy on this role mean that deleting or copying
				// the layer also deletes or copies this part.
				return (ConfigurationPart)DomainRoleInfo.GetRolePlayer(this, LayerHasConfigurationParts.ConfigurationPartDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Changing the target part re-points this embedding link; the old part loses its
				// owner and is not deleted by this call.
				DomainRoleInfo.SetRolePlayer(this, LayerHasConfigurationParts.ConfigurationPartDomainRoleId, value);
			}
		}
		/// <summary>
		/// GetConfigurations is a convenience method for getting LinkedElementCollection of ConfigurationPart in AbstractLayer instance.
		/// </summary>
		/// <param name="element">LayerHasConfigurationParts.AbstractLayer instance.</param>
		/// <returns>LinkedElementCollection of ConfigurationPart instances that are this instance's Configurations.</returns>
		[DebuggerStepThrough]
		public static LinkedElementCollection<ConfigurationPart> GetConfigurations(AbstractLayer element)
		{
			// A new live view is built on each call; adding to or removing from it creates or
			// deletes embedding links in the store.
			return new LinkedElementCollection<ConfigurationPart>(element, LayerHasConfigurationParts.AbstractLayerDomainRoleId);
		}
		#endregion
		#region Configurations link accessor
		/// <summary>
		/// Get the list of LayerHasConfigurationParts links to a AbstractLayer.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<LayerHasConfigurationParts> GetLinksToConfigurations(AbstractLayer abstractLayerInstance)
		{
			// Unlike the single-link accessors, every embedding link from the layer is returned,
			// because the AbstractLayer role allows many parts.
			return DomainRoleInfo.GetElementLinks<LayerHasConfigurationParts>(abstractLayerInstance, LayerHasConfigurationParts.AbstractLayerDomainRoleId);
		}
		#endregion
		#region Layer link accessor
		/// <summary>
		/// Get the LayerHasConfigurationParts link to a ConfigurationPart.
		/// </summary>
		[DebuggerStepThrough]
		public static LayerHasConfigurationParts GetLinkToLayer(ConfigurationPart configurationPartInstance)
		{
			IList<LayerHasConfigurationParts> links = DomainRoleInfo.GetElementLinks<LayerHasConfigurationParts>(configurationPartInstance, LayerHasConfigurationParts.ConfigurationPartDomainRoleId);
			// No links means the part has no owning layer, so null is returned instead of
			// throwing.
			if (links.Count == 0)
			{
				return null;
			}
			// An embedded part has at most one owner, so the first link is the only one.
			return links[0];
		}
		#endregion
		#region LayerHasConfigurationParts instance accessors

		/// <summary>
		/// Get any LayerHasConfigurationParts links between a given AbstractLayer and a ConfigurationPart.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<LayerHasConfigurationParts> GetLinks(AbstractLayer source, ConfigurationPart target)
		{
			List<LayerHasConfigurationParts> outLinks = new List<LayerHasConfigurationParts>();
			IList<LayerHasConfigurationParts> links = DomainRoleInfo.GetElementLinks<LayerHasConfigurationParts>(source, LayerHasConfigurationParts.AbstractLayerDomainRoleId);
			foreach (LayerHasConfigurationParts link in links)
			{
				// A null target throws here once the layer has any parts; with no parts the result
				// is an empty collection.
				if (target.Equals(link.ConfigurationPart))
				{
					outLinks.Add(link);
				}
			}
			return outLinks.AsReadOnly();
		}
		/// <summary>
		/// Get the one LayerHasConfigurationParts link between a given AbstractLayer and ConfigurationPart.
		/// </summary>
		[DebuggerStepThrough]
		public static LayerHasConfigurationParts GetLink(AbstractLayer source, ConfigurationPart target)
		{
			IList<LayerHasConfigurationParts> links = DomainRoleInfo.GetElementLinks<LayerHasConfigurationParts>(source, LayerHasConfigurationParts.AbstractLayerDomainRoleId);
			foreach (LayerHasConfigurationParts link in links)
			{
				// Stops at the first matching link; a given part normally appears only once under
				// its layer because it has a single owner.
				if (target.Equals(link.ConfigurationPart))
				{
					return link;
				}
			}
			return null;
		}

		#endregion
		#region DomainRoleId

		/// <summary>
		/// DomainRole AbstractLayer Id.
		/// </summary>
		public static readonly Guid AbstractLayerDomainRoleId = new Guid(0xddc7735b, 0xc4bb, 0x40c3, 0x93, 0x2d, 0x85, 0xd1, 0x5c, 0xb6, 0x06, 0xd3);
		/// <summary>
		/// DomainRole ConfigurationPart Id.
		/// </summary>
		public static readonly Guid ConfigurationPartDomainRoleId = new Guid(0xaa44360d, 0xdf89, 0x4af7, 0xb7, 0x4b, 0x0c, 0x34, 0x8b, 0xb0, 0x22, 0x4b);
		
		#endregion
	}
}
