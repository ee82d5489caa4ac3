using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Command handlers of the VisualStudioDependenciesManager designer; the package creates the command set and
    /// calls Initialize, which adds the commands to its menu command service.
    /// </summary>
    internal abstract partial class VisualStudioDependenciesManagerCommandSetBase : CommandSet
    {
        /// <summary>
        /// Constructs a new VisualStudioDependenciesManagerCommandSetBase.
        /// </summary>
        protected VisualStudioDependenciesManagerCommandSetBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Provide the menu commands that this command set handles
        /// </summary>
        protected override IList<MenuCommand> GetMenuCommands()
        {
            // Get the standard commands
            IList<MenuCommand> commands = base.GetMenuCommands();

            MenuCommand menuCommand = new MenuCommand(new EventHandler(OnMenuViewModelExplorer), Constants.ViewVisualStudioDependenciesManagerExplorerCommand);
            commands.Add(menuCommand);

            // Validate and Validate All, run by the base command set
            menuCommand = new DynamicStatusMenuCommand(new EventHandler(OnStatusValidate), new EventHandler(OnMenuValidate), CommonModelingCommands.Validate);
            commands.Add(menuCommand);
            menuCommand = new DynamicStatusMenuCommand(new EventHandler(OnStatusValidate), new EventHandler(OnMenuValidateModel), CommonModelingCommands.ValidateAll);
            commands.Add(menuCommand);

            return commands;
        }

        /// <summary>
        /// Shows the model explorer, filled with the current document's model.
        /// </summary>
        internal virtual void OnMenuViewModelExplorer(object sender, EventArgs e)
        {
            VisualStudioDependenciesManagerExplorerToolWindow explorer = this.VisualStudioDependenciesManagerExplorerToolWindow;
            if (explorer != null)
            {
                ModelingDocData docData = this.CurrentDocData;
                explorer.TreeContainer.Populate(docData != null ? docData.Store : null);
                IVsWindowFrame frame = explorer.Frame as IVsWindowFrame;
                if (frame != null)
                {
                    ErrorHandler.ThrowOnFailure(frame.Show());
                }
            }
        }

        /// <summary>
        /// Returns the explorer tool window.
        /// </summary>
        protected VisualStudioDependenciesManagerExplorerToolWindow VisualStudioDependenciesManagerExplorerToolWindow
        {
            get
            {
                VisualStudioDependenciesManagerExplorerToolWindow explorerWindow = null;
                ModelingPackage package = this.ServiceProvider.GetService(typeof(Microsoft.VisualStudio.Shell.Package)) as ModelingPackage;
                if (package != null)
                {
                    explorerWindow = package.GetToolWindow(typeof(VisualStudioDependenciesManagerExplorerToolWindow), true) as VisualStudioDependenciesManagerExplorerToolWindow;
                }
                return explorerWindow;
            }
        }

        /// <summary>
        /// Returns the currently focused document view.
        /// </summary>
        protected VisualStudioDependenciesManagerDocView CurrentVisualStudioDependenciesManagerDocView
        {
            get { return this.CurrentModelingDocView as VisualStudioDependenciesManagerDocView; }
        }
    }
}
