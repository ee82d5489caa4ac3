using System;
namespace ZalbeRia.VSDM
{

    /// <summary>
    /// Visibility Enumeration
    /// </summary>
    public enum Visibility
    {
        /// <summary>
        /// Public models/plugins can be published in main VSDM models repository
        /// </summary>
        Public = 0,
        /// <summary>
        /// Private models can only be published on chosen repository
        /// </summary>
        Private = 1,
        /// <summary>
        /// Visible inside its own model only (value of the dependencies model's Visibility, kept for the by-value conversion)
        /// </summary>
        ExposedToModel = 2
    }

    /// <summary>
    /// Binary reference scope for deployment. Until a stable nuget solution for publishing binaries
    /// is available.
    /// A reference carries a set of flags; a walk in a given scope follows the references holding every flag of that
    /// scope, so a scope without flags (All) follows every reference.
    /// Same names and values as ZalbeRia.VSDM.DependenciesModel.ReferenceScope (converted by value).
    /// </summary>
    [Flags]
    public enum ReferenceScope
    {
        /// <summary>
        /// No references
        /// </summary>
        None = 0,
        /// <summary>
        /// No scope calculated
        /// </summary>
        Unknown = None,
        /// <summary>
        /// All binaries no matter the scope (no flag required)
        /// </summary>
        All = None,
        /// <summary>
        /// Same as <see cref="All"/>
        /// </summary>
        ALL_SCOPES = All,
        /// <summary>
        /// Same as <see cref="All"/>
        /// </summary>
        AllReferences = All,
        /// <summary>
        /// All Compile binaries: the source references the target at build time (project reference)
        /// </summary>
        Compilation = 1,
        /// <summary>
        /// Same as <see cref="Compilation"/>
        /// </summary>
        Outgoing = Compilation,
        /// <summary>
        /// Same as <see cref="Compilation"/>
        /// </summary>
        Build = Compilation,
        /// <summary>
        /// Same as <see cref="Compilation"/>: the references instantiated as Visual Studio project references
        /// </summary>
        Instantiation = Compilation,
        /// <summary>
        /// Same as <see cref="Compilation"/>
        /// </summary>
        ModelReferences = Compilation,
        /// <summary>
        /// Same as <see cref="Compilation"/>
        /// </summary>
        Solution = Compilation,
        /// <summary>
        /// All Runtime Binaries: shipped with (copied beside) the source
        /// </summary>
        Runtime = 2,
        /// <summary>
        /// Same as <see cref="Runtime"/>
        /// </summary>
        External = Runtime,
        /// <summary>
        /// Same as <see cref="Runtime"/>: what a ClickOnce deployment carries
        /// </summary>
        TransitiveDeploymentReferenceScope = Runtime,
        /// <summary>
        /// All Publish time binaries
        /// </summary>
        Publish = 4,
        /// <summary>
        /// The target needs the source (reverse dependency)
        /// </summary>
        Incoming = 8,
        /// <summary>
        /// Dependency found by reflection on the imported assemblies
        /// </summary>
        Topological = 16,
        /// <summary>
        /// Specification dependency
        /// </summary>
        Specification = 32,
        /// <summary>
        /// Installer run next by the publication root
        /// </summary>
        Next = 64,
        /// <summary>
        /// Walk option: from the publication root only, and the installers
        /// </summary>
        SCOPE_INSTALLERS = 128
    }
}
