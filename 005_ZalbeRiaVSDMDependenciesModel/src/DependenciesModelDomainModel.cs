namespace ZalbeRia.VSDM.DependenciesModel
{
	#region ExternalComponentHasPorts domain relationship

	/// <summary>
	/// ExternalComponentHasPorts is a embedding domain relationship.
	/// The ExternalComponent element has an embedded collection of zero or many
	/// ExternalComponentPort elements.
	/// Peer elements (and rel maps) are either incoming or outgoing. References are from source to target.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("c9100d3e-1547-4a5a-bb43-0462168374e5")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public class ExternalComponentHasPorts : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// ExternalComponentHasPorts domain relationship Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(@"c9100d3e-1547-4a5a-bb43-0462168374e5");

		#region Constructor
		/// <summary>
		/// ExternalComponentHasPorts domain relationship constructor.
		/// </summary>
		/// <param name="source">ExternalComponent instance to link from.</param>
		/// <param name="target">ExternalComponentPort instance to link to.</param>
		public ExternalComponentHasPorts(ExternalComponent source, ExternalComponentPort target)
			: base((source == null ? null : source.Partition), new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(ExternalComponentDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(PortDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// ExternalComponentHasPorts domain relationship constructor.
		/// </summary>
		/// <param name="store">Context Store instance.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public ExternalComponentHasPorts(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store == null ? null : store.DefaultPartition), roleAssignments, null)
		{
		}

		/// <summary>
		/// ExternalComponentHasPorts domain relationship constructor.
		/// </summary>
		/// <param name="store">Context Store instance.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		/// <param name="propertyAssignments">List of domain property id to value assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public ExternalComponentHasPorts(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store == null ? null : store.DefaultPartition), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// ExternalComponentHasPorts domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where relationship is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public ExternalComponentHasPorts(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// ExternalComponentHasPorts domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where relationship is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		/// <param name="propertyAssignments">List of domain property id to value assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public ExternalComponentHasPorts(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Role properties
		#region ExternalComponent domain role (source role).

		/// <summary>
		/// ExternalComponent domain role source property.
		/// </summary>
		public static readonly System.Guid ExternalComponentDomainRoleId = new System.Guid(@"a91de96d-ae7a-4993-aa18-3b0686964127");

		/// <summary>
		/// Gets or sets ExternalComponent instance for ExternalComponent domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a91de96d-ae7a-4993-aa18-3b0686964127")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts/ExternalComponent.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts/ExternalComponent.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Ports", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts/ExternalComponent.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual ExternalComponent ExternalComponent
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The cast throws if the role player is of another type; the result is null while
				// the role is unassigned.
				return (ExternalComponent)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ExternalComponentDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Reassigning the source moves the embedded port to a new parent. Deletion and
				// copy propagate to the port, not to the component.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ExternalComponentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets instance of ExternalComponent that ExternalComponent links to.
		/// </summary>
		/// <param name="element">Element instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static ExternalComponent GetExternalComponent(ExternalComponentPort element)
		{
			// Navigates from the Port role to the opposite role player. The as cast gives null for
			// a port with no parent, and also when the linked element is not an ExternalComponent.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, PortDomainRoleId) as ExternalComponent;
		}
		
		/// <summary>
		/// Sets instance of ExternalComponent to link to.
		/// </summary>
		/// <param name="element">Element instance.</param>
		/// <param name="newExternalComponent">New ExternalComponent instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static void SetExternalComponent(ExternalComponentPort element, ExternalComponent newExternalComponent)
		{
			// Setting through the port's role replaces the port's single parent link, because the
			// Port role has multiplicity One. Passing null leaves the port without a parent, which
			// breaks that multiplicity until it is relinked.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, PortDomainRoleId, newExternalComponent);
		}
		#endregion // ExternalComponent domain role

		#region Port domain role (target role).

		/// <summary>
		/// Port domain role target property.
		/// </summary>
		public static readonly System.Guid PortDomainRoleId = new System.Guid(@"b00cf4cd-302e-4012-ba6c-6f59f5e08175");

		/// <summary>
		/// Gets or sets ExternalComponentPort instance for Port domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("b00cf4cd-302e-4012-ba6c-6f59f5e08175")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "ExternalComponent", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts/Port.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts/Port.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentHasPorts/Port.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public virtual ExternalComponentPort Port
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Direct cast; a player that is not an ExternalComponentPort throws
				// InvalidCastException.
				return (ExternalComponentPort)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, PortDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Swapping the target makes this link embed a different port. The old port loses
				// this parent link, which its One multiplicity does not allow to remain that way.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, PortDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets all instances of ExternalComponentPort related to ExternalComponent via ExternalComponentHasPorts.
		/// </summary>
		/// <param name="element">Element instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<ExternalComponentPort> GetPorts(ExternalComponent element)
		{
			// Returns a live view keyed on the source role id. Adding to or removing from it
			// creates or deletes ExternalComponentHasPorts links, and through PropagatesDelete on
			// the Port role, removing a link also deletes the port.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<ExternalComponentPort>(element, ExternalComponentDomainRoleId);
		}
		
		/// <summary>
		/// Gets all links of type ExternalComponentHasPorts associated with the specified ExternalComponent instance.
		/// </summary>
		/// <param name="externalComponentInstance">ExternalComponent instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<ExternalComponentHasPorts> GetLinksToPorts(ExternalComponent externalComponentInstance)
		{
			// Lists only links of this relationship type where the component plays the source
			// role. Links where the component plays other roles are not included.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ExternalComponentHasPorts>(externalComponentInstance, ExternalComponentDomainRoleId);
		}

		/// <summary>
		/// Get the model containment link that connects the specified ExternalComponentPort instance to the +parent element.
		/// </summary>
		/// <param name="portInstance">ExternalComponentPort instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static ExternalComponentHasPorts GetLinkToExternalComponent(ExternalComponentPort portInstance)
		{
			// Walk in opposite direction (navigable).
			System.Collections.Generic.IList<ExternalComponentHasPorts> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ExternalComponentHasPorts>(portInstance, PortDomainRoleId);
			// Walks from the port (the embedded side), so there are no links when the port has no
			// parent. The Port role is declared with multiplicity One, so a valid model has
			// exactly one link here. The first link is returned and any further links are ignored.
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}

		/// <summary>
		/// Get all relationships that connect the two instances, if any exist.
		/// </summary>
		/// <param name="source">ExternalComponent source domain object instance.</param>
		/// <param name="target">ExternalComponentPort target domain object instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<ExternalComponentHasPorts> GetLinks(ExternalComponent source, ExternalComponentPort target)
		{
			// Collects every link between the pair rather than stopping at the first, so a
			// duplicate link shows up as more than one entry. An empty result, not null, means the
			// two are not linked.
			System.Collections.Generic.List<ExternalComponentHasPorts> filteredLinks = new System.Collections.Generic.List<ExternalComponentHasPorts>();
			System.Collections.Generic.IList<ExternalComponentHasPorts> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ExternalComponentHasPorts>(source, ExternalComponentDomainRoleId);
			foreach (ExternalComponentHasPorts link in links)
			{
				// Calls Equals on target, not on link.Port, so a null target throws. A null Port
				// on a link just compares unequal. Only links to the same port instance are kept.
				if (target.Equals(link.Port))
				{
					filteredLinks.Add(link);
				}
			}
			return filteredLinks.AsReadOnly();
		}

		/// <summary>
		/// Get a relationship that connects the two instances, if such relationship exists.
		/// </summary>
		/// <param name="source">ExternalComponent source domain object instance.</param>
		/// <param name="target">ExternalComponentPort target domain object instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static ExternalComponentHasPorts GetLink(ExternalComponent source, ExternalComponentPort target)
		{
			// Same scan as GetLinks, but it returns on the first match and gives null when there
			// is none. Links after the first match are never looked at.
			System.Collections.Generic.IList<ExternalComponentHasPorts> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ExternalComponentHasPorts>(source, ExternalComponentDomainRoleId);
			foreach (ExternalComponentHasPorts link in links)
			{
				if (target.Equals(link.Port))
				{
					return link;
				}
			}
			return null;
		}
		#endregion // Port domain role

		#endregion // Role properties
	}
	#endregion // ExternalComponentHasPorts domain relationship

	#region DependencyModelHasInternalElements domain relationship

	/// <summary>
	/// DependencyModelHasInternalElements is a embedding domain relationship.
	/// The DependencyModel element has an embedded collection of zero or many
	/// InternalElement elements.
	/// Peer elements (and rel maps) are either incoming or outgoing. References are from source to target.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("8a82bd15-feac-411d-a75c-3f1f75d9c69f")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public class DependencyModelHasInternalElements : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// DependencyModelHasInternalElements domain relationship Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(@"8a82bd15-feac-411d-a75c-3f1f75d9c69f");

		#region Constructor
		/// <summary>
		/// DependencyModelHasInternalElements domain relationship constructor.
		/// </summary>
		/// <param name="source">DependencyModel instance to link from.</param>
		/// <param name="target">InternalElement instance to link to.</param>
		public DependencyModelHasInternalElements(DependencyModel source, InternalElement target)
			: base((source == null ? null : source.Partition), new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(DependencyModelDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(InternalElementDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// DependencyModelHasInternalElements domain relationship constructor.
		/// </summary>
		/// <param name="store">Context Store instance.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public DependencyModelHasInternalElements(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store == null ? null : store.DefaultPartition), roleAssignments, null)
		{
		}

		/// <summary>
		/// DependencyModelHasInternalElements domain relationship constructor.
		/// </summary>
		/// <param name="store">Context Store instance.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		/// <param name="propertyAssignments">List of domain property id to value assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public DependencyModelHasInternalElements(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store == null ? null : store.DefaultPartition), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// DependencyModelHasInternalElements domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where relationship is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public DependencyModelHasInternalElements(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// DependencyModelHasInternalElements domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where relationship is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		/// <param name="propertyAssignments">List of domain property id to value assignments (see <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/>).</param>
		public DependencyModelHasInternalElements(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Role properties
		#region DependencyModel domain role (source role).

		/// <summary>
		/// DependencyModel domain role source property.
		/// </summary>
		public static readonly System.Guid DependencyModelDomainRoleId = new System.Guid(@"c71eed4d-5601-454e-97bb-458017ba7779");

		/// <summary>
		/// Gets or sets DependencyModel instance for DependencyModel domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c71eed4d-5601-454e-97bb-458017ba7779")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements/DependencyModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "InternalElements", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements/DependencyModel.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements/DependencyModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public virtual DependencyModel DependencyModel
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The cast throws for a mismatched player type and yields null while the role is
				// unset.
				return (DependencyModel)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DependencyModelDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Moves the embedded element under another DependencyModel, keeping this same
				// link.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DependencyModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets instance of DependencyModel that DependencyModel links to.
		/// </summary>
		/// <param name="element">Element instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static DependencyModel GetDependencyModel(InternalElement element)
		{
			// Navigates from the InternalElement role; the as cast yields null for an element that
			// is not embedded in any DependencyModel.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, InternalElementDomainRoleId) as DependencyModel;
		}
		
		/// <summary>
		/// Sets instance of DependencyModel to link to.
		/// </summary>
		/// <param name="element">Element instance.</param>
		/// <param name="newDependencyModel">New DependencyModel instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static void SetDependencyModel(InternalElement element, DependencyModel newDependencyModel)
		{
			// Replaces the element's single parent link, as the role is ZeroOne. Null is allowed
			// here and detaches the element from its model.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, InternalElementDomainRoleId, newDependencyModel);
		}
		#endregion // DependencyModel domain role

		#region InternalElement domain role (target role).

		/// <summary>
		/// InternalElement domain role target property.
		/// </summary>
		public static readonly System.Guid InternalElementDomainRoleId = new System.Guid(@"0dbc4073-e1c2-477e-a2b3-445542024459");

		/// <summary>
		/// Gets or sets InternalElement instance for InternalElement domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("0dbc4073-e1c2-477e-a2b3-445542024459")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements/InternalElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "DependencyModel", PropertyDisplayNameKey = "ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements/InternalElement.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasInternalElements/InternalElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public virtual InternalElement InternalElement
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Direct cast of the target role player; null when it is unassigned.
				return (InternalElement)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, InternalElementDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Repoints the link to another element. The previous element is left without a
				// parent, which its ZeroOne multiplicity permits.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, InternalElementDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets all instances of InternalElement related to DependencyModel via DependencyModelHasInternalElements.
		/// </summary>
		/// <param name="element">Element instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<InternalElement> GetInternalElements(DependencyModel element)
		{
			// Live collection over the source role; removing an item deletes the embedding link,
			// and because PropagatesDelete is set on the InternalElement role, the element is
			// deleted with it.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<InternalElement>(element, DependencyModelDomainRoleId);
		}
		
		/// <summary>
		/// Gets all links of type DependencyModelHasInternalElements associated with the specified DependencyModel instance.
		/// </summary>
		/// <param name="dependencyModelInstance">DependencyModel instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<DependencyModelHasInternalElements> GetLinksToInternalElements(DependencyModel dependencyModelInstance)
		{
			// Only links in which the model plays the DependencyModel source role are listed.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DependencyModelHasInternalElements>(dependencyModelInstance, DependencyModelDomainRoleId);
		}

		/// <summary>
		/// Get the model containment link that connects the specified InternalElement instance to the +parent element.
		/// </summary>
		/// <param name="internalElementInstance">InternalElement instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static DependencyModelHasInternalElements GetLinkToDependencyModel(InternalElement internalElementInstance)
		{
			// Walk in opposite direction (navigable).
			System.Collections.Generic.IList<DependencyModelHasInternalElements> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DependencyModelHasInternalElements>(internalElementInstance, InternalElementDomainRoleId);
			// Walks from the internal element (the embedded side). The InternalElement role is
			// declared ZeroOne, so an element with no parent is a legal state and null is an
			// expected result, not an error.
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}

		/// <summary>
		/// Get all relationships that connect the two instances, if any exist.
		/// </summary>
		/// <param name="source">DependencyModel source domain object instance.</param>
		/// <param name="target">InternalElement target domain object instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<DependencyModelHasInternalElements> GetLinks(DependencyModel source, InternalElement target)
		{
			// Collects every matching link, so duplicates are all returned; an empty read-only
			// collection means no link exists between the pair.
			System.Collections.Generic.List<DependencyModelHasInternalElements> filteredLinks = new System.Collections.Generic.List<DependencyModelHasInternalElements>();
			System.Collections.Generic.IList<DependencyModelHasInternalElements> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DependencyModelHasInternalElements>(source, DependencyModelDomainRoleId);
			foreach (DependencyModelHasInternalElements link in links)
			{
				// Calls Equals on target, so a null target throws while a null InternalElement on
				// a link compares unequal. Matches on the InternalElement role only; the source
				// has already been fixed by the role id used for the lookup.
				if (target.Equals(link.InternalElement))
				{
					filteredLinks.Add(link);
				}
			}
			return filteredLinks.AsReadOnly();
		}

		/// <summary>
		/// Get a relationship that connects the two instances, if such relationship exists.
		/// </summary>
		/// <param name="source">DependencyModel source domain object instance.</param>
		/// <param name="target">InternalElement target domain object instance.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static DependencyModelHasInternalElements GetLink(DependencyModel source, InternalElement target)
		{
			// Stops at the first matching link and returns null when none match, so a caller
			// cannot tell from this whether duplicates exist.
			System.Collections.Generic.IList<DependencyModelHasInternalElements> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<DependencyModelHasInternalElements>(source, DependencyModelDomainRoleId);
			foreach (DependencyModelHasInternalElements link in links)
			{
				if (target.Equals(link.InternalElement))
				{
					return link;
				}
			}
			return null;
		}
		#endregion // InternalElement domain role

		#endregion // Role properties
	}
	#endregion // DependencyModelHasInternalElements domain relationship
}
