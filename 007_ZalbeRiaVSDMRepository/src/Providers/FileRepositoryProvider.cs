using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalbeRia.VSDM.Utilities;

namespace ZalbeRia.VSDM.Repository.Providers
{
    /// <summary>
    /// A models store in a folder (a local path, a file or a UNC URI): each model version in
    /// <c>&lt;id&gt;/&lt;version&gt;</c> with its diagrams and binaries. Packages published to it are
    /// unpacked in place, and a model is handed out as a package made from its folder.
    /// </summary>
    public class FileRepositoryProvider : IDependenciesModelRepositoryProvider
    {
        readonly IServiceProvider _serviceProvider;
        readonly string _basePath;
        readonly IModelLoader _loader;

        public FileRepositoryProvider(IServiceProvider serviceProvider, Uri basePath, IModelLoader loader)
        {
            Guard.ArgumentNotNull(basePath, "basePath");
            Guard.ArgumentNotNull(loader, "loader");
            _serviceProvider = serviceProvider;
            _basePath = basePath.LocalPath;
            _loader = loader;
        }

        public string Name
        {
            get { return _basePath; }
        }

        public List<ModelInfo> ListAllMetadata()
        {
            var list = new List<ModelInfo>();
            if (Directory.Exists(_basePath))
            {
                foreach (var fileName in Utils.GetFilesWithExactExtension(_basePath, "*" + _loader.ModelExtension, true))
                    list.Add(_loader.GetMetadata(fileName));
            }
            return list;
        }

        public ModelInfo ReadMetadata(Guid id, string version)
        {
            var folder = GetFolderPath(id, version);
            if (!Directory.Exists(folder))
                return null;
            var fileName = Utils.GetFilesWithExactExtension(folder, "*" + _loader.ModelExtension, false).FirstOrDefault();
            return fileName == null ? null : _loader.GetMetadata(fileName);
        }

        public string GetFolderPath(Guid id, string version)
        {
            return Path.Combine(_basePath, ModelInfo.CalculateRepositoryRelativePath(id, new Version(version)));
        }

        public void BeginPublication(ModelInfo metadata)
        {
            Guard.ArgumentNotNull(metadata, "metadata");
            Directory.CreateDirectory(GetFolderPath(metadata.Id, metadata.Version));
        }

        public void CommitPublication(ModelInfo metadata)
        {
            // The files are in place as soon as they are copied.
        }

        public void PublishFile(ModelInfo metadata, string fileName, string targetFileName)
        {
            Guard.ArgumentNotNull(metadata, "metadata");
            var folder = GetFolderPath(metadata.Id, metadata.Version);
            targetFileName = Path.GetFileName(targetFileName);
            // A package (model extension + "x") brings the files of the model version.
            if (string.Equals(Path.GetExtension(targetFileName), _loader.ModelExtension + "x", StringComparison.OrdinalIgnoreCase))
            {
                Directory.CreateDirectory(folder);
                PackageHelper.ExtractPackage(folder, fileName);
            }
            else
                Utils.CopyFile(fileName, Path.Combine(folder, targetFileName));
        }

        public void RemoveModel(ModelInfo metadata)
        {
            Guard.ArgumentNotNull(metadata, "metadata");
            Utils.RemoveDirectory(GetFolderPath(metadata.Id, metadata.Version));
        }

        public string GetModel(Guid id, string version, string destination, string packageFileName)
        {
            var folder = GetFolderPath(id, version);
            if (!Directory.Exists(folder))
                return null;
            Directory.CreateDirectory(destination);
            var fullPath = Path.Combine(destination, packageFileName);
            PackageHelper.CreatePackage(folder, Directory.GetFiles(folder), fullPath);
            return fullPath;
        }
    }
}
