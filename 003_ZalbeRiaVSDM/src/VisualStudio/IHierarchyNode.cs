using System;
using System.Collections.Generic;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// A node of the Visual Studio solution hierarchy (solution, folder, project or project item)
    /// </summary>
    public interface IHierarchyNode
    {
        /// <summary>
        /// Display name of the node
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Full path of the file (or project file) behind the node
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Folder of the project (of the solution for the solution node)
        /// </summary>
        string ProjectDir { get; }

        /// <summary>
        /// Guid of the project owning the node
        /// </summary>
        Guid ProjectGuid { get; }

        /// <summary>
        /// Parent node, null for the solution
        /// </summary>
        IHierarchyNode Parent { get; }

        /// <summary>
        /// Child nodes
        /// </summary>
        IEnumerable<IHierarchyNode> Children { get; }

        /// <summary>
        /// True when the node has child nodes
        /// </summary>
        bool HasChildren { get; }

        /// <summary>
        /// True when the node is a project
        /// </summary>
        bool IsProject { get; }

        /// <summary>
        /// True when the node is the "Solution Items" folder
        /// </summary>
        bool IsSolutionItemsFolder { get; }

        /// <summary>
        /// The project node behind this node, null when the node is not a project
        /// </summary>
        IProjectNode CastToProjectNode();

        /// <summary>
        /// First node (this one or below) matching <paramref name="predicate"/>, null when none
        /// </summary>
        IHierarchyNode RecursiveFind(Predicate<IHierarchyNode> predicate);

        /// <summary>
        /// Runs <paramref name="action"/> on this node and every node below
        /// </summary>
        void RecursiveForEach(Action<IHierarchyNode> action);

        /// <summary>
        /// Node (this one or below) whose file is <paramref name="path"/>, null when none
        /// </summary>
        IHierarchyNode RecursiveFindByPath(string path);
    }
}
