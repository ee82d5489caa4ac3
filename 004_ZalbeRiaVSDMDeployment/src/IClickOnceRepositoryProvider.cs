using System.Collections.Generic;

namespace ZalbeRia.VSDM.Deployment
{
	/// <summary>
	/// Provides methods (operations) to get and set item on the server.
	/// </summary>
	internal interface IClickOnceRepositoryProvider
	{
        /// <summary>
        /// Determines whether the specified path is a VSDM model.
        /// </summary>
        /// <param name="fullPath">The full path.</param>
        /// <returns>
        /// 	<c>true</c> if the specified path is a VSDM model; otherwise, <c>false</c>.
        /// </returns>
        bool IsModel(string fullPath);
		
        /// <summary>
        /// Commits the click once publication.
        /// </summary>
        /// <param name="applicationName">Name of the model.</param>
        /// <param name="applicationVersion">The model version.</param>
        bool CommitClickOncePublication(string configurationName, string applicationName, string applicationVersion);

        /// <summary>
        /// Gets the click once versions.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        List<ClickOnceManifestData> GetClickOnceVersions(string applicationName);

        /// <summary>
        /// Publishes the click once artefact.
        /// </summary>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <param name="applicationName">Name of the model.</param>
        /// <param name="applicationVersion">The application version.</param>
        /// <param name="fileName">Name of the file.</param>
        void PublishClickOnceArtefact(string configurationName, string applicationName, string applicationVersion, string fileName);
	}
}
