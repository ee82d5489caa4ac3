// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: monikers (references by qualified name read from XML) and their resolution when the load's
// (serializing) transaction commits; unresolved ones are reported through the resolver.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.VisualStudio.Modeling
{
	public class MonikerKey
	{
		public MonikerKey(string moniker, Guid domainRelationshipId, Guid domainClassId, Store store)
		{
			if (moniker == null) throw new ArgumentNullException("moniker");
			this.MonikerString = moniker;
			this.DomainRelationshipId = domainRelationshipId;
			this.DomainClassId = domainClassId;
			this.Store = store;
		}
		public string MonikerString { get; private set; }
		public Guid DomainRelationshipId { get; private set; }
		public Guid DomainClassId { get; private set; }
		public Store Store { get; private set; }
		public override string ToString() { return this.MonikerString; }
	}

	public class Moniker
	{
		public Moniker(MonikerKey key, Store store)
		{
			if (key == null) throw new ArgumentNullException("key");
			this.Key = key;
			this.Store = store;
		}
		public MonikerKey Key { get; private set; }
		public Store Store { get; private set; }
		public string MonikerName { get { return this.Key.MonikerString; } }
		/// <summary>File, line and column the moniker was read from, for messages about it.</summary>
		public string Location { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		/// <summary>The element it resolved to, once resolved.</summary>
		public ModelElement ModelElement { get; internal set; }
		/// <summary>The link whose role player it stands for.</summary>
		public ElementLink Link { get; internal set; }
		public override string ToString() { return this.Key.MonikerString; }
	}

	public interface IMonikerResolver
	{
		ModelElement ResolveMoniker(Moniker moniker);
	}

	public class AmbiguousMonikerException : Exception
	{
		public AmbiguousMonikerException(string moniker, ModelElement element)
			: base(string.Format(CultureInfo.CurrentCulture, "The moniker '{0}' is ambiguous.", moniker))
		{
			this.Moniker = moniker;
			this.Element = element;
		}
		public string Moniker { get; private set; }
		public ModelElement Element { get; private set; }
	}

	/// <summary>Resolves monikers by the qualified names of the store's elements (and by element id).</summary>
	public class SimpleMonikerResolver : IMonikerResolver, IDisposable
	{
		private readonly Dictionary<string, List<ModelElement>> byName = new Dictionary<string, List<ModelElement>>(StringComparer.Ordinal);

		public SimpleMonikerResolver(Store store)
		{
			if (store == null) throw new ArgumentNullException("store");
			this.Store = store;
		}

		public Store Store { get; private set; }
		public SerializationContext SerializationContext { get; set; }
		public bool IsDisposed { get; private set; }

		public static bool IsFullyQualified(string moniker)
		{
			return !string.IsNullOrEmpty(moniker) && moniker[0] == '/';
		}

		protected virtual bool CanBeMonikerized(DomainClassInfo domainClassInfo) { return domainClassInfo != null; }
		protected virtual string CalculateQualifiedName(ModelElement modelElement) { return SerializationUtilities.GetElementName(modelElement); }
		protected virtual string UnresolvedMonikerExceptionMessage { get { return "The reference '{0}' could not be resolved."; } }

		protected virtual void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			if (serializationResult != null)
				serializationResult.AddMessage(new SerializationMessage(SerializationMessageKind.Warning,
					string.Format(CultureInfo.CurrentCulture, "The reference '{0}' could not be resolved.", moniker), moniker.Location, moniker.Line, moniker.Column));
		}

		protected virtual void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker) { }

		protected virtual void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
			throw new AmbiguousMonikerException(moniker, element1);
		}

		/// <summary>Indexes an element under its qualified name; a second element with the same name in a related class is ambiguous.</summary>
		public void ProcessAddedElement(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (this.IsDisposed || element.IsDeleted) return;
			DomainClassInfo cls = element.GetDomainClass();
			if (!CanBeMonikerized(cls)) return;
			string name = CalculateQualifiedName(element);
			if (string.IsNullOrEmpty(name)) return;
			List<ModelElement> list;
			if (!this.byName.TryGetValue(name, out list)) this.byName[name] = list = new List<ModelElement>();
			if (list.Contains(element)) return;
			foreach (ModelElement other in list)
			{
				DomainClassInfo oc = other.GetDomainClass();
				if (!other.IsDeleted && (cls.IsDerivedFrom(oc) || oc.IsDerivedFrom(cls)))
				{
					list.Add(element);
					OnAmbiguousMoniker(this.SerializationContext, name, other, element);
					return;
				}
			}
			list.Add(element);
		}

		public virtual ModelElement ResolveMoniker(Moniker moniker)
		{
			if (moniker == null) throw new ArgumentNullException("moniker");
			DomainClassInfo target = this.Store.DomainDataDirectory.FindDomainClass(moniker.Key.DomainClassId);
			List<ModelElement> list;
			if (this.byName.TryGetValue(moniker.Key.MonikerString, out list))
				foreach (ModelElement e in list)
					if (!e.IsDeleted && (target == null || e.GetDomainClass().IsDerivedFrom(target))) return e;
			Guid id;
			if (TryParseGuid(moniker.Key.MonikerString, out id))
			{
				ModelElement e = this.Store.ElementDirectory.FindElement(id);
				if (e != null && (target == null || e.GetDomainClass().IsDerivedFrom(target))) return e;
			}
			return null;
		}

		private static bool TryParseGuid(string s, out Guid id)
		{
			try { id = new Guid(s.Trim()); return true; }
			catch (FormatException) { id = Guid.Empty; return false; }
			catch (OverflowException) { id = Guid.Empty; return false; }
		}

		/// <summary>Rebuilds the name index from every element of the store; ambiguities are reported, not thrown.</summary>
		internal void Reindex()
		{
			this.byName.Clear();
			foreach (ModelElement e in this.Store.ElementDirectory.AllElements)
			{
				try { ProcessAddedElement(e); }
				catch (AmbiguousMonikerException) { }
			}
		}

		internal void ReportUnresolved(Moniker moniker) { OnUnresolvedMoniker(this.SerializationContext != null ? this.SerializationContext.Result : null, moniker); }
		internal void ReportDuplicate(Moniker moniker) { OnMonikerResolvedToDuplicateLink(this.SerializationContext != null ? this.SerializationContext.Result : null, moniker); }

		public void Dispose()
		{
			this.IsDisposed = true;
			this.byName.Clear();
		}
	}

	/// <summary>Resolution of the monikers pending in a store, run when a serializing or top-level transaction commits.</summary>
	internal static class MonikerResolution
	{
		internal static void ResolvePending(Store store, Transaction transaction)
		{
			if (store.pendingMonikers.Count == 0) return;
			List<PendingMoniker> pending = new List<PendingMoniker>(store.pendingMonikers);
			store.pendingMonikers.Clear();
			store.RecordUndo(delegate { store.pendingMonikers.AddRange(pending); });
			Dictionary<IMonikerResolver, bool> indexed = new Dictionary<IMonikerResolver, bool>();
			SimpleMonikerResolver fallback = null;
			List<ElementLink> completed = new List<ElementLink>();
			foreach (PendingMoniker p in pending)
			{
				ElementLink link = p.Link;
				if (link.IsDeleted) continue;
				Moniker moniker = p.Moniker;
				moniker.Link = link;
				IMonikerResolver resolver = ResolverFor(store, moniker);
				if (resolver == null) resolver = fallback ?? (fallback = new SimpleMonikerResolver(store));
				SimpleMonikerResolver simple = resolver as SimpleMonikerResolver;
				if (simple != null && !indexed.ContainsKey(simple)) { simple.Reindex(); indexed[simple] = true; }
				ModelElement target = resolver.ResolveMoniker(moniker);
				if (target == null)
				{
					if (simple != null) simple.ReportUnresolved(moniker);
					DropLink(link);
					continue;
				}
				moniker.ModelElement = target;
				if (IsDuplicate(link, p.Role, target))
				{
					if (simple != null) simple.ReportDuplicate(moniker);
					DropLink(link);
					continue;
				}
				link.ChangePlayer(p.Role, target, false);
				if (!completed.Contains(link)) completed.Add(link);
			}
			foreach (ElementLink link in completed)
			{
				if (link.IsDeleted || !link.addPending || link.players[0] == null || link.players[1] == null) continue;
				bool stillPending = false;
				foreach (PendingMoniker p in store.pendingMonikers) if (p.Link == link) stillPending = true;
				if (stillPending) continue;
				link.addPending = false;
				store.RecordUndo(delegate { link.addPending = true; });
				store.Notify(new ElementAddedEventArgs(link));
			}
		}

		private static IMonikerResolver ResolverFor(Store store, Moniker moniker)
		{
			DomainClassInfo target = store.DomainDataDirectory.FindDomainClass(moniker.Key.DomainClassId);
			IMonikerResolver r = target != null && target.DomainModel != null ? store.FindMonikerResolver(target.DomainModel.Id) : null;
			if (r != null) return r;
			foreach (IMonikerResolver any in store.MonikerResolvers) return any;
			return null;
		}

		private static bool IsDuplicate(ElementLink link, DomainRoleInfo role, ModelElement target)
		{
			DomainRelationshipInfo rel = link.GetDomainRelationship();
			if (rel.AllowsDuplicates) return false;
			ModelElement other = link.players[1 - role.Order];
			if (other == null) return false;
			foreach (ElementLink l in other.links)
				if (l != link && l.GetDomainClass() == rel && l.players[1 - role.Order] == other && l.players[role.Order] == target) return true;
			return false;
		}

		/// <summary>Removes a link that cannot be completed, without propagating the delete to its players.</summary>
		private static void DropLink(ElementLink link)
		{
			DomainRelationshipInfo rel = link.GetDomainRelationship();
			List<Guid> keep = new List<Guid>();
			foreach (DomainRoleInfo r in rel.DomainRoles) keep.Add(r.Id);
			link.Delete(keep.ToArray());
		}
	}
}
