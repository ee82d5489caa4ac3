using System;
using System.ComponentModel.Design;
using System.Resources;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Base ToolWindow for the Model Explorer
    /// </summary>
    internal abstract class VisualStudioDependenciesManagerExplorerToolWindowBase : ModelExplorerToolWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudioDependenciesManagerExplorerToolWindowBase"/> class.
        /// </summary>
        /// <param name="serviceProvider">Service Provider.</param>
        protected VisualStudioDependenciesManagerExplorerToolWindowBase(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        /// <summary>
        /// Gets caption to be shown on the tool window.
        /// </summary>
        public override string WindowTitle
        {
            get
            {
                // The title comes from the domain model's resources, so it follows the UI culture
                // of the resource manager.
                ResourceManager resources = VisualStudioDependenciesManagerDomainModel.SingletonResourceManager;
                return resources.GetString("ModelExplorerTitle");
            }
        }

        /// <summary>
        /// Gets resource ID for tool window bitmap.
        /// </summary>
        protected override int BitmapResource
        {
            // Resource id of the tool window bitmap strip; BitmapIndex picks the first image in
            // it.
            get { return 104; }
        }

        /// <summary>
        /// Gets index for tool window bitmap.
        /// </summary>
        protected override int BitmapIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// Return a new instance of VisualStudioDependenciesManagerExplorer
        /// </summary>
        /// <returns>Generated VisualStudioDependenciesManagerExplorer instance.</returns>
        protected override ModelExplorerTreeContainer CreateTreeContainer()
        {
            // Each tool window creates its own explorer tree bound to this window.
            return new VisualStudioDependenciesManagerExplorer(this);
        }

        /// <summary>
        /// Performs actions that are required when the selection changes.
        /// </summary>
        /// <param name="e">Event parameters</param>
        protected override void OnSelectionChanged(EventArgs e)
        {
            // The base handler runs first so that PrimarySelection already reflects the new
            // selection.
            base.OnSelectionChanged(e);

            // Set F1 keyword to point to selected object if there is a selected object
            // and the help keyword helper is registered (in the constructor for DomainModel)
            if (VisualStudioDependenciesManagerHelpKeywordHelper.Instance != null)
            {
                var modelElement = this.PrimarySelection as ModelElement;
                if (modelElement != null)
                {
                    // GetKeyWord
                    var keyWord = VisualStudioDependenciesManagerHelpKeywordHelper.Instance.GetHelpKeyword(modelElement);

                    // Register the F1 keyword for current tool window.
                    if (!string.IsNullOrEmpty(keyWord) && this.SelectionHelpService != null)
                    {
                        // The keyword is registered only when the helper exists and the help
                        // service is available; an empty keyword is never registered.
                        this.SelectionHelpService.AddContextAttribute(string.Empty, keyWord, HelpKeywordType.F1Keyword);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Defines tool window.
    /// </summary>
    [Guid("c8f603f8-2461-4a7c-82fe-d3bd101c68cd")]
    internal class VisualStudioDependenciesManagerExplorerToolWindow : VisualStudioDependenciesManagerExplorerToolWindowBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudioDependenciesManagerExplorerToolWindow"/> class.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        public VisualStudioDependenciesManagerExplorerToolWindow(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
