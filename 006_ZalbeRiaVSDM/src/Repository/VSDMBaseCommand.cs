using System;
using System.ComponentModel.Design;
using System.Reflection;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Base of the package's menu commands: a menu command of the VSDM command group whose status is
    /// computed by <see cref="OnQueryStatus"/> before each query and whose invocation runs <see cref="Execute"/>.
    /// </summary>
    public abstract class VSDMBaseCommand : OleMenuCommand
    {
        /// <summary>
        /// The command group shared with the designer's command set (and the .vsct file).
        /// </summary>
        public static readonly Guid CommandSetGuid = DependenciesModel.Constants.VisualStudioDependenciesManagerCommandSetGuid;

        /// <summary>
        /// Initializes a new instance of the <see cref="VSDMBaseCommand"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="commandId">The command id in the VSDM command group.</param>
        protected VSDMBaseCommand(IServiceProvider serviceProvider, int commandId)
            : base((sender, e) => ((VSDMBaseCommand)sender).Execute(), new CommandID(CommandSetGuid, commandId))
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            this.ServiceProvider = serviceProvider;
            this.BeforeQueryStatus += (sender, e) => this.OnQueryStatus();
        }

        /// <summary>
        /// Gets the service provider.
        /// </summary>
        protected IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Called when the command is invoked.
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// Called before each status query; sets Visible and Enabled.
        /// </summary>
        protected virtual void OnQueryStatus()
        {
        }

        /// <summary>
        /// Gets a service of the service provider.
        /// </summary>
        protected T GetService<T>() where T : class
        {
            return this.ServiceProvider.GetService<T>();
        }

        /// <summary>
        /// Reads a selection property of the command set (CurrentSelection, SingleSelection, CurrentDocData...);
        /// null without a command set.
        /// </summary>
        /// <param name="commandSet">The command set.</param>
        /// <param name="propertyName">Name of the property.</param>
        protected object CurrentSelection(CommandSet commandSet, string propertyName)
        {
            if (commandSet == null)
            {
                return null;
            }

            PropertyInfo property = typeof(CommandSet).GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return property == null ? null : property.GetValue(commandSet, null);
        }
    }
}
