/*
 * Defines two embedding relationships in the Visual Studio modeling store. LayerHasArtifacts ties
 * an AbstractLayer to the Artifacts it holds, and InterfaceLayerHasContracts ties an
 * InterfaceLayer to its ServiceContracts. Each link keeps its two ends as role players keyed by
 * static Guid role ids. Every accessor and helper passes those ids to DomainRoleInfo, so the ids
 * are the state the members share. Constructors take the partition from the source element, from a
 * store's default partition, or as given, then pass the role assignments to ElementLink. Static
 * helpers navigate from either end, and the child end is declared with multiplicity One. Warning
 * 1591, about public members without XML documentation, is turned off here and restored at the
 * end.
 */
#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.Candle.SystemModel
{
	
	#region LayerHasArtifacts domain relationship class
	
	/// <summary>
	/// The LayerHasArtifacts domain relationship. Represents an Layer which has Artifacts.
	/// </summary>
	[DomainObjectId("e873a742-51f0-4194-9c66-8380fc6057a6")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerHasArtifacts.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.LayerHasArtifacts.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	public class LayerHasArtifacts : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain role info
		/// <summary>
		/// LayerHasArtifacts domain relationship constructor.
		/// </summary>
		public LayerHasArtifacts(global::ZalbeRia.Candle.SystemModel.AbstractLayer source, global::ZalbeRia.Candle.SystemModel.Artifact target) : 
				base((source == null ? null : source.Partition)
		, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]
				{new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.AbstractLayerDomainRoleId, source)
				, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.ArtifactDomainRoleId, target)
				}
		, null)
		{
		}
		
		/// <summary>
		/// LayerHasArtifacts domain relationship constructor.
		/// </summary>
		public LayerHasArtifacts(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store == null ? null : store.DefaultPartition)
		, roleAssignments
		, null)
		{
		}
		
		/// <summary>
		/// LayerHasArtifacts domain relationship constructor.
		/// </summary>
		public LayerHasArtifacts(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store == null ? null : store.DefaultPartition)
		, roleAssignments
		, propertyAssignments)
		{
		}
		
		/// <summary>
		/// LayerHasArtifacts domain relationship constructor.
		/// </summary>
		public LayerHasArtifacts(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition
		, roleAssignments
		, null)
		{
		}
		
		/// <summary>
		/// LayerHasArtifacts domain relationship constructor.
		/// </summary>
		public LayerHasArtifacts(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition
		, roleAssignments
		, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DomainClass id for LayerHasArtifacts.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe873a742, 0x51f0, 0x4194, 0x9c, 0x66, 0x83, 0x80, 0xfc, 0x60, 0x57, 0xa6);
		#endregion
		#region Domain roles
		
		/// <summary>
		/// DomainRole AbstractLayer (Id: 2394aa19-d589-4b0e-866f-c49e2b64b454) for LayerHasArtifacts.
		/// </summary>
		public static readonly global::System.Guid AbstractLayerDomainRoleId = new global::System.Guid(0x2394aa19, 0xd589, 0x4b0e, 0x86, 0x6f, 0xc4, 0x9e, 0x2b, 0x64, 0xb4, 0x54);
		
		/// <summary>
		/// Gets the AbstractLayer domain role player.
		/// </summary>
		[DomainObjectId("2394aa19-d589-4b0e-866f-c49e2b64b454")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerHasArtifacts/AbstractLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.LayerHasArtifacts/AbstractLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(DomainRoleOrder.Source, PropertyName="Artifacts", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerHasArtifacts/AbstractLayer.PropertyD" +
			"isplayName", Multiplicity=Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.AbstractLayer AbstractLayer
		{
			// DebuggerStepThrough makes the debugger step over this accessor, because its body is
			// a single store call with nothing of its own to inspect.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the player of the source role for this link from the store. The direct
				// cast, rather than as, means a stored player of another type would throw
				// InvalidCastException instead of giving null.
				return ((global::ZalbeRia.Candle.SystemModel.AbstractLayer)(((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.AbstractLayerDomainRoleId))))) ;
			}
			// The setter is marked the same way, so stepping into an assignment to AbstractLayer
			// does not stop inside it.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Replaces the source end of this existing link through the store, which moves the
				// link, and the artifact it embeds, under another layer. Like any change to the
				// modeling store, this must run inside a store transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.AbstractLayerDomainRoleId, value) ;
			}
		}
		/// <summary>
		/// Helper method for getting the related Layer from the Artifact instance
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.AbstractLayer GetLayer(global::ZalbeRia.Candle.SystemModel.Artifact element)
		{
			// Navigates from the child end. The element plays the Artifact role, so
			// GetLinkedElement returns whatever plays the opposite role on its link. The as cast
			// turns a result of any other type into null, so callers must handle null here.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.ArtifactDomainRoleId) as global::ZalbeRia.Candle.SystemModel.AbstractLayer;
		}
		/// <summary>
		/// Helper method for setting the related Layer on the Artifact instance
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetLayer(global::ZalbeRia.Candle.SystemModel.Artifact element, global::ZalbeRia.Candle.SystemModel.AbstractLayer newAbstractLayer)
		{
			// Writes from the child end. The element is matched to ArtifactDomainRoleId, and
			// newAbstractLayer becomes the player of the opposite role, so the artifact ends up
			// embedded in that layer through a LayerHasArtifacts link kept by the store. As a
			// store change, it needs an open transaction.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.ArtifactDomainRoleId, newAbstractLayer) ;
		}
		
		/// <summary>
		/// DomainRole Artifact (Id: b9d8e6a1-95c0-462f-a443-62902a39ec8e) for LayerHasArtifacts.
		/// </summary>
		public static readonly global::System.Guid ArtifactDomainRoleId = new global::System.Guid(0xb9d8e6a1, 0x95c0, 0x462f, 0xa4, 0x43, 0x62, 0x90, 0x2a, 0x39, 0xec, 0x8e);
		
		/// <summary>
		/// Gets the Artifact domain role player.
		/// </summary>
		[DomainObjectId("b9d8e6a1-95c0-462f-a443-62902a39ec8e")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerHasArtifacts/Artifact.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.LayerHasArtifacts/Artifact.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(DomainRoleOrder.Target, PropertyName="Layer", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.LayerHasArtifacts/Artifact.PropertyDisplayName" +
			"", Multiplicity=Multiplicity.One, PropagatesDelete=true, PropagatesCopy=true)]
		public virtual global::ZalbeRia.Candle.SystemModel.Artifact Artifact
		{
			// Same step-through marking as on the AbstractLayer accessors.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the target end, which is the embedded child. Its role is declared with
				// multiplicity One and with delete and copy propagation, so when the store deletes
				// or copies along this link, the artifact is carried with it.
				return ((global::ZalbeRia.Candle.SystemModel.Artifact)(((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.ArtifactDomainRoleId))))) ;
			}
			// The setter is also stepped over by the debugger.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Swaps which artifact this link embeds. It writes through the store in the same
				// way as the source setter, so the same transaction rule applies.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.ArtifactDomainRoleId, value) ;
			}
		}
		
		/// <summary>
		/// Helper method for getting a collection of the related Artifacts from the AbstractLayer instance
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Artifact> GetArtifacts(global::ZalbeRia.Candle.SystemModel.AbstractLayer element)
		{
			// Builds a collection bound to the layer and the source role rather than copying links
			// into a list, so reading it reflects the artifacts the store holds for that layer at
			// the time. Each call creates a new wrapper instance, so comparing two results by
			// reference says nothing about their contents.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Artifact>(element, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.AbstractLayerDomainRoleId);
		}
		
		/// <summary>
		/// Helper method for getting the links for which the AbstractLayer plays the AbstractLayer role
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts> GetLinksToArtifacts(global::ZalbeRia.Candle.SystemModel.AbstractLayer abstractLayerInstance)
		{
			// Returns the link objects themselves instead of the artifacts, read only, for callers
			// that need the relationship instance, for example to delete a single link or to read
			// both of its ends.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts>(abstractLayerInstance, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.AbstractLayerDomainRoleId);
		}
		/// <summary>
		/// Helper method for getting the link where the Artifact plays the Artifact role
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts GetLinkToLayer(global::ZalbeRia.Candle.SystemModel.Artifact artifactInstance)
		{
			// Looks up links from the artifact's side. That role is declared with multiplicity
			// One, so at most one entry is expected in this list.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts>(artifactInstance, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.ArtifactDomainRoleId);
			// An artifact not yet embedded in any layer has no link. The empty case is checked
			// first so that the indexing below never runs on an empty list.
			if ((links.Count == 0))
			{
				// Null here means the artifact has no owning layer. It does not mean the lookup
				// failed.
				return null;
			}
			// Only the first link is returned, and any further entries are ignored.
			return links[0];
		}
		
		/// <summary>
		/// Helper method for getting the links which relate the AbstractLayer to the Artifact.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts> GetLinks(global::ZalbeRia.Candle.SystemModel.AbstractLayer source, global::ZalbeRia.Candle.SystemModel.Artifact target)
		{
			// Collects every match rather than stopping at the first, so the result can hold zero,
			// one or more links between the same pair.
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts> returnCollection = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts>();
			// The store is queried from the source side only, then filtered in memory. The cost
			// therefore grows with the number of artifacts the layer holds, not with the number of
			// matches.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts>(source, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.AbstractLayerDomainRoleId);
			// Walks each link of the layer in the order the store returns them. That order carries
			// through into the result.
			foreach (global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts link in links)
			{
				// Equals is called on target, so target must not be null. For example, a layer
				// holding three artifacts, one of them equal to target, yields a collection with
				// exactly one link.
				if (target.Equals(link.Artifact))
				{
					// Adds the link itself, not the artifact, so callers can remove or inspect
					// that particular relationship.
					returnCollection.Add(link);
				}
			}
			// Wrapped read only, so callers cannot add to the list. No match gives an empty
			// collection, never null.
			return returnCollection.AsReadOnly();
		}
		/// <summary>
		/// Helper method for getting the first link which relates the AbstractLayer to the Artifact.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts GetLink(global::ZalbeRia.Candle.SystemModel.AbstractLayer source, global::ZalbeRia.Candle.SystemModel.Artifact target)
		{
			// Same source-side lookup as GetLinks, but it short-circuits. If there are duplicate
			// links between the pair, only the first in the store's order is returned.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts> elements = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts>(source, global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts.AbstractLayerDomainRoleId);
			// Scans the layer's links in store order until one matches.
			foreach (global::ZalbeRia.Candle.SystemModel.LayerHasArtifacts link in elements)
			{
				// As in GetLinks, target must not be null, because Equals is invoked on it.
				if (target.Equals(link.Artifact))
				{
					// Returns on the first match and leaves the rest of the list unread.
					return link;
				}
			}
			// No link between the pair gives null, unlike GetLinks, which gives an empty
			// collection for the same case.
			return null;
		}
		#endregion
	}
	#endregion
	
	#region InterfaceLayerHasContracts domain relationship class
	
	/// <summary>
	/// The InterfaceLayerHasContracts domain relationship. Represents an Interface Layer which has Contracts.
	/// </summary>
	[DomainObjectId("b461b9ea-396d-47da-a827-2221237d7865")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	public class InterfaceLayerHasContracts : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain role info
		/// <summary>
		/// InterfaceLayerHasContracts domain relationship constructor.
		/// </summary>
		public InterfaceLayerHasContracts(global::ZalbeRia.Candle.SystemModel.InterfaceLayer source, global::ZalbeRia.Candle.SystemModel.ServiceContract target) : 
				base((source == null ? null : source.Partition)
		, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]
				{new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId, source)
				, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.ServiceContractDomainRoleId, target)
				}
		, null)
		{
		}
		
		/// <summary>
		/// InterfaceLayerHasContracts domain relationship constructor.
		/// </summary>
		public InterfaceLayerHasContracts(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store == null ? null : store.DefaultPartition)
		, roleAssignments
		, null)
		{
		}
		
		/// <summary>
		/// InterfaceLayerHasContracts domain relationship constructor.
		/// </summary>
		public InterfaceLayerHasContracts(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store == null ? null : store.DefaultPartition)
		, roleAssignments
		, propertyAssignments)
		{
		}
		
		/// <summary>
		/// InterfaceLayerHasContracts domain relationship constructor.
		/// </summary>
		public InterfaceLayerHasContracts(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition
		, roleAssignments
		, null)
		{
		}
		
		/// <summary>
		/// InterfaceLayerHasContracts domain relationship constructor.
		/// </summary>
		public InterfaceLayerHasContracts(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition
		, roleAssignments
		, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DomainClass id for InterfaceLayerHasContracts.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xb461b9ea, 0x396d, 0x47da, 0xa8, 0x27, 0x22, 0x21, 0x23, 0x7d, 0x78, 0x65);
		#endregion
		#region Domain roles
		
		/// <summary>
		/// DomainRole InterfaceLayer (Id: 9d12181d-bd22-4ae7-aec8-7f79ba5fd1f0) for InterfaceLayerHasContracts.
		/// </summary>
		public static readonly global::System.Guid InterfaceLayerDomainRoleId = new global::System.Guid(0x9d12181d, 0xbd22, 0x4ae7, 0xae, 0xc8, 0x7f, 0x79, 0xba, 0x5f, 0xd1, 0xf0);
		
		/// <summary>
		/// Gets the InterfaceLayer domain role player.
		/// </summary>
		[DomainObjectId("9d12181d-bd22-4ae7-aec8-7f79ba5fd1f0")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts/InterfaceLayer.Display" +
			"Name", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts/InterfaceLayer.Descript" +
			"ion", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(DomainRoleOrder.Source, PropertyName="ServiceContracts", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts/InterfaceLayer" +
			".PropertyDisplayName", Multiplicity=Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.InterfaceLayer InterfaceLayer
		{
			// Marks the getter to be stepped over in the debugger.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the interface layer at the source end. The direct cast throws, rather than
				// giving null, if the stored player is of another type.
				return ((global::ZalbeRia.Candle.SystemModel.InterfaceLayer)(((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId))))) ;
			}
			// The setter carries the same step-through marking.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Moves this contract link to another interface layer by replacing the source
				// player in the store. This needs an open store transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId, value) ;
			}
		}
		/// <summary>
		/// Helper method for getting the related Layer from the ServiceContract instance
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.InterfaceLayer GetLayer(global::ZalbeRia.Candle.SystemModel.ServiceContract element)
		{
			// From a contract, returns the interface layer at the other end of its link. The as
			// cast yields null for a player of any other type.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.ServiceContractDomainRoleId) as global::ZalbeRia.Candle.SystemModel.InterfaceLayer;
		}
		/// <summary>
		/// Helper method for setting the related Layer on the ServiceContract instance
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetLayer(global::ZalbeRia.Candle.SystemModel.ServiceContract element, global::ZalbeRia.Candle.SystemModel.InterfaceLayer newInterfaceLayer)
		{
			// Attaches the contract to newInterfaceLayer. The contract is matched to its own role
			// id, and the layer takes the opposite role.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.ServiceContractDomainRoleId, newInterfaceLayer) ;
		}
		
		/// <summary>
		/// DomainRole ServiceContract (Id: 3d04b83e-5824-41d9-bc2a-044091a198b3) for InterfaceLayerHasContracts.
		/// </summary>
		public static readonly global::System.Guid ServiceContractDomainRoleId = new global::System.Guid(0x3d04b83e, 0x5824, 0x41d9, 0xbc, 0x2a, 0x04, 0x40, 0x91, 0xa1, 0x98, 0xb3);
		
		/// <summary>
		/// Gets the ServiceContract domain role player.
		/// </summary>
		[DomainObjectId("3d04b83e-5824-41d9-bc2a-044091a198b3")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts/ServiceContract.Disp" +
			"layName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts/ServiceContract.Descr" +
			"iption", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(DomainRoleOrder.Target, PropertyName="Layer", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts/ServiceCont" +
			"ract.PropertyDisplayName", Multiplicity=Multiplicity.One, PropagatesDelete=true, PropagatesCopy=true)]
		public virtual global::ZalbeRia.Candle.SystemModel.ServiceContract ServiceContract
		{
			// Step-through marking, as on the other accessors.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the embedded contract. Its role carries multiplicity One and delete and
				// copy propagation, just as Artifact does in LayerHasArtifacts, so store deletes
				// and copies along this link reach the contract.
				return ((global::ZalbeRia.Candle.SystemModel.ServiceContract)(((global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.ServiceContractDomainRoleId))))) ;
			}
			// The setter is stepped over in the same way.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Points this link at a different contract by writing the target player through
				// the store.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.ServiceContractDomainRoleId, value) ;
			}
		}
		
		/// <summary>
		/// Helper method for getting a collection of the related ServiceContracts from the InterfaceLayer instance
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract> GetServiceContracts(global::ZalbeRia.Candle.SystemModel.InterfaceLayer element)
		{
			// Wraps the interface layer and its role id in a new collection bound to the store's
			// links, not a snapshot taken at this call.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract>(element, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId);
		}
		
		/// <summary>
		/// Helper method for getting the links for which the InterfaceLayer plays the InterfaceLayer role
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts> GetLinksToServiceContracts(global::ZalbeRia.Candle.SystemModel.InterfaceLayer interfaceLayerInstance)
		{
			// Gives the relationship instances themselves, read only, for callers that work on
			// links rather than on contracts.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts>(interfaceLayerInstance, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId);
		}
		/// <summary>
		/// Helper method for getting the link where the ServiceContract plays the ServiceContract role
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts GetLinkToLayer(global::ZalbeRia.Candle.SystemModel.ServiceContract serviceContractInstance)
		{
			// Queries from the contract side, whose role allows a single layer, so at most one
			// entry is expected.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts>(serviceContractInstance, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.ServiceContractDomainRoleId);
			// A contract with no owning layer gives an empty list. That case is handled before
			// indexing.
			if ((links.Count == 0))
			{
				// Null signals a contract that is not embedded in any interface layer.
				return null;
			}
			// Takes the first link only, and ignores any others.
			return links[0];
		}
		
		/// <summary>
		/// Helper method for getting the links which relate the InterfaceLayer to the ServiceContract.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts> GetLinks(global::ZalbeRia.Candle.SystemModel.InterfaceLayer source, global::ZalbeRia.Candle.SystemModel.ServiceContract target)
		{
			// The result list gathers all links from source to target, possibly none.
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts> returnCollection = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts>();
			// Every link of the source is read and then filtered, because the store is queried by
			// one end only.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts>(source, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId);
			// Keeps the store's order of links in the result.
			foreach (global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts link in links)
			{
				// Target must not be null, because Equals is called on it. For example, a layer
				// with two contracts, one of them equal to target, yields one link.
				if (target.Equals(link.ServiceContract))
				{
					// Stores the link, so the caller gets the relationship rather than the
					// contract.
					returnCollection.Add(link);
				}
			}
			// Returned read only. No match gives an empty collection.
			return returnCollection.AsReadOnly();
		}
		/// <summary>
		/// Helper method for getting the first link which relates the InterfaceLayer to the ServiceContract.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts GetLink(global::ZalbeRia.Candle.SystemModel.InterfaceLayer source, global::ZalbeRia.Candle.SystemModel.ServiceContract target)
		{
			// Same scan as GetLinks, but the first match ends it.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts> elements = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts>(source, global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.InterfaceLayerHasContracts link in elements)
			{
				// Equals is again called on target, so a null target cannot be passed.
				if (target.Equals(link.ServiceContract))
				{
					// The first matching link in store order wins.
					return link;
				}
			}
			// No match gives null rather than an empty collection.
			return null;
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
