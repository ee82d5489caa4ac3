using System;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Kind of a project reference
    /// </summary>
    public enum ReferenceType
    {
        /// <summary>
        /// Reference to another project of the solution
        /// </summary>
        Project = 0,
        /// <summary>
        /// Same as <see cref="Project"/>
        /// </summary>
        ProjectReference = Project,
        /// <summary>
        /// Reference to an assembly
        /// </summary>
        Assembly = 1,
        /// <summary>
        /// Reference to a file (binary to deploy or copy)
        /// </summary>
        File = 2
    }

    /// <summary>
    /// A reference of a project: another project, an assembly or a file
    /// </summary>
    public interface IProjectReference
    {
        /// <summary>
        /// Kind of the reference
        /// </summary>
        ReferenceType Type { get; }

        /// <summary>
        /// Full path of the referenced file or assembly
        /// </summary>
        string FullPath { get; }

        /// <summary>
        /// Strong name of the referenced assembly
        /// </summary>
        string StrongName { get; }

        /// <summary>
        /// Version of the referenced assembly
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Guid of the referenced project
        /// </summary>
        Guid ReferencedProjectGuid { get; }

        /// <summary>
        /// Unique name of the referenced project
        /// </summary>
        string ReferencedProjectUniqueName { get; }
    }
}
