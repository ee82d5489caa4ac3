// Stand-in: no models repository server comes with the project. This one serves 007's
// IModelsRepositoryService over a folder kept by FileRepositoryProvider.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.Repository.Providers;

namespace ModelsRepositoryServer
{
    /// <summary>
    /// One instance serves calls one at a time: an upload is written to a uniquely named temporary
    /// file, published, then deleted even on failure; a download is fetched into the temp folder
    /// and streamed, or empty when the provider returns no path.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class ModelsRepositoryService : IModelsRepositoryService
    {
        readonly IDependenciesModelRepositoryProvider _provider;
        readonly string _tempFolder;

        public ModelsRepositoryService(IDependenciesModelRepositoryProvider provider, string tempFolder)
        {
            _provider = provider;
            _tempFolder = tempFolder;
        }

        public List<ModelInfo> ListAllMetadata()
        {
            return _provider.ListAllMetadata();
        }

        public void Upload(TransfertFileMessage message)
        {
            var fileName = Path.Combine(_tempFolder, Guid.NewGuid().ToString());
            Directory.CreateDirectory(_tempFolder);
            try
            {
                using (var target = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    message.Data.CopyTo(target);
                _provider.PublishFile(message.Metadata, fileName, message.TargetFileName);
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        public Stream Download(Guid id, string version, string fileName)
        {
            var fullPath = _provider.GetModel(id, version, _tempFolder, Guid.NewGuid() + fileName);
            if (fullPath == null)
                return new MemoryStream();
            // The package goes away once sent.
            return new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Delete, 4096, FileOptions.DeleteOnClose);
        }

        /// <summary>
        /// Hosts a service over <paramref name="folder"/> at <paramref name="url"/>, with the binding
        /// ServerRepositoryProvider calls; disposing the result stops it
        /// </summary>
        public static IDisposable Open(Uri url, string folder, IModelLoader loader, IServiceProvider serviceProvider)
        {
            var provider = new FileRepositoryProvider(serviceProvider, new Uri(Path.GetFullPath(folder)), loader);
            var host = new ServiceHost(new ModelsRepositoryService(provider, Path.Combine(Path.GetTempPath(), "ModelsRepositoryServer")), url);
            var binding = new BasicHttpBinding();
            binding.TransferMode = TransferMode.Streamed;
            binding.MaxReceivedMessageSize = 1024 * 1024 * 64;
            host.AddServiceEndpoint(typeof(IModelsRepositoryService), binding, "");
            host.Open();
            return host;
        }
    }
}
