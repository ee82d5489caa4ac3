/*
 * Wraps EnvDTE project items as a tree that can be walked and searched. Each node keeps its
 * parent, and ProjectDir and ProjectGuid pass up through the parents until a project node answers.
 * Children are built on each read from the automation model's items, so the tree reflects the
 * solution's current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using ZalbeRia.VSDM.Utilities;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// A node of the solution hierarchy over Visual Studio's automation model: this class is a file or
    /// folder (an EnvDTE ProjectItem); <see cref="ProjectNode"/> and <see cref="SolutionNode"/> derive from it.
    /// </summary>
    public class HierarchyNode : IHierarchyNode
    {
        private readonly ProjectItem _item;

        /// <summary>
        /// The item may be null only for derived nodes, which override every member that reads it.
        /// </summary>
        internal HierarchyNode(SolutionManagerService manager, HierarchyNode parent, ProjectItem item)
        {
            Manager = manager;
            Parent = parent;
            _item = item;
        }

        internal SolutionManagerService Manager { get; private set; }

        public IHierarchyNode Parent { get; private set; }

        public virtual string Name
        {
            get { return _item.Name; }
        }

        public virtual string Path
        {
            // EnvDTE numbers FileNames from 1, so this is the item's first file.
            get { return _item.FileNames[1]; }
        }

        public virtual string ProjectDir
        {
            get { return Parent.ProjectDir; }
        }

        public virtual Guid ProjectGuid
        {
            get { return Parent.ProjectGuid; }
        }

        public virtual IEnumerable<IHierarchyNode> Children
        {
            // Lazy and rebuilt on each enumeration, so the same item gives a new node object every
            // time.
            get { return ChildrenOf(_item.ProjectItems); }
        }

        public bool HasChildren
        {
            // Any stops at the first child, so only one node is built.
            get { return Children.Any(); }
        }

        public virtual bool IsProject
        {
            get { return false; }
        }

        public virtual bool IsSolutionItemsFolder
        {
            get { return false; }
        }

        public IProjectNode CastToProjectNode()
        {
            return this as IProjectNode;
        }

        /// <summary>
        /// This node or the first descendant (depth first) matching the predicate.
        /// </summary>
        public IHierarchyNode RecursiveFind(Predicate<IHierarchyNode> predicate)
        {
            if (predicate(this))
            {
                return this;
            }

            // Pre-order, depth first: the first match in document order wins, and later siblings
            // are not visited.
            foreach (var child in Children)
            {
                var found = child.RecursiveFind(predicate);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public void RecursiveForEach(Action<IHierarchyNode> action)
        {
            action(this);
            foreach (var child in Children)
            {
                child.RecursiveForEach(action);
            }
        }

        public IHierarchyNode RecursiveFindByPath(string path)
        {
            // Nodes without a path, such as solution folders, are skipped instead of being
            // compared.
            return RecursiveFind(n => !string.IsNullOrEmpty(n.Path) && Utils.IsSamePath(n.Path, path));
        }

        /// <summary>
        /// Nodes of project items: the sub-project of a solution folder item, else a file or folder node.
        /// </summary>
        internal IEnumerable<IHierarchyNode> ChildrenOf(ProjectItems items)
        {
            // No items gives no children.
            if (items == null)
            {
                yield break;
            }

            foreach (ProjectItem item in items)
            {
                // An item with a SubProject is a project nested in a solution folder, so it
                // becomes a ProjectNode with this node as its parent.
                if (item.SubProject != null)
                {
                    yield return new ProjectNode(Manager, this, item.SubProject);
                }
                else
                {
                    yield return new HierarchyNode(Manager, this, item);
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
