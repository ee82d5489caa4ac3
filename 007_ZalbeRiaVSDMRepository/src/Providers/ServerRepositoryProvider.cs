/*
 * Publishes and fetches model versions through a models repository service channel, which is
 * opened on first use and kept for the provider's lifetime. Metadata lookups fetch the whole list
 * from the server and filter it by id and identifier version number. Each published file goes up
 * as one upload message carrying the model's metadata, so begin and commit do nothing. Downloads
 * are written into a package file, and an empty download means the server lacks that version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using ZalbeRia.VSDM.Utilities;

namespace ZalbeRia.VSDM.Repository.Providers
{
    /// <summary>
    /// Client of a models repository server (<see cref="IModelsRepositoryService"/> at the
    /// repository URL): models go up and down as packages.
    /// </summary>
    public class ServerRepositoryProvider : IDependenciesModelRepositoryProvider
    {
        readonly IServiceProvider _serviceProvider;
        readonly Uri _url;
        readonly string _modelExtension;
        /// <summary>
        /// Created by GetService on first need and reused by every later call on this instance.
        /// </summary>
        IModelsRepositoryService _service;

        public ServerRepositoryProvider(IServiceProvider serviceProvider, Uri url, string modelExtension)
        {
            Guard.ArgumentNotNull(url, "url");
            _serviceProvider = serviceProvider;
            _url = url;
            _modelExtension = modelExtension;
        }

        /// <summary>
        /// Gets the service channel. Text encoding with streamed transfer: the binding that Mono's
        /// WCF can host and call (it has no MTOM).
        /// </summary>
        IModelsRepositoryService GetService()
        {
            if (_service == null)
            {
                var binding = new BasicHttpBinding();
                binding.TransferMode = TransferMode.Streamed;
                // 64 MiB cap on a received message; a larger download fails.
                binding.MaxReceivedMessageSize = 1024 * 1024 * 64;
                var factory = new ChannelFactory<IModelsRepositoryService>(binding, new EndpointAddress(_url));
                _service = factory.CreateChannel();
            }
            return _service;
        }

        public string Name
        {
            get { return _url.ToString(); }
        }

        public List<ModelInfo> ListAllMetadata()
        {
            return GetService().ListAllMetadata();
        }

        public ModelInfo ReadMetadata(Guid id, string version)
        {
            // Matches on the computed identifier version number, not the raw version string, and
            // fetches the full list on each call.
            string identifierVersionNumber = ModelInfo.CalculateIdentifierVersionNumber(version);
            return ListAllMetadata().Find(m => m.Id == id && m.IdentifierVersionNumber == identifierVersionNumber);
        }

        public string GetFolderPath(Guid id, string version)
        {
            throw new NotSupportedException("A models server has no folder");
        }

        public void BeginPublication(ModelInfo metadata)
        {
            // A model version goes up in one package.
        }

        public void CommitPublication(ModelInfo metadata)
        {
        }

        public void PublishFile(ModelInfo metadata, string fileName, string targetFileName)
        {
            Guard.ArgumentNotNull(metadata, "metadata");
            // Kept open until Upload returns, because the message carries the stream itself rather
            // than a copy of its bytes.
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var message = new TransfertFileMessage();
                message.Metadata = metadata;
                // Only the name part goes to the server: "out/App.cdm" is sent as "App.cdm".
                message.TargetFileName = Path.GetFileName(targetFileName);
                message.Extension = _modelExtension;
                message.Data = stream;
                GetService().Upload(message);
            }
        }

        public void RemoveModel(ModelInfo metadata)
        {
            throw new NotSupportedException("Models are not removed from the server");
        }

        public string GetModel(Guid id, string version, string destination, string packageFileName)
        {
            Directory.CreateDirectory(destination);
            var fullPath = Path.Combine(destination, packageFileName);
            long length;
            // FileMode.Create replaces any package already at that path.
            using (var source = GetService().Download(id, version, packageFileName))
            using (var target = new FileStream(fullPath, FileMode.Create, FileAccess.Write))
            {
                source.CopyTo(target);
                length = target.Length;
            }
            // A zero-length download means the server has no such version, so the empty file is
            // deleted and null returned.
            if (length > 0)
                return fullPath;
            File.Delete(fullPath);
            return null;
        }
    }
}
