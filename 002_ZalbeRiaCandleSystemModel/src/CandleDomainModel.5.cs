namespace ZalbeRia.Candle.SystemModel
{
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Validation;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;
	
	#region Relationship classes
	
	/// <summary>
	/// 	<para>The relationship that relates an entity to its sub-classes.</para>
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(AllowsDuplicates = true)]
	[CLSCompliant(true)]
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.EntityHasSubClasses.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.EntityHasSubClasses.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DomainObjectId("89bcf941-c818-4315-b2c9-def4d67d1244")]
	public class EntityHasSubClasses : ElementLink
	{
		#region Constructor, domain properties, links, and roles

		/// <summary>
		/// DomainRelationship EntityHasSubClasses.
		/// </summary>
		/// <param name="source">Source EntityHasSubClasses.SuperClass in the EntityHasSubClasses relationship, SuperClasses</param>
		/// <param name="target">Target EntityHasSubClasses.SubClass in the EntityHasSubClasses relationship, SuperClass</param>
		public EntityHasSubClasses(global::ZalbeRia.Candle.SystemModel.Entity source, global::ZalbeRia.Candle.SystemModel.Entity target) : 
				base(((source != null) ? source.Partition : null), 
				     new DslModeling::RoleAssignment(EntityHasSubClasses.SuperClassDomainRoleId, source),
				     new DslModeling::RoleAssignment(EntityHasSubClasses.SubClassDomainRoleId, target))
		{
		}
	
		/// <summary>
		/// DomainRelationship EntityHasSubClasses.
		/// </summary>
		/// <param name="store">The Store in which to create the instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public EntityHasSubClasses(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments) : 
				base(((store != null) ? store.DefaultPartition : null), 
				       roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainRelationship EntityHasSubClasses.
		/// </summary>
		/// <param name="store">The Store in which to create the instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the instance is created.</param>
		public EntityHasSubClasses(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) : 
				base(((store != null) ? store.DefaultPartition : null), 
				       roleAssignments, 
				       propertyAssignments)
		{
		}
	
	
		/// <summary>
		/// DomainRelationship EntityHasSubClasses.
		/// </summary>
		/// <param name="partition">The Partition in which to create the instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public EntityHasSubClasses(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments) : 
				base(partition, 
				       roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainRelationship EntityHasSubClasses.
		/// </summary>
		/// <param name="partition">The Partition in which to create thedomain class instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the instance is created.</param>
		public EntityHasSubClasses(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// EntityHasSubClasses domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x89bcf941, 0xc818, 0x4315, 0xb2, 0xc9, 0xde, 0xf4, 0xd6, 0x7d, 0x12, 0x44);

		#region Domain Roles
		
		/// <summary>
		/// DomainRole EntityHasSubClasses.SuperClass, opposite role EntityHasSubClasses.SubClass
		/// </summary>
		public static readonly System.Guid SuperClassDomainRoleId = new System.Guid(0xd2c31ea6, 0x3629, 0x438b, 0x93, 0x3e, 0x01, 0xef, 0xbb, 0x4b, 0xfb, 0x36);
		/// <summary>
		/// DomainRole EntityHasSubClasses.SubClass, opposite role EntityHasSubClasses.SuperClass
		/// </summary>
		public static readonly System.Guid SubClassDomainRoleId = new System.Guid(0xa6dd50b0, 0xa7af, 0x4288, 0xb5, 0x89, 0x68, 0x6d, 0xd2, 0xcf, 0x12, 0x3b);
		#endregion
	
		/// <summary>
		/// Gets or sets the value of Entity in the SuperClass role.
		/// </summary>
		/// <value>The Entity that this EntityHasSubClasses relates.</value>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.EntityHasSubClasses/SuperClass.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ZalbeRia.Candle.SystemModel.EntityHasSubClasses/SuperClass.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Source, PropertyName = "EntityHasSubClasses", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.EntityHasSubClasses/SuperClass.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
        [DomainObjectId("d2c31ea6-3629-438b-933e-01efbb4bfb36")]
        public virtual global::ZalbeRia.Candle.SystemModel.Entity SuperClass
		{
			// DebuggerStepThrough makes the debugger step over these one-line accessors, so
			// stepping into code that uses the links stays in the caller.
			[DebuggerStepThrough]
			get
			{
				// Both roles are declared on Entity, so the role player is always an Entity and
				// the direct cast cannot meet another type. A deleted or unset role player is
				// returned as null by the cast.
				return (global::ZalbeRia.Candle.SystemModel.Entity)DslModeling::DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClassDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a new entity moves this existing link to that entity instead of
				// creating a new link. The opposite end keeps its role player.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClassDomainRoleId, value);
			}
		}
	
		/// <summary>
		/// Gets the LinkedElementCollection&lt;Entity&gt; instance that wraps all opposite links of ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClass
		/// </summary>
		/// <param name="element">The model element instance that plays the opposite role of the specified role</param>
		/// <returns>An IList&lt;Entity&gt; that contains the elements linked to element by EntityHasSubClasses.SuperClasses</returns>
		[DebuggerStepThrough]
		internal static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Entity> GetSuperClasses(global::ZalbeRia.Candle.SystemModel.Entity element)
		{
			// The role id is the one the given element plays, not the one being fetched: the
			// element is a sub-class here, so the collection lists the entities at the opposite
			// SuperClass end. Passing SuperClassDomainRoleId instead would silently return its
			// sub-classes. This backs the SuperClasses property that the SubClass role declares.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Entity>(element, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SubClassDomainRoleId);
		}
	
		/// <summary>
		/// Gets or sets the value of Entity in the SubClass role.
		/// </summary>
		/// <value>The Entity that this EntityHasSubClasses relates.</value>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.EntityHasSubClasses/SubClass.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ZalbeRia.Candle.SystemModel.EntityHasSubClasses/SubClass.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [Browsable(false)]
		[ReadOnly(true)]
        [DomainRole(DomainRoleOrder.Target, PropertyName = "SuperClasses", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.EntityHasSubClasses/SubClass.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
        [DomainObjectId("a6dd50b0-a7af-4288-b589-686dd2cf123b")]
        public virtual global::ZalbeRia.Candle.SystemModel.Entity SubClass
		{
			[DebuggerStepThrough]
			get
			{
				// Same cast as the SuperClass getter, reading the other end of the link.
				return (global::ZalbeRia.Candle.SystemModel.Entity)DslModeling::DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SubClassDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// The SubClass role is marked Browsable(false) and ReadOnly(true), which only
				// hides and locks it in the property grid. This setter still re-points the link
				// when called from code.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SubClassDomainRoleId, value);
			}
		}
	
		/// <summary>
		/// Gets the LinkedElementCollection&lt;Entity&gt; instance that wraps all links of ZalbeRia.Candle.SystemModel.EntityHasSubClasses where Entity plays the ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClass role
		/// </summary>
		/// <param name="element">The model element instance that plays the ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClass role</param>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Entity> GetEntityHasSubClasses(global::ZalbeRia.Candle.SystemModel.Entity element)
		{
			// The element plays the SuperClass role, so the collection lists its sub-classes. The
			// method name follows the PropertyName "EntityHasSubClasses" given on that role, not
			// the entities it returns. The collection is a live view over the store's links, not a
			// snapshot.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Entity>(element, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClassDomainRoleId);
		}
	
		/// <summary>
		/// Get the ReadOnlyCollection&lt;EntityHasSubClasses&gt; instance of links that link to the superClassInstance through the SuperClass role
		/// </summary>
		/// <param name="superClassInstance">The Entity instance at the SuperClass role</param>
		/// <returns>A ReadOnlyCollection&lt;EntityHasSubClasses&gt;</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses> GetLinksToEntityHasSubClasses(global::ZalbeRia.Candle.SystemModel.Entity superClassInstance)
		{
			// Returns the link objects themselves rather than the entities at the other end, so
			// callers can inspect or delete individual links. A duplicate pair appears once per
			// link.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses>(superClassInstance, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClassDomainRoleId);
		}
	
		/// <summary>
		/// Get the ReadOnlyCollection&lt;EntityHasSubClasses&gt; instance of links that link to the subClassInstance through the SubClass role
		/// </summary>
		/// <param name="subClassInstance">The Entity instance at the SubClass role</param>
		/// <returns>A ReadOnlyCollection&lt;EntityHasSubClasses&gt;</returns>
		[DebuggerStepThrough]
		internal static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses> GetLinksToSuperClasses(global::ZalbeRia.Candle.SystemModel.Entity subClassInstance)
		{
			// Both roles of EntityHasSubClasses are ZeroMany, so a sub-class can be linked to
			// several super-classes here. In Generalization, by contrast, a sub-class has exactly
			// one base class.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses>(subClassInstance, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SubClassDomainRoleId);
		}
	
		/// <summary>
		/// Gets a ReadOnlyCollection&lt;ZalbeRia.Candle.SystemModel.EntityHasSubClasses&gt; that links the specified source and target.
		/// </summary>
		/// <param name="source">The Entity instance at the ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClass role</param>
		/// <param name="target">The Entity instance at the ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SubClass role</param>
		/// <returns>
		/// A ReadOnlyCollection&lt;ZalbeRia.Candle.SystemModel.EntityHasSubClasses&gt; containing all link instances 
		/// that link the source to the target
		/// </returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses> GetLinks(global::ZalbeRia.Candle.SystemModel.Entity source, global::ZalbeRia.Candle.SystemModel.Entity target)
		{
			// EntityHasSubClasses allows duplicates, so the same super-class and sub-class pair
			// can be joined by several links. That is why the links are gathered into a list
			// rather than returned one at a time.
			List<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses> matches = new List<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses>();
			IList<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses>(source, global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses.SuperClassDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.EntityHasSubClasses link in links)
			{
				// Equals is called on target, so target must not be null whenever source has at
				// least one link. If source has no links, the loop never runs and a null target
				// goes unnoticed.
				if (target.Equals(link.SubClass))
				{
					matches.Add(link);
				}
			}
			// If nothing matches, the result is an empty read-only wrapper, never null.
			return matches.AsReadOnly();
		}
		#endregion
	}
	
	/// <summary>
	/// 	<para>The relationship that relates an entity to its subclass(es)</para>
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationship]
	[CLSCompliant(true)]
    [DisplayNameResource("ZalbeRia.Candle.SystemModel.Generalization.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.Candle.SystemModel.Generalization.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DomainObjectId("5671a244-3eae-4159-ac0d-7a0fa9b6b455")]
	public class Generalization : ElementLink
	{
		#region Constructor, domain properties, links, and roles

		/// <summary>
		/// DomainRelationship Generalization.
		/// </summary>
		/// <param name="source">Source Generalization.SuperClass in the Generalization relationship, SubClasses</param>
		/// <param name="target">Target Generalization.SubClass in the Generalization relationship, SuperClass</param>
		public Generalization(global::ZalbeRia.Candle.SystemModel.Entity source, global::ZalbeRia.Candle.SystemModel.Entity target) : 
				base(((source != null) ? source.Partition : null), 
				     new DslModeling::RoleAssignment(Generalization.SuperClassDomainRoleId, source),
				     new DslModeling::RoleAssignment(Generalization.SubClassDomainRoleId, target))
		{
		}
	
		/// <summary>
		/// DomainRelationship Generalization.
		/// </summary>
		/// <param name="store">The Store in which to create the instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public Generalization(DslModeling::Store store, params DslModeling::RoleAssignment[] roleAssignments) : 
				base(((store != null) ? store.DefaultPartition : null), 
				       roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainRelationship Generalization.
		/// </summary>
		/// <param name="store">The Store in which to create the instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the instance is created.</param>
		public Generalization(DslModeling::Store store, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) : 
				base(((store != null) ? store.DefaultPartition : null), 
				       roleAssignments, 
				       propertyAssignments)
		{
		}
	
	
		/// <summary>
		/// DomainRelationship Generalization.
		/// </summary>
		/// <param name="partition">The Partition in which to create the instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public Generalization(DslModeling::Partition partition, params DslModeling::RoleAssignment[] roleAssignments) : 
				base(partition, 
				       roleAssignments)
		{
		}
	
		/// <summary>
		/// DomainRelationship Generalization.
		/// </summary>
		/// <param name="partition">The Partition in which to create thedomain class instance.</param>
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the instance is created.</param>
		public Generalization(DslModeling::Partition partition, DslModeling::RoleAssignment[] roleAssignments, DslModeling::PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Generalization domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x5671a244, 0x3eae, 0x4159, 0xac, 0x0d, 0x7a, 0x0f, 0xa9, 0xb6, 0xb4, 0x55);

		#region Domain Roles
		
		/// <summary>
		/// DomainRole Generalization.SuperClass, opposite role Generalization.SubClass
		/// </summary>
		public static readonly System.Guid SuperClassDomainRoleId = new System.Guid(0x0d47735a, 0x4601, 0x4ac9, 0x9b, 0x4d, 0xd1, 0xd7, 0xf9, 0x52, 0xd1, 0x5a);
		/// <summary>
		/// DomainRole Generalization.SubClass, opposite role Generalization.SuperClass
		/// </summary>
		public static readonly System.Guid SubClassDomainRoleId = new System.Guid(0xfc7095d7, 0x6ecb, 0x449a, 0x85, 0x18, 0x0a, 0x89, 0x8f, 0x08, 0xc0, 0xa6);
		#endregion
	
		/// <summary>
		/// Gets or sets the value of Entity in the SuperClass role.
		/// </summary>
		/// <value>The Entity that this Generalization relates.</value>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Generalization/SuperClass.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ZalbeRia.Candle.SystemModel.Generalization/SuperClass.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Source, PropertyName = "SubClasses", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.Generalization/SuperClass.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
        [DomainObjectId("0d47735a-4601-4ac9-9b4d-d1d7f952d15a")]
        public virtual global::ZalbeRia.Candle.SystemModel.Entity SuperClass
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the base-class end of this particular link, whereas the static
				// GetSuperClass starts from an entity and finds its link first.
				return (global::ZalbeRia.Candle.SystemModel.Entity)DslModeling::DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.Generalization.SuperClassDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Re-points the base-class end of this link. The sub-class end keeps its single
				// link, so the multiplicity of One still holds.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.Generalization.SuperClassDomainRoleId, value);
			}
		}
	
		/// <summary>
		/// Gets the Entity instance that plays the opposite role of ZalbeRia.Candle.SystemModel.Generalization.SuperClass through this ZalbeRia.Candle.SystemModel.Generalization instance
		/// </summary>
		/// <param name="element">The ZalbeRia.Candle.SystemModel.Generalization element whose ZalbeRia.Candle.SystemModel.Generalization.SuperClass property value will be returned</param>
		/// <returns>The Entity instance that is the ZalbeRia.Candle.SystemModel.Generalization.SuperClass role player of a ZalbeRia.Candle.SystemModel.Generalization instance</returns>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Entity GetSuperClass(global::ZalbeRia.Candle.SystemModel.Entity element)
		{
			// The element given is a sub-class, so it is looked up through SubClassDomainRoleId
			// and the opposite end, its base class, is returned. The SubClass role has
			// multiplicity One, so there is at most one such entity. When no link exists, the "as"
			// cast yields null.
			return DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.Generalization.SubClassDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Entity;
		}
	
		/// <summary>
		/// Sets an Entity instance in the ZalbeRia.Candle.SystemModel.Generalization.SuperClass role
		/// </summary>
		/// <param name="element">The ZalbeRia.Candle.SystemModel.Generalization element that will hold a link instance in the ZalbeRia.Candle.SystemModel.Generalization.SuperClass property</param>
		/// <param name="newSuperClass">The target Entity instance</param>
		[DebuggerStepThrough]
		public static void SetSuperClass(global::ZalbeRia.Candle.SystemModel.Entity element, global::ZalbeRia.Candle.SystemModel.Entity newSuperClass)
		{
			// The element is placed in the SubClass role and newSuperClass in the opposite role.
			// Because the SubClass role allows only one link, this replaces the element's
			// base-class link rather than adding a second one.
			DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.Generalization.SubClassDomainRoleId, newSuperClass);
		}
	
		/// <summary>
		/// Gets or sets the value of Entity in the SubClass role.
		/// </summary>
		/// <value>The Entity that this Generalization relates.</value>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.Generalization/SubClass.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ZalbeRia.Candle.SystemModel.Generalization/SubClass.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
        [DomainRole(DomainRoleOrder.Target, PropertyName = "SuperClass", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.Generalization/SubClass.PropertyDisplayName", Multiplicity = Multiplicity.One)]
        [DomainObjectId("fc7095d7-6ecb-449a-8518-0a898f08c0a6")]
        public virtual global::ZalbeRia.Candle.SystemModel.Entity SubClass
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the sub-class end of this link. Under multiplicity One, this entity has no
				// other Generalization link as a sub-class.
				return (global::ZalbeRia.Candle.SystemModel.Entity)DslModeling::DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.Generalization.SubClassDomainRoleId);
			}
			[DebuggerStepThrough]
			set
			{
				// Moving a Generalization link to a sub-class that already has a base-class link
				// would give that entity two links, against the SubClass multiplicity of One.
				DslModeling::DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.Generalization.SubClassDomainRoleId, value);
			}
		}
	
		/// <summary>
		/// Gets the LinkedElementCollection&lt;Entity&gt; instance that wraps all links of ZalbeRia.Candle.SystemModel.Generalization where element plays the SuperClass role.
		/// </summary>
		/// <param name="element">The model element instance that plays the SuperClass role</param>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Entity> GetSubClasses(global::ZalbeRia.Candle.SystemModel.Entity element)
		{
			// The element is looked up in the SuperClass role, so its sub-classes are listed. The
			// SuperClass role is ZeroMany, so a base class can have any number of sub-classes, and
			// the list is empty when there are none.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Entity>(element, global::ZalbeRia.Candle.SystemModel.Generalization.SuperClassDomainRoleId);
		}
	
		/// <summary>
		/// Get the ReadOnlyCollection&lt;Generalization&gt; instance of links that link to the superClassInstance through the ZalbeRia.Candle.SystemModel.Generalization.SuperClass role
		/// </summary>
		/// <param name="superClassInstance">The Entity instance at the SuperClass role</param>
		/// <returns>A ReadOnlyCollection&lt;Generalization&gt;</returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.Generalization> GetLinksToSubClasses(global::ZalbeRia.Candle.SystemModel.Entity superClassInstance)
		{
			// Lists the links whose SuperClass end is superClassInstance, one per sub-class. The
			// result is empty when the entity has no sub-classes.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.Generalization>(superClassInstance, global::ZalbeRia.Candle.SystemModel.Generalization.SuperClassDomainRoleId);
		}
	
		/// <summary>
		/// Gets the unique Generalization instance that links to subClassInstance through the ZalbeRia.Candle.SystemModel.Generalization.SubClass role
		/// </summary>
		/// <param name="subClassInstance">The Entity instance at the ZalbeRia.Candle.SystemModel.Generalization.SubClass role</param>
		/// <returns>The Generalization instance, or null if it does not exist</returns>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Generalization GetLinkToSuperClass(global::ZalbeRia.Candle.SystemModel.Entity subClassInstance)
		{
			IList<global::ZalbeRia.Candle.SystemModel.Generalization> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.Generalization>(subClassInstance, global::ZalbeRia.Candle.SystemModel.Generalization.SubClassDomainRoleId);
			// The SubClass role has multiplicity One, so a sub-class has at most one
			// Generalization link and the first entry is the only one. An entity with no
			// base-class link gets null here, not an exception.
			return (links.Count == 0) ? null : links[0];
		}
	
		/// <summary>
		/// Gets a ReadOnlyCollection&lt;ZalbeRia.Candle.SystemModel.Generalization&gt; that links the specified source and target.
		/// </summary>
		/// <param name="source">The Entity instance at the ZalbeRia.Candle.SystemModel.Generalization.SuperClass role</param>
		/// <param name="target">The Entity instance at the ZalbeRia.Candle.SystemModel.Generalization.SubClass role</param>
		/// <returns>
		/// A ReadOnlyCollection&lt;ZalbeRia.Candle.SystemModel.Generalization&gt; containing all link instances 
		/// that link the source to the target
		/// </returns>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.Generalization> GetLinks(global::ZalbeRia.Candle.SystemModel.Entity source, global::ZalbeRia.Candle.SystemModel.Entity target)
		{
			// Each sub-class has at most one Generalization link, so for a given target this list
			// holds zero or one link. It is kept as a collection to match the EntityHasSubClasses
			// form.
			List<global::ZalbeRia.Candle.SystemModel.Generalization> matches = new List<global::ZalbeRia.Candle.SystemModel.Generalization>();
			IList<global::ZalbeRia.Candle.SystemModel.Generalization> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.Generalization>(source, global::ZalbeRia.Candle.SystemModel.Generalization.SuperClassDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.Generalization link in links)
			{
				// As in the EntityHasSubClasses lookup, target must be non-null once source has
				// any sub-class links.
				if (target.Equals(link.SubClass))
				{
					matches.Add(link);
				}
			}
			return matches.AsReadOnly();
		}
	
		/// <summary>
		/// Gets a instance of ZalbeRia.Candle.SystemModel.Generalization that links the specified source and target.
		/// </summary>
		/// <param name="source">The Entity instance at the ZalbeRia.Candle.SystemModel.Generalization.SuperClass role</param>
		/// <param name="target">The Entity instance at the ZalbeRia.Candle.SystemModel.Generalization.SubClass role</param>
		/// <returns>
		/// A Generalization instance that links the source to the target, or null if no instance exists
		/// </returns>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Generalization GetLink(global::ZalbeRia.Candle.SystemModel.Entity source, global::ZalbeRia.Candle.SystemModel.Entity target)
		{
			// Generalization does not allow duplicates, and each sub-class has only one base
			// class, so the first match is the only one. The method returns null when source and
			// target are not linked.
			IList<global::ZalbeRia.Candle.SystemModel.Generalization> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.Generalization>(source, global::ZalbeRia.Candle.SystemModel.Generalization.SuperClassDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.Generalization link in links)
			{
				// Equals is called on target, so target must not be null when source has links.
				if (target.Equals(link.SubClass))
				{
					return link;
				}
			}
			return null;
		}
		#endregion
	}
	#endregion
}
