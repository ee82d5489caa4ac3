using System;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Interface defining a generic tree view to be AttachedPropertiesPage under a tab or in a dialog
    /// </summary>
    public interface IRepositoryTreeView
    {
        /// <summary>
        /// Fired when selected model changes
        /// </summary>
        event EventHandler<ModelSelectedEventArgs> ModelSelected;

        /// <summary>
        /// Initializes the visible properties of the repository tree.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="asmref">The assembly name of the calling assembly.</param>
        void Initialize(IServiceProvider serviceProvider, System.Reflection.AssemblyName asmref);
    }
}
