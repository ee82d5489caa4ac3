// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: element groups and their prototypes (toolbox items, drag and drop, merge), closure filters and the
// element walker types the generated closures implement.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling
{
	public abstract class ProtoElementBase
	{
		protected ProtoElementBase(Guid domainClassId) { this.DomainClassId = domainClassId; this.ElementId = Guid.NewGuid(); }
		public Guid DomainClassId { get; private set; }
		public Guid ElementId { get; protected set; }
	}

	[Serializable]
	public class ProtoElement : ProtoElementBase
	{
		public ProtoElement(ModelElement element) : base(element.GetDomainClass().Id) { this.ElementId = element.Id; }
		public ProtoElement(Guid domainClassId) : base(domainClassId) { }
	}

	public class ElementGroupContext
	{
		private readonly Dictionary<object, object> info = new Dictionary<object, object>();
		public IDictionary<object, object> ContextInfo { get { return this.info; } }
	}

	/// <summary>A set of elements (roots and the links among them) to be copied or merged.</summary>
	public class ElementGroup
	{
		private readonly List<ModelElement> roots = new List<ModelElement>();
		private readonly List<ModelElement> elements = new List<ModelElement>();

		public ElementGroup(Partition partition) { if (partition == null) throw new ArgumentNullException("partition"); this.Partition = partition; }
		public ElementGroup(Store store) : this(store.DefaultPartition) { }
		public ElementGroup(Store store, IEnumerable<ModelElement> elements) : this(store.DefaultPartition) { foreach (ModelElement e in elements) AddGraph(e, true); }

		public Partition Partition { get; private set; }
		public Store Store { get { return this.Partition.Store; } }
		public ReadOnlyCollection<ModelElement> RootElements { get { return this.roots.AsReadOnly(); } }
		public ReadOnlyCollection<ModelElement> Elements { get { return this.elements.AsReadOnly(); } }
		public ElementGroupContext ElementGroupContext { get; } = new ElementGroupContext();

		public void Add(ModelElement element) { if (element != null && !this.elements.Contains(element)) this.elements.Add(element); }
		public void AddRange(IEnumerable<ModelElement> elements) { foreach (ModelElement e in elements) Add(e); }
		public bool Remove(ModelElement element) { this.roots.Remove(element); return this.elements.Remove(element); }
		public bool Contains(ModelElement element) { return this.elements.Contains(element); }

		/// <summary>Adds the element and everything it embeds (links and children).</summary>
		public void AddGraph(ModelElement element, bool isRoot)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (isRoot && !this.roots.Contains(element)) this.roots.Add(element);
			if (this.elements.Contains(element)) return;
			Add(element);
			foreach (ElementLink link in element.LinksSnapshot())
				if (link.GetDomainRelationship().IsEmbedding && link.GetPlayer(0) == element)
				{
					Add(link);
					AddGraph(link.GetPlayer(1), false);
				}
		}

		public ElementGroupPrototype CreatePrototype() { return new ElementGroupPrototype(this); }
		/// <summary>
		/// The rootElement argument is ignored in this stub, so it builds the same prototype as the
		/// overload without it, using the group's own roots; the SDK's overload makes the given
		/// element the prototype's root.
		/// </summary>
		public ElementGroupPrototype CreatePrototype(ModelElement rootElement) { return new ElementGroupPrototype(this); }
	}

	/// <summary>Description of an element group (domain classes of its roots and elements), e.g. behind a toolbox item.</summary>
	[Serializable]
	public class ElementGroupPrototype
	{
		public static readonly string Format = "Microsoft.VisualStudio.Modeling.ElementGroupPrototype";
		private readonly List<ProtoElementBase> roots = new List<ProtoElementBase>();
		private readonly List<ProtoElementBase> elements = new List<ProtoElementBase>();

		public ElementGroupPrototype(ElementGroup group)
		{
			foreach (ModelElement e in group.Elements)
			{
				// In this stub each element, links included, becomes a ProtoElement that holds
				// only its domain class id and its element id, with no property values; the SDK's
				// prototype also records property values, so new elements can be built from it on
				// merge.
				ProtoElement p = new ProtoElement(e);
				this.elements.Add(p);
				if (group.RootElements.Contains(e)) this.roots.Add(p);
			}
			this.SourceContext = group.ElementGroupContext;
		}

		public ElementGroupPrototype(Partition partition, IEnumerable<ModelElement> rootElements)
		{
			ElementGroup g = new ElementGroup(partition);
			foreach (ModelElement e in rootElements) g.AddGraph(e, true);
			foreach (ProtoElementBase p in new ElementGroupPrototype(g).elements) this.elements.Add(p);
			foreach (ProtoElementBase p in this.elements) foreach (ModelElement e in g.RootElements) if (e.Id == p.ElementId) this.roots.Add(p);
			this.SourceContext = g.ElementGroupContext;
		}

		public ReadOnlyCollection<ProtoElementBase> RootProtoElements { get { return this.roots.AsReadOnly(); } }
		public ReadOnlyCollection<ProtoElementBase> ProtoElements { get { return this.elements.AsReadOnly(); } }
		[NonSerialized] private ElementGroupContext sourceContext;
		public ElementGroupContext SourceContext { get { return this.sourceContext; } private set { this.sourceContext = value; } }
	}

	public class MergeAbortedException : Exception
	{
		public MergeAbortedException() : base("The merge was aborted.") { }
		public MergeAbortedException(string message) : base(message) { }
	}

	/// <summary>Merge of an element group into a target element (calls the target's merge overrides).</summary>
	public class ElementOperations
	{
		public ElementOperations(IServiceProvider serviceProvider, Partition partition)
		{
			this.ServiceProvider = serviceProvider;
			this.Partition = partition;
		}
		public IServiceProvider ServiceProvider { get; private set; }
		public Partition Partition { get; private set; }

		public virtual bool CanMerge(ModelElement targetElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (targetElement == null || elementGroupPrototype == null) return false;
			foreach (ProtoElementBase root in elementGroupPrototype.RootProtoElements)
				if (!targetElement.CallCanMerge(root, elementGroupPrototype)) return false;
			return elementGroupPrototype.RootProtoElements.Count > 0;
		}

		/// <summary>Relates each root of the group to the target, then lets each merged root configure itself.</summary>
		public virtual void MergeElementGroup(ModelElement targetElement, ElementGroup elementGroup)
		{
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			if (elementGroup == null) throw new ArgumentNullException("elementGroup");
			foreach (ModelElement root in elementGroup.RootElements) targetElement.CallMergeRelate(root, elementGroup);
			foreach (ModelElement root in elementGroup.RootElements) root.CallMergeConfigure(elementGroup);
		}
	}

	public interface IElementVisitor
	{
		void StartTraverse(ElementWalker walker);
		bool Visit(ElementWalker walker, ModelElement element);
		void EndTraverse(ElementWalker walker);
	}

	public interface IElementVisitorFilter
	{
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);
		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	/// <summary>Combines filters: the first definite answer wins.</summary>
	public class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();
		public void AddFilter(IElementVisitorFilter filter) { AddFilter(filter, false); }
		public void AddFilter(IElementVisitorFilter filter, bool insertAtFront)
		{
			if (filter == null) throw new ArgumentNullException("filter");
			if (insertAtFront) this.filters.Insert(0, filter); else this.filters.Add(filter);
		}
		public ReadOnlyCollection<IElementVisitorFilter> Filters { get { return this.filters.AsReadOnly(); } }

		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return Combine(delegate(IElementVisitorFilter f) { return f.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship); });
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return Combine(delegate(IElementVisitorFilter f) { return f.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer); });
		}

		private VisitorFilterResult Combine(Func<IElementVisitorFilter, VisitorFilterResult> ask)
		{
			VisitorFilterResult result = VisitorFilterResult.DoNotCare;
			foreach (IElementVisitorFilter f in this.filters)
			{
				VisitorFilterResult r = ask(f);
				if (r == VisitorFilterResult.Never) return r;
				if (r == VisitorFilterResult.Yes) result = r;
				else if (result == VisitorFilterResult.DoNotCare && r != VisitorFilterResult.DoNotCare) result = r;
			}
			return result;
		}
	}

	/// <summary>Walks elements along their links, asking the filter which relationships and role players to follow.</summary>
	public class ElementWalker
	{
		private readonly HashSet<ModelElement> visited = new HashSet<ModelElement>();
		public ElementWalker(IElementVisitor visitor, IElementVisitorFilter filter)
		{
			this.Visitor = visitor;
			this.Filter = filter;
		}
		public IElementVisitor Visitor { get; private set; }
		public IElementVisitorFilter Filter { get; private set; }

		public void DoTraverse(ModelElement element) { DoTraverse(new ModelElement[] { element }); }
		public void DoTraverse(IEnumerable<ModelElement> elements)
		{
			this.visited.Clear();
			if (this.Visitor != null) this.Visitor.StartTraverse(this);
			foreach (ModelElement e in elements) Walk(e);
			if (this.Visitor != null) this.Visitor.EndTraverse(this);
		}

		private void Walk(ModelElement element)
		{
			if (element == null || !this.visited.Add(element)) return;
			if (this.Visitor != null && !this.Visitor.Visit(this, element)) return;
			foreach (ElementLink link in element.LinksSnapshot())
			{
				DomainRelationshipInfo rel = link.GetDomainRelationship();
				for (int order = 0; order < 2; order++)
				{
					if (link.GetPlayer(order) != element) continue;
					DomainRoleInfo sourceRole = rel.RoleAt(order);
					if (this.Filter != null && this.Filter.ShouldVisitRelationship(this, element, sourceRole, rel, link) != VisitorFilterResult.Yes) continue;
					Walk(link);
					DomainRoleInfo targetRole = rel.RoleAt(1 - order);
					ModelElement target = link.GetPlayer(1 - order);
					if (this.Filter == null || this.Filter.ShouldVisitRolePlayer(this, element, link, targetRole, target) == VisitorFilterResult.Yes) Walk(target);
				}
			}
		}
	}
}
