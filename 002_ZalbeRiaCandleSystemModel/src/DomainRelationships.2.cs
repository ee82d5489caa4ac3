/*
 * Defines two embedding relationships of the domain model as ElementLink subclasses. One links a
 * SoftwareComponent to its SoftwareLayer children, and the other links a BinaryComponent to its
 * DotNetAssembly children. Each class holds fixed GUIDs for itself and its two roles, and every
 * accessor passes one of those role ids to DomainRoleInfo so the store can find the right end of
 * each link. Source-side helpers list the children or the links to them, target-side helpers read
 * or set the single owning component, and GetLinks and GetLink filter a source's links by target.
 * The two target roles differ in multiplicity: a layer may have no component, while an assembly is
 * declared to have exactly one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	#region SoftwareComponentHasLayers

	/// <summary>
	/// There are no comments for SoftwareComponentHasLayers in the schema.
	/// </summary>
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("ead3b962-b3f8-43e3-bc1d-2f62ceb86c27")]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	public class SoftwareComponentHasLayers : ElementLink
	{
		/// <summary>
		/// SoftwareComponentHasLayers domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xead3b962, 0xb3f8, 0x43e3, 0xbc, 0x1d, 0x2f, 0x62, 0xce, 0xb8, 0x6c, 0x27);

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public SoftwareComponentHasLayers(Partition partition, params RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public SoftwareComponentHasLayers(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public SoftwareComponentHasLayers(Store store, params RoleAssignment[] roleAssignments)
			: 
				base((store!=null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public SoftwareComponentHasLayers(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: 
				base((store!=null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Creates a relationship between a SoftwareComponent and a SoftwareLayer.
		/// </summary>
		public SoftwareComponentHasLayers(SoftwareComponent source, SoftwareLayer target)
			: 
				base((source!=null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(SoftwareComponentHasLayers.SoftwareComponentDomainRoleId, source), new RoleAssignment(SoftwareComponentHasLayers.SoftwareLayerDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Role SoftwareComponent.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers/SoftwareComponent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers/SoftwareComponent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole((int)DomainRoleOrder.Source, PropertyName="Layers", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers/SoftwareComponent.PropertyDisplayName", PropagatesDelete = false, PropagatesCopy = false, Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("beefa80a-ca79-4f6c-9384-7c0db35595ef")]
		public virtual SoftwareComponent SoftwareComponent
		{
			[DebuggerStepThrough]
			get
			{
				// The explicit cast raises InvalidCastException if the store holds an element of
				// another type at this end; a null role player passes through as null.
				return (SoftwareComponent)DomainRoleInfo.GetRolePlayer(this, SoftwareComponentHasLayers.SoftwareComponentDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Changes the source end of this existing link, so the layer moves under the given
				// component without a new link object being created; the role id picks which end
				// changes.
				DomainRoleInfo.SetRolePlayer(this, SoftwareComponentHasLayers.SoftwareComponentDomainRoleId, value);
			}
		}
		/// <summary>
		/// SoftwareComponent domain role Id.
		/// </summary>
		public static readonly Guid SoftwareComponentDomainRoleId = new Guid(0xbeefa80a, 0xca79, 0x4f6c, 0x93, 0x84, 0x7c, 0x0d, 0xb3, 0x55, 0x95, 0xef);

		/// <summary>
		/// Get linked SoftwareLayer instances where implementation is SoftwareComponent.
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.SoftwareLayer> GetLayers(SoftwareComponent element)
		{
			// Builds a new collection on each call from the element and the source role id. It
			// lists the layers at the far end of every link in which the element plays
			// SoftwareComponent. The ZeroMany multiplicity on this role lets a component have no
			// layers, which gives an empty collection.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.SoftwareLayer>(element, global::ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.SoftwareComponentDomainRoleId);
		}

		/// <summary>
		/// Get links to SoftwareLayer instances where implementation is SoftwareComponent.
		/// </summary>
		[DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<SoftwareComponentHasLayers> GetLinksToLayers(SoftwareComponent softwareComponentInstance)
		{
			// Returns the link objects rather than the layers, which a caller needs when it must
			// inspect or delete one particular link; the collection is read-only.
			return DomainRoleInfo.GetElementLinks<SoftwareComponentHasLayers>(softwareComponentInstance, global::ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.SoftwareComponentDomainRoleId);
		}

		/// <summary>
		/// Role SoftwareLayer.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers/SoftwareLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers/SoftwareLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole((int)DomainRoleOrder.Target, PropertyName="Component", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers/SoftwareLayer.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.ZeroOne)]
		[DomainObjectId("4bf4f7ca-4ffc-495c-bed1-14e4c1c098b0")]
		public virtual SoftwareLayer SoftwareLayer
		{
			[DebuggerStepThrough]
			get
			{
				// Mirrors the source-role getter but reads the target end through
				// SoftwareLayerDomainRoleId.
				return (SoftwareLayer)DomainRoleInfo.GetRolePlayer(this, SoftwareComponentHasLayers.SoftwareLayerDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Pointing this end at another layer moves the link to that layer; since the
				// relationship is embedding, the new layer becomes the child of this link's
				// component.
				DomainRoleInfo.SetRolePlayer(this, SoftwareComponentHasLayers.SoftwareLayerDomainRoleId, value);
			}
		}
		/// <summary>
		/// SoftwareLayer domain role Id.
		/// </summary>
		public static readonly Guid SoftwareLayerDomainRoleId = new Guid(0x4bf4f7ca, 0x4ffc, 0x495c, 0xbe, 0xd1, 0x14, 0xe4, 0xc1, 0xc0, 0x98, 0xb0);

		/// <summary>
		/// Get the linked SoftwareComponent element where implementation is SoftwareLayer.
		/// </summary>
		[DebuggerStepThrough]
		public static SoftwareComponent GetComponent(SoftwareLayer element)
		{
			// Finds the element on the opposite side of the link in which the layer plays its
			// role. The "as" cast gives null when the layer has no component link and also when
			// the element found is not a SoftwareComponent.
			return DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.SoftwareLayerDomainRoleId) as global::ZalbeRia.Candle.SystemModel.SoftwareComponent;
		}

		/// <summary>
		/// Set the linked SoftwareComponent element where implementation is SoftwareLayer.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetComponent(SoftwareLayer element, SoftwareComponent newSoftwareComponent)
		{
			// Counterpart of GetComponent on the layer side; the ZeroOne multiplicity lets the
			// layer have at most one component, so this sets a single value rather than adding to
			// a list.
			DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.SoftwareLayerDomainRoleId, newSoftwareComponent);
		}

		/// <summary>
		/// Get the links to SoftwareComponent instance where implementation is SoftwareLayer.
		/// </summary>
		[DebuggerStepThrough]
		public static SoftwareComponentHasLayers GetLinkToComponent(SoftwareLayer softwareLayerInstance)
		{
			// Fetches every link in which the layer plays the target role; the ZeroOne
			// multiplicity declared on that role means zero or one is expected.
			IList<SoftwareComponentHasLayers> links =
				DomainRoleInfo.GetElementLinks<SoftwareComponentHasLayers>(softwareLayerInstance, global::ZalbeRia.Candle.SystemModel.SoftwareComponentHasLayers.SoftwareLayerDomainRoleId);
			// Takes the first link, or null when the layer is not attached; a new layer not yet
			// placed under a component gives Count 0 and so null.
			return links.Count == 0 ? null : links[0];
		}
		/// <summary>
		/// Returns list of SoftwareComponentHasLayers links where source="SoftwareComponent" instance and target="SoftwareLayer" instance.
		/// </summary>
		[DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<SoftwareComponentHasLayers> GetLinks(SoftwareComponent source, SoftwareLayer target)
		{
			// Matches go into a private list so that the caller gets a read-only wrapper and
			// cannot change the result.
			List<SoftwareComponentHasLayers> links = new List<SoftwareComponentHasLayers>();
			// Only links leaving source are scanned. target must not be null, because Equals is
			// called on it for each link found; a source with no layer links returns an empty
			// collection without touching target.
			IList<SoftwareComponentHasLayers> elementLinks = DomainRoleInfo.GetElementLinks<SoftwareComponentHasLayers>(source, SoftwareComponentDomainRoleId);
			foreach (SoftwareComponentHasLayers elementLink in elementLinks)
			{
				// Every link whose layer equals target is kept, not just the first. For a
				// component linked to layers L1 and L2, GetLinks(c, L2) returns one link and
				// GetLinks(c, L3) returns an empty collection.
				if (target.Equals(elementLink.SoftwareLayer))
					links.Add(elementLink);
			}
			// AsReadOnly wraps the local list, which nothing else holds, so the returned view
			// stays as built.
			return links.AsReadOnly();
		}

		/// <summary>
		/// Returns SoftwareComponentHasLayers instance where source="SoftwareComponent" instance and target="SoftwareLayer" instance.
		/// </summary>
		[DebuggerStepThrough]
		public static SoftwareComponentHasLayers GetLink(SoftwareComponent source, SoftwareLayer target)
		{
			// Runs the same scan as GetLinks but stops at the first match, so when several links
			// join the pair only the earliest one in the order GetElementLinks gives is returned.
			IList<SoftwareComponentHasLayers> elementLinks = DomainRoleInfo.GetElementLinks<SoftwareComponentHasLayers>(source, SoftwareComponentDomainRoleId);
			foreach (SoftwareComponentHasLayers elementLink in elementLinks)
			{
				if (target.Equals(elementLink.SoftwareLayer))
					return elementLink;
			}
			// null means source has no link to target, which includes the case where source has no
			// layer links at all.
			return null;
		}
	}
	#endregion //SoftwareComponentHasLayers
}
namespace ZalbeRia.Candle.SystemModel
{
	#region BinaryComponentHasAssemblies

	/// <summary>
	/// There are no comments for BinaryComponentHasAssemblies in the schema.
	/// </summary>
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("5e8390d9-4e25-439e-921e-a17fd22b86e3")]
	[DomainRelationship(IsEmbedding = true)]
	[CLSCompliant(true)]
	public class BinaryComponentHasAssemblies : ElementLink
	{
		/// <summary>
		/// BinaryComponentHasAssemblies domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x5e8390d9, 0x4e25, 0x439e, 0x92, 0x1e, 0xa1, 0x7f, 0xd2, 0x2b, 0x86, 0xe3);

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public BinaryComponentHasAssemblies(Partition partition, params RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public BinaryComponentHasAssemblies(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public BinaryComponentHasAssemblies(Store store, params RoleAssignment[] roleAssignments)
			: 
				base((store!=null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// Implements ElementLink.ElementLink().
		/// </summary>
		public BinaryComponentHasAssemblies(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: 
				base((store!=null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Creates a relationship between a BinaryComponent and a DotNetAssembly.
		/// </summary>
		public BinaryComponentHasAssemblies(BinaryComponent source, DotNetAssembly target)
			: 
				base((source!=null ? source.Partition : null), new RoleAssignment[] { new RoleAssignment(BinaryComponentHasAssemblies.BinaryComponentDomainRoleId, source), new RoleAssignment(BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Role BinaryComponent.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies/BinaryComponent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies/BinaryComponent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole((int)DomainRoleOrder.Source, PropertyName="Assemblies", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies/BinaryComponent.PropertyDisplayName", PropagatesDelete = false, PropagatesCopy = false, Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("bbd05a00-e782-4f80-aedc-61dabc3d836d")]
		public virtual BinaryComponent BinaryComponent
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the BinaryComponent end of this link by its role id; a null player stays
				// null through the cast.
				return (BinaryComponent)DomainRoleInfo.GetRolePlayer(this, BinaryComponentHasAssemblies.BinaryComponentDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Moves this link's source end to another BinaryComponent, keeping the same link
				// object and the same assembly.
				DomainRoleInfo.SetRolePlayer(this, BinaryComponentHasAssemblies.BinaryComponentDomainRoleId, value);
			}
		}
		/// <summary>
		/// BinaryComponent domain role Id.
		/// </summary>
		public static readonly Guid BinaryComponentDomainRoleId = new Guid(0xbbd05a00, 0xe782, 0x4f80, 0xae, 0xdc, 0x61, 0xda, 0xbc, 0x3d, 0x83, 0x6d);

		/// <summary>
		/// Get linked DotNetAssembly instances where implementation is BinaryComponent.
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly> GetAssemblies(BinaryComponent element)
		{
			// Each call wraps the element and BinaryComponentDomainRoleId in a new collection of
			// the assemblies it embeds; ZeroMany on this role allows a component with no
			// assemblies, which gives an empty collection.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly>(element, global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.BinaryComponentDomainRoleId);
		}

		/// <summary>
		/// Get links to DotNetAssembly instances where implementation is BinaryComponent.
		/// </summary>
		[DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<BinaryComponentHasAssemblies> GetLinksToAssemblies(BinaryComponent binaryComponentInstance)
		{
			// Returns the links themselves, read-only, for callers that need the link objects
			// rather than the assemblies they point to.
			return DomainRoleInfo.GetElementLinks<BinaryComponentHasAssemblies>(binaryComponentInstance, global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.BinaryComponentDomainRoleId);
		}

		/// <summary>
		/// Role DotNetAssembly.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies/DotNetAssembly.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies/DotNetAssembly.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole((int)DomainRoleOrder.Target, PropertyName="Component", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies/DotNetAssembly.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.One)]
		[DomainObjectId("82ff52ec-b11f-4798-9807-3d9aa58b668c")]
		public virtual DotNetAssembly DotNetAssembly
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the DotNetAssembly end through DotNetAssemblyDomainRoleId. Unlike the
				// layer relationship, this role is declared with Multiplicity One, so each
				// assembly is expected to belong to exactly one BinaryComponent.
				return (DotNetAssembly)DomainRoleInfo.GetRolePlayer(this, BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Moves the link to another assembly. PropagatesDelete and PropagatesCopy are set
				// on this role, so deleting or copying the link carries over to whichever assembly
				// it points at.
				DomainRoleInfo.SetRolePlayer(this, BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId, value);
			}
		}
		/// <summary>
		/// DotNetAssembly domain role Id.
		/// </summary>
		public static readonly Guid DotNetAssemblyDomainRoleId = new Guid(0x82ff52ec, 0xb11f, 0x4798, 0x98, 0x07, 0x3d, 0x9a, 0xa5, 0x8b, 0x66, 0x8c);

		/// <summary>
		/// Get the linked BinaryComponent element where implementation is DotNetAssembly.
		/// </summary>
		[DebuggerStepThrough]
		public static BinaryComponent GetComponent(DotNetAssembly element)
		{
			// Gives null when the assembly has no component link or when the element found is not
			// a BinaryComponent, because of the "as" cast.
			return DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.BinaryComponent;
		}

		/// <summary>
		/// Set the linked BinaryComponent element where implementation is DotNetAssembly.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetComponent(DotNetAssembly element, BinaryComponent newBinaryComponent)
		{
			// Counterpart of GetComponent on the assembly side; the value is a single component
			// because the role is declared to allow exactly one.
			DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId, newBinaryComponent);
		}

		/// <summary>
		/// Get the links to BinaryComponent instance where implementation is DotNetAssembly.
		/// </summary>
		[DebuggerStepThrough]
		public static BinaryComponentHasAssemblies GetLinkToComponent(DotNetAssembly dotNetAssemblyInstance)
		{
			// Collects the links in which the assembly plays the target role; with multiplicity
			// One declared, one link is expected.
			IList<BinaryComponentHasAssemblies> links =
				DomainRoleInfo.GetElementLinks<BinaryComponentHasAssemblies>(dotNetAssemblyInstance, global::ZalbeRia.Candle.SystemModel.BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId);
			// Takes the first link, or null when there is none; since a second link is not
			// expected, index 0 is the only candidate in a model that keeps the declared
			// multiplicity.
			return links.Count == 0 ? null : links[0];
		}
		/// <summary>
		/// Returns list of BinaryComponentHasAssemblies links where source="BinaryComponent" instance and target="DotNetAssembly" instance.
		/// </summary>
		[DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<BinaryComponentHasAssemblies> GetLinks(BinaryComponent source, DotNetAssembly target)
		{
			// A private list holds the matches so that only a read-only view reaches the caller.
			List<BinaryComponentHasAssemblies> links = new List<BinaryComponentHasAssemblies>();
			// Only links leaving source are scanned. target must not be null, because Equals is
			// called on it for each link; a source with no assembly links returns an empty
			// collection without touching target.
			IList<BinaryComponentHasAssemblies> elementLinks = DomainRoleInfo.GetElementLinks<BinaryComponentHasAssemblies>(source, BinaryComponentDomainRoleId);
			foreach (BinaryComponentHasAssemblies elementLink in elementLinks)
			{
				// Every link whose assembly equals target is kept. For a component holding
				// assemblies A and B, GetLinks(c, A) yields one link, and GetLinks(c, X) for an
				// assembly under another component yields none.
				if (target.Equals(elementLink.DotNetAssembly))
					links.Add(elementLink);
			}
			// Wraps the local list instead of copying it; nothing else keeps a reference to that
			// list.
			return links.AsReadOnly();
		}

		/// <summary>
		/// Returns BinaryComponentHasAssemblies instance where source="BinaryComponent" instance and target="DotNetAssembly" instance.
		/// </summary>
		[DebuggerStepThrough]
		public static BinaryComponentHasAssemblies GetLink(BinaryComponent source, DotNetAssembly target)
		{
			// Runs the same scan as GetLinks but returns on the first match, so any further links
			// to the same assembly are ignored.
			IList<BinaryComponentHasAssemblies> elementLinks = DomainRoleInfo.GetElementLinks<BinaryComponentHasAssemblies>(source, BinaryComponentDomainRoleId);
			foreach (BinaryComponentHasAssemblies elementLink in elementLinks)
			{
				if (target.Equals(elementLink.DotNetAssembly))
					return elementLink;
			}
			// null means source holds no link to target, including when it has no assemblies at
			// all.
			return null;
		}
	}
	#endregion //BinaryComponentHasAssemblies
}
