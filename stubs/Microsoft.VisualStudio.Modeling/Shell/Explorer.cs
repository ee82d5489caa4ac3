// Stand-in for the DSL modeling SDK (not served by any registry): the model explorer tool window and its tree. The
// tree lists the root elements of a store; Visual Studio would show it in a frame.
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>A tree of the elements of a store, from its root elements.</summary>
	public abstract class ModelExplorerTreeContainer : UserControl
	{
		private readonly IServiceProvider serviceProvider;
		private readonly TreeView treeView = new TreeView();

		protected ModelExplorerTreeContainer(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
			treeView.Dock = DockStyle.Fill;
			Controls.Add(treeView);
		}

		public IServiceProvider ServiceProvider { get { return serviceProvider; } }
		public TreeView ObjectModelBrowser { get { return treeView; } }

		protected abstract IElementVisitor CreateElementVisitor();
		protected virtual CommandID ContextMenuCommandId { get { return null; } }
		protected virtual Guid RootElementDomainClassId { get { return Guid.Empty; } }

		protected virtual IList FindRootElements(Store store)
		{
			return store.ElementDirectory.FindElements(RootElementDomainClassId);
		}

		/// <summary>The element of the selected node.</summary>
		public object PrimarySelection { get { return treeView.SelectedNode != null ? treeView.SelectedNode.Tag : null; } }

		/// <summary>Shows the root elements of a store (and, through the visitor, what they contain).</summary>
		public void Populate(Store store)
		{
			treeView.Nodes.Clear();
			if (store == null) return;
			IElementVisitor visitor = CreateElementVisitor();
			IList roots = FindRootElements(store);
			ExplorerElementVisitor explorerVisitor = visitor as ExplorerElementVisitor;
			if (explorerVisitor != null) explorerVisitor.Nodes = treeView.Nodes;
			foreach (ModelElement root in roots)
			{
				new ElementWalker(visitor, null).DoTraverse(root);
			}
		}
	}

	/// <summary>Adds a tree node for each element visited.</summary>
	public class ExplorerElementVisitor : IElementVisitor
	{
		public ExplorerElementVisitor(ModelExplorerTreeContainer container) { Container = container; }

		public ModelExplorerTreeContainer Container { get; private set; }
		internal TreeNodeCollection Nodes { get; set; }

		public virtual void StartTraverse(ElementWalker walker) { }

		public virtual bool Visit(ElementWalker walker, ModelElement element)
		{
			if (Nodes != null) Nodes.Add(new TreeNode(SerializationUtilities.GetElementName(element)) { Tag = element });
			return false;
		}

		public virtual void EndTraverse(ElementWalker walker) { }
	}

	/// <summary>The tool window showing a model explorer tree.</summary>
	public abstract class ModelExplorerToolWindow : ToolWindow
	{
		private ModelExplorerTreeContainer treeContainer;

		protected ModelExplorerToolWindow(IServiceProvider serviceProvider) : base(serviceProvider) { }

		protected abstract ModelExplorerTreeContainer CreateTreeContainer();

		public ModelExplorerTreeContainer TreeContainer
		{
			get
			{
				if (treeContainer == null)
				{
					treeContainer = CreateTreeContainer();
					treeContainer.ObjectModelBrowser.AfterSelect += delegate { OnSelectionChanged(EventArgs.Empty); };
				}
				return treeContainer;
			}
		}

		public override IWin32Window Window { get { return TreeContainer; } }

		public object PrimarySelection { get { return TreeContainer.PrimarySelection; } }

		/// <summary>The help service of the host, for F1 keywords of the selection.</summary>
		public IHelpService SelectionHelpService
		{
			get { return ServiceProvider != null ? ServiceProvider.GetService(typeof(IHelpService)) as IHelpService : null; }
		}

		public event EventHandler SelectionChanged;

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			EventHandler handler = SelectionChanged;
			if (handler != null) handler(this, e);
		}
	}
}
