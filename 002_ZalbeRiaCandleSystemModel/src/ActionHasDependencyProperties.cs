#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	#region ActionHasDependencyProperties
	/// <summary>
	/// Embedding relationship: the Action owns its DependencyProperties. The DependencyProperty
	/// role sets PropagatesDelete but not PropagatesCopy, so deleting an Action takes its properties
	/// with it, while this code does not make copying an Action take them.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("48086dd7-1a10-4ce7-a7b5-6f6ee4b512ce")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class ActionHasDependencyProperties : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties
		/// <summary>
		/// ActionHasDependencyProperties domain class Id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x48086dd7, 0x1a10, 0x4ce7, 0xa7, 0xb5, 0x6f, 0x6e, 0xe4, 0xb5, 0x12, 0xce);
		#endregion
		#region Constructor

		/// <summary>
		/// ActionHasDependencyProperties domain relationship constructor.
		/// </summary>
		public ActionHasDependencyProperties(Action source, DependencyProperty target) :
				base(
				source != null ? source.Partition : null,
				new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
				new Microsoft.VisualStudio.Modeling.RoleAssignment(ActionDomainRoleId, source),
				new Microsoft.VisualStudio.Modeling.RoleAssignment(DependencyPropertyDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// ActionHasDependencyProperties domain relationship constructor.
		/// </summary>
		public ActionHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// ActionHasDependencyProperties domain relationship constructor.
		/// </summary>
		public ActionHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// ActionHasDependencyProperties domain relationship constructor.
		/// </summary>
		public ActionHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// ActionHasDependencyProperties domain relationship constructor.
		/// </summary>
		public ActionHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role get, role change supporting methods and attributes

		#region ActionDomainRoleId domain role behavior
		/// <summary>
		/// ActionHasDependencyProperties.Action domain role Id.
		/// </summary>
		public static readonly System.Guid ActionDomainRoleId = new System.Guid(0x953238e2, 0xe8f0, 0x40a8, 0xb1, 0x93, 0x9a, 0xce, 0xbd, 0xf0, 0xf0, 0xfb);
		/// <summary>
		/// Gets or sets ActionHasDependencyProperties.Action domain role player.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties/Action.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("953238e2-e8f0-40a8-b193-9acebdf0f0fb")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties/Action.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="DependencyProperties", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties/Action.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.Action Action
		{
			// The getter asks the store which element plays the Action role on this link instance
			// and casts it directly, so a null player comes back as null and any other type would
			// throw.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ZalbeRia.Candle.SystemModel.Action)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ActionDomainRoleId);
			}
			// Assigning through this setter changes the Action end of this existing link rather
			// than creating a new link, and leaves the DependencyProperty end as it was.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ActionDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets ActionHasDependencyProperties.Action domain role player.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Action GetAction(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
		{
			// Starts from the DependencyProperty and follows its role to the element at the
			// opposite end; the as cast turns anything that is not an Action into null instead of
			// throwing.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DependencyPropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Action;
		}

		/// <summary>
		/// Sets ActionHasDependencyProperties.Action domain role player.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetAction(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::ZalbeRia.Candle.SystemModel.Action newAction)
		{
			// Counterpart of GetAction: it is keyed by the DependencyProperty role id, not the
			// Action role id, because the element passed in plays the DependencyProperty role and
			// the new Action goes on the far side.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DependencyPropertyDomainRoleId, newAction);
		}

		/// <summary>
		/// Gets a LinkedElementCollection&lt;&gt;[ActionHasDependencyProperties.Action domain role].
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty> GetDependencyProperties(global::ZalbeRia.Candle.SystemModel.Action element)
		{
			// Builds a new collection object on every call, bound to the Action and its role id;
			// it reads the Action's links from the store rather than holding a copy, so later
			// edits to the model show through it.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty>(element, ActionDomainRoleId);
		}

		/// <summary>
		/// Gets a System.Collections.ObjectModel.ReadOnlyCollection&lt;ActionHasDependencyProperties&gt; containing all links to
		/// ActionHasDependencyProperties.Action role player ActionHasDependencyProperties::Action domain roles.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties> GetLinksToDependencyProperties(global::ZalbeRia.Candle.SystemModel.Action actionInstance)
		{
			// Returns the link objects rather than the DependencyProperties they point at, for
			// callers that need the links themselves, such as to read or change a role player on a
			// link.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties>(actionInstance, ActionDomainRoleId);
		}
		#endregion
		#region DependencyPropertyDomainRoleId domain role behavior
		/// <summary>
		/// ActionHasDependencyProperties.DependencyProperty domain role Id.
		/// </summary>
		public static readonly System.Guid DependencyPropertyDomainRoleId = new System.Guid(0x16d3cf91, 0x57fb, 0x49e6, 0x8a, 0x0b, 0x41, 0x17, 0xa4, 0x25, 0xfc, 0xef);
		/// <summary>
		/// Gets or sets ActionHasDependencyProperties.DependencyProperty domain role player.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties/DependencyProperty.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties/DependencyProperty.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("16d3cf91-57fb-49e6-8a0b-4117a425fcef")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Action", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties/DependencyProperty.PropertyDisplayName", PropagatesDelete = true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		public virtual global::ZalbeRia.Candle.SystemModel.DependencyProperty DependencyProperty
		{
			// The getter reads whichever element plays the DependencyProperty role on this link;
			// the direct cast returns null for a null player.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ZalbeRia.Candle.SystemModel.DependencyProperty)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DependencyPropertyDomainRoleId);
			}
			// Assigning here repoints this link at another DependencyProperty while the Action end
			// stays the same.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DependencyPropertyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets link instance which links to ActionHasDependencyProperties.DependencyProperty role player ActionHasDependencyProperties::DependencyProperty domain roles.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties GetLinkToAction(global::ZalbeRia.Candle.SystemModel.DependencyProperty dependencyPropertyInstance)
		{
			// Looks up links from the DependencyProperty end. The role's ZeroOne multiplicity
			// allows a property to have no Action or one, so the first entry is the whole answer.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties>(dependencyPropertyInstance, DependencyPropertyDomainRoleId);
			// A DependencyProperty with no owning Action yields an empty list, and indexing it
			// would throw, so null is returned instead.
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}
		#endregion
		#endregion
		#region Link instance methods

		/// <summary>
		/// The method returns ReadOnlyCollection containing all links between the given Action
		/// and the given DependencyProperty.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties> GetLinks(global::ZalbeRia.Candle.SystemModel.Action source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			// Collects every link from source whose DependencyProperty equals target, in the order
			// the store reports them. For example, an Action linked to P1, P2 and P3, asked about
			// P2, gives a one-element collection holding the P2 link; asked about a property it
			// does not own, it gives an empty collection rather than null.
			System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties> linkList = new System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties>();
			// Only the source side is enumerated, so the cost grows with the number of properties
			// the Action owns and does not depend on the target.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties> relationshipWithDirectReferenceToTypeLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties>(source, ActionHasDependencyProperties.ActionDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties link in relationshipWithDirectReferenceToTypeLinks)
			{
				// target must not be null whenever source has at least one link, since Equals is
				// called on it; a link whose DependencyProperty is null just fails the comparison.
				if (target.Equals(link.DependencyProperty))
				{
					linkList.Add(link);
				}
			}
			// AsReadOnly wraps the list, so callers cannot add or remove entries through the
			// returned collection.
			return linkList.AsReadOnly();
		}

		/// <summary>
		/// The method returns the link between the given Action
		/// and the given DependencyProperty.
		/// Will return null if there is no link
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties GetLink(global::ZalbeRia.Candle.SystemModel.Action source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			// Same scan as GetLinks, but it stops at the first match and returns that single link,
			// the earliest in the store's order.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties> relationshipWithDirectReferenceToTypeLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties>(source, ActionHasDependencyProperties.ActionDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ActionHasDependencyProperties link in relationshipWithDirectReferenceToTypeLinks)
			{
				if (target.Equals(link.DependencyProperty))
				{
					return link;
				}
			}
			// Reached when source owns no links or none of them points at target.
			return null;
		}
		#endregion
	}
	#endregion
}
