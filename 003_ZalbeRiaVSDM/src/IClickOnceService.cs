using System.Collections.Generic;
using ZalbeRia.VSDM.Deployment;
using ZalbeRia.VSDM.VisualStudio;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Interface for all deployment operations
    /// </summary>
    public interface IClickOnceService
    {
        /// <summary>
        /// Creates the ClickOnce manifest files and copies binaries at the right deployment location
        /// Applications are published (mage) using msbuild native option "Publish"
        /// Visual studio extensions (.vsix) manifest file is created using "GenerateManifest"
        /// </summary>
        /// <param name="updater"></param>
        /// <param name="configurationName">Debug or Release</param>
        /// <param name="applicationVersion">3 part version number to apply to published files</param>
        void PublishClickOnceArtefacts(IManifestUpdater updater, string configurationName,string applicationVersion);
        /// <summary>
        /// Get the list of available versions of a click once application
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns>list of versions</returns>
        List<ZalbeRia.VSDM.Deployment.ClickOnceManifestData> GetClickOnceVersions(string applicationName);

        /// <summary>
        /// Uppdate version.xml and manifest files for each published application for the given applicationName
        /// </summary>
        /// <param name="configurationName"></param>
        /// <param name="applicationName">application identifier</param>
        /// <param name="applicationVersion">string representing 3 part of version number: ex: 1.0.1</param>
        void CommitClickOncePublication(string configurationName, string applicationName, string applicationVersion);
    }
}
