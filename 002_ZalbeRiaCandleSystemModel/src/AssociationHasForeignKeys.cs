#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	#region AssociationHasForeignKeys
	/// <summary>
	/// Embedding relationship in which an Association owns its ForeignKeys. The ForeignKey role
	/// sets both PropagatesDelete and PropagatesCopy, so deleting an Association removes its keys
	/// and copying it brings them along. Its Multiplicity One declares that each ForeignKey belongs
	/// to exactly one Association, while the Association role's ZeroMany lets an Association own
	/// any number of keys.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("4cebbeaa-bf86-4ff3-a7ac-ecb7d994e80f")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public class AssociationHasForeignKeys : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties
		/// <summary>
		/// AssociationHasForeignKeys domain class Id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x4cebbeaa, 0xbf86, 0x4ff3, 0xa7, 0xac, 0xec, 0xb7, 0xd9, 0x94, 0xe8, 0x0f);
		#endregion
		#region Constructor

		/// <summary>
		/// AssociationHasForeignKeys domain relationship constructor.
		/// </summary>
		public AssociationHasForeignKeys(Association source, ForeignKey target) :
				base(
				source != null ? source.Partition : null,
				new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
				new Microsoft.VisualStudio.Modeling.RoleAssignment(AssociationDomainRoleId, source),
				new Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// AssociationHasForeignKeys domain relationship constructor.
		/// </summary>
		public AssociationHasForeignKeys(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// AssociationHasForeignKeys domain relationship constructor.
		/// </summary>
		public AssociationHasForeignKeys(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// AssociationHasForeignKeys domain relationship constructor.
		/// </summary>
		public AssociationHasForeignKeys(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// AssociationHasForeignKeys domain relationship constructor.
		/// </summary>
		public AssociationHasForeignKeys(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role get, role change supporting methods and attributes

		#region AssociationDomainRoleId domain role behavior
		/// <summary>
		/// AssociationHasForeignKeys.Association domain role Id.
		/// </summary>
		public static readonly System.Guid AssociationDomainRoleId = new System.Guid(0x30c7eb59, 0x0376, 0x4654, 0x8a, 0xfe, 0x6e, 0x76, 0x35, 0x3e, 0x3e, 0x40);
		/// <summary>
		/// Gets or sets AssociationHasForeignKeys.Association domain role player.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys/Association.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("30c7eb59-0376-4654-8afe-6e76353e3e40")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys/Association.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="ForeignKeys", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys/Association.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.Association Association
		{
			// The getter casts the Association role player of this link directly, so a null player
			// is returned as null.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ZalbeRia.Candle.SystemModel.Association)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, AssociationDomainRoleId);
			}
			// Setting this moves the existing link to another Association; the ForeignKey end is
			// not touched and no new link is made.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, AssociationDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets AssociationHasForeignKeys.Association domain role player.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Association GetAssociation(global::ZalbeRia.Candle.SystemModel.ForeignKey element)
		{
			// Navigates from the ForeignKey to its owner via the ForeignKey role id; the as cast
			// yields null when the element found is not an Association.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, ForeignKeyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Association;
		}

		/// <summary>
		/// Sets AssociationHasForeignKeys.Association domain role player.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetAssociation(global::ZalbeRia.Candle.SystemModel.ForeignKey element, global::ZalbeRia.Candle.SystemModel.Association newAssociation)
		{
			// Keyed by the ForeignKey role id because the element passed in plays that role, and
			// the new Association is written on the opposite end.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, ForeignKeyDomainRoleId, newAssociation);
		}

		/// <summary>
		/// Gets a LinkedElementCollection&lt;&gt;[AssociationHasForeignKeys.Association domain role].
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ForeignKey> GetForeignKeys(global::ZalbeRia.Candle.SystemModel.Association element)
		{
			// A new collection object is made per call, bound to the Association and its role id,
			// and it reflects the store's current links rather than a snapshot.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ForeignKey>(element, AssociationDomainRoleId);
		}

		/// <summary>
		/// Gets a System.Collections.ObjectModel.ReadOnlyCollection&lt;AssociationHasForeignKeys&gt; containing all links to
		/// AssociationHasForeignKeys.Association role player AssociationHasForeignKeys::Association domain roles.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys> GetLinksToForeignKeys(global::ZalbeRia.Candle.SystemModel.Association associationInstance)
		{
			// Yields the link objects themselves, not the ForeignKeys, for callers that must
			// inspect or change a link.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys>(associationInstance, AssociationDomainRoleId);
		}
		#endregion
		#region ForeignKeyDomainRoleId domain role behavior
		/// <summary>
		/// AssociationHasForeignKeys.ForeignKey domain role Id.
		/// </summary>
		public static readonly System.Guid ForeignKeyDomainRoleId = new System.Guid(0x11f9ae57, 0x8fd0, 0x41bf, 0xa0, 0x4b, 0xbb, 0x9b, 0x66, 0xa0, 0xf3, 0x5b);
		/// <summary>
		/// Gets or sets AssociationHasForeignKeys.ForeignKey domain role player.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys/ForeignKey.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("11f9ae57-8fd0-41bf-a04b-bb9b66a0f35b")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys/ForeignKey.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Association", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys/ForeignKey.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::ZalbeRia.Candle.SystemModel.ForeignKey ForeignKey
		{
			// The getter casts the ForeignKey role player of this link, returning null for a null
			// player.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::ZalbeRia.Candle.SystemModel.ForeignKey)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ForeignKeyDomainRoleId);
			}
			// Repoints this link at a different ForeignKey; the Association end stays the same.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ForeignKeyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets link instance which links to AssociationHasForeignKeys.ForeignKey role player AssociationHasForeignKeys::ForeignKey domain roles.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys GetLinkToAssociation(global::ZalbeRia.Candle.SystemModel.ForeignKey foreignKeyInstance)
		{
			// Searches from the ForeignKey end. Multiplicity One means a key should have exactly
			// one owning link, so only the first entry is used.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys>(foreignKeyInstance, ForeignKeyDomainRoleId);
			// Guards the case where the key currently has no link, so that indexing an empty list
			// does not throw.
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
		/// The method returns ReadOnlyCollection containing all links between the given Association
		/// and the given ForeignKey.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys> GetLinks(global::ZalbeRia.Candle.SystemModel.Association source, global::ZalbeRia.Candle.SystemModel.ForeignKey target)
		{
			// Gathers every link of source whose ForeignKey equals target, keeping the store's
			// order. For example, an Association owning keys K1 and K2 asked about K2 returns just
			// the K2 link, and asked about an unrelated key returns an empty collection, never
			// null.
			System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys> linkList = new System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys>();
			// Only links leaving the source are examined, so the work is proportional to how many
			// keys the Association owns.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys> relationshipWithDirectReferenceToTypeLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys>(source, AssociationHasForeignKeys.AssociationDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys link in relationshipWithDirectReferenceToTypeLinks)
			{
				// Equals is called on target, so target must be non-null whenever source has
				// links; a link with a null ForeignKey simply does not match.
				if (target.Equals(link.ForeignKey))
				{
					linkList.Add(link);
				}
			}
			// The list is handed back through AsReadOnly, so callers cannot change its contents.
			return linkList.AsReadOnly();
		}

		/// <summary>
		/// The method returns the link between the given Association
		/// and the given ForeignKey.
		/// Will return null if there is no link
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys GetLink(global::ZalbeRia.Candle.SystemModel.Association source, global::ZalbeRia.Candle.SystemModel.ForeignKey target)
		{
			// Runs the same scan as GetLinks but returns at the first match, giving the earliest
			// matching link in store order.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys> relationshipWithDirectReferenceToTypeLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys>(source, AssociationHasForeignKeys.AssociationDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.AssociationHasForeignKeys link in relationshipWithDirectReferenceToTypeLinks)
			{
				if (target.Equals(link.ForeignKey))
				{
					return link;
				}
			}
			// Returned when source has no links or none of them leads to target.
			return null;
		}
		#endregion
	}
	#endregion
}
