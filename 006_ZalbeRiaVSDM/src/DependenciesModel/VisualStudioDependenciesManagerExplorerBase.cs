using System;
using System.Collections;
using System.ComponentModel.Design;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Explorer tree rooted on DependencyModel elements, whose nodes are displayed by
    /// ExplorerElementVisitor.
    /// </summary>
    internal abstract class VisualStudioDependenciesManagerExplorerBase : ModelExplorerTreeContainer
    {
        /// <summary>
        /// Creates a new VisualStudioDependenciesManagerExplorerBase instance.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        protected VisualStudioDependenciesManagerExplorerBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Creates the element visitor used to display nodes based on their type.
        /// </summary>
        /// <returns></returns>
        protected override IElementVisitor CreateElementVisitor()
        {
            return new ExplorerElementVisitor(this);
        }

        /// <summary>
        /// Gets the CommandID for the explorer context menu.
        /// </summary>
        protected override CommandID ContextMenuCommandId
        {
            get { return Constants.VisualStudioDependenciesManagerExplorerMenu; }
        }

        /// <summary>
        /// Gets the ID of the root element to display in explorer.
        /// </summary>
        protected override Guid RootElementDomainClassId
        {
            get { return DependencyModel.DomainClassId; }
        }

        /// <summary>
        /// Finds all root elements displayed in the Explorer (of type DependencyModel).
        /// </summary>
        /// <param name="store">Store</param>
        /// <returns>List of elements.</returns>
        protected override IList FindRootElements(Store store)
        {
            // Every DependencyModel in the store becomes a root node, so a store with none shows
            // an empty tree.
            return store.ElementDirectory.FindElements(this.RootElementDomainClassId);
        }
    }

    /// <summary>
    /// Visual Studio DependencyManager explorer.
    /// </summary>
    internal class VisualStudioDependenciesManagerExplorer : VisualStudioDependenciesManagerExplorerBase
    {
        /// <summary>
        /// Creates a new VisualStudio Dependencies Manager explorer instance.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        public VisualStudioDependenciesManagerExplorer(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
