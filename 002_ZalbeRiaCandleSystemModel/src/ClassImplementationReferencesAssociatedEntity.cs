namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
 	
	/// <summary>
	/// DomainRelationship AssociatedEntity, implemented by ClassImplementationReferencesAssociatedEntity.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("eb700931-75b3-41d4-9558-e2e2ce877866")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship()]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.Display" +
		"Name", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.Descrip" +
		"tion", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class ClassImplementationReferencesAssociatedEntity : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// ClassImplementationReferencesAssociatedEntity domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xeb700931, 0x75b3, 0x41d4, 0x95, 0x58, 0xe2, 0xe2, 0xce, 0x87, 0x78, 0x66);
		
		/// <summary>
		/// Initializes a new instance of <see cref="ClassImplementationReferencesAssociatedEntity"/>.
		/// </summary>
		/// <param name="source">The ClassImplementation of the ClassImplementationReferencesAssociatedEntity.</param>
		/// <param name="target">The Entity of the ClassImplementationReferencesAssociatedEntity.</param>
		public ClassImplementationReferencesAssociatedEntity(global::ZalbeRia.Candle.SystemModel.ClassImplementation source, global::ZalbeRia.Candle.SystemModel.Entity target) : 
				base((source != null ? source.Partition : null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
                    new Microsoft.VisualStudio.Modeling.RoleAssignment(ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId, ((Microsoft.VisualStudio.Modeling.ModelElement)(source))),
                    new Microsoft.VisualStudio.Modeling.RoleAssignment(ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId, ((Microsoft.VisualStudio.Modeling.ModelElement)(target)))}, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ClassImplementationReferencesAssociatedEntity"/>.
		/// </summary>
		/// <param name="store">If <paramref name="partition"/> is <see langword="null"/>, then <paramref name="store"/> must not be <see langword="null"/>. The ElementLink is created on the <see cref="Store.DefaultPartition"/>.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public ClassImplementationReferencesAssociatedEntity(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ClassImplementationReferencesAssociatedEntity"/>.
		/// </summary>
		/// <param name="store">If <paramref name="partition"/> is <see langword="null"/>, then <paramref name="store"/> must not be <see langword="null"/>. The ElementLink is created on the <see cref="Store.DefaultPartition"/>.</param>
        /// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
        /// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public ClassImplementationReferencesAssociatedEntity(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ClassImplementationReferencesAssociatedEntity"/>.
		/// </summary>
		/// <param name="partition">The partition where the ElementLink is created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public ClassImplementationReferencesAssociatedEntity(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ClassImplementationReferencesAssociatedEntity"/>.
		/// </summary>
		/// <param name="partition">The partition where the ElementLink is created.</param>
        /// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
        /// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public ClassImplementationReferencesAssociatedEntity(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Domain Roles
		
		/// <summary>
		/// Keeps DomainRole ClassImplementation's Id.
		/// </summary>
		public static readonly System.Guid ClassImplementationDomainRoleId = new System.Guid(0xe9204b8d, 0xf498, 0x4676, 0xa8, 0x85, 0x16, 0x6a, 0x4d, 0x23, 0x84, 0xc3);
		
		#region ClassImplementation domain role

		/// <summary>
		/// The DomainRole on this source role gives PropertyName "AssociatedEntity" with
		/// multiplicity ZeroOne, so a ClassImplementation holds at most one link of this
		/// relationship. The lookups below that take links[0] rely on that.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity/Class" +
			"Implementation.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity/Class" +
			"Implementation.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("e9204b8d-f498-4676-a885-166a4d2384c3")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="AssociatedEntity", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity/Class" +
			"Implementation.PropertyDisplayName", Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne))]
		public virtual global::ZalbeRia.Candle.SystemModel.ClassImplementation ClassImplementation
		{
			// DebuggerStepThrough makes the debugger step over this accessor, so stepping through
			// model code does not stop in the role plumbing.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the element playing the ClassImplementation role on this link through the
				// role id. The cast fails only if a non-ClassImplementation element was put in
				// that role.
				return ((global::ZalbeRia.Candle.SystemModel.ClassImplementation)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ClassImplementationDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Replacing the role player moves this link to another ClassImplementation. The
				// store checks that against the relationship's multiplicities.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ClassImplementationDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the ClassImplementations of the specified Entity.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ClassImplementation> GetClassImplementations(global::ZalbeRia.Candle.SystemModel.Entity element)
		{
			// The collection is built on the Entity side's role id, so it lists the
			// ClassImplementations that point at this entity. The Entity role is ZeroMany, so many
			// implementations can share one entity.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ClassImplementation>(element, global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId);
		}
		
		#endregion
		
		/// <summary>
		/// Keeps DomainRole Entity's Id.
		/// </summary>
		public static readonly System.Guid EntityDomainRoleId = new System.Guid(0xa98d67b7, 0x0d1e, 0x431a, 0xb8, 0x95, 0x67, 0x60, 0x39, 0xbe, 0x5c, 0xd8);
		
		#region Entity domain role

		/// <summary>
		/// Target role whose PropertyName is "ClassImplementations" with ZeroMany multiplicity.
		/// This relationship is not an embedding, so removing a link does not delete the Entity.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity/Entit" +
			"y.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity/Entit" +
			"y.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a98d67b7-0d1e-431a-b895-676039be5cd8")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="ClassImplementations", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity/Entit" +
			"y.PropertyDisplayName", Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany))]
		public virtual global::ZalbeRia.Candle.SystemModel.Entity Entity
		{
			// The debugger steps over this accessor, as it does for the source role.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the element now playing the Entity role on this link.
				return ((global::ZalbeRia.Candle.SystemModel.Entity)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Points this existing link at another Entity and leaves the ClassImplementation
				// side unchanged.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the AssociatedEntity of the specified ClassImplementation.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.Entity GetAssociatedEntity(global::ZalbeRia.Candle.SystemModel.ClassImplementation element)
		{
			// The lookup goes from the ClassImplementation side. With "as", the result is null
			// when no link exists and never throws a cast error.
			return (Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Entity);
		}
		
		/// <summary>
		/// Sets the AssociatedEntity of the specified ClassImplementation.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static void SetAssociatedEntity(global::ZalbeRia.Candle.SystemModel.ClassImplementation element, global::ZalbeRia.Candle.SystemModel.Entity newEntity)
		{
			// SetLinkedElement works on the source role, whose multiplicity is ZeroOne. The new
			// entity therefore replaces any current one and does not add a second link.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId, newEntity);
		}
		
		/// <summary>
		/// Gets the ClassImplementationReferencesAssociatedEntity instance linking the specified ClassImplementation to its current AssociatedEntity.
		/// </summary>
		/// <param name="classImplementationInstance">An instance of ClassImplementation.</param>
		/// <returns>An instance of ClassImplementationReferencesAssociatedEntity or null if classImplementationInstance is null or has no AssociatedEntity.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity GetLinkToAssociatedEntity(global::ZalbeRia.Candle.SystemModel.ClassImplementation classImplementationInstance)
		{
			// Lists the links where this instance plays the ClassImplementation role. The ZeroOne
			// multiplicity keeps the list at zero or one entry.
			System.Collections.Generic.IList<ClassImplementationReferencesAssociatedEntity> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ClassImplementationReferencesAssociatedEntity>(classImplementationInstance, global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId);
			// An empty list means no entity is associated.
			if ((links.Count == 0))
			{
				// A ClassImplementation with no associated entity gives null here, not an
				// exception.
				return null;
			}
			// Only the first link is read, which is enough because multiplicity allows at most
			// one.
			return links[0];
		}
		
		/// <summary>
		/// Gets a list of ClassImplementationReferencesAssociatedEntity instances linking the specified Entity to its current ClassImplementations.
		/// </summary>
		/// <param name="entityInstance">An instance of Entity.</param>
		/// <returns>A possible empty list of ClassImplementationReferencesAssociatedEntity instances.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<ClassImplementationReferencesAssociatedEntity> GetLinksToClassImplementations(global::ZalbeRia.Candle.SystemModel.Entity entityInstance)
		{
			// Goes from the Entity side and may return many links, because the Entity role is
			// ZeroMany.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ClassImplementationReferencesAssociatedEntity>(entityInstance, global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId);
		}
		
		#endregion
		#endregion
		
		#region GetLinks<,>, GetLink<,>
		
		/// <summary>
		/// Gets a list of ClassImplementationReferencesAssociatedEntity instances linking the specified ClassImplementation and Entity
		/// </summary>
		/// <param name="source">An instance of ClassImplementation.</param>
		/// <param name="target">An instance of Entity.</param>
		/// <returns>A possibly empty list of ClassImplementationReferencesAssociatedEntity instances.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity> GetLinks(global::ZalbeRia.Candle.SystemModel.ClassImplementation source, global::ZalbeRia.Candle.SystemModel.Entity target)
		{
			// Matches are collected in a new list, so the caller gets a snapshot and not the
			// store's live link list.
			System.Collections.Generic.List<ClassImplementationReferencesAssociatedEntity> results = new System.Collections.Generic.List<ClassImplementationReferencesAssociatedEntity>();
			// Lists every link from source through the ClassImplementation role. The result is
			// then filtered down to the given target.
			System.Collections.Generic.IList<ClassImplementationReferencesAssociatedEntity> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ClassImplementationReferencesAssociatedEntity>(source, global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId);
			// Because of ZeroOne multiplicity, this loop runs at most once in a consistent model.
			foreach (ClassImplementationReferencesAssociatedEntity link in links)
			{
				// target.Equals is called on target, so a null target throws here once any link
				// exists. A null link.Entity simply gives no match.
				if (target.Equals(link.Entity))
				{
					// Each link whose Entity matches the target is kept.
					results.Add(link);
				}
			}
			// Returns a read-only view of the snapshot, so callers cannot add or remove entries.
			return results.AsReadOnly();
		}
		
		/// <summary>
		/// Gets the ClassImplementationReferencesAssociatedEntity instance linking the specified ClassImplementation and Entity
		/// </summary>
		/// <param name="source">An instance of ClassImplementation.</param>
		/// <param name="target">An instance of Entity.</param>
		/// <returns>A ClassImplementationReferencesAssociatedEntity instance or null if there exist no ClassImplementationReferencesAssociatedEntity linking the specified ClassImplementation and Entity.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity GetLink(global::ZalbeRia.Candle.SystemModel.ClassImplementation source, global::ZalbeRia.Candle.SystemModel.Entity target)
		{
			// Uses the same source-side lookup as GetLinks but stops at the first match.
			System.Collections.Generic.IList<ClassImplementationReferencesAssociatedEntity> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ClassImplementationReferencesAssociatedEntity>(source, global::ZalbeRia.Candle.SystemModel.ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId);
			// At most one link is expected from this source.
			foreach (ClassImplementationReferencesAssociatedEntity link in links)
			{
				// A null target throws here when links exist, as it does in GetLinks.
				if (target.Equals(link.Entity))
				{
					// Returns the first match. Any later duplicates are not examined.
					return link;
				}
			}
			// Null means source has no link to this target.
			return null;
		}
		#endregion
	}
}
