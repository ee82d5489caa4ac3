namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using ZalbeRia.Candle.SystemModel.Dependencies;

	/// <summary>
	/// Shows the dependencies of an element (ShowDependenciesCommand): the tree of the references
	/// met by a <see cref="ReferenceWalker"/> over all scopes and configurations.
	/// </summary>
	public class ShowDependenciesForm : Form
	{
		private readonly TreeView tree = new TreeView();

		public ShowDependenciesForm(ModelElement element)
		{
			this.Text = "Dependencies";
			this.Width = 400;
			this.Height = 500;
			this.StartPosition = FormStartPosition.CenterParent;
			this.tree.Dock = DockStyle.Fill;
			this.Controls.Add(this.tree);
			if (element != null)
			{
				new ReferenceWalker(ReferenceScope.All, new ConfigurationMode("*")).Traverse(new TreeBuilder(this.tree.Nodes), element);
				this.tree.ExpandAll();
			}
		}

		/// <summary>The tree shown.</summary>
		public TreeView Tree
		{
			get { return this.tree; }
		}

		/// <summary>Adds a node per reference under the node of the element it was reached from; an element already shown is not walked again.</summary>
		private sealed class TreeBuilder : IReferenceVisitor
		{
			private readonly Stack<TreeNodeCollection> parents = new Stack<TreeNodeCollection>();
			private readonly HashSet<ModelElement> shown = new HashSet<ModelElement>();

			public TreeBuilder(TreeNodeCollection root)
			{
				this.parents.Push(root);
			}

			public bool Accept(ReferenceItem item)
			{
				if (item.Element == null || !this.shown.Add(item.Element))
				{
					return false;
				}
				TreeNode node = this.parents.Peek().Add(GetText(item.Element));
				this.parents.Push(node.Nodes);
				return true;
			}

			public void ExitElement(ReferenceItem item)
			{
				if (this.parents.Count > 1)
				{
					this.parents.Pop();
				}
			}

			private static string GetText(ModelElement element)
			{
				NamedElement named = element as NamedElement;
				string name = named != null ? named.Name : element.ToString();
				return string.Format("{0} ({1})", name, element.GetDomainClass().Name);
			}
		}
	}
}
