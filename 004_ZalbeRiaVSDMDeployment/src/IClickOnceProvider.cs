using System;
using System.IO;
using System.ServiceModel;
using System.Collections.Generic;
using System.Security.Principal;

namespace ZalbeRia.VSDM.Deployment
{
    /// <summary>
    /// Interface used to get an update version for an application
    /// </summary>
    public interface IClickOnceProvider
    {
        /// <summary>
        /// Gets the applications list with versioning info.
        /// </summary>
        /// <value>The applications list.</value>
        Dictionary<string, Dictionary<Version, ClickOnceManifestData>> Applications { get; }

        /// <summary>
        /// Saves the model.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        /// <param name="applicationVersion">The model version.</param>
        /// <param name="fileName">Name of the file.</param>
        void Save(string applicationName, string applicationVersion, string temporaryLocalFileName, string fileName);

        /// <summary>
        /// Saves the application info.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        /// <param name="status">The status.</param>
        void SaveApplicationInfo(string applicationName, string applicationVersion, string status);

        /// <summary>
        /// Updates the manifest info.
        /// </summary>
        /// <param name="manifest">The manifest.</param>
        void UpdateManifestInfo(ClickOnceManifestData manifest);
        
        /// <summary>
        /// Gets the model versions in chrono order: latest version first.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        /// <returns></returns>
        List<ClickOnceManifestData> GetVersions(string applicationName);

        /// <summary>
        /// Removes old versionning corresponding to the MaxVersionOccurence value.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        void RemoveOldVersions(string applicationName);

        /// <summary>
        /// Gets a stream linked to a specified file name.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        /// <param name="applicationVersion">The version.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        Stream GetStream(string applicationName, string applicationVersion, string fileName);

        /// <summary>
        /// Gets the model folder.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        /// <returns></returns>
        string GetApplicationFolder(string applicationName, string applicationVersion);

        /// <summary>
        /// Gets the appropriate version.
        /// </summary>
        /// <param name="identity">The identity.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        string GetAppropriateVersion(IPrincipal identity, string applicationName, string scope);
    }
}
