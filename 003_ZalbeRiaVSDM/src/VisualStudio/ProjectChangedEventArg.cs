using System;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// What happened to a project
    /// </summary>
    public enum EventAction
    {
        /// <summary>Project added</summary>
        Add,
        /// <summary>Project removed</summary>
        Remove,
        /// <summary>Project renamed</summary>
        Rename,
        /// <summary>Reference added to the project</summary>
        AddReference,
        /// <summary>Reference removed from the project</summary>
        RemoveReference
    }

    /// <summary>
    /// Arguments of <see cref="ISolutionManagerService.ProjectChanged"/>
    /// </summary>
    public class ProjectChangedEventArg : EventArgs
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        public ProjectChangedEventArg(EventAction action, IHierarchyNode project, IProjectReference projectReference)
        {
            Action = action;
            Project = project;
            ProjectReference = projectReference;
        }

        /// <summary>
        /// What happened
        /// </summary>
        public EventAction Action { get; private set; }

        /// <summary>
        /// The changed project
        /// </summary>
        public IHierarchyNode Project { get; private set; }

        /// <summary>
        /// The reference added or removed (reference actions only)
        /// </summary>
        public IProjectReference ProjectReference { get; private set; }
    }
}
