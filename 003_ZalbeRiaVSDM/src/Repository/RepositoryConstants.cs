namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Public constant fields that define the package's name and extension.
    /// </summary>
    public static class RepositoryConstants
    {
        /// <summary>
        /// Package Extension
        /// </summary>
        public const string PackageExtension = "x";

        /// <summary>
        /// Package Name without an extension
        /// </summary>
        public const string PackageNameWithoutExtension = "models";
    }
}
