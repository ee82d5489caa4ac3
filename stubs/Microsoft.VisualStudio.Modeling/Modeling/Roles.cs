// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: domain roles (navigation between role players and links) and the live linked-element collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling
{
	public class DomainRoleInfo : DomainObjectInfo
	{
		internal DomainRoleInfo(DomainRelationshipInfo relationship, string name, Guid id, DomainRoleAttribute attribute, DomainClassInfo rolePlayer)
			: base(relationship.DomainDataDirectory, id, name)
		{
			this.DomainRelationship = relationship;
			this.RolePlayer = rolePlayer;
			this.Order = attribute.DomainRoleOrder == DomainRoleOrder.Source ? 0 : 1;
			this.Multiplicity = attribute.Multiplicity;
			this.PropagatesDelete = attribute.PropagatesDelete;
			this.PropagatesCopy = attribute.PropagatesCopy;
			this.PropertyName = attribute.PropertyName;
		}

		internal int Order { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get; private set; }
		public DomainClassInfo RolePlayer { get; private set; }
		public bool IsSource { get { return this.Order == 0; } }
		public Multiplicity Multiplicity { get; private set; }
		public bool PropagatesDelete { get; private set; }
		public bool PropagatesCopy { get; private set; }
		public string PropertyName { get; private set; }
		public bool IsMany { get { return this.Multiplicity == Multiplicity.ZeroMany || this.Multiplicity == Multiplicity.OneMany; } }
		public bool IsOne { get { return !this.IsMany; } }
		public bool IsOptional { get { return this.Multiplicity == Multiplicity.ZeroMany || this.Multiplicity == Multiplicity.ZeroOne; } }
		/// <summary>True for the source (parent) role of an embedding relationship.</summary>
		public bool IsEmbedding { get { return this.DomainRelationship.IsEmbedding && this.IsSource; } }
		/// <summary>True for the target (child) role of an embedding relationship.</summary>
		public bool IsEmbedded { get { return this.DomainRelationship.IsEmbedding && !this.IsSource; } }
		public DomainRoleInfo OppositeDomainRole { get { return this.DomainRelationship.RoleAt(1 - this.Order); } }
		public override string FullName { get { return this.DomainRelationship.FullName + "/" + this.Name; } }

		#region Navigation (instance)
		/// <summary>Links in which the element plays this role, in the element's link order.</summary>
		internal List<ElementLink> LinksOf(ModelElement rolePlayer)
		{
			List<ElementLink> list = new List<ElementLink>();
			foreach (ElementLink l in rolePlayer.links)
				if (l.players[this.Order] == rolePlayer && l.HasRole(this)) list.Add(l);
			return list;
		}

		public ReadOnlyCollection<ElementLink> GetElementLinks(ModelElement rolePlayer)
		{
			if (rolePlayer == null) throw new ArgumentNullException("rolePlayer");
			return LinksOf(rolePlayer).AsReadOnly();
		}

		public ReadOnlyCollection<T> GetElementLinks<T>(ModelElement rolePlayer) where T : ElementLink
		{
			if (rolePlayer == null) throw new ArgumentNullException("rolePlayer");
			List<T> list = new List<T>();
			foreach (ElementLink l in LinksOf(rolePlayer)) { T t = l as T; if (t != null) list.Add(t); }
			return list.AsReadOnly();
		}

		public LinkedElementCollection<ModelElement> GetLinkedElements(ModelElement rolePlayer)
		{
			return new LinkedElementCollection<ModelElement>(rolePlayer, this.Id);
		}

		public ModelElement GetRolePlayer(ElementLink link)
		{
			if (link == null) throw new ArgumentNullException("link");
			return link.players[this.Order];
		}

		public void SetRolePlayer(ElementLink link, ModelElement rolePlayer)
		{
			if (link == null) throw new ArgumentNullException("link");
			link.ChangePlayer(this, rolePlayer, true);
		}
		#endregion

		#region Navigation (static, used by the generated code)
		private static DomainRoleInfo Role(ModelElement element, Guid domainRoleId)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
		}

		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId)
		{
			return Role(link, domainRoleId).GetRolePlayer(link);
		}

		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer)
		{
			Role(link, domainRoleId).SetRolePlayer(link, rolePlayer);
		}

		/// <summary>Links in which the element plays the given role.</summary>
		public static ReadOnlyCollection<T> GetElementLinks<T>(ModelElement element, Guid domainRoleId) where T : ElementLink
		{
			return Role(element, domainRoleId).GetElementLinks<T>(element);
		}

		/// <summary>The element at the other end of the first link in which the element plays the given role.</summary>
		public static ModelElement GetLinkedElement(ModelElement element, Guid domainRoleId)
		{
			DomainRoleInfo role = Role(element, domainRoleId);
			foreach (ElementLink l in role.LinksOf(element))
			{
				ModelElement other = l.players[1 - role.Order];
				if (other != null) return other;
			}
			return null;
		}

		/// <summary>Makes newLinkedElement the single element at the other end: retargets the existing link,
		/// creates one if there is none, deletes the links when null.</summary>
		public static void SetLinkedElement(ModelElement element, Guid domainRoleId, ModelElement newLinkedElement)
		{
			DomainRoleInfo role = Role(element, domainRoleId);
			DomainRoleInfo opposite = role.OppositeDomainRole;
			List<ElementLink> links = role.LinksOf(element);
			if (newLinkedElement == null)
			{
				foreach (ElementLink l in links) l.Delete();
				return;
			}
			if (links.Count > 0)
			{
				links[0].ChangePlayer(opposite, newLinkedElement, true);
				for (int i = 1; i < links.Count; i++) links[i].Delete();
				return;
			}
			element.Store.ElementFactory.CreateElementLink(role.DomainRelationship,
				new RoleAssignment(role.Id, element), new RoleAssignment(opposite.Id, newLinkedElement));
		}

		/// <summary>Gives a link's role a player to be resolved from a moniker when the (serializing) transaction commits.</summary>
		public static void SetRolePlayerMoniker(ElementLink link, Guid domainRoleId, Moniker moniker)
		{
			if (moniker == null) throw new ArgumentNullException("moniker");
			DomainRoleInfo role = Role(link, domainRoleId);
			link.Store.AddPendingMoniker(link, role, moniker);
		}
		#endregion
	}

	/// <summary>Live, ordered view of the elements at the other end of the links an element plays a role in.</summary>
	public class ReadOnlyLinkedElementCollection<T> : IList<T>, IList where T : ModelElement
	{
		private readonly ModelElement sourceElement;
		private readonly DomainRoleInfo sourceRole;

		public ReadOnlyLinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			this.sourceElement = sourceElement;
			this.sourceRole = sourceElement.Store.DomainDataDirectory.GetDomainRole(sourceDomainRoleId);
		}

		public ModelElement SourceElement { get { return this.sourceElement; } }
		public DomainRoleInfo SourceDomainRole { get { return this.sourceRole; } }

		internal List<ElementLink> Links()
		{
			List<ElementLink> list = new List<ElementLink>();
			foreach (ElementLink l in this.sourceRole.LinksOf(this.sourceElement))
				if (l.players[1 - this.sourceRole.Order] is T) list.Add(l);
			return list;
		}

		internal List<T> Items()
		{
			List<T> list = new List<T>();
			foreach (ElementLink l in Links()) list.Add((T)l.players[1 - this.sourceRole.Order]);
			return list;
		}

		public int Count { get { return Links().Count; } }
		public T this[int index] { get { return Items()[index]; } set { SetAt(index, value); } }
		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
		public virtual bool IsReadOnly { get { return true; } }
		public bool IsFixedSize { get { return false; } }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }

		public bool Contains(T item) { return Items().Contains(item); }
		bool IList.Contains(object value) { return value is T && Contains((T)value); }
		public int IndexOf(T item) { return Items().IndexOf(item); }
		int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
		public void CopyTo(T[] array, int arrayIndex) { Items().CopyTo(array, arrayIndex); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)Items()).CopyTo(array, index); }
		public IEnumerator<T> GetEnumerator() { return Items().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public void Add(T item) { AddItem(item); }
		int IList.Add(object value) { AddItem((T)value); return Count - 1; }
		public void Insert(int index, T item) { InsertItem(index, item); }
		void IList.Insert(int index, object value) { InsertItem(index, (T)value); }
		public bool Remove(T item) { return RemoveItem(item); }
		void IList.Remove(object value) { if (value is T) RemoveItem((T)value); }
		public void RemoveAt(int index) { RemoveItem(this[index]); }
		public void Clear() { ClearItems(); }

		protected virtual void AddItem(T item) { throw new NotSupportedException("The collection is read-only."); }
		protected virtual void InsertItem(int index, T item) { throw new NotSupportedException("The collection is read-only."); }
		protected virtual bool RemoveItem(T item) { throw new NotSupportedException("The collection is read-only."); }
		protected virtual void ClearItems() { throw new NotSupportedException("The collection is read-only."); }
		protected virtual void SetAt(int index, T item) { throw new NotSupportedException("The collection is read-only."); }
	}

	public class LinkedElementCollection<T> : ReadOnlyLinkedElementCollection<T> where T : ModelElement
	{
		public LinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId) : base(sourceElement, sourceDomainRoleId) { }

		public override bool IsReadOnly { get { return false; } }

		protected override void AddItem(T item)
		{
			if (item == null) throw new ArgumentNullException("item");
			DomainRoleInfo role = this.SourceDomainRole;
			this.SourceElement.Store.ElementFactory.CreateElementLink(role.DomainRelationship,
				new RoleAssignment(role.Id, this.SourceElement), new RoleAssignment(role.OppositeDomainRole.Id, item));
		}

		protected override void InsertItem(int index, T item)
		{
			if (index < 0 || index > this.Count) throw new ArgumentOutOfRangeException("index");
			AddItem(item);
			Move(this.Count - 1, index);
		}

		protected override bool RemoveItem(T item)
		{
			foreach (ElementLink l in Links())
				if (l.players[1 - this.SourceDomainRole.Order] == item) { l.Delete(); return true; }
			return false;
		}

		protected override void ClearItems()
		{
			foreach (ElementLink l in Links()) l.Delete();
		}

		protected override void SetAt(int index, T item)
		{
			Links()[index].ChangePlayer(this.SourceDomainRole.OppositeDomainRole, item, true);
		}

		public void Move(T element, int newIndex) { Move(IndexOf(element), newIndex); }

		/// <summary>Moves an element to another position in this role player's order.</summary>
		public void Move(int oldIndex, int newIndex)
		{
			List<ElementLink> links = Links();
			if (oldIndex < 0 || oldIndex >= links.Count) throw new ArgumentOutOfRangeException("oldIndex");
			if (newIndex < 0 || newIndex >= links.Count) throw new ArgumentOutOfRangeException("newIndex");
			if (oldIndex == newIndex) return;
			ModelElement source = this.SourceElement;
			Store store = source.Store;
			store.CheckWrite();
			ElementLink moving = links[oldIndex];
			List<ElementLink> before = new List<ElementLink>(source.links);
			source.links.Remove(moving);
			links.RemoveAt(oldIndex);
			int position = newIndex < links.Count ? source.links.IndexOf(links[newIndex]) : source.links.IndexOf(links[links.Count - 1]) + 1;
			source.links.Insert(position, moving);
			store.RecordUndo(delegate { source.links.Clear(); source.links.AddRange(before); });
			store.Notify(new RolePlayerOrderChangedEventArgs(source, this.SourceDomainRole, moving.players[1 - this.SourceDomainRole.Order], oldIndex, newIndex));
		}

		public T Find(Predicate<T> match) { return Items().Find(match); }
		public bool Exists(Predicate<T> match) { return Items().Exists(match); }
		public void ForEach(Action<T> action) { Items().ForEach(action); }
		public T[] ToArray() { return Items().ToArray(); }
	}
}
