using ZalbeRia.VSDM.VisualStudio;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Updates the ClickOnce manifest of a published project before its files are sent to the ClickOnce repository
    /// </summary>
    public interface IManifestUpdater
    {
        /// <summary>
        /// Project being published
        /// </summary>
        IProjectNode Project { get; }

        /// <summary>
        /// True when the project has been published and its manifest can be updated
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Name of the ClickOnce application
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// 3 part version number of the published application
        /// </summary>
        string ApplicationVersion { get; set; }

        /// <summary>
        /// Local folder holding the published application files
        /// </summary>
        string ApplicationFolder { get; }

        /// <summary>
        /// Opens the application manifest for update
        /// </summary>
        void OpenManifest();

        /// <summary>
        /// Adds a file to the manifest
        /// </summary>
        /// <param name="fileName">full path of the file</param>
        void AddFileReference(string fileName);

        /// <summary>
        /// Adds an assembly (dependency) to the manifest
        /// </summary>
        /// <param name="fileName">full path of the assembly</param>
        void AddAssemblyReference(string fileName);

        /// <summary>
        /// Saves (and signs) the updated manifest
        /// </summary>
        void Save();

        /// <summary>
        /// Removes the local published files once they are on the ClickOnce repository
        /// </summary>
        void ClearLocalFolder();
    }
}
