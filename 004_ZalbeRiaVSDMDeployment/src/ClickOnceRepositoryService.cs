using System;
using System.IO;
using System.Collections.Generic;
using ZalbeRia.VSDM.Deployment.ClickOnce;

namespace ZalbeRia.VSDM.Deployment
{
    /// <summary>
    /// Server side of the click once transfert service (ClickOnceService.svc): each operation
    /// works on the click once provider given by the <see cref="ServiceLocator"/>.
    /// </summary>
    public class ClickOnceRepositoryService : IClickOnceRepositoryService
    {
        /// <summary>
        /// Publishing statuses (scopes) of a version: a committed version starts with the first one.
        /// </summary>
        private static readonly string[] Statuses = new string[] { "TEST", "RELEASE" };

        /// <summary>
        /// Gets the click once provider.
        /// </summary>
        /// <returns></returns>
        private static IClickOnceProvider GetProvider()
        {
            IClickOnceProvider provider = ServiceLocator.Instance.GetClickOnceProvider();
            if (provider == null)
            {
                throw new Exception("Unable to instanciate clickonce provider");
            }
            return provider;
        }

        #region IClickOnceRepositoryService Members

        /// <summary>
        /// Saves the uploaded stream in the folder of the application version.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Upload(TranfertClickOnceArtefactMessage message)
        {
            string temporaryFileName = Path.GetTempFileName();
            try
            {
                using (FileStream fs = new FileStream(temporaryFileName, FileMode.Create))
                {
                    byte[] data = new byte[2048];
                    int readStream = message.Data.Read(data, 0, 2048);
                    while (readStream > 0)
                    {
                        fs.Write(data, 0, readStream);
                        readStream = message.Data.Read(data, 0, 2048);
                    }
                }
                GetProvider().Save(message.ApplicationName, message.ApplicationVersion, temporaryFileName, message.TargetFileName);
            }
            finally
            {
                File.Delete(temporaryFileName);
            }
        }

        /// <summary>
        /// Commits the specified application version.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="applicationVersion">The application version.</param>
        public void Commit(string applicationName, string applicationVersion)
        {
            IClickOnceProvider provider = GetProvider();
            provider.SaveApplicationInfo(applicationName, applicationVersion, Statuses[0]);
            provider.RemoveOldVersions(applicationName);
        }

        /// <summary>
        /// Gets the versions, latest version first.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns></returns>
        public List<ClickOnceManifestData> GetVersions(string applicationName)
        {
            return GetProvider().GetVersions(applicationName);
        }

        /// <summary>
        /// Gets the click once applications.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, Dictionary<Version, ClickOnceManifestData>> GetApplications()
        {
            return GetProvider().Applications;
        }

        /// <summary>
        /// Updates the manifest info.
        /// </summary>
        /// <param name="manifest">The manifest.</param>
        public void UpdateManifestInfo(ClickOnceManifestData manifest)
        {
            GetProvider().UpdateManifestInfo(manifest);
        }

        /// <summary>
        /// Gets the status enumeration.
        /// </summary>
        /// <returns></returns>
        public List<string> GetStatusEnumeration()
        {
            return new List<string>(Statuses);
        }

        #endregion
    }
}
