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
	/// DomainRelationship Implementation, implemented by ImplementationHasDependencyProperties.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("99173e07-79ff-409d-9236-104c92399c7a")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.DisplayName" +
		"", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.Description" +
		"", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class ImplementationHasDependencyProperties : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// ImplementationHasDependencyProperties domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x99173e07, 0x79ff, 0x409d, 0x92, 0x36, 0x10, 0x4c, 0x92, 0x39, 0x9c, 0x7a);
		
		/// <summary>
		/// Initializes a new instance of <see cref="ImplementationHasDependencyProperties"/>.
		/// </summary>
		/// <param name="source">The Implementation of the ImplementationHasDependencyProperties.</param>
		/// <param name="target">The DependencyProperty of the ImplementationHasDependencyProperties.</param>
		public ImplementationHasDependencyProperties(global::ZalbeRia.Candle.SystemModel.Implementation source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target) : 
				base((source != null ? source.Partition : null), new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
                    new Microsoft.VisualStudio.Modeling.RoleAssignment(ImplementationHasDependencyProperties.ImplementationDomainRoleId, ((Microsoft.VisualStudio.Modeling.ModelElement)(source))),
                    new Microsoft.VisualStudio.Modeling.RoleAssignment(ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId, ((Microsoft.VisualStudio.Modeling.ModelElement)(target)))}, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ImplementationHasDependencyProperties"/>.
		/// </summary>
		/// <param name="store">If <paramref name="partition"/> is <see langword="null"/>, then <paramref name="store"/> must not be <see langword="null"/>. The ElementLink is created on the <see cref="Store.DefaultPartition"/>.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public ImplementationHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ImplementationHasDependencyProperties"/>.
		/// </summary>
		/// <param name="store">If <paramref name="partition"/> is <see langword="null"/>, then <paramref name="store"/> must not be <see langword="null"/>. The ElementLink is created on the <see cref="Store.DefaultPartition"/>.</param>
        /// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
        /// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public ImplementationHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ImplementationHasDependencyProperties"/>.
		/// </summary>
		/// <param name="partition">The partition where the ElementLink is created.</param>
		/// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
		public ImplementationHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="ImplementationHasDependencyProperties"/>.
		/// </summary>
		/// <param name="partition">The partition where the ElementLink is created.</param>
        /// <param name="roleAssignments">A list of relationship role assignments for the new link.</param>
        /// <param name="propertyAssignments">A list of property assignments for the new link.</param>
		public ImplementationHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Domain Roles
		
		/// <summary>
		/// Keeps DomainRole Implementation's Id.
		/// </summary>
		public static readonly System.Guid ImplementationDomainRoleId = new System.Guid(0x79206d40, 0xc43b, 0x4190, 0xbf, 0x51, 0x16, 0xa1, 0x1a, 0x9a, 0x3c, 0xe1);
		
		#region Implementation domain role

		/// <summary>
		/// This is the owning end of an embedding (IsEmbedding=true). PropertyName is
		/// "DependencyProperties" with ZeroMany multiplicity, so one Implementation may hold any
		/// number of properties.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("79206d40-c43b-4190-bf51-16a11a9a3ce1")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DependencyProperties", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties/Impleme" +
			"ntation.PropertyDisplayName", Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany))]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties/Impleme" +
			"ntation.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties/Impleme" +
			"ntation.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.Implementation Implementation
		{
			// The debugger steps over this accessor, so debugging does not stop in the role
			// plumbing.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the parent Implementation that embeds this link's DependencyProperty.
				return ((global::ZalbeRia.Candle.SystemModel.Implementation)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ImplementationHasDependencyProperties.ImplementationDomainRoleId)));
			}
			// The debugger steps over this accessor as well.
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Assigning another player moves the embedded property under that Implementation.
				// The ZeroOne limit on the property side still applies.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ImplementationHasDependencyProperties.ImplementationDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the Implementation of the specified DependencyProperty.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.Implementation GetImplementation(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
		{
			// Lookup from the child side. It returns null, and does not throw, when the property
			// is not embedded in any Implementation.
			return (Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Implementation);
		}
		
		/// <summary>
		/// Sets the Implementation of the specified DependencyProperty.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static void SetImplementation(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::ZalbeRia.Candle.SystemModel.Implementation newImplementation)
		{
			// The DependencyProperty role is ZeroOne, so setting a parent replaces any previous
			// owner rather than adding a second one.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId, newImplementation);
		}
		
		/// <summary>
		/// Gets the DependencyProperties of the specified Implementation.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty> GetDependencyProperties(global::ZalbeRia.Candle.SystemModel.Implementation element)
		{
			// Built on the Implementation role id, this collection lists the embedded
			// DependencyProperties of the given owner.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty>(element, global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.ImplementationDomainRoleId);
		}
		
		/// <summary>
		/// Gets a list of ImplementationHasDependencyProperties instances linking the specified Implementation to its current DependencyProperties.
		/// </summary>
		/// <param name="implementationInstance">An instance of Implementation.</param>
		/// <returns>A possibly empty list of ImplementationHasDependencyProperties instances.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties> GetLinksToDependencyProperties(global::ZalbeRia.Candle.SystemModel.Implementation implementationInstance)
		{
			// Returns all embedding links owned by this Implementation, possibly none.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties>(implementationInstance, global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.ImplementationDomainRoleId);
		}
		
		#endregion
		
		/// <summary>
		/// Keeps DomainRole DependencyProperty's Id.
		/// </summary>
		public static readonly System.Guid DependencyPropertyDomainRoleId = new System.Guid(0x95f909b5, 0x07c6, 0x4219, 0xaa, 0x6f, 0xfb, 0xd2, 0x69, 0x79, 0x5b, 0xc7);
		
		#region DependencyProperty domain role

		/// <summary>
		/// This target role has PropagatesDelete and PropagatesCopy set. Deleting or copying
		/// through this relationship also deletes or copies the embedded DependencyProperty.
		/// ZeroOne means each property has at most one owner.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("95f909b5-07c6-4219-aa6f-fbd269795bc7")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Implementation", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties/Depende" +
			"ncyProperty.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne))]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties/Depende" +
			"ncyProperty.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties/Depende" +
			"ncyProperty.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.DependencyProperty DependencyProperty
		{
			// The debugger steps over this accessor.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the embedded child on this link.
				return ((global::ZalbeRia.Candle.SystemModel.DependencyProperty)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId)));
			}
			// The debugger steps over this accessor as well.
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Changing the child swaps which DependencyProperty this embedding link owns.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the ImplementationHasDependencyProperties instance linking the specified DependencyProperty to its current Implementation.
		/// </summary>
		/// <param name="dependencyPropertyInstance">An instance of DependencyProperty.</param>
		/// <returns>A ImplementationHasDependencyProperties instance or null if dependencyPropertyInstance is null or has no Implementation.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties GetLinkToImplementation(global::ZalbeRia.Candle.SystemModel.DependencyProperty dependencyPropertyInstance)
		{
			// Lists the links where this property is the embedded child. ZeroOne multiplicity
			// keeps the list at zero or one.
			System.Collections.Generic.IList<ImplementationHasDependencyProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ImplementationHasDependencyProperties>(dependencyPropertyInstance, global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId);
			// An empty list means the property has no owning Implementation.
			if ((links.Count == 0))
			{
				// An unowned property gives null rather than an exception.
				return null;
			}
			// Only the first link is read, since a property has at most one owner.
			return links[0];
		}
		#endregion
		#endregion
		
		#region GetLinks<,>, GetLink<,>
		
		/// <summary>
		/// Gets a list of ImplementationHasDependencyProperties instances linking the specified Implementation and DependencyProperty
		/// </summary>
		/// <param name="source">An instance of Implementation.</param>
		/// <param name="target">An instance of DependencyProperty.</param>
		/// <returns>A possibly empty list of ImplementationHasDependencyProperties instances.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties> GetLinks(global::ZalbeRia.Candle.SystemModel.Implementation source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			// A new list is filled so the caller receives a snapshot, not the live store list.
			System.Collections.Generic.List<ImplementationHasDependencyProperties> results = new System.Collections.Generic.List<ImplementationHasDependencyProperties>();
			// Lists every DependencyProperty link owned by source. This may be many, because the
			// Implementation role is ZeroMany.
			System.Collections.Generic.IList<ImplementationHasDependencyProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ImplementationHasDependencyProperties>(source, global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.ImplementationDomainRoleId);
			// The loop walks every owned property looking for the target.
			foreach (ImplementationHasDependencyProperties link in links)
			{
				// A null target throws here when source owns any link. A null
				// link.DependencyProperty gives no match.
				if (target.Equals(link.DependencyProperty))
				{
					// Matching links are kept. One property can be embedded only once, so at most
					// one match is expected.
					results.Add(link);
				}
			}
			// A read-only wrapper stops callers from changing the snapshot.
			return results.AsReadOnly();
		}
		
		/// <summary>
		/// Gets the ImplementationHasDependencyProperties instance linking the specified Implementation and DependencyProperty
		/// </summary>
		/// <param name="source">An instance of Implementation.</param>
		/// <param name="target">An instance of DependencyProperty.</param>
		/// <returns>A ImplementationHasDependencyProperties instance or null if there exist no ImplementationHasDependencyProperties linking the specified Implementation and DependencyProperty.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties GetLink(global::ZalbeRia.Candle.SystemModel.Implementation source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			// Same owner-side lookup as GetLinks, but it returns as soon as a match is found.
			System.Collections.Generic.IList<ImplementationHasDependencyProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ImplementationHasDependencyProperties>(source, global::ZalbeRia.Candle.SystemModel.ImplementationHasDependencyProperties.ImplementationDomainRoleId);
			// The scan runs in store order over all owned properties.
			foreach (ImplementationHasDependencyProperties link in links)
			{
				// Calling Equals on target means a null target throws when any links exist.
				if (target.Equals(link.DependencyProperty))
				{
					// The first matching embedding link is returned.
					return link;
				}
			}
			// Null means target is not embedded in source.
			return null;
		}
		#endregion
	}
}
