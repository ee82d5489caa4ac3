using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Repository.Providers
{
    /// <summary>
    /// Reads the models of a repository folder: the .cml files extracted beside each uploaded
    /// model zip.
    /// </summary>
    public class FileRepositoryProvider
    {
        private const string ModelExtension = ".cml";
        private readonly string _modelsFolder;

        public FileRepositoryProvider(string modelsFolder)
        {
            _modelsFolder = modelsFolder;
        }

        /// <summary>
        /// The models of the folder, each with its versions. The folder holds only Candle models
        /// (.cml), the domain model that <paramref name="domainId"/> names, so every model is listed.
        /// </summary>
        public RepositoryCollection GetModelList(Guid domainId)
        {
            RepositoryCollection result = new RepositoryCollection();
            foreach (RepositoryItem item in ReadItems())
                result.Add(item);
            return result;
        }

        /// <summary>
        /// Tells whether a model of this name is already in the repository.
        /// </summary>
        public bool CheckApplicationName(string appName)
        {
            return GetAllVersionsForApplication(appName).Count > 0;
        }

        /// <summary>
        /// Every version of the models of this name.
        /// </summary>
        public List<RepositoryItem> GetAllVersionsForApplication(string appName)
        {
            return ReadItems().FindAll(item => Utils.StringCompareEquals(item.Name, appName));
        }

        private List<RepositoryItem> ReadItems()
        {
            List<RepositoryItem> items = new List<RepositoryItem>();
            DirectoryInfo di = new DirectoryInfo(_modelsFolder);
            if (!di.Exists)
                return items;
            int rootLength = di.FullName.TrimEnd(Path.DirectorySeparatorChar).Length + 1;
            foreach (FileInfo file in di.GetFiles("*" + ModelExtension, SearchOption.AllDirectories))
            {
                RepositoryItem item = ReadItem(file.FullName);
                if (item == null)
                    continue;
                item.FileName = file.FullName.Substring(rootLength);
                items.Add(item);
            }
            return items;
        }

        // Reads a .cml file with the Candle model's serializers (root componentModel); a file that
        // isn't a named Candle model gives null.
        private static RepositoryItem ReadItem(string fileName)
        {
            using (Store store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(CandleDomainModel)))
            {
                SerializationResult result = new SerializationResult();
                CandleModel model = CandleSerializationHelper.Instance.LoadModel(result, store.DefaultPartition, fileName);
                if (result.Failed || string.IsNullOrEmpty(model.Name))
                    return null;
                RepositoryItem item = new RepositoryItem();
                item.ModelId = model.Id;
                item.Name = model.Name;
                item.Version = model.Version == null ? null : model.Version.ToString();
                item.Path = model.Path;
                return item;
            }
        }

        /// <summary>
        /// Lists the files of a folder matching a filter (all when empty), names relative to the
        /// category folder (<paramref name="rootLength"/> = its path length + 1).
        /// </summary>
        public static List<RepositoryFileInfo> EnumerateRecursive(int rootLength, DirectoryInfo di, RepositoryCategory category, string filter, bool recursive)
        {
            List<RepositoryFileInfo> result = new List<RepositoryFileInfo>();
            foreach (FileInfo file in di.GetFiles(string.IsNullOrEmpty(filter) ? "*" : filter))
            {
                RepositoryFileInfo info = new RepositoryFileInfo();
                info.Category = category;
                info.FileName = file.FullName.Substring(rootLength);
                info.LastWriteTime = file.LastWriteTime;
                result.Add(info);
            }
            if (recursive)
            {
                foreach (DirectoryInfo sub in di.GetDirectories())
                    result.AddRange(EnumerateRecursive(rootLength, sub, category, filter, recursive));
            }
            return result;
        }
    }
}
