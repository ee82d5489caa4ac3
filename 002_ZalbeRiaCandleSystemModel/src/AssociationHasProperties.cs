namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	// Disable the warning when multiple versions of same file are included in the build.
	#pragma warning disable 0436
	
	/// <summary>
	/// DomainRelationship AssociationHasProperties
	/// </summary>
	[DomainObjectId("9b32bb29-0cea-4bf4-b942-21fdbfefae1b")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssociationHasProperties.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.AssociationHasProperties.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainRelationship(IsEmbedding=true)]
	public class AssociationHasProperties : ElementLink
	{
		#region Constructor, domain properties
		
		/// <summary>
		/// AssociationHasProperties domain relationship constructor
		/// </summary>
		public AssociationHasProperties(Association source, DependencyProperty target) : 
				base((source != null) ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(AssociationHasProperties.AssociationDomainRoleId, source), new RoleAssignment(AssociationHasProperties.DependencyPropertyDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// AssociationHasProperties domain relationship constructor
		/// </summary>
		public AssociationHasProperties(Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// AssociationHasProperties domain relationship constructor
		/// </summary>
		public AssociationHasProperties(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// AssociationHasProperties domain relationship constructor
		/// </summary>
		public AssociationHasProperties(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// AssociationHasProperties domain relationship constructor
		/// </summary>
		public AssociationHasProperties(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		#region Domain role accessors
		
		/// <summary>
		/// Gets and sets the Association domain role.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.AssociationHasProperties/Association.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssociationHasProperties/Association.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.AssociationHasProperties/Association.PropertyDisplayName", PropertyName = "DependencyProperties", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("f0431984-ae48-415d-9d10-f72d8c0f67ac")]
		public virtual global::ZalbeRia.Candle.SystemModel.Association Association
		{
			[DebuggerStepThrough()]
			get
			{
				// The role player is fetched from the store on every access. Because the
				// DependencyProperty end has multiplicity One, a link always has an Association
				// here once it is created.
				return ((global::ZalbeRia.Candle.SystemModel.Association)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.AssociationDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// Moving the Association role reparents the embedded DependencyProperty under a
				// different owner. This needs a store transaction.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.AssociationDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the DependencyProperty[] instances navigating from the specified AssociationHasProperties.Association instance.
		/// </summary>
		/// <param name="element"> The instance from which navigation is to be performed.</param>
		/// <returns>Collection of target link instances</returns>
		[DebuggerStepThrough()]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty> GetDependencyProperties(global::ZalbeRia.Candle.SystemModel.Association element)
		{
			// This is the live list of properties embedded in the association. Removing an entry
			// deletes the link, and because deletion propagates from the link to its target, the
			// DependencyProperty is removed as well.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty>(element, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.AssociationDomainRoleId);
		}
		
		/// <summary>
		/// Gets and sets the DependencyProperty domain role.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.AssociationHasProperties/DependencyProperty.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssociationHasProperties/DependencyProperty.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.AssociationHasProperties/DependencyProperty.PropertyDisplayName", PropertyName = "Association", PropagatesDelete=true, PropagatesCopy=true, Multiplicity = Multiplicity.One)]
		[Browsable(false)]
		[DomainObjectId("4bc0725b-10e2-49e5-8603-622bbf68815a")]
		public virtual global::ZalbeRia.Candle.SystemModel.DependencyProperty DependencyProperty
		{
			[DebuggerStepThrough()]
			get
			{
				// PropagatesDelete on this role means that deleting the link or the association
				// also deletes this property. PropagatesCopy means copying the association also
				// copies its properties.
				return ((global::ZalbeRia.Candle.SystemModel.DependencyProperty)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.DependencyPropertyDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// A DependencyProperty may have exactly one embedding link. Pointing this link at
				// another property leaves the earlier one without an owner.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.DependencyPropertyDomainRoleId, value);
			}
		}
		#endregion
		
		#region Specific linked element accessors
		
		/// <summary>
		/// Returns the Association target that is associated to this DependencyProperty instance.
		/// </summary>
		/// <param name="element">A DependencyProperty instance</param>
		/// <returns>A Association instance</returns>
		[DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.Association GetAssociation(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
		{
			// This navigates from the property's side to its single owner. The result is null when
			// no link exists.
			return DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.DependencyPropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Association;
		}
		
		/// <summary>
		/// Sets the Association target that is associated to this DependencyProperty instance.
		/// </summary>
		/// <param name="element">A DependencyProperty instance</param>
		/// <param name="newAssociation">A Association instance</param>
		[DebuggerStepThrough()]
		public static void SetAssociation(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::ZalbeRia.Candle.SystemModel.Association newAssociation)
		{
			// SetLinkedElement replaces the one link allowed for a One multiplicity role rather
			// than adding a second link.
			DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.DependencyPropertyDomainRoleId, newAssociation);
		}
		#endregion
		
		#region Custom linked element collection accessors
		
		/// <summary>
		/// Gets <see cref="AssociationHasProperties">AssociationHasProperties</see>[] from the specified element associating to the instances.
		/// </summary>
		/// <param name="associationInstance"> The element to navigate from.</param>
		/// <returns>All the target instances as collection of <see cref="AssociationHasProperties">AssociationHasProperties</see>.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties> GetLinksToDependencyProperties(global::ZalbeRia.Candle.SystemModel.Association associationInstance)
		{
			// This returns the embedding links themselves, with one link for each owned property.
			// An association without properties gives an empty collection.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties>(associationInstance, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.AssociationDomainRoleId);
		}
		
		/// <summary>
		/// Gets <see cref="AssociationHasProperties">AssociationHasProperties</see>[] from the specified element associating to the instance.
		/// </summary>
		/// <param name="dependencyPropertyInstance"> The element to navigate from.</param>
		/// <returns><see cref="AssociationHasProperties">AssociationHasProperties</see> based on the target instance.</returns>
		[DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.AssociationHasProperties GetLinkToAssociation(global::ZalbeRia.Candle.SystemModel.DependencyProperty dependencyPropertyInstance)
		{
			// Multiplicity One allows at most one link, so taking the first element is enough.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties> linksCollection = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties>(dependencyPropertyInstance, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.DependencyPropertyDomainRoleId);
			if ((linksCollection.Count == 0))
			{
				// A property that has not been attached yet, or has already been detached, has no
				// embedding link, so the method returns null instead of throwing.
				return null;
			}
			return linksCollection[0];;
		}
		#endregion
		#endregion
		
		#region Static helper methods
		
		/// <summary>
		/// Returns all the links between source-target and the instances associating
		/// </summary>
		/// <param name="source">Source of the link.</param>
		/// <param name="target">Target of the link.</param>
		/// <returns><see cref="AssociationHasProperties">AssociationHasProperties</see>[] between source and target objects.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties> GetLinks(global::ZalbeRia.Candle.SystemModel.Association source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties> collectionByTarget = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties>();
			// The links are fetched from the Association side and then filtered by property. This
			// visits every property of the association.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties> list0 = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties>(source, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.AssociationDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.AssociationHasProperties element in list0)
			{
				// The target argument must not be null when source owns any properties, because
				// Equals is called on it.
				if (target.Equals(element.DependencyProperty))
				{
					// Since each property has only one owner, this list normally holds no more
					// than one link.
					collectionByTarget.Add(element);
				}
			}
			return collectionByTarget.AsReadOnly();;
		}
		
		/// <summary>
		/// Returns all the links between source-target and the instances associating
		/// </summary>
		/// <param name="source">Source of the link.</param>
		/// <param name="target">Target of the link.</param>
		/// <returns>Returns the link instance between source and target.</returns>
		[DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.AssociationHasProperties GetLink(global::ZalbeRia.Candle.SystemModel.Association source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties> list = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasProperties>(source, global::ZalbeRia.Candle.SystemModel.AssociationHasProperties.AssociationDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.AssociationHasProperties element in list)
			{
				// The same non-null rule for target applies here as in GetLinks.
				if (target.Equals(element.DependencyProperty))
				{
					return element;
				}
			}
			// A null result means the property is not owned by this association. It may belong to
			// another association or to none.
			return null;;
		}
		#endregion
		
		#region Domain Model Reflection
		// Domain Path Reflection Code
		
		/// <summary>
		/// AssociationHasProperties domain relationship id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x9b32bb29, 0x0cea, 0x4bf4, 0xb9, 0x42, 0x21, 0xfd, 0xbf, 0xef, 0xae, 0x1b);
		
		/// <summary>
		/// AssociationHasProperties domain role Association id.
		/// </summary>
		public static readonly System.Guid AssociationDomainRoleId = new System.Guid(0xf0431984, 0xae48, 0x415d, 0x9d, 0x10, 0xf7, 0x2d, 0x8c, 0x0f, 0x67, 0xac);
		
		/// <summary>
		/// AssociationHasProperties domain role DependencyProperty id.
		/// </summary>
		public static readonly System.Guid DependencyPropertyDomainRoleId = new System.Guid(0x4bc0725b, 0x10e2, 0x49e5, 0x86, 0x03, 0x62, 0x2b, 0xbf, 0x68, 0x81, 0x5a);
		#endregion
	}
	// Restore the warning for multiple versions of same file included in the build.
	#pragma warning restore 0436
}
