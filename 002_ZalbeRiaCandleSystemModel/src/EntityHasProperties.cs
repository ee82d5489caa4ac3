/*
 * Links each Property to the Entity that owns it through an embedding relationship in a Visual
 * Studio Modeling store, with the Entity as source and the Property as target. All navigation runs
 * through DomainRoleInfo, keyed by ParentDomainRoleId when starting from the Entity and by
 * PropertyDomainRoleId when starting from the Property. The role attributes declare zero to many
 * Properties per Entity and zero or one Entity per Property, and they mark the Property role as
 * receiving propagated deletes and copies. Instance accessors work on one link, while the static
 * helpers search from either end and keep no state between calls.
 */
namespace ZalbeRia.Candle.SystemModel {
	#region EntityHasProperties class

	/// <summary>
	/// DomainRelationship EntityHasProperties
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EntityHasProperties.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("afb45649-7753-4a8f-8d3b-4694750af0d3")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EntityHasProperties.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	public class EntityHasProperties : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
	
		/// <summary>
		/// EntityHasProperties domain relationship constructor.
		/// </summary>
		public EntityHasProperties(Entity source, Property target)
			: base(source == null ? null : source.Partition,
				// Role assignments
				new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					new Microsoft.VisualStudio.Modeling.RoleAssignment( EntityHasProperties.ParentDomainRoleId, source),
					new Microsoft.VisualStudio.Modeling.RoleAssignment( EntityHasProperties.PropertyDomainRoleId, target) },
				null) // Property Assignments
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public EntityHasProperties(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public EntityHasProperties(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public EntityHasProperties(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public EntityHasProperties(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Id properties
		/// <summary>
		/// DomainClass EntityHasProperties.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xafb45649, 0x7753, 0x4a8f, 0x8d, 0x3b, 0x46, 0x94, 0x75, 0x0a, 0xf0, 0xd3);

		/// <summary>
		/// DomainRole Parent.
		/// </summary>
		public static readonly global::System.Guid ParentDomainRoleId = new global::System.Guid(0xb70fa7b8, 0x5310, 0x47e3, 0x9c, 0xa2, 0xc1, 0x65, 0xdd, 0xf8, 0x50, 0x29);

		/// <summary>
		/// DomainRole Property.
		/// </summary>
		public static readonly global::System.Guid PropertyDomainRoleId = new global::System.Guid(0x0d979f17, 0xf00e, 0x4e90, 0xa5, 0x29, 0xe9, 0xc8, 0x6f, 0x9c, 0x33, 0x62);

		#endregion

		#region Role Properties

		#region Parent

		/// <summary>
		/// The source Entity.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EntityHasProperties/Parent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EntityHasProperties/Parent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("b70fa7b8-5310-47e3-9ca2-c165ddf85029")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Properties", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.EntityHasProperties/Parent.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.Entity Parent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the Entity in the source role of this link with an explicit cast, so a
				// player of another type throws. ParentDomainRoleId must keep the same value as
				// the Guid string in this role's DomainObjectId attribute.
				return (global::ZalbeRia.Candle.SystemModel.Entity)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.ParentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-parents this link to another Entity without touching the Property end. As a
				// store change, it needs an open Modeling transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.ParentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static method to get the EntityHasProperties links from Property.
		/// See source role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Entity GetParent(global::ZalbeRia.Candle.SystemModel.Property element)
		{
			// Navigates from the Property using the role the Property itself plays and returns the
			// opposite end. The as cast turns a non-Entity result into null instead of an
			// exception.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.PropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Entity;
		}

		/// <summary>
		/// Static method to set the EntityHasProperties link.
		/// See source role. 
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetParent(global::ZalbeRia.Candle.SystemModel.Property element, global::ZalbeRia.Candle.SystemModel.Entity newParent)
		{
			// Keyed on the Property's own role, so it is the Property whose owner becomes
			// newParent. The target role allows zero or one Entity, so the Property has a single
			// owner slot.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.PropertyDomainRoleId, newParent);
		}

		#endregion

		#region Property

		/// <summary>
		/// The target Property.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.EntityHasProperties/Property.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.EntityHasProperties/Property.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("0d979f17-f00e-4e90-a529-e9c86f9c3362")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Parent", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.EntityHasProperties/Property.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		public virtual global::ZalbeRia.Candle.SystemModel.Property Property
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Explicit cast of the target player, so a mismatched type throws.
				// PropertyDomainRoleId must match the Guid string in this role's DomainObjectId
				// attribute.
				return (global::ZalbeRia.Candle.SystemModel.Property)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.PropertyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Makes this link embed a different Property while the Entity stays the same, and
				// it needs an open store transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.PropertyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static method to get the EntityHasProperties links from Entity.
		/// See target role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Property> GetProperties(global::ZalbeRia.Candle.SystemModel.Entity element)
		{
			// Uses ParentDomainRoleId because the Entity is the source. The collection is tied to
			// the element and the role, so it reflects the Entity's current Properties rather than
			// a snapshot taken at call time.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Property>(element, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.ParentDomainRoleId);
		}

		/// <summary>
		/// Static method to get the links from Entity to Property.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<EntityHasProperties> GetLinksToProperties(global::ZalbeRia.Candle.SystemModel.Entity parentInstance)
		{
			// Hands back the links rather than the Property players, which lets a caller reach the
			// link that connects a given Property. An Entity without Properties gives an empty
			// collection.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EntityHasProperties>(parentInstance, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.ParentDomainRoleId);
		}

		/// <summary>
		/// Static method to get the link from Property to Entity.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.EntityHasProperties GetLinkToParent(global::ZalbeRia.Candle.SystemModel.Property propertyInstance)
		{
			// Searches from the Property side with its own role Guid. Under the declared
			// zero-or-one multiplicity, this list holds at most one link.
			System.Collections.Generic.IList<EntityHasProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EntityHasProperties>(propertyInstance, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.PropertyDomainRoleId);
			// An unowned Property is a legal case under zero-or-one multiplicity, and null reports
			// it here rather than an index into an empty list.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Static method to get all links from Entity to Property.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<EntityHasProperties> GetLinks(global::ZalbeRia.Candle.SystemModel.Entity source, global::ZalbeRia.Candle.SystemModel.Property target)
		{
			// Matches gather in a list local to this call, so the returned wrapper is unaffected
			// by later link changes in the store.
			System.Collections.Generic.List<EntityHasProperties> all = new System.Collections.Generic.List<EntityHasProperties>();
			// Only the source Entity's own links are walked, so the work is proportional to that
			// Entity's Property count.
			System.Collections.Generic.IList<EntityHasProperties> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EntityHasProperties>(source, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.ParentDomainRoleId);
			foreach (EntityHasProperties link in elementLinks)
			{
				// Calls Equals on target, so target must not be null. For example, an Entity with
				// four Properties, one of them target, yields a single link.
				if (target.Equals(link.Property))
				{
					all.Add(link);
				}
			}
			// An empty read-only collection signals no match; the result is never null.
			return all.AsReadOnly();
		}

		/// <summary>
		/// Static method to get the link to Property.
		/// Returns first match or null if not found.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static EntityHasProperties GetLink(global::ZalbeRia.Candle.SystemModel.Entity source, global::ZalbeRia.Candle.SystemModel.Property target)
		{
			// Walks the same source links as GetLinks but returns at the first hit instead of
			// collecting every match.
			System.Collections.Generic.IList<EntityHasProperties> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<EntityHasProperties>(source, global::ZalbeRia.Candle.SystemModel.EntityHasProperties.ParentDomainRoleId);
			foreach (EntityHasProperties link in elementLinks)
			{
				// target must not be null, since Equals is called on it for each link until a
				// match is found.
				if (target.Equals(link.Property))
				{
					return link;
				}
			}
			// Returned when the Entity holds no link to target, including when it has no
			// Properties at all.
			return null;
		}
		#endregion

		#endregion
	}
	#endregion // EntityHasProperties class
}
