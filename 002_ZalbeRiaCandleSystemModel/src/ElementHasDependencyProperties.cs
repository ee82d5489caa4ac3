/*
 * Defines the embedding link that attaches DependencyProperty elements to a CandleElement in a
 * Visual Studio Modeling store, with the CandleElement in the source role and the
 * DependencyProperty in the target role. Every accessor goes through DomainRoleInfo, keyed by one
 * of two role Guids: ParentDomainRoleId when starting from the CandleElement, and
 * DependencyPropertyDomainRoleId when starting from the DependencyProperty. The role attributes
 * declare zero to many DependencyProperties per CandleElement and exactly one parent per
 * DependencyProperty, and they mark the DependencyProperty role as receiving propagated deletes
 * and copies. Instance properties read or change the players of a single link, while the static
 * helpers navigate or search from either end using only their parameters.
 */
namespace ZalbeRia.Candle.SystemModel
{
	#region ElementHasDependencyProperties class

	/// <summary>
	/// DomainRelationship ElementHasDependencyProperties
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("e1439439-e8be-45ce-a6da-fd6be3f55a7e")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	public class ElementHasDependencyProperties : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
	
		/// <summary>
		/// ElementHasDependencyProperties domain relationship constructor.
		/// </summary>
		public ElementHasDependencyProperties(global::ZalbeRia.Candle.SystemModel.CandleElement source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
			: base(source == null ? null : source.Partition,
				// Role assignments
				new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					new Microsoft.VisualStudio.Modeling.RoleAssignment( global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.ParentDomainRoleId, source),
					new Microsoft.VisualStudio.Modeling.RoleAssignment( global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DependencyPropertyDomainRoleId, target) },
				null) // Property Assignments
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public ElementHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public ElementHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(store == null ? null : store.DefaultPartition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public ElementHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// Constructor used by domain model and tools infrastructure, not to be called in user code.
		/// </summary>
		public ElementHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Id properties
		/// <summary>
		/// DomainClass ElementHasDependencyProperties.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe1439439, 0xe8be, 0x45ce, 0xa6, 0xda, 0xfd, 0x6b, 0xe3, 0xf5, 0x5a, 0x7e);

		/// <summary>
		/// DomainRole Parent.
		/// </summary>
		public static readonly global::System.Guid ParentDomainRoleId = new global::System.Guid(0x9376207c, 0x6915, 0x4b2d, 0xa3, 0x19, 0x08, 0x71, 0xac, 0x5e, 0x42, 0xcd);

		/// <summary>
		/// DomainRole DependencyProperty.
		/// </summary>
		public static readonly global::System.Guid DependencyPropertyDomainRoleId = new global::System.Guid(0xedf83250, 0x044d, 0x4802, 0x90, 0xe0, 0xaf, 0xed, 0x67, 0x01, 0xc4, 0xe0);
		#endregion

		#region Role Properties

		#region Parent

		/// <summary>
		/// The source CandleElement.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties/Parent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties/Parent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("9376207c-6915-4b2d-a319-0871ac5e42cd")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DependencyProperties", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties/Parent.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.CandleElement Parent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the source player of this link and casts it explicitly, so a player of
				// another type raises InvalidCastException instead of yielding null.
				// ParentDomainRoleId must keep the same value as the Guid string in this role's
				// DomainObjectId attribute, because both identify the same role.
				return (global::ZalbeRia.Candle.SystemModel.CandleElement)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.ParentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this existing link to another CandleElement while the DependencyProperty
				// end stays put. Like any store change in the Modeling SDK, this has to run inside
				// an open store transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.ParentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static method to get the ElementHasDependencyProperties links from DependencyProperty.
		/// See source role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.CandleElement GetParent(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
		{
			// Starts from the child, so the role Guid passed is the one the DependencyProperty
			// itself plays, and GetLinkedElement answers with the element at the other end. The as
			// cast yields null rather than throwing when that element is not a CandleElement.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DependencyPropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.CandleElement;
		}

		/// <summary>
		/// Static method to set the ElementHasDependencyProperties link.
		/// See source role. 
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetParent(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::ZalbeRia.Candle.SystemModel.CandleElement newParent)
		{
			// Also keyed on the child's own role, so the DependencyProperty ends up linked to
			// newParent. Because the target role is declared with multiplicity One, the child has
			// a single parent slot for this call to fill.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DependencyPropertyDomainRoleId, newParent);
		}

		#endregion

		#region DependencyProperty

		/// <summary>
		/// The target DependencyProperty.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties/DependencyProperty.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties/DependencyProperty.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("edf83250-044d-4802-90e0-afed6701c4e0")]
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Parent", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties/DependencyProperty.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::ZalbeRia.Candle.SystemModel.DependencyProperty DependencyProperty
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the target player with an explicit cast, so a mismatched type throws
				// rather than returning null. DependencyPropertyDomainRoleId must match the Guid
				// string in this role's DomainObjectId attribute.
				return (global::ZalbeRia.Candle.SystemModel.DependencyProperty)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DependencyPropertyDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Points this link at another DependencyProperty and leaves the CandleElement end
				// unchanged. It needs an open store transaction like any other model change.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DependencyPropertyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static method to get the ElementHasDependencyProperties links from CandleElement.
		/// See target role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty> GetDependencyProperties(global::ZalbeRia.Candle.SystemModel.CandleElement element)
		{
			// Keyed by ParentDomainRoleId because the CandleElement plays the source role. The
			// collection is built from the element and the role, so it is a view over that
			// element's current links in this relationship rather than a list copied out at call
			// time.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty>(element, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.ParentDomainRoleId);
		}

		/// <summary>
		/// Static method to get the links from CandleElement to DependencyProperty.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<ElementHasDependencyProperties> GetLinksToDependencyProperties(global::ZalbeRia.Candle.SystemModel.CandleElement parentInstance)
		{
			// Returns the link objects themselves rather than the DependencyProperty players, so a
			// caller can inspect or delete one particular link. A CandleElement with no children
			// gives an empty collection.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ElementHasDependencyProperties>(parentInstance, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.ParentDomainRoleId);
		}

		/// <summary>
		/// Static method to get the link from DependencyProperty to CandleElement.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties GetLinkToParent(global::ZalbeRia.Candle.SystemModel.DependencyProperty dependencyPropertyInstance)
		{
			// Looks from the child side using the child's own role Guid. The declared multiplicity
			// One means at most one link is expected in this list.
			System.Collections.Generic.IList<ElementHasDependencyProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ElementHasDependencyProperties>(dependencyPropertyInstance, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.DependencyPropertyDomainRoleId);
			// Takes the first link, and returns null for a DependencyProperty that is attached to
			// no CandleElement instead of indexing an empty list.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Static method to get all links from CandleElement to DependencyProperty.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static System.Collections.ObjectModel.ReadOnlyCollection<ElementHasDependencyProperties> GetLinks(global::ZalbeRia.Candle.SystemModel.CandleElement source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			// A fresh local list collects the matches on each call, so the read-only wrapper
			// returned later does not change when the store's links change.
			System.Collections.Generic.List<ElementHasDependencyProperties> all = new System.Collections.Generic.List<ElementHasDependencyProperties>();
			// Scans only the links held by source, so the cost grows with the number of
			// DependencyProperties under that one CandleElement, not with the size of the store.
			System.Collections.Generic.IList<ElementHasDependencyProperties> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ElementHasDependencyProperties>(source, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.ParentDomainRoleId);
			foreach (ElementHasDependencyProperties link in elementLinks)
			{
				// Equals is called on target, so target must not be null. For example, a source
				// with three links, one of which embeds target, leaves exactly one link in the
				// list.
				if (target.Equals(link.DependencyProperty))
				{
					all.Add(link);
				}
			}
			// When nothing matches, this is an empty read-only collection, not null.
			return all.AsReadOnly();
		}

		/// <summary>
		/// Static method to get the link to DependencyProperty.
		/// Returns first match or null if not found.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ElementHasDependencyProperties GetLink(global::ZalbeRia.Candle.SystemModel.CandleElement source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			// Uses the same scan of the source's links as GetLinks but stops early, so only the
			// first match is ever returned.
			System.Collections.Generic.IList<ElementHasDependencyProperties> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ElementHasDependencyProperties>(source, global::ZalbeRia.Candle.SystemModel.ElementHasDependencyProperties.ParentDomainRoleId);
			foreach (ElementHasDependencyProperties link in elementLinks)
			{
				// target must be non-null here as well, because Equals is invoked on it for every
				// link until one matches.
				if (target.Equals(link.DependencyProperty))
				{
					return link;
				}
			}
			// Reached when source holds no link to target, which includes the case where source
			// has no DependencyProperties at all.
			return null;
		}
		#endregion

		#endregion
	}
	#endregion // ElementHasDependencyProperties class
}
