// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: the store, its partitions, element directory and factory, and nested transactions with undo.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling
{
	public class Store : IServiceProvider, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Dictionary<Guid, DomainModel> domainModels = new Dictionary<Guid, DomainModel>();
		private readonly List<DomainModel> domainModelList = new List<DomainModel>();
		private readonly Dictionary<Guid, Partition> partitions = new Dictionary<Guid, Partition>();
		private readonly Dictionary<Guid, IMonikerResolver> monikerResolvers = new Dictionary<Guid, IMonikerResolver>();
		internal readonly Dictionary<Guid, ModelElement> elements = new Dictionary<Guid, ModelElement>();
		internal readonly List<ModelElement> elementOrder = new List<ModelElement>();
		internal readonly Dictionary<Guid, ModelElement> deletedElements = new Dictionary<Guid, ModelElement>();
		internal readonly List<PendingMoniker> pendingMonikers = new List<PendingMoniker>();
		internal int undoDepth;

		public Store(params Type[] domainModelTypes) : this(null, domainModelTypes) { }

		public Store(IServiceProvider serviceProvider, params Type[] domainModelTypes)
		{
			this.serviceProvider = serviceProvider;
			this.DomainDataDirectory = new DomainDataDirectory(this);
			this.TransactionManager = new TransactionManager(this);
			this.RuleManager = new RuleManager(this);
			this.EventManagerDirectory = new EventManagerDirectory();
			this.ElementFactory = new ElementFactory(this);
			this.ElementDirectory = new ElementDirectory(this, null);
			this.DefaultPartition = new Partition(this);
			LoadDomainModels(typeof(CoreDomainModel));
			if (domainModelTypes != null && domainModelTypes.Length > 0) LoadDomainModels(domainModelTypes);
		}

		public Guid Id { get; } = Guid.NewGuid();
		public Partition DefaultPartition { get; private set; }
		public IDictionary<Guid, Partition> Partitions { get { return this.partitions; } }
		public TransactionManager TransactionManager { get; private set; }
		public DomainDataDirectory DomainDataDirectory { get; private set; }
		public ElementDirectory ElementDirectory { get; private set; }
		public ElementFactory ElementFactory { get; private set; }
		public EventManagerDirectory EventManagerDirectory { get; private set; }
		public RuleManager RuleManager { get; private set; }
		public ICollection<DomainModel> DomainModels { get { return this.domainModelList.AsReadOnly(); } }
		public bool Disposed { get; private set; }
		public bool ShuttingDown { get; private set; }
		public bool InUndo { get; internal set; }
		/// <summary>
		/// In this stub InRedo is always false and the store has no redo at all, unlike the
		/// modeling SDK, where it is true while a redo is being replayed.
		/// </summary>
		public bool InRedo { get { return false; } }
		public bool InUndoRedoOrRollback { get { return this.undoDepth > 0 || this.InUndo; } }
		public bool TransactionActive { get { return this.TransactionManager.InTransaction; } }
		public object PropertyBag { get; } = new Dictionary<object, object>();

		internal void AddPartition(Partition p) { this.partitions[p.Id] = p; }

		/// <summary>Loads domain models (and the models they depend on) into the store's metadata, and their rules.</summary>
		public void LoadDomainModels(params Type[] domainModelTypes)
		{
			if (domainModelTypes == null) throw new ArgumentNullException("domainModelTypes");
			foreach (Type type in domainModelTypes)
			{
				if (type == null || IsLoaded(type)) continue;
				foreach (DependsOnDomainModelAttribute dep in type.GetCustomAttributes(typeof(DependsOnDomainModelAttribute), true))
					LoadDomainModels(dep.ExtendedDomainModelType);
				DomainModel model = (DomainModel)Activator.CreateInstance(type, this);
				this.domainModels[model.Id] = model;
				this.domainModelList.Add(model);
				this.DomainDataDirectory.Load(model);
				foreach (Type t in model.AllDomainModelTypes())
					if (typeof(Rule).IsAssignableFrom(t)) this.RuleManager.RegisterRule(t);
			}
		}

		private bool IsLoaded(Type type)
		{
			foreach (DomainModel m in this.domainModelList) if (m.GetType() == type) return true;
			return false;
		}

		public DomainModel GetDomainModel(Guid domainModelId) { DomainModel m; this.domainModels.TryGetValue(domainModelId, out m); return m; }
		public T GetDomainModel<T>() where T : DomainModel
		{
			foreach (DomainModel m in this.domainModelList) if (m is T) return (T)m;
			return null;
		}

		public IMonikerResolver FindMonikerResolver(Guid domainModelId)
		{
			IMonikerResolver r;
			this.monikerResolvers.TryGetValue(domainModelId, out r);
			return r;
		}

		public void AddMonikerResolver(Guid domainModelId, IMonikerResolver monikerResolver)
		{
			if (monikerResolver == null) throw new ArgumentNullException("monikerResolver");
			this.monikerResolvers[domainModelId] = monikerResolver;
		}

		public void RemoveMonikerResolver(Guid domainModelId) { this.monikerResolvers.Remove(domainModelId); }
		internal ICollection<IMonikerResolver> MonikerResolvers { get { return this.monikerResolvers.Values; } }

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(Store)) return this;
			return this.serviceProvider != null ? this.serviceProvider.GetService(serviceType) : null;
		}

		public void Dispose()
		{
			if (this.Disposed) return;
			this.ShuttingDown = true;
			while (this.TransactionManager.InTransaction) this.TransactionManager.CurrentTransaction.Rollback();
			this.Disposed = true;
			foreach (IMonikerResolver r in this.monikerResolvers.Values) { IDisposable d = r as IDisposable; if (d != null) d.Dispose(); }
			this.monikerResolvers.Clear();
		}

		#region Change engine used by elements, links and property handlers
		/// <summary>Every change needs an open transaction (undo/rollback replays are exempt).</summary>
		internal void CheckWrite()
		{
			if (this.Disposed) throw new ObjectDisposedException("Store");
			if (!this.InUndoRedoOrRollback && !this.TransactionActive)
				throw new InvalidOperationException("The store can only be changed inside a transaction.");
		}

		internal void RecordUndo(Action undo)
		{
			if (this.InUndoRedoOrRollback || !this.TransactionActive) return;
			this.TransactionManager.CurrentTransaction.undo.Add(undo);
		}

		/// <summary>Fires the rules for a change and queues the event raised after the top-level commit.</summary>
		internal void Notify(ElementEventArgs args)
		{
			if (this.InUndoRedoOrRollback || !this.TransactionActive) return;
			this.TransactionManager.CurrentTransaction.events.Add(args);
			this.RuleManager.Fire(args);
		}

		internal void AddElement(ModelElement element)
		{
			if (this.elements.ContainsKey(element.Id)) throw new InvalidOperationException("An element with id " + element.Id + " already exists.");
			this.elements[element.Id] = element;
			this.elementOrder.Add(element);
			this.deletedElements.Remove(element.Id);
			RecordUndo(delegate
			{
				this.elements.Remove(element.Id);
				// By reference: domain classes may override Equals (e.g. on a file path).
				this.elementOrder.RemoveAt(this.elementOrder.FindLastIndex(e => ReferenceEquals(e, element)));
				element.SetDeleted(true);
			});
		}

		internal void RemoveElement(ModelElement element)
		{
			int index = this.elementOrder.FindIndex(e => ReferenceEquals(e, element));
			if (index >= 0) this.elementOrder.RemoveAt(index);
			this.elements.Remove(element.Id);
			this.deletedElements[element.Id] = element;
			RecordUndo(delegate
			{
				this.deletedElements.Remove(element.Id);
				this.elements[element.Id] = element;
				this.elementOrder.Insert(Math.Min(Math.Max(index, 0), this.elementOrder.Count), element);
				element.SetDeleted(false);
			});
		}

		internal void AddPendingMoniker(ElementLink link, DomainRoleInfo role, Moniker moniker)
		{
			PendingMoniker pending = new PendingMoniker(link, role, moniker);
			this.pendingMonikers.Add(pending);
			RecordUndo(delegate { this.pendingMonikers.Remove(pending); });
		}

		internal void RunUndo(List<Action> undo)
		{
			this.undoDepth++;
			try { for (int i = undo.Count - 1; i >= 0; i--) undo[i](); }
			finally { this.undoDepth--; }
		}
		#endregion
	}

	public class Partition
	{
		public Partition(Store store) : this(store, Guid.NewGuid()) { }
		public Partition(Store store, Guid id)
		{
			if (store == null) throw new ArgumentNullException("store");
			this.Store = store;
			this.Id = id;
			this.ElementDirectory = new ElementDirectory(store, this);
			store.AddPartition(this);
		}
		public Guid Id { get; private set; }
		public Store Store { get; private set; }
		public DomainDataDirectory DomainDataDirectory { get { return this.Store.DomainDataDirectory; } }
		public ElementDirectory ElementDirectory { get; private set; }
		public ElementFactory ElementFactory { get { return this.Store.ElementFactory; } }
	}

	public class ElementDirectory
	{
		private readonly Store store;
		private readonly Partition partition;
		internal ElementDirectory(Store store, Partition partition) { this.store = store; this.partition = partition; }

		private IEnumerable<ModelElement> Elements()
		{
			foreach (ModelElement e in this.store.elementOrder)
				if (this.partition == null || e.Partition == this.partition) yield return e;
		}

		public ReadOnlyCollection<ModelElement> AllElements { get { return new List<ModelElement>(Elements()).AsReadOnly(); } }
		public int Count { get { int n = 0; foreach (ModelElement e in Elements()) n++; return n; } }

		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId) { return FindElements(domainClassId, true); }
		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId, bool includeDerivedClasses)
		{
			return FindElements(this.store.DomainDataDirectory.GetDomainClass(domainClassId), includeDerivedClasses);
		}
		public ReadOnlyCollection<ModelElement> FindElements(DomainClassInfo domainClass) { return FindElements(domainClass, true); }
		public ReadOnlyCollection<ModelElement> FindElements(DomainClassInfo domainClass, bool includeDerivedClasses)
		{
			List<ModelElement> list = new List<ModelElement>();
			foreach (ModelElement e in Elements())
			{
				DomainClassInfo c = e.GetDomainClass();
				if (c == domainClass || (includeDerivedClasses && c.IsDerivedFrom(domainClass))) list.Add(e);
			}
			return list.AsReadOnly();
		}
		public ReadOnlyCollection<T> FindElements<T>() where T : ModelElement { return FindElements<T>(true); }
		public ReadOnlyCollection<T> FindElements<T>(bool includeDerivedClasses) where T : ModelElement
		{
			List<T> list = new List<T>();
			foreach (ModelElement e in Elements())
				if (includeDerivedClasses ? e is T : e.GetType() == typeof(T)) list.Add((T)e);
			return list.AsReadOnly();
		}

		public ModelElement FindElement(Guid id)
		{
			ModelElement e;
			if (this.store.elements.TryGetValue(id, out e) && (this.partition == null || e.Partition == this.partition)) return e;
			return null;
		}
		public ModelElement GetElement(Guid id)
		{
			ModelElement e = FindElement(id);
			if (e == null) throw new ArgumentException("No element with id " + id, "id");
			return e;
		}
		public ModelElement FindDeletedElement(Guid id) { ModelElement e; this.store.deletedElements.TryGetValue(id, out e); return e; }
	}

	public class ElementFactory
	{
		/// <summary>Property id that, in a PropertyAssignment, gives the new element its Id.</summary>
		public static readonly Guid IdPropertyAssignment = new Guid("6b9eb6bd-1d3c-4a0c-9c2c-5b6e1a4a1d01");
		private readonly Store store;
		internal ElementFactory(Store store) { this.store = store; }

		public ModelElement CreateElement(Guid domainClassId, params PropertyAssignment[] propertyAssignments)
		{
			return CreateElement(this.store.DomainDataDirectory.GetDomainClass(domainClassId), propertyAssignments);
		}
		public ModelElement CreateElement(DomainClassInfo domainClass, params PropertyAssignment[] propertyAssignments)
		{
			if (domainClass == null) throw new ArgumentNullException("domainClass");
			return ModelOf(domainClass).CreateElement(this.store.DefaultPartition, domainClass.ImplementationClass, propertyAssignments ?? new PropertyAssignment[0]);
		}
		public ElementLink CreateElementLink(DomainRelationshipInfo relationship, params RoleAssignment[] roleAssignments)
		{
			return CreateElementLink(relationship, roleAssignments, null);
		}
		public ElementLink CreateElementLink(DomainRelationshipInfo relationship, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (relationship == null) throw new ArgumentNullException("relationship");
			Partition partition = this.store.DefaultPartition;
			foreach (RoleAssignment r in roleAssignments) if (r.RolePlayer != null) { partition = r.RolePlayer.Partition; break; }
			return ModelOf(relationship).CreateElementLink(partition, relationship.ImplementationClass, roleAssignments, propertyAssignments ?? new PropertyAssignment[0]);
		}
		private DomainModel ModelOf(DomainClassInfo c)
		{
			DomainModel m = c.DomainModel != null ? c.DomainModel.DomainModel : null;
			return m ?? this.store.GetDomainModel(CoreDomainModel.DomainModelId);
		}
	}

	public class TransactionManager
	{
		private readonly Store store;
		internal Transaction current;
		internal TransactionManager(Store store) { this.store = store; }

		public Store Store { get { return this.store; } }
		public bool InTransaction { get { return this.current != null; } }
		public Transaction CurrentTransaction { get { return this.current; } }
		public Transaction BeginTransaction() { return BeginTransaction(string.Empty, false); }
		public Transaction BeginTransaction(string transactionName) { return BeginTransaction(transactionName, false); }
		public Transaction BeginTransaction(string transactionName, bool isSerializing)
		{
			if (this.store.Disposed) throw new ObjectDisposedException("Store");
			Transaction t = new Transaction(this, this.current, transactionName, isSerializing);
			this.current = t;
			return t;
		}
	}

	public class Transaction : IDisposable
	{
		private readonly TransactionManager manager;
		private readonly bool ownSerializing;
		internal readonly List<Action> undo = new List<Action>();
		internal readonly List<ElementEventArgs> events = new List<ElementEventArgs>();
		internal readonly Queue<KeyValuePair<RuleManager.Entry, ElementEventArgs>> localRules = new Queue<KeyValuePair<RuleManager.Entry, ElementEventArgs>>();
		internal readonly Queue<KeyValuePair<RuleManager.Entry, ElementEventArgs>> topLevelRules = new Queue<KeyValuePair<RuleManager.Entry, ElementEventArgs>>();

		internal Transaction(TransactionManager manager, Transaction parent, string name, bool isSerializing)
		{
			this.manager = manager;
			this.Parent = parent;
			this.Name = name;
			this.ownSerializing = isSerializing;
			this.IsActive = true;
			this.Context = new TransactionContext();
		}

		public string Name { get; private set; }
		public Transaction Parent { get; private set; }
		public Store Store { get { return this.manager.Store; } }
		public bool IsActive { get; private set; }
		public bool IsNested { get { return this.Parent != null; } }
		/// <summary>
		/// SequenceNumber is always 0 here, unlike the modeling SDK, where each transaction gets
		/// its own number from the store.
		/// </summary>
		public int SequenceNumber { get { return 0; } }
		public TransactionContext Context { get; private set; }
		public Transaction TopLevelTransaction { get { Transaction t = this; while (t.Parent != null) t = t.Parent; return t; } }
		/// <summary>True while a serializing transaction is open in this transaction's chain (a load nested in an
		/// ordinary transaction makes the whole chain serializing), or when this one or a parent was begun serializing.</summary>
		public bool IsSerializing
		{
			get
			{
				if (this.IsActive)
					for (Transaction t = this.manager.current; t != null; t = t.Parent) if (t.ownSerializing) return true;
				return this.ownSerializing || (this.Parent != null && this.Parent.IsSerializing);
			}
		}
		public bool HasPendingChanges { get { return this.undo.Count > 0; } }

		public void Commit()
		{
			if (!this.IsActive) throw new InvalidOperationException("The transaction is not active.");
			if (this.manager.current != this) throw new InvalidOperationException("A nested transaction is still open.");
			Store store = this.Store;
			// A rule may roll the transaction back; the commit then has nothing left to do.
			RuleManager.Drain(this, this.localRules);
			if (!this.IsActive) return;
			if (this.ownSerializing || this.Parent == null) MonikerResolution.ResolvePending(store, this);
			RuleManager.Drain(this, this.localRules);
			if (this.Parent == null)
			{
				while (this.IsActive && (this.topLevelRules.Count > 0 || this.localRules.Count > 0))
				{
					RuleManager.Drain(this, this.topLevelRules);
					RuleManager.Drain(this, this.localRules);
				}
			}
			if (!this.IsActive) return;
			this.IsActive = false;
			this.manager.current = this.Parent;
			if (this.Parent != null)
			{
				this.Parent.undo.AddRange(this.undo);
				this.Parent.events.AddRange(this.events);
				while (this.topLevelRules.Count > 0) this.Parent.topLevelRules.Enqueue(this.topLevelRules.Dequeue());
			}
			else
			{
				store.EventManagerDirectory.Raise(this.events);
			}
		}

		public void Rollback()
		{
			if (!this.IsActive) throw new InvalidOperationException("The transaction is not active.");
			while (this.manager.current != this) this.manager.current.Rollback();
			this.Store.RunUndo(this.undo);
			this.undo.Clear();
			this.events.Clear();
			this.IsActive = false;
			this.manager.current = this.Parent;
		}

		public void Dispose()
		{
			if (this.IsActive) Rollback();
		}
	}

	public class TransactionContext
	{
		private readonly Dictionary<object, object> info = new Dictionary<object, object>();
		public IDictionary<object, object> ContextInfo { get { return this.info; } }
	}
}
