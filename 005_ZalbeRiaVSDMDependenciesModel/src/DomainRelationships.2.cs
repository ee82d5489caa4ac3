/*
 * Defines two domain relationships of the Visual Studio modeling store. SubModelReference is a
 * many-to-many link from one SubModel to another, and DependencyModelHasPublicationRoot is a
 * zero-or-one link from a DependencyModel to an InternalElement. Each relationship keeps fixed
 * Guids for its class and its two roles. The role properties and static helpers read and write
 * role players through DomainRoleInfo, using those role Guids. The helpers start from one role
 * player and ask for the links or linked elements on its role; when both ends are given, they
 * filter by the other end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
namespace ZalbeRia.VSDM.DependenciesModel
{
	#region SubModelReference domain relationship

	/// <summary>
	/// DomainRelationship SubModelReference: a sub model referencing another sub model.
	/// </summary>
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.SubModelReference.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.SubModelReference.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("8a1a6829-db55-421f-a613-0a437b4bd3a6")]
	[CLSCompliant(true)]
	[DomainRelationship]
	public class SubModelReference : ElementLink
	{
		#region Constructor

		/// <summary>
		/// SubModelReference domain relationship constructor.
		/// </summary>
		public SubModelReference(global::ZalbeRia.VSDM.DependenciesModel.SubModel source, global::ZalbeRia.VSDM.DependenciesModel.SubModel target)
			: base(source != null ? source.Partition : null,
				new RoleAssignment[] { new RoleAssignment(SourceSubModelDomainRoleId, source),
				new RoleAssignment(TargetSubModelDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		///  SubModelReference domain relationship constructor.
		/// </summary>
		public SubModelReference(Store store, params RoleAssignment[] roleAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		///  SubModelReference domain relationship constructor.
		/// </summary>
		public SubModelReference(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		///  SubModelReference domain relationship constructor.
		/// </summary>
		public SubModelReference(Partition partition, params RoleAssignment[] roleAssignments) : base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		///  SubModelReference domain relationship constructor.
		/// </summary>
		public SubModelReference(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#region Domain Properties
		/// <summary>
		/// DomainClass Id for SubModelReference.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x8a1a6829, 0xdb55, 0x421f, 0xa6, 0x13, 0x0a, 0x43, 0x7b, 0x4b, 0xd3, 0xa6);
		#endregion
		#region Role Players

		/// <summary>
		/// Source domain role Id for SubModelReference.
		/// </summary>
		public static readonly Guid SourceSubModelDomainRoleId = new Guid(0x86bb6def, 0xb0d5, 0x4d10, 0xba, 0xd4, 0x13, 0xa6, 0xad, 0x7a, 0x6d, 0x6e);

		/// <summary>
		/// Source role SourceSubModel, multiplicity ZeroMany: its property Source lists the sub models it references.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Source", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.SubModelReference/SourceSubModel.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.SubModelReference/SourceSubModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.SubModelReference/SourceSubModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("86bb6def-b0d5-4d10-bad4-13a6ad7a6d6e")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.SubModel SourceSubModel
		{
			// DebuggerStepThrough on these accessors makes the debugger step over them when
			// stepping in, so a debugging session does not stop inside the plain role lookups.
			[DebuggerStepThrough]
			get
			{
				// Reads the element playing the source role on this link. The direct cast throws
				// InvalidCastException if that player is not a SubModel, whereas the as-casts in
				// the publication-root helpers give null instead.
				return (global::ZalbeRia.VSDM.DependenciesModel.SubModel)(DomainRoleInfo.GetRolePlayer(this, SourceSubModelDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				// Moves the source end of this existing link to another sub model. Because this
				// changes the store, it must run inside an open store transaction. The ZeroMany
				// multiplicity puts no limit on how many references the new sub model may source.
				DomainRoleInfo.SetRolePlayer(this, SourceSubModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Target domain role Id for SubModelReference.
		/// </summary>
		public static readonly Guid TargetSubModelDomainRoleId = new Guid(0x9d502a6b, 0x1bd2, 0x43d2, 0x99, 0xe5, 0x15, 0x31, 0x07, 0xd5, 0xb8, 0xf3);

		/// <summary>
		/// Target role TargetSubModel, multiplicity ZeroMany: its property Target lists the sub models referencing it.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Target", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.SubModelReference/TargetSubModel.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.SubModelReference/TargetSubModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.SubModelReference/TargetSubModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("934f6a7e-5b48-4a2f-a531-6b4bd2307005")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.SubModel TargetSubModel
		{
			[DebuggerStepThrough]
			get
			{
				// Same lookup as SourceSubModel but on the target role, with the same cast that
				// throws for a non-SubModel player.
				return (global::ZalbeRia.VSDM.DependenciesModel.SubModel)(DomainRoleInfo.GetRolePlayer(this, TargetSubModelDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				// Re-points the link at a different referenced sub model. Like the source setter,
				// it changes the store and needs an open transaction.
				DomainRoleInfo.SetRolePlayer(this, TargetSubModelDomainRoleId, value);
			}
		}
		#endregion

		#region GetSource/GetTarget(SubModel element)
		/// <summary>
		/// Gets the sub models referenced by the given sub model.
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel> GetSource(global::ZalbeRia.VSDM.DependenciesModel.SubModel element)
		{
			// Builds the collection on the role that element plays as source, so its items are the
			// opposite ends. For example, if A references B and C, then GetSource(A) yields B and
			// C. The collection is a view over the store rather than a copied list.
			return new LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel>(element, SourceSubModelDomainRoleId);
		}

		/// <summary>
		/// Gets the sub models referencing the given sub model.
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel> GetTarget(global::ZalbeRia.VSDM.DependenciesModel.SubModel element)
		{
			// Built on the target role, so its items are the sub models whose links point at
			// element. For example, if A and D both reference B, then GetTarget(B) yields A and D.
			return new LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.SubModel>(element, TargetSubModelDomainRoleId);
		}
		#endregion

		#region Link accessors
		/// <summary>
		/// Gets the SubModelReference links whose source is the given SubModel.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<SubModelReference> GetLinksToSource(global::ZalbeRia.VSDM.DependenciesModel.SubModel sourceSubModelInstance)
		{
			// Returns the link objects themselves rather than the far ends, one for each
			// SubModelReference where the instance is the source. Callers use these to read or
			// delete the individual links.
			return DomainRoleInfo.GetElementLinks<SubModelReference>(sourceSubModelInstance, SourceSubModelDomainRoleId);
		}

		/// <summary>
		/// Gets the SubModelReference links whose target is the given SubModel.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<SubModelReference> GetLinksToTarget(global::ZalbeRia.VSDM.DependenciesModel.SubModel targetSubModelInstance)
		{
			// Gives the incoming links of the instance, found through the target role it plays on
			// each one.
			return DomainRoleInfo.GetElementLinks<SubModelReference>(targetSubModelInstance, TargetSubModelDomainRoleId);
		}

		/// <summary>
		/// Gets the SubModelReference links between the given source and target SubModel.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<SubModelReference> GetLinks(global::ZalbeRia.VSDM.DependenciesModel.SubModel source, global::ZalbeRia.VSDM.DependenciesModel.SubModel target)
		{
			// The matches go into a new list, so the result is a snapshot taken at call time and
			// does not follow later store changes.
			List<SubModelReference> returnCollection = new List<SubModelReference>();
			// Only the outgoing links of source are scanned; the target side is never queried.
			IList<SubModelReference> links = DomainRoleInfo.GetElementLinks<SubModelReference>(source, SourceSubModelDomainRoleId);
			foreach (SubModelReference link in links)
			{
				// target is the receiver of Equals, so it must be non-null whenever source has at
				// least one outgoing link. For example, with A linked to B and C, GetLinks(A, C)
				// checks two links and keeps one.
				if (target.Equals(link.TargetSubModel))
				{
					returnCollection.Add(link);
				}
			}
			// AsReadOnly wraps the new list. An empty result means no SubModelReference joins
			// source to target.
			return returnCollection.AsReadOnly();
		}

		/// <summary>
		/// Gets the first SubModelReference link between the given source and target SubModel, or null.
		/// </summary>
		[DebuggerStepThrough]
		public static SubModelReference GetLink(global::ZalbeRia.VSDM.DependenciesModel.SubModel source, global::ZalbeRia.VSDM.DependenciesModel.SubModel target)
		{
			// Does the same scan as GetLinks, but returns at the first match instead of collecting
			// all of them.
			IList<SubModelReference> links = DomainRoleInfo.GetElementLinks<SubModelReference>(source, SourceSubModelDomainRoleId);
			foreach (SubModelReference link in links)
			{
				// As in GetLinks, target must be non-null whenever source has outgoing links,
				// because Equals is called on it.
				if (target.Equals(link.TargetSubModel))
				{
					// If several links join the same pair, only the earliest one in the order
					// DomainRoleInfo returns is given back.
					return link;
				}
			}
			// Null is returned both when source has no outgoing links at all and when none of them
			// ends at target.
			return null;
		}
		#endregion
	}
	#endregion // SubModelReference DomainRelationship

	#region DependencyModelHasPublicationRoot domain relationship

	/// <summary>
	/// DomainRelationship DependencyModelHasPublicationRoot: the internal element a model publishes (zero or one).
	/// </summary>
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("f7f88a31-aaf1-47ed-989d-9ce7388f6f13")]
	[CLSCompliant(true)]
	[DomainRelationship]
	public class DependencyModelHasPublicationRoot : ElementLink
	{
		#region Constructor

		/// <summary>
		/// DependencyModelHasPublicationRoot domain relationship constructor.
		/// </summary>
		public DependencyModelHasPublicationRoot(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.InternalElement target)
			: base(source != null ? source.Partition : null,
				new RoleAssignment[] { new RoleAssignment(DependencyModelDomainRoleId, source),
				new RoleAssignment(InternalElementDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		///  DependencyModelHasPublicationRoot domain relationship constructor.
		/// </summary>
		public DependencyModelHasPublicationRoot(Store store, params RoleAssignment[] roleAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		///  DependencyModelHasPublicationRoot domain relationship constructor.
		/// </summary>
		public DependencyModelHasPublicationRoot(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		///  DependencyModelHasPublicationRoot domain relationship constructor.
		/// </summary>
		public DependencyModelHasPublicationRoot(Partition partition, params RoleAssignment[] roleAssignments) : base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		///  DependencyModelHasPublicationRoot domain relationship constructor.
		/// </summary>
		public DependencyModelHasPublicationRoot(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#region Domain Properties
		/// <summary>
		/// DomainClass Id for DependencyModelHasPublicationRoot.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xf7f88a31, 0xaaf1, 0x47ed, 0x98, 0x9d, 0x9c, 0xe7, 0x38, 0x8f, 0x6f, 0x13);
		#endregion
		#region Role Players

		/// <summary>
		/// Source domain role Id for DependencyModelHasPublicationRoot.
		/// </summary>
		public static readonly Guid DependencyModelDomainRoleId = new Guid(0x394dbb0a, 0xb963, 0x422d, 0xae, 0x63, 0xbb, 0xa9, 0x46, 0x95, 0x17, 0xf0);

		/// <summary>
		/// Source role DependencyModel, multiplicity ZeroOne.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "PublicationRoot", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot/DependencyModel.PropertyDisplayName", Multiplicity = Multiplicity.ZeroOne)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot/DependencyModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot/DependencyModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("394dbb0a-b963-422d-ae63-bba9469517f0")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.DependencyModel DependencyModel
		{
			[DebuggerStepThrough]
			get
			{
				// The direct cast throws if the source player is not a DependencyModel; an unset
				// role yields null.
				return (global::ZalbeRia.VSDM.DependenciesModel.DependencyModel)(DomainRoleInfo.GetRolePlayer(this, DependencyModelDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				// Moves this link to another model. The source role is ZeroOne, and the accessors
				// below read only the first link on a model, so a model that ends up with two such
				// links would have one of them ignored.
				DomainRoleInfo.SetRolePlayer(this, DependencyModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Target domain role Id for DependencyModelHasPublicationRoot.
		/// </summary>
		public static readonly Guid InternalElementDomainRoleId = new Guid(0x928e56b7, 0xabdf, 0x47b7, 0x92, 0xc8, 0x43, 0x20, 0x84, 0x3d, 0x44, 0x0c);

		/// <summary>
		/// Target role InternalElement, multiplicity ZeroOne.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "PublishingModel", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot/InternalElement.PropertyDisplayName", Multiplicity = Multiplicity.ZeroOne)]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot/InternalElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasPublicationRoot/InternalElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("928e56b7-abdf-47b7-92c8-4320843d440c")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.InternalElement InternalElement
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the published element at the target end, with a direct cast to
				// InternalElement.
				return (global::ZalbeRia.VSDM.DependenciesModel.InternalElement)(DomainRoleInfo.GetRolePlayer(this, InternalElementDomainRoleId));
			}
			[DebuggerStepThrough]
			set
			{
				// Re-points the link at another element. It changes the store, so it needs an open
				// transaction.
				DomainRoleInfo.SetRolePlayer(this, InternalElementDomainRoleId, value);
			}
		}
		#endregion

		#region Accessors
		/// <summary>
		/// Gets the publication root of the given model, or null.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.VSDM.DependenciesModel.InternalElement GetPublicationRoot(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel element)
		{
			// Follows the model's source role to the element at the other end. The as-cast yields
			// null both when no link exists and when the linked element is not an InternalElement.
			return DomainRoleInfo.GetLinkedElement(element, DependencyModelDomainRoleId) as global::ZalbeRia.VSDM.DependenciesModel.InternalElement;
		}

		/// <summary>
		/// Sets the publication root of the given model.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetPublicationRoot(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel element, global::ZalbeRia.VSDM.DependenciesModel.InternalElement newInternalElement)
		{
			// SetLinkedElement on this single-valued role replaces the model's current publication
			// root, so callers need not delete the old link first. It changes the store and must
			// run in an open transaction.
			DomainRoleInfo.SetLinkedElement(element, DependencyModelDomainRoleId, newInternalElement);
		}

		/// <summary>
		/// Gets the model whose publication root is the given element, or null.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.VSDM.DependenciesModel.DependencyModel GetPublishingModel(global::ZalbeRia.VSDM.DependenciesModel.InternalElement element)
		{
			// Works in the reverse direction: it starts from the element's target role and yields
			// the model that publishes it, or null if none does.
			return DomainRoleInfo.GetLinkedElement(element, InternalElementDomainRoleId) as global::ZalbeRia.VSDM.DependenciesModel.DependencyModel;
		}

		/// <summary>
		/// Gets the DependencyModelHasPublicationRoot link whose source is the given DependencyModel, or null.
		/// </summary>
		[DebuggerStepThrough]
		public static DependencyModelHasPublicationRoot GetLinkToPublicationRoot(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel dependencyModelInstance)
		{
			// Returns the link object rather than the element, for callers that need to delete the
			// link or inspect it. The ZeroOne role means the list normally holds zero or one
			// entry.
			IList<DependencyModelHasPublicationRoot> links = DomainRoleInfo.GetElementLinks<DependencyModelHasPublicationRoot>(dependencyModelInstance, DependencyModelDomainRoleId);
			// Checking the count first means an unlinked model yields null, instead of an index
			// exception from reading an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			// Only the first link is returned; any further links on the model are ignored.
			return links[0];
		}

		/// <summary>
		/// Gets the DependencyModelHasPublicationRoot link whose target is the given InternalElement, or null.
		/// </summary>
		[DebuggerStepThrough]
		public static DependencyModelHasPublicationRoot GetLinkToPublishingModel(global::ZalbeRia.VSDM.DependenciesModel.InternalElement internalElementInstance)
		{
			// Does the same lookup from the published element's side, through the target role it
			// plays.
			IList<DependencyModelHasPublicationRoot> links = DomainRoleInfo.GetElementLinks<DependencyModelHasPublicationRoot>(internalElementInstance, InternalElementDomainRoleId);
			if (links.Count == 0)
			{
				// Null means the element is not the publication root of any model.
				return null;
			}
			// The target role is also ZeroOne, so the first link is taken to be the only one.
			return links[0];
		}

		/// <summary>
		/// Gets the DependencyModelHasPublicationRoot links between the given DependencyModel and InternalElement.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<DependencyModelHasPublicationRoot> GetLinks(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.InternalElement target)
		{
			// The fresh list makes the result a snapshot, as in SubModelReference.GetLinks.
			List<DependencyModelHasPublicationRoot> returnCollection = new List<DependencyModelHasPublicationRoot>();
			// Only the model's outgoing links are read; with the ZeroOne source role that is
			// normally a single link at most.
			IList<DependencyModelHasPublicationRoot> links = DomainRoleInfo.GetElementLinks<DependencyModelHasPublicationRoot>(source, DependencyModelDomainRoleId);
			foreach (DependencyModelHasPublicationRoot link in links)
			{
				// target must be non-null whenever the model has a link, because Equals is called
				// on it. For example, if the model publishes element X, GetLinks(model, Y) returns
				// an empty collection and GetLinks(model, X) returns one link.
				if (target.Equals(link.InternalElement))
				{
					returnCollection.Add(link);
				}
			}
			// Callers get a read-only view, so links are removed by deleting them in the store,
			// not through this collection.
			return returnCollection.AsReadOnly();
		}
		#endregion
	}
	#endregion // DependencyModelHasPublicationRoot DomainRelationship
}
