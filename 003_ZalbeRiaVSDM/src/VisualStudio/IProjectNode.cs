using System;
using System.Collections.Generic;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// A project of the Visual Studio solution (a solution folder is a project too)
    /// </summary>
    public interface IProjectNode : IHierarchyNode
    {
        /// <summary>
        /// Unique name of the project in the solution
        /// </summary>
        string UniqueName { get; }

        /// <summary>
        /// Default namespace of the project
        /// </summary>
        string Namespace { get; set; }

        /// <summary>
        /// Full path of the project output (assembly) for the current configuration
        /// </summary>
        string OutputFileName { get; }

        /// <summary>
        /// True when the project is unloaded
        /// </summary>
        bool IsUnloaded { get; }

        /// <summary>
        /// True for a web site project
        /// </summary>
        bool IsWebProject { get; }

        /// <summary>
        /// True when other projects can reference this one (its output is a library)
        /// </summary>
        bool IsReferancable { get; }

        /// <summary>
        /// References of the project (projects and assemblies)
        /// </summary>
        IEnumerable<IProjectReference> References { get; }

        /// <summary>
        /// Adds a reference to another project
        /// </summary>
        void AddProjectReference(IProjectNode project);

        /// <summary>
        /// Adds a reference to the project of the solution identified by <paramref name="projectGuid"/>
        /// </summary>
        void AddProjectReference(Guid projectGuid);

        /// <summary>
        /// Adds a reference to an assembly
        /// </summary>
        /// <param name="assemblyPath">path or name of the assembly</param>
        /// <param name="version">version of the assembly</param>
        void AddAssemblyReference(string assemblyPath, string version);

        /// <summary>
        /// Removes the reference named <paramref name="name"/> (project name, or assembly path)
        /// </summary>
        void RemoveReference(string name);

        /// <summary>
        /// Adds (or removes, when <paramref name="delete"/>) the InternalsVisibleTo attribute naming <paramref name="project"/>
        /// </summary>
        void SetInternalsVisibleAttribute(IProjectNode project, bool delete);

        /// <summary>
        /// Adds an existing project file under this (folder) project
        /// </summary>
        IProjectNode AddExistingProject(string projectFileName);

        /// <summary>
        /// Adds a new item named <paramref name="name"/> copied from <paramref name="templateFile"/>
        /// </summary>
        IHierarchyNode AddFromTemplate(string templateFile, string name);

        /// <summary>
        /// Adds the file <paramref name="fileName"/> with <paramref name="content"/> to the project
        /// </summary>
        IHierarchyNode AddFile(string fileName, string content);

        /// <summary>
        /// Opens an item of the project in its editor
        /// </summary>
        void OpenItem(IHierarchyNode item);

        /// <summary>
        /// Selects the node in the solution explorer
        /// </summary>
        void Select(IServiceProvider serviceProvider);

        /// <summary>
        /// Removes the project from the solution
        /// </summary>
        void Remove();
    }
}
