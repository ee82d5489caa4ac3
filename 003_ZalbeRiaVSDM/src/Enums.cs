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
        Private = 1
    }

    /// <summary>
    /// Binary reference scope for deployment. Until a stable nuget solution for publishing binaries
    /// is available
    /// </summary>
    [Flags]
    public enum ReferenceScope
    {
        /// <summary>
        /// No references
        /// </summary>
        None = 0,
        /// <summary>
        /// All Compile binaries
        /// </summary>
        Compilation = 1,
        /// <summary>
        /// All Runtime Binaries
        /// </summary>
        Runtime = 2,
        /// <summary>
        /// All Publish time binaries
        /// </summary>
        Publish = 4,
        /// <summary>
        /// All binaries no matter the scope
        /// </summary>
        All = 255
    }
}
