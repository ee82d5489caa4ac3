// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: rules ([RuleOn] classes listed by the domain models) fired inline, at local commit or at top-level
// commit; the change event arguments; and the store events raised after a top-level commit.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling
{
	public abstract class Rule
	{
		public virtual TimeToFire FireTime { get; set; }
		public bool IsEnabled { get; set; }
		public int Priority { get; set; }
	}

	public abstract class AddRule : Rule { public virtual void ElementAdded(ElementAddedEventArgs e) { } }
	public abstract class DeleteRule : Rule { public virtual void ElementDeleted(ElementDeletedEventArgs e) { } }
	public abstract class ChangeRule : Rule { public virtual void ElementPropertyChanged(ElementPropertyChangedEventArgs e) { } }
	public abstract class RolePlayerChangeRule : Rule { public virtual void RolePlayerChanged(RolePlayerChangedEventArgs e) { } }
	public abstract class RolePlayerPositionChangeRule : Rule { public virtual void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e) { } }

	public class RuleManager
	{
		internal sealed class Entry
		{
			public Rule Rule;
			public Type RuleType;
			public Type TypeApplyTo;
			public TimeToFire FireTime;
			public int Priority;
		}

		private readonly Store store;
		private readonly List<Entry> entries = new List<Entry>();
		private readonly HashSet<Type> disabled = new HashSet<Type>();
		private readonly HashSet<Type> registered = new HashSet<Type>();

		internal RuleManager(Store store) { this.store = store; }

		internal void RegisterRule(Type ruleType)
		{
			if (ruleType.IsAbstract || !this.registered.Add(ruleType)) return;
			object[] attrs = ruleType.GetCustomAttributes(typeof(RuleOnAttribute), false);
			if (attrs.Length == 0) return;
			Rule rule = (Rule)Activator.CreateInstance(ruleType, true);
			bool initiallyDisabled = false;
			foreach (RuleOnAttribute on in attrs)
			{
				this.entries.Add(new Entry { Rule = rule, RuleType = ruleType, TypeApplyTo = on.TypeApplyTo, FireTime = on.FireTime, Priority = on.Priority });
				initiallyDisabled |= on.InitiallyDisabled;
			}
			if (initiallyDisabled) this.disabled.Add(ruleType);
			rule.IsEnabled = !initiallyDisabled;
			// Stable sort by priority: lower values fire first, equal ones in registration order.
			List<Entry> sorted = new List<Entry>(StableByPriority(this.entries));
			this.entries.Clear();
			this.entries.AddRange(sorted);
		}

		private static IEnumerable<Entry> StableByPriority(List<Entry> list)
		{
			SortedDictionary<int, List<Entry>> byPriority = new SortedDictionary<int, List<Entry>>();
			foreach (Entry e in list)
			{
				List<Entry> l;
				if (!byPriority.TryGetValue(e.Priority, out l)) byPriority[e.Priority] = l = new List<Entry>();
				l.Add(e);
			}
			foreach (List<Entry> l in byPriority.Values) foreach (Entry e in l) yield return e;
		}

		public void EnableRule(Type ruleType) { this.disabled.Remove(ruleType); SetEnabled(ruleType, true); }
		public void DisableRule(Type ruleType) { this.disabled.Add(ruleType); SetEnabled(ruleType, false); }
		public bool IsRuleEnabled(Type ruleType) { return !this.disabled.Contains(ruleType); }
		private void SetEnabled(Type ruleType, bool enabled) { foreach (Entry e in this.entries) if (e.RuleType == ruleType) e.Rule.IsEnabled = enabled; }

		public Rule GetRule(Type ruleType)
		{
			foreach (Entry e in this.entries) if (e.RuleType == ruleType) return e.Rule;
			return null;
		}

		private static bool Handles(Rule rule, ElementEventArgs args)
		{
			if (args is ElementAddedEventArgs) return rule is AddRule;
			if (args is ElementDeletedEventArgs) return rule is DeleteRule;
			if (args is ElementPropertyChangedEventArgs) return rule is ChangeRule;
			if (args is RolePlayerChangedEventArgs) return rule is RolePlayerChangeRule;
			if (args is RolePlayerOrderChangedEventArgs) return rule is RolePlayerPositionChangeRule;
			return false;
		}

		private static Type Subject(ElementEventArgs args)
		{
			RolePlayerOrderChangedEventArgs order = args as RolePlayerOrderChangedEventArgs;
			if (order != null) return order.DomainRelationship.ImplementationClass;
			return args.ModelElement.GetType();
		}

		/// <summary>Fires inline rules now and queues the others on the current or top-level transaction.</summary>
		internal void Fire(ElementEventArgs args)
		{
			Transaction current = this.store.TransactionManager.CurrentTransaction;
			Type subject = Subject(args);
			foreach (Entry e in this.entries.ToArray())
			{
				if (this.disabled.Contains(e.RuleType) || !Handles(e.Rule, args) || !e.TypeApplyTo.IsAssignableFrom(subject)) continue;
				switch (e.FireTime)
				{
					case TimeToFire.Inline: Invoke(e, args); break;
					case TimeToFire.LocalCommit: current.localRules.Enqueue(new KeyValuePair<Entry, ElementEventArgs>(e, args)); break;
					default: current.topLevelRules.Enqueue(new KeyValuePair<Entry, ElementEventArgs>(e, args)); break;
				}
			}
		}

		internal static void Drain(Transaction transaction, Queue<KeyValuePair<Entry, ElementEventArgs>> queue)
		{
			while (transaction.IsActive && queue.Count > 0)
			{
				KeyValuePair<Entry, ElementEventArgs> item = queue.Dequeue();
				if (!item.Key.Rule.IsEnabled) continue;
				if (item.Value.ModelElement.IsDeleted && !(item.Value is ElementDeletedEventArgs)) continue;
				Invoke(item.Key, item.Value);
			}
		}

		private static void Invoke(Entry e, ElementEventArgs args)
		{
			if (args is ElementAddedEventArgs) ((AddRule)e.Rule).ElementAdded((ElementAddedEventArgs)args);
			else if (args is ElementDeletedEventArgs) ((DeleteRule)e.Rule).ElementDeleted((ElementDeletedEventArgs)args);
			else if (args is ElementPropertyChangedEventArgs) ((ChangeRule)e.Rule).ElementPropertyChanged((ElementPropertyChangedEventArgs)args);
			else if (args is RolePlayerChangedEventArgs) ((RolePlayerChangeRule)e.Rule).RolePlayerChanged((RolePlayerChangedEventArgs)args);
			else if (args is RolePlayerOrderChangedEventArgs) ((RolePlayerPositionChangeRule)e.Rule).RolePlayerPositionChanged((RolePlayerOrderChangedEventArgs)args);
		}
	}

	#region Event arguments
	public abstract class ElementEventArgs : EventArgs
	{
		protected ElementEventArgs(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			this.ModelElement = element;
		}
		public ModelElement ModelElement { get; private set; }
		public Guid ElementId { get { return this.ModelElement.Id; } }
		public DomainClassInfo DomainClass { get { return this.ModelElement.GetDomainClass(); } }
		public Partition Partition { get { return this.ModelElement.Partition; } }
	}

	public class ElementAddedEventArgs : ElementEventArgs
	{
		public ElementAddedEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementDeletedEventArgs : ElementEventArgs
	{
		public ElementDeletedEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementPropertyChangedEventArgs : ElementEventArgs
	{
		public ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo domainProperty, object oldValue, object newValue)
			: base(element)
		{
			this.DomainProperty = domainProperty;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}
		public DomainPropertyInfo DomainProperty { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}

	public class RolePlayerChangedEventArgs : ElementEventArgs
	{
		public RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo domainRole, ModelElement oldRolePlayer, ModelElement newRolePlayer)
			: base(link)
		{
			this.DomainRole = domainRole;
			this.OldRolePlayer = oldRolePlayer;
			this.NewRolePlayer = newRolePlayer;
		}
		public ElementLink ElementLink { get { return (ElementLink)this.ModelElement; } }
		public DomainRoleInfo DomainRole { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get { return this.ElementLink.GetDomainRelationship(); } }
		public ModelElement OldRolePlayer { get; private set; }
		public ModelElement NewRolePlayer { get; private set; }
		public Guid OldRolePlayerId { get { return this.OldRolePlayer != null ? this.OldRolePlayer.Id : Guid.Empty; } }
		public Guid NewRolePlayerId { get { return this.NewRolePlayer != null ? this.NewRolePlayer.Id : Guid.Empty; } }
	}

	public class RolePlayerOrderChangedEventArgs : ElementEventArgs
	{
		public RolePlayerOrderChangedEventArgs(ModelElement sourceElement, DomainRoleInfo sourceDomainRole, ModelElement counterpartElement, int oldOrdinal, int newOrdinal)
			: base(sourceElement)
		{
			this.SourceDomainRole = sourceDomainRole;
			this.CounterpartRolePlayer = counterpartElement;
			this.OldOrdinal = oldOrdinal;
			this.NewOrdinal = newOrdinal;
		}
		public ModelElement SourceElement { get { return this.ModelElement; } }
		public DomainRoleInfo SourceDomainRole { get; private set; }
		public DomainRoleInfo CounterpartDomainRole { get { return this.SourceDomainRole.OppositeDomainRole; } }
		public DomainRelationshipInfo DomainRelationship { get { return this.SourceDomainRole.DomainRelationship; } }
		public ModelElement CounterpartRolePlayer { get; private set; }
		public int OldOrdinal { get; private set; }
		public int NewOrdinal { get; private set; }
	}
	#endregion

	#region Store events
	/// <summary>Subscribers for one kind of change; optionally only for elements of a domain class.</summary>
	public sealed class ElementEventManager<TArgs> where TArgs : ElementEventArgs
	{
		private readonly List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>> handlers = new List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>>();

		public void Add(EventHandler<TArgs> handler) { Add(null, handler); }
		public void Remove(EventHandler<TArgs> handler) { Remove(null, handler); }
		public void Add(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			if (handler == null) throw new ArgumentNullException("handler");
			this.handlers.Add(new KeyValuePair<DomainClassInfo, EventHandler<TArgs>>(domainClass, handler));
		}
		public void Remove(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			int i = this.handlers.FindIndex(delegate(KeyValuePair<DomainClassInfo, EventHandler<TArgs>> p) { return p.Key == domainClass && p.Value == handler; });
			if (i >= 0) this.handlers.RemoveAt(i);
		}

		internal void Raise(object sender, TArgs args)
		{
			foreach (KeyValuePair<DomainClassInfo, EventHandler<TArgs>> p in this.handlers.ToArray())
				if (p.Key == null || args.DomainClass.IsDerivedFrom(p.Key)) p.Value(sender, args);
		}
	}

	public class EventManagerDirectory
	{
		public ElementEventManager<ElementAddedEventArgs> ElementAdded { get; } = new ElementEventManager<ElementAddedEventArgs>();
		public ElementEventManager<ElementDeletedEventArgs> ElementDeleted { get; } = new ElementEventManager<ElementDeletedEventArgs>();
		public ElementEventManager<ElementPropertyChangedEventArgs> ElementPropertyChanged { get; } = new ElementEventManager<ElementPropertyChangedEventArgs>();
		public ElementEventManager<RolePlayerChangedEventArgs> RolePlayerChanged { get; } = new ElementEventManager<RolePlayerChangedEventArgs>();
		public ElementEventManager<RolePlayerOrderChangedEventArgs> RolePlayerOrderChanged { get; } = new ElementEventManager<RolePlayerOrderChangedEventArgs>();

		/// <summary>Raises, in order, the changes a committed top-level transaction made.</summary>
		internal void Raise(List<ElementEventArgs> changes)
		{
			foreach (ElementEventArgs a in changes)
			{
				if (a is ElementAddedEventArgs) this.ElementAdded.Raise(this, (ElementAddedEventArgs)a);
				else if (a is ElementDeletedEventArgs) this.ElementDeleted.Raise(this, (ElementDeletedEventArgs)a);
				else if (a is ElementPropertyChangedEventArgs) this.ElementPropertyChanged.Raise(this, (ElementPropertyChangedEventArgs)a);
				else if (a is RolePlayerChangedEventArgs) this.RolePlayerChanged.Raise(this, (RolePlayerChangedEventArgs)a);
				else if (a is RolePlayerOrderChangedEventArgs) this.RolePlayerOrderChanged.Raise(this, (RolePlayerOrderChangedEventArgs)a);
			}
		}
	}
	#endregion
}
