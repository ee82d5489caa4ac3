using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZalbeRia.VSDM.Deployment.ClickOnce;

namespace ZalbeRia.VSDM.Deployment 
{
    /// <summary>
    /// Transfert service to send the click once artefacts to the server.
    /// </summary>
    [ServiceContract()]
    public interface IClickOnceRepositoryService
    {
        /// <summary>
        /// Back Door to upload a stream from local user domain
        /// To server domain.
        /// </summary>
        [OperationContract(Action = "Upload")]
        void Upload(TranfertClickOnceArtefactMessage message);

        /// <summary>
        /// Commits the specified application version.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        [OperationContract(Action = "Commit")]
        void Commit(string applicationName, string applicationVersion);

        /// <summary>
        /// Gets the versions.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        [OperationContract(Action = "GetCurrentVersion")]
        List<ClickOnceManifestData> GetVersions(string applicationName);

        /// <summary>
        /// Gets the click once applications.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "Applications")]
        Dictionary<string, Dictionary<Version, ClickOnceManifestData>> GetApplications();

        /// <summary>
        /// Updates the manifest info.
        /// </summary>
        /// <param name="manifest">The manifest.</param>
        [OperationContract(Action = "UpdateManifestInfo")]
        void UpdateManifestInfo(ClickOnceManifestData manifest);

        /// <summary>
        /// Gets the status enumeration.
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "GetStatusEnumeration")]
        List<string> GetStatusEnumeration();
    }
}
