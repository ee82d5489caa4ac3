using System;
using System.Windows.Forms;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// Access to the Visual Studio solution and its events
    /// </summary>
    public interface ISolutionManagerService
    {
        /// <summary>
        /// Raised when a project is added, removed or renamed, or a project reference is added or removed
        /// </summary>
        event EventHandler<ProjectChangedEventArg> ProjectChanged;

        /// <summary>
        /// Raised when the active configuration changes
        /// </summary>
        event EventHandler ConfigurationChanged;

        /// <summary>
        /// The opened solution
        /// </summary>
        ISolutionNode CurrentSolution { get; }

        /// <summary>
        /// Active configuration name (Debug, Release...)
        /// </summary>
        string ConfigurationName { get; }

        /// <summary>
        /// The solution folder (project) holding the model file <paramref name="modelFileName"/>, null when not in the solution
        /// </summary>
        IProjectNode GetModelFolderNode(string modelFileName);

        /// <summary>
        /// True when the project is under the solution folder of the model <paramref name="modelFileName"/>
        /// </summary>
        bool IsProjectInModelUIHierarchy(string modelFileName, Guid projectGuid);

        /// <summary>
        /// Creates a project from a template in the solution folder <paramref name="solutionFolder"/>
        /// </summary>
        IProjectNode CreateProject(string solutionFolder, string projectName, string templateFile, string defaultNamespace);

        /// <summary>
        /// Opens a file in its editor
        /// </summary>
        void OpenFile(string fileName);

        /// <summary>
        /// Shows a message box
        /// </summary>
        void ShowMessageBox(string title, string message, string helpKeyword);

        /// <summary>
        /// Stops raising reference events for the project <paramref name="projectUniqueName"/> ("*" for every project)
        /// </summary>
        void DisableReferenceEventsOnProject(string projectUniqueName);

        /// <summary>
        /// Raises reference events again
        /// </summary>
        void EnableReferenceEventsOnProject();

        /// <summary>
        /// True when the dragged data are solution explorer items
        /// </summary>
        bool IsProjectItemDragged(IDataObject data);

        /// <summary>
        /// True when the dragged data are projects
        /// </summary>
        bool IsProjectDragged(IDataObject data);

        /// <summary>
        /// The solution explorer item dropped, null when none
        /// </summary>
        IHierarchyNode GetProjectItemDropped(IDataObject data);
    }
}
