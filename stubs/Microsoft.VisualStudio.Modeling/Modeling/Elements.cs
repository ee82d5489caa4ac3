// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: model elements, element links with their role players, property value handlers, and deletion with
// propagation along roles that say PropagatesDelete.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace Microsoft.VisualStudio.Modeling
{
	public sealed class PropertyAssignment
	{
		public PropertyAssignment(Guid propertyId, object value) { this.PropertyId = propertyId; this.Value = value; }
		public Guid PropertyId { get; private set; }
		public object Value { get; private set; }
	}

	public sealed class RoleAssignment
	{
		public RoleAssignment(Guid domainRoleId, ModelElement rolePlayer) { this.DomainRoleId = domainRoleId; this.RolePlayer = rolePlayer; }
		public RoleAssignment(Guid domainRoleId, Moniker rolePlayerMoniker) { this.DomainRoleId = domainRoleId; this.RolePlayerMoniker = rolePlayerMoniker; }
		private RoleAssignment(Guid domainRoleId) { this.DomainRoleId = domainRoleId; this.IsPlaceholder = true; }
		/// <summary>A role whose player is given later (SetRolePlayerMoniker / SetRolePlayer).</summary>
		public static RoleAssignment CreatePlaceholderRoleAssignment(Guid domainRoleId) { return new RoleAssignment(domainRoleId); }
		public Guid DomainRoleId { get; private set; }
		public ModelElement RolePlayer { get; private set; }
		public Moniker RolePlayerMoniker { get; private set; }
		public bool IsPlaceholder { get; private set; }
	}

	[DebuggerDisplay("{GetType().Name} {Id}")]
	public abstract class ModelElement
	{
		private readonly Guid id;
		private readonly Partition partition;
		private readonly DomainClassInfo domainClass;
		internal readonly List<ElementLink> links = new List<ElementLink>();
		internal bool initializing;
		private bool isDeleted;
		private bool isDeleting;

		protected ModelElement(Partition partition, params PropertyAssignment[] propertyAssignments)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			Store store = partition.Store;
			store.CheckWrite();
			this.partition = partition;
			this.id = Guid.NewGuid();
			if (propertyAssignments != null)
				foreach (PropertyAssignment pa in propertyAssignments)
					if (pa != null && pa.PropertyId == ElementFactory.IdPropertyAssignment && pa.Value is Guid) this.id = (Guid)pa.Value;
			this.domainClass = store.DomainDataDirectory.FindDomainClass(this.GetType());
			store.AddElement(this);
			this.initializing = true;
			try
			{
				if (propertyAssignments != null)
					foreach (PropertyAssignment pa in propertyAssignments)
						if (pa != null && pa.PropertyId != ElementFactory.IdPropertyAssignment)
							store.DomainDataDirectory.GetDomainProperty(pa.PropertyId).SetValue(this, pa.Value);
			}
			finally { this.initializing = false; }
			if (!(this is ElementLink)) store.Notify(new ElementAddedEventArgs(this));
		}

		public Guid Id { get { return this.id; } }
		public Partition Partition { get { return this.partition; } }
		public Store Store { get { return this.partition.Store; } }
		public bool IsDeleted { get { return this.isDeleted; } }
		public bool IsDeleting { get { return this.isDeleting; } }
		public bool IsActive { get { return !this.isDeleted && !this.isDeleting; } }
		public DomainClassInfo GetDomainClass() { return this.domainClass; }

		internal List<ElementLink> LinksSnapshot() { return new List<ElementLink>(this.links); }

		#region Delete
		public void Delete() { Delete(new Guid[0]); }

		/// <summary>Deletes the element, its links, and (through roles that PropagatesDelete) what they embed.</summary>
		public virtual void Delete(params Guid[] domainRoleIdsToNotPropagate)
		{
			if (this.isDeleted || this.isDeleting) return;
			this.Store.CheckWrite();
			DeleteCore(new HashSet<Guid>(domainRoleIdsToNotPropagate ?? new Guid[0]));
		}

		internal void DeleteCore(HashSet<Guid> doNotPropagate)
		{
			Store store = this.Store;
			this.isDeleting = true;
			try
			{
				OnDeleting();
				foreach (ElementLink link in LinksSnapshot())
					if (!link.isDeleted && !link.isDeleting) link.DeleteCore(doNotPropagate);
				ElementLink self = this as ElementLink;
				if (self != null)
				{
					DomainRelationshipInfo rel = self.GetDomainRelationship();
					for (int order = 0; order < 2; order++)
					{
						DomainRoleInfo role = rel.RoleAt(order);
						ModelElement player = self.players[order];
						if (role != null && player != null && role.PropagatesDelete && !doNotPropagate.Contains(role.Id)
							&& !player.isDeleted && !player.isDeleting)
							player.DeleteCore(doNotPropagate);
					}
					self.Unindex();
				}
				store.RemoveElement(this);
				this.isDeleted = true;
			}
			finally { this.isDeleting = false; }
			store.RecordUndo(delegate { this.isDeleted = false; });
			OnDeleted();
			ElementLink asLink = this as ElementLink;
			if (asLink == null || !asLink.addPending) store.Notify(new ElementDeletedEventArgs(this));
		}

		protected virtual void OnDeleting() { }
		protected virtual void OnDeleted() { }
		internal void SetDeleted(bool deleted) { this.isDeleted = deleted; }
		#endregion

		#region Merge (element group prototypes)
		protected virtual bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype) { return false; }
		protected virtual void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup) { }
		protected virtual void MergeDisconnect(ModelElement sourceElement) { }
		protected virtual void MergeConfigure(ElementGroup elementGroup) { }
		internal bool CallCanMerge(ProtoElementBase root, ElementGroupPrototype p) { return CanMerge(root, p); }
		internal void CallMergeRelate(ModelElement source, ElementGroup g) { MergeRelate(source, g); }
		internal void CallMergeDisconnect(ModelElement source) { MergeDisconnect(source); }
		internal void CallMergeConfigure(ElementGroup g) { MergeConfigure(g); }
		#endregion

		public override string ToString()
		{
			string name = this.domainClass != null ? DomainClassInfo.GetName(this) : null;
			return string.IsNullOrEmpty(name) ? base.ToString() : name;
		}
	}

	public abstract class PresentationElement : ModelElement
	{
		protected PresentationElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
		protected PresentationElement(Store store, params PropertyAssignment[] propertyAssignments) : this(store.DefaultPartition, propertyAssignments) { }

		/// <summary>The model element this presentation element shows: its subject, set with Associate or a
		/// presentation link; kept here as state for presentation types that have no such link.</summary>
		public virtual ModelElement ModelElement
		{
			get { return this.subject; }
			set { this.subject = value; }
		}
		private ModelElement subject;
		/// <summary>
		/// In this stub Associate only stores the reference in a field: it creates no link, records
		/// no undo and raises no event. In the SDK, Associate creates a link in the store that
		/// holds the subject.
		/// </summary>
		public void Associate(ModelElement modelElement) { this.ModelElement = modelElement; }
	}

	public abstract class ElementLink : ModelElement
	{
		internal readonly ModelElement[] players = new ModelElement[2];
		internal bool addPending;

		protected ElementLink(Partition partition, params RoleAssignment[] roleAssignments) : this(partition, roleAssignments, null) { }

		protected ElementLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			if (roleAssignments == null) throw new ArgumentNullException("roleAssignments");
			Store store = this.Store;
			bool pending = false;
			foreach (RoleAssignment ra in roleAssignments)
			{
				DomainRoleInfo role = store.DomainDataDirectory.GetDomainRole(ra.DomainRoleId);
				if (ra.RolePlayer != null)
				{
					if (ra.RolePlayer.IsDeleted) throw new InvalidOperationException("A deleted element cannot play a role.");
					this.players[role.Order] = ra.RolePlayer;
				}
				else
				{
					pending = true;
					if (ra.RolePlayerMoniker != null) store.AddPendingMoniker(this, role, ra.RolePlayerMoniker);
				}
			}
			if (!pending && (this.players[0] == null || this.players[1] == null))
				throw new ArgumentException("Both role players of a link must be given.", "roleAssignments");
			Index();
			if (pending) this.addPending = true;
			else store.Notify(new ElementAddedEventArgs(this));
		}

		public ReadOnlyCollection<ModelElement> LinkedElements
		{
			get
			{
				List<ModelElement> list = new List<ModelElement>();
				foreach (ModelElement p in this.players) if (p != null) list.Add(p);
				return list.AsReadOnly();
			}
		}

		public DomainRelationshipInfo GetDomainRelationship() { return (DomainRelationshipInfo)GetDomainClass(); }
		internal ModelElement GetPlayer(int order) { return this.players[order]; }

		/// <summary>Whether this link's relationship is, or derives from, the relationship of the given role.</summary>
		internal bool HasRole(DomainRoleInfo role) { return GetDomainClass().IsDerivedFrom(role.DomainRelationship.Id); }

		internal void Index()
		{
			for (int order = 0; order < 2; order++)
			{
				ModelElement p = this.players[order];
				if (p != null && (order == 0 || p != this.players[0])) AttachTo(p, p.links.Count);
			}
		}

		internal void Unindex()
		{
			for (int order = 1; order >= 0; order--)
			{
				ModelElement p = this.players[order];
				if (p != null && (order == 0 || p != this.players[0])) DetachFrom(p);
			}
		}

		internal void AttachTo(ModelElement player, int index)
		{
			player.links.Insert(index, this);
			this.Store.RecordUndo(delegate { player.links.Remove(this); });
		}

		internal void DetachFrom(ModelElement player)
		{
			int index = player.links.IndexOf(this);
			if (index < 0) return;
			player.links.RemoveAt(index);
			this.Store.RecordUndo(delegate { player.links.Insert(Math.Min(index, player.links.Count), this); });
		}

		/// <summary>Replaces the player at one end (SetRolePlayer, moniker resolution).</summary>
		internal void ChangePlayer(DomainRoleInfo role, ModelElement newPlayer, bool notify)
		{
			Store store = this.Store;
			store.CheckWrite();
			int order = role.Order;
			ModelElement old = this.players[order];
			if (old == newPlayer) return;
			if (old != null && old != this.players[1 - order]) DetachFrom(old);
			this.players[order] = newPlayer;
			store.RecordUndo(delegate { this.players[order] = old; });
			if (newPlayer != null && newPlayer != this.players[1 - order]) AttachTo(newPlayer, newPlayer.links.Count);
			if (notify && !this.addPending) store.Notify(new RolePlayerChangedEventArgs(this, role, old, newPlayer));
		}
	}

	internal sealed class PendingMoniker
	{
		public PendingMoniker(ElementLink link, DomainRoleInfo role, Moniker moniker) { this.Link = link; this.Role = role; this.Moniker = moniker; }
		public ElementLink Link { get; private set; }
		public DomainRoleInfo Role { get; private set; }
		public Moniker Moniker { get; private set; }
	}

	public abstract class DomainPropertyValueHandler
	{
		public abstract Guid DomainPropertyId { get; }
		internal abstract Type ValueType { get; }
		public abstract object GetValueAsObject(ModelElement element);
		public abstract void SetValueAsObject(ModelElement element, object value);
		public DomainPropertyInfo GetDomainProperty(ModelElement element) { return element.Store.DomainDataDirectory.GetDomainProperty(this.DomainPropertyId); }
	}

	/// <summary>Base of the generated property handlers: they keep the value in the element's own field and call
	/// ValueChanging / ValueChanged around the write; these check the transaction, record undo and raise the change.</summary>
	public abstract class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler where TElement : ModelElement
	{
		public abstract TValue GetValue(TElement element);
		public virtual void SetValue(TElement element, TValue newValue) { throw new InvalidOperationException("Property is read-only."); }
		internal override Type ValueType { get { return typeof(TValue); } }
		public override object GetValueAsObject(ModelElement element) { return GetValue((TElement)element); }
		public override void SetValueAsObject(ModelElement element, object value)
		{
			if (value == null && typeof(TValue).IsValueType) value = Activator.CreateInstance(typeof(TValue));
			else if (value != null && !(value is TValue))
				value = value is IConvertible && !typeof(TValue).IsEnum ? Convert.ChangeType(value, typeof(TValue), System.Globalization.CultureInfo.InvariantCulture) : Enum.ToObject(typeof(TValue), value);
			SetValue((TElement)element, (TValue)value);
		}

		protected virtual void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.initializing) return;
			if (element.IsDeleted) throw new InvalidOperationException("Cannot change a property of a deleted element.");
			element.Store.CheckWrite();
		}

		protected virtual void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.initializing) return;
			Store store = element.Store;
			store.RecordUndo(delegate { SetValue(element, oldValue); });
			store.Notify(new ElementPropertyChangedEventArgs(element, GetDomainProperty(element), oldValue, newValue));
		}
	}

	/// <summary>Handler of a calculated property: read-only, the value comes from the element.</summary>
	public abstract class CalculatedPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler<TElement, TValue> where TElement : ModelElement
	{
		public sealed override void SetValue(TElement element, TValue newValue)
		{
			throw new InvalidOperationException("A calculated property cannot be set.");
		}
	}
}
