using System;
using System.IO;
using System.Reflection;
using ZalbeRia.VSDM.Deployment;
using ZalbeRia.VSDM.Deployment.ClickOnce;

namespace VSDM.Tests.Deployment
{
    /// <summary>
    /// A temporary ClickOnce storage folder, given to the ServiceLocator the handler and the service use.
    /// </summary>
    public sealed class ClickOnceStorage : IDisposable
    {
        public string Folder { get; private set; }

        public ClickOnceStorage()
        {
            Folder = Path.Combine(Path.GetTempPath(), "vsdm-clickonce-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// Makes the ServiceLocator serve a provider over the folder, as it does over clickOnceStorage.
        /// </summary>
        public FileSystemClickOnceProvider Use(short maxVersions = 3)
        {
            var provider = new FileSystemClickOnceProvider(ServiceLocator.Instance, Folder, maxVersions);
            typeof(ServiceLocator).GetField("_clickOnceProvider", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(ServiceLocator.Instance, provider);
            return provider;
        }

        public string FileOf(string application, string version, string file)
        {
            return Path.Combine(Folder, application, version, file);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
