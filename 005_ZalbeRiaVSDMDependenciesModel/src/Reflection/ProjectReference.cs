namespace ZalbeRia.VSDM.Reflection
{
    using System;

    /// <summary>
    /// A reference returned by a reference walk: a project, an assembly or a file
    /// (the data object behind <see cref="IProjectReference"/>).
    /// </summary>
    public class ProjectReference : IProjectReference
    {
        /// <summary>Gets or sets the kind of the reference.</summary>
        public ReferenceType Type { get; set; }

        /// <summary>Gets or sets the full path of the referenced file or assembly.</summary>
        public string FullPath { get; set; }

        /// <summary>Gets or sets the strong name of the referenced assembly.</summary>
        public string StrongName { get; set; }

        /// <summary>Gets or sets the version of the referenced assembly.</summary>
        public string Version { get; set; }

        /// <summary>Gets or sets the Guid of the referenced project.</summary>
        public Guid ReferencedProjectGuid { get; set; }

        /// <summary>Gets or sets the unique name of the referenced project.</summary>
        public string ReferencedProjectUniqueName { get; set; }

        /// <summary>
        /// Two references are equal when they have the same kind, path, project and strong name, so a
        /// walk that reaches a file twice returns it once.
        /// </summary>
        public override bool Equals(object obj)
        {
            ProjectReference other = obj as ProjectReference;
            return other != null && other.Type == Type && other.ReferencedProjectGuid == ReferencedProjectGuid
                && string.Equals(other.FullPath, FullPath, StringComparison.OrdinalIgnoreCase)
                && string.Equals(other.StrongName, StrongName, StringComparison.Ordinal);
        }

        /// <summary>
        /// Hash code matching <see cref="Equals"/>.
        /// </summary>
        public override int GetHashCode()
        {
            return Type.GetHashCode() ^ ReferencedProjectGuid.GetHashCode() ^ (FullPath == null ? 0 : FullPath.ToUpperInvariant().GetHashCode());
        }

        /// <summary>
        /// The path, or the project name.
        /// </summary>
        public override string ToString()
        {
            return FullPath ?? ReferencedProjectUniqueName;
        }
    }
}
