/*
 * Keeps one in-memory list of model metadata merged from a local repository provider and an
 * optional remote one, and publishes, loads and opens models through them. The constructor builds
 * the providers from settings and rebuilds them on SettingsChanged. The list is built lazily under
 * a lock and updated in place by Merge, which matches entries on Id plus IdentifierVersionNumber.
 * Local publication copies a model, its diagrams and its referenced assemblies into the local
 * repository folder; remote publication packs that folder with PackageHelper and uploads it, so it
 * needs a prior local publication. Loading downloads and unpacks the package from the remote
 * provider when the local file is missing. Progress is reported through PublishEvent and list
 * changes through MetadataChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using ZalbeRia.VSDM.Repository.Providers;
using ZalbeRia.VSDM.Utilities;
using ZalbeRia.VSDM.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using System.Runtime.CompilerServices;

namespace ZalbeRia.VSDM.Repository
{
    public class RepositoryModelsService : IRepositoryService
    {
        #region Constructor and Initialization

        /// <summary>
        /// Recreated by every Initialize call for the local base path.
        /// </summary>
        IDependenciesModelRepositoryProvider _localProvider;
        /// <summary>
        /// Stays null when no remote URL is set or when it equals the local base path; remote work
        /// is skipped while null.
        /// </summary>
        IDependenciesModelRepositoryProvider _remoteProvider;
        /// <summary>
        /// Serialises rebuilding of _metadatas in EnsureMetadataLoaded.
        /// </summary>
        readonly object _syncObject = new object();

        public RepositoryModelsService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            var settings = serviceProvider.GetService<IVSDMRepositorySettings>();
            settings.SettingsChanged += OnSettingsChanged;
            // The loader must be set before Initialize, because the providers are built with it.
            _loader = serviceProvider.GetService<IModelLoader>();
            Initialize(settings);
            _modelExtension = _loader.ModelExtension;
            // GetTemporaryFolder creates the folder and RemoveDirectory then deletes it, clearing
            // extractions left from earlier runs; later GetTemporaryFolder calls recreate it.
            Utils.RemoveDirectory(PackageHelper.GetTemporaryFolder(_serviceProvider));
        }

        void Initialize(IVSDMRepositorySettings settings)
        {
            // Throws if the configured local base path cannot be parsed as an absolute URI.
            Uri localRepo = new Uri(settings.LocalRepositoryBasePath);
            _localProvider = ProvidersFactory.CreateLocalProvider(_serviceProvider, localRepo, _loader);
            // When remote and local point at the same place, no remote provider is made, so one
            // repository is not listed twice. A null remote URL passes this test, and
            // CreateRemoteProvider then returns null.
            if (localRepo != settings.RemoteRepositoryUrl)
                _remoteProvider = ProvidersFactory.CreateRemoteProvider(_serviceProvider, settings.RemoteRepositoryUrl, _loader);
        }

        void OnSettingsChanged(object sender, EventArgs e)
        {
            // Rebuilds the providers from the changed settings, then forces a full reload so the
            // list reflects the new repositories.
            Initialize(sender as IVSDMRepositorySettings);
            ListAllMetadata(true);
        }
        #endregion

        #region IRepositoryService implementation

        public List<ModelInfo> ListAllMetadata(bool forceReload)
        {
            EnsureMetadataLoaded(forceReload);
            // Returns the live list, not a copy: later merges show in it, but a reload replaces it
            // with a new list.
            return _metadatas;
        }

        public ModelInfo ReadMetadata(Guid id, string version)
        {
            Guard.ArgumentNotNullOrEmptyString(version, "version");
            EnsureMetadataLoaded(false);
            // Compares the value from CalculateIdentifierVersionNumber, the same key Merge uses,
            // not the raw version string; Find returns null on no match.
            string identifierVersionNumber = ModelInfo.CalculateIdentifierVersionNumber(version);
            return _metadatas.Find(
                m => m.Id == id && m.IdentifierVersionNumber == identifierVersionNumber);
        }

        public List<ModelInfo> ReadMetadatas(Guid id)
        {
            EnsureMetadataLoaded(false);
            return _metadatas.FindAll(m => m.Id == id);
        }

        public ModelInfo ReadMetadata(string fileName)
        {
            Guard.ArgumentNotNullOrEmptyString(fileName, "fileName");
            // Reads straight from the file through the loader, bypassing the cached list; returns
            // null for a missing file.
            if (File.Exists(fileName))
            {
                return _loader.GetMetadata(fileName);
            }
            return null;
        }

        /// <summary>
        /// Publish the model to the selected place
        /// </summary>
        /// <param name="model"></param>
        /// <param name="location"></param>
        /// <param name="saveBefore"></param>
        public void PublishModel(IVSDMModel model, RepositoryLocation location, bool saveBefore)
        {
            Guard.ArgumentNotNull(model, "model");
            ModelInfo item = model.Metadata;
            // A model without metadata is skipped silently, with no events.
            if (item == null) 
                return;
            try
            {
                if (location == RepositoryLocation.Local && _localProvider != null)
                {
                    string originalPath = model.ModelFileName;
                    // Target folder in the local repository for this id and version; the same
                    // folder is packed for remote publication below.
                    string localPath = _localProvider.GetFolderPath(model.Id, model.Version);
                    // Saving first makes the copied file match the in-memory model.
                    if (saveBefore)
                        _loader.Save(model);
                    //only if destination is other than the original path
                    if (Utils.IsSamePath(Path.GetDirectoryName(originalPath), localPath))
                        return;
                    // Reached only when the model is not already in its repository folder;
                    // otherwise the method returned with no events and no Merge.
                    OnPublishEvent(new PublishEventArgs(model, PublishEventType.LocalBeginPublication));
                    
                    IDependenciesModelRepositoryProvider provider = _localProvider;
                    // BeginPublication and CommitPublication bracket the copies. If the model file
                    // itself fails to copy, the method returns without committing, merging or
                    // raising MetadataChanged.
                    provider.BeginPublication(item);

                    if (!CopyFile(provider, model, originalPath))
                    {
                        var logger = _serviceProvider.GetService<ILogger>();
                        if (logger != null)
                        {
                            logger.LogEvent(
                                "Unable to publish the model locally. Is the local folder locked ?",
                                EventLogEntryType.Error);
                        }
                        return;
                    }
                    // Failed copies of diagrams and references below are reported through
                    // PublishEvent, but publication continues.
                    var modelDirInfo = new DirectoryInfo(Path.GetDirectoryName(originalPath));
                    if (modelDirInfo.Exists)
                    {//consider extended diagrams too
                        // For a model "Foo.dsl" the pattern is "Foo.dsl*.diagram", which matches
                        // "Foo.dsl.diagram" and extended diagrams such as "Foo.dsl.ext.diagram".
                        foreach (FileInfo fileInfo in modelDirInfo.GetFiles(string.Format("{0}*.diagram", Path.GetFileName(originalPath))))
                        {
                            CopyFile(provider, model, fileInfo.FullName);
                        }
                    }
                    // Each referenced file is copied along with its .xml and .pdb siblings when
                    // present, e.g. Lib.dll with Lib.xml and Lib.pdb.
                    foreach (IProjectReference reference in model.GetReferences(ReferenceScope.All, "*"))
                    {
                        string sourceFileName = reference.FullPath;
                        CopyFile(provider, model, sourceFileName);
                        string sourcePath = Path.ChangeExtension(sourceFileName, ".xml");
                        if (File.Exists(sourcePath))
                        {
                            CopyFile(provider, model, sourcePath);
                        }
                        sourcePath = Path.ChangeExtension(sourceFileName, ".pdb");
                        if (File.Exists(sourcePath))
                        {
                            CopyFile(provider, model, sourcePath);
                        }
                    }
                    provider.CommitPublication(item);
                    OnPublishEvent(new PublishEventArgs(model, PublishEventType.LocalEndPublication));
                }
                // Independent of the local branch: it packs whatever the local repository folder
                // holds for this id and version, and returns silently, with no events, when that
                // folder does not exist.
                if (location == RepositoryLocation.Remote && _remoteProvider != null)
                {
                    var folder = _localProvider.GetFolderPath(item.Id, item.Version);
                    if (!Directory.Exists(folder))
                        return;
                    OnPublishEvent(new PublishEventArgs(model, PublishEventType.ServerBeginPublication));
                    string[] fileNames = Directory.GetFiles(folder);
                    // GetTempFileName creates an empty file that becomes the package; the finally
                    // block deletes it.
                    string zipFileName = Path.GetTempFileName();

                    string fileShortName = GetPackageFileName();
                    // A packing or upload failure becomes a PublishEvent carrying the exception.
                    // ServerEndPublication, Merge and MetadataChanged still follow.
                    try
                    {
                        PackageHelper.CreatePackage(folder, fileNames, zipFileName);
                        _remoteProvider.PublishFile(item, zipFileName, fileShortName);
                        OnPublishEvent(new PublishEventArgs(model, fileShortName));
                    }
                    catch (Exception e)
                    {
                        OnPublishEvent(new PublishEventArgs(model, fileShortName, e));
                    }
                    finally
                    {
                        if (File.Exists(zipFileName))
                            File.Delete(zipFileName);
                    }
                    OnPublishEvent(new PublishEventArgs(model, PublishEventType.ServerEndPublication));
                }
                // Merges with the requested location as origin, so a remote publish updates
                // ServerVersion rather than LocalVersion of an existing entry.
                Merge(location, new List<ModelInfo>() { item });
                OnMetadataChanged(new MetadataChangedEventArgs() { Action = MetadataChangedEventArgs.MetadataAction.Added, Metadata = item });
            }
            catch (Exception exception)
            {
                // Any other failure is reported as a PublishEvent with an empty file name and is
                // not rethrown.
                OnPublishEvent(new PublishEventArgs(model, string.Empty, exception));
            }
        }

        string GetPackageFileName()
        {
            // With model extension ".dsl" this gives "models.dslx"; the same name is passed to the
            // remote provider when downloading.
            string fileShortName = "models" + _modelExtension + "x";
            return fileShortName;
        }

        bool CopyFile(IDependenciesModelRepositoryProvider provider, IVSDMModel model, string fileName)
        {
            // The logger comes from the model's store, not from _serviceProvider.
            ILogger logger = ((IHasMetadata)model).Store.GetService<ILogger>();
            try
            {
                // Publishes through the local provider, passing the full file name as both source
                // and target name.
                _localProvider.PublishFile(((IHasMetadata)model).Metadata, fileName, fileName);
                if (logger != null)
                {
                    logger.LogEvent(
                        "Local publication : Copying " + fileName,
                        global::System.Diagnostics.EventLogEntryType.Information);
                }
                OnPublishEvent(new PublishEventArgs(model, fileName));
                return true;
            }
            catch (Exception e)
            {
                OnPublishEvent(new PublishEventArgs(model, fileName, e));
                if (logger != null)
                {
                    logger.ShowMessage(string.Format("Local publication error when copying {0} - {1}", fileName, e.Message));
                }
                // Callers may ignore the result; only PublishModel's main model copy acts on
                // false.
                return false;
            }
        }

        public IVSDMModel CreateModel(string name, string version, Guid initialId, bool saveOnDisk)
        {
            Guard.ArgumentNotNullOrEmptyString(name, "name");
            Guard.ArgumentNotNullOrEmptyString(version, "version");

            // The loader receives the raw name; only the file name built below uses the normalized
            // name.
            var model = _loader.CreateModel(name, version, initialId);
            name = Utils.NormalizeName(name);

            // Create a new file in the temp folder
            using (Transaction t = ((IHasMetadata)model).Store.TransactionManager.BeginTransaction("Create component"))
            {
                // The path is "<temp>\<repository relative path for id and version>\<normalized
                // name><extension>". It is set inside a transaction because the modeling store
                // accepts changes only within one. new Version throws if the version string cannot
                // be parsed.
                model.ModelFileName = Path.Combine(Path.Combine(PackageHelper.GetTemporaryFolder(_serviceProvider), 
                    ModelInfo.CalculateRepositoryRelativePath(((IHasMetadata)model).Id, new Version(((IHasMetadata)model).Version))), name + _loader.ModelExtension);
                t.Commit();
            }
            if (saveOnDisk)
                _loader.Save(model);
            return model;
        }

        public void RemoveLocal(ModelInfo metadata)
        {
            // Guard throws when metadata is null.
            Guard.ArgumentNotNull(metadata, "metadata");
            if (_metadatas != null)
            {
                // List.Remove matches by Equals, so an entry is removed only if it equals the
                // given instance.
                _metadatas.Remove(metadata);
                //Replace the local metadata by a remote one
                if (metadata.ExistsOnServer && _remoteProvider != null)
                {
                    // If the model also exists on the server, the removed entry is replaced by the
                    // server's metadata, so it stays listed as remote; one gone from the server since
                    // is not listed again.
                    ModelInfo remote = _remoteProvider.ReadMetadata(metadata.Id, metadata.Version);
                    if (remote != null)
                    {
                        // From here on the remote replacement is what the local provider's
                        // RemoveModel and the Removed event receive.
                        metadata = remote;
                        Merge(RepositoryLocation.Remote, new List<ModelInfo>() { metadata });
                    }
                }
            }
            if (_localProvider != null)
            {
                _localProvider.RemoveModel(metadata);
            }
            // Raised even when the list was never loaded.
            OnMetadataChanged(new MetadataChangedEventArgs() { Action = MetadataChangedEventArgs.MetadataAction.Removed, Metadata = metadata });
        }

        /// <summary>
        /// Event to receive notifications when a new publication step ends
        /// </summary>
        public event EventHandler<PublishEventArgs> PublishEvent;

        /// <summary>
        /// Fires the PublishEvent event
        /// </summary>
        /// <param name="e"></param>
        void OnPublishEvent(PublishEventArgs e)
        {
            if (PublishEvent != null) PublishEvent(this, e);
        }

        /// <summary>
        /// Event whenever the metadata list change
        /// </summary>
        public event EventHandler<MetadataChangedEventArgs> MetadataChanged;

        /// <summary>
        /// Fire the MetadataChanged event
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnMetadataChanged(MetadataChangedEventArgs e)
        {
            // Guard throws when e is null.
            Guard.ArgumentNotNull(e, "e");
            if (MetadataChanged != null) 
                MetadataChanged(this, e);
        }

        #endregion

        #region Metadata management

        IServiceProvider _serviceProvider;
        IModelLoader _loader;
        string _modelExtension;
        /// <summary>
        /// Null until the first EnsureMetadataLoaded call; each reload assigns a new list instead
        /// of clearing this one.
        /// </summary>
        List<ModelInfo> _metadatas;

        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock once loaded, and the second
        /// test inside stops a thread that waited on the lock from rebuilding again. Local entries
        /// are merged before remote ones, so a model in both ends up as one entry updated by
        /// MergeItem. A failed remote listing is logged and the list keeps only local entries. The
        /// Reload event is raised outside the lock after every rebuild.
        /// </summary>
        void EnsureMetadataLoaded(bool forceReload)
        {
            if (_metadatas != null && !forceReload)
                return;
            lock (_syncObject)
            {
                //two threads call the function together!
                if (_metadatas != null && !forceReload)
                    return;
                _metadatas = new List<ModelInfo>();
                IDependenciesModelRepositoryProvider local = _localProvider;
                if (local != null)
                    Merge(RepositoryLocation.Local, local.ListAllMetadata());
                if (_remoteProvider != null)
                {
                    try
                    {
                        List<ModelInfo> remote = _remoteProvider.ListAllMetadata();
                        if (remote != null)
                        {
                            // Tags each remote entry with the provider's name; MergeItem copies
                            // ServerUrl onto existing entries as well.
                            remote.ForEach(m => m.ServerUrl = _remoteProvider.Name);
                            Merge(RepositoryLocation.Remote, remote);
                        }
                    }
                    catch (Exception exception)
                    {
                        var logger = _serviceProvider.GetService<ILogger>();
                        if (logger != null)
                            logger.LogEventException(string.Format("Error when trying to retrieve the metadata list"), exception);
                    }
                }
            }
            OnMetadataChanged(new MetadataChangedEventArgs() { Action = MetadataChangedEventArgs.MetadataAction.Reload });
        }

        void Merge(RepositoryLocation origin, List<ModelInfo> list)
        {
            // Before the first listing there is no list to merge into: that listing reads the
            // providers, this item included.
            if (list == null || _metadatas == null)
                return;
            // Entries failing CheckValidity are dropped; matching entries are updated in place and
            // others appended.
            foreach (var item in list)
            {
                if (item.CheckValidity())
                {
                    ModelInfo currentItem = _metadatas.Find(m => m.Id == item.Id && m.IdentifierVersionNumber == item.IdentifierVersionNumber);
                    if (currentItem == null)
                    {
                        _metadatas.Add(PrepareNewItem(origin, item));
                    }
                    else
                    {
                        MergeItem(origin, item, currentItem);
                    }
                }
            }
        }

        /// <summary>
        /// A remote update overwrites Description and DocUrl only with non-empty values and stores
        /// the remote LocalVersion as ServerVersion. A local update sets Location to Local, so a
        /// model found in both repositories reports Local.
        /// </summary>
        static void MergeItem(RepositoryLocation origin, ModelInfo item, ModelInfo currentItem)
        {
            if (origin == RepositoryLocation.Remote)
            {
                currentItem.Path = item.Path;
                currentItem.Name = item.Name;
                if (!String.IsNullOrEmpty(item.Description)) currentItem.Description = item.Description;
                currentItem.ModelFileName = item.ModelFileName;
                currentItem.ServerUrl = item.ServerUrl;
                if (!String.IsNullOrEmpty(item.DocUrl)) currentItem.DocUrl = item.DocUrl;
                currentItem.Visibility = item.Visibility;
                currentItem.ServerVersion = item.LocalVersion;
                currentItem.Version = item.Version;
            }
            else
            {
                currentItem.Version = item.Version;
                    currentItem.ModelFileName = item.ModelFileName;
                currentItem.LocalVersion = item.LocalVersion;
                currentItem.Location = RepositoryLocation.Local;
            }
        }

        /// <summary>
        /// New remote entries are marked Remote with LocalVersion -1; e.g. a remote LocalVersion of
        /// 3 becomes ServerVersion 3 and LocalVersion -1. Local entries are added unchanged.
        /// </summary>
        static ModelInfo PrepareNewItem(RepositoryLocation origin, ModelInfo item)
        {
            if (origin == RepositoryLocation.Remote)
            {
                item.Location = RepositoryLocation.Remote;
                item.ServerVersion = item.LocalVersion;
                item.LocalVersion = -1;
            }
            return item;
        }

        #region Load models

        public IVSDMModel LoadModel(ModelInfo metadata, bool enableCache, bool forceReload)
        {
            if (metadata == null)
                return null;
            // The path is the model file name inside the local repository folder; it is null
            // without a local provider, and the overload then returns null.
            return LoadModel(GetPhysicalFileName(metadata), metadata.Id, metadata.Version, enableCache, forceReload);
        }

        /// <summary>
        /// With the file missing and no remote copy it returns null. With forceReload it downloads
        /// when possible, but if the download yields nothing it still loads the existing local path
        /// after clearing the cache. A successful download redirects loading to the extracted
        /// file's repository path.
        /// </summary>
        public IVSDMModel LoadModel(string location, Guid modelID, string version, bool enableCache, bool forceReload)
        {
            if (string.IsNullOrEmpty(location))
                return null;
            var fileInfo = new FileInfo(location);
            if (!fileInfo.Exists || forceReload)
            {//must get from a remote server
                var metadata = LoadModelFromRemoteServer(modelID, version, false);
                if (metadata == null)
                {
                    if (!forceReload)
                        return null;
                }
                else
                    fileInfo = new FileInfo(GetPhysicalFileName(metadata));
            }

            if (forceReload)
                _loader.ClearCache(fileInfo.FullName);
            IVSDMModel model = _loader.LoadModel(fileInfo.FullName, enableCache);
            return model;
        }

        /// <summary>
        /// Remote entries are downloaded into the temporary folder. Local ones are copied from
        /// their repository folder to "&lt;temp&gt;\&lt;RepositoryRelativePath&gt;", skipping the
        /// copy when both paths are the same. Returns null for invalid metadata or without a local
        /// provider.
        /// </summary>
        public string LoadModelInTemporaryPlace(ModelInfo metadata)
        {
            Guard.ArgumentNotNull(metadata, "metadata");
            if (metadata.CheckValidity())
            {
                if (metadata.Location == RepositoryLocation.Remote)
                {
                    ModelInfo local = LoadModelFromRemoteServer(metadata.Id, metadata.Version, true);
                    if (local == null)
                        return null;
                    return local.ModelFileName;
                }
                if (_localProvider != null)
                {
                    string localModelFileName = _localProvider.GetFolderPath(metadata.Id, metadata.Version);
                    string temp = PackageHelper.GetTemporaryFolder(_serviceProvider);
                    temp = Path.Combine(temp, metadata.RepositoryRelativePath);
                    if (Utils.IsSamePath(localModelFileName, temp))
                        return Path.Combine(temp, metadata.ModelFileName);
                    Utils.CopyDirectory(localModelFileName, temp);
                    return Path.Combine(temp, metadata.ModelFileName);
                }
            }
            return null;
        }

        public ModelInfo LoadModelFromRemoteServer(Guid id, string version, bool loadInATemporaryPlace)
        {
            if (String.IsNullOrEmpty(version))
                return null;
            if (_remoteProvider != null)
            {
                // The local repository folder is the default destination; loadInATemporaryPlace
                // swaps in "<temp>\<relative path for id and version>".
                string destination = _localProvider.GetFolderPath(id, version);
                if (loadInATemporaryPlace)
                    destination = Path.Combine(PackageHelper.GetTemporaryFolder(_serviceProvider), ModelInfo.CalculateRepositoryRelativePath(id, new Version(version)));
                // The provider returns the downloaded package path, and ExtractModel returns null
                // if that path is null or the file is missing.
                string fullPath = _remoteProvider.GetModel(id, version, destination, GetPackageFileName());
                return ExtractModel(loadInATemporaryPlace, destination, fullPath);
            }
            return null;
        }

        public ModelInfo LoadModelFromUrl(string url)
        {
            // Each download is unpacked in a fresh folder, so a model imported earlier is not taken instead.
            string folder = Path.Combine(PackageHelper.GetTemporaryFolder(_serviceProvider), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string fullPath = Path.Combine(folder, "modelsx");
            try
            {
                var agent = new WebClient();
                // Download failures propagate as thrown by WebClient; only the steps after it are
                // wrapped.
                agent.DownloadFile(url, fullPath);

                try
                {
                    var modelInfo = ExtractModel(true, folder, fullPath);
                    var model = _loader.LoadModel(modelInfo.ModelFileName, false);
                    //take the opportunity to save it into the local repository
                    PublishModel(model, RepositoryLocation.Local, false);
                    return modelInfo;
                }
                catch
                {
                    // Any failure in extracting, loading or publishing, including a null modelInfo
                    // when extraction finds no model, becomes this generic exception, and the
                    // original is discarded.
                    throw new Exception("Incorrect model");
                }
            }
            finally
            {
                // ExtractModel already deletes the package after unpacking, so this covers
                // failures before that point.
                if (File.Exists(fullPath))
                    File.Delete(fullPath);
            }
        }

        /// <summary>
        /// Unpacks the package into folder, deletes the package, and reads metadata from the first
        /// model file found, logging and returning null when there is none. For a temporary load,
        /// ModelFileName is set to the extracted file's full path; otherwise the model is merged as
        /// Remote and an Added event is raised.
        /// </summary>
        ModelInfo ExtractModel(bool loadInATemporaryPlace, string folder, string fullPath)
        {
            if (fullPath == null || !File.Exists(fullPath))
            {
                return null;
            }
            PackageHelper.ExtractPackage(folder, fullPath);
            File.Delete(fullPath);
            string modelFile = Utils.GetFilesWithExactExtension(folder, "*" + _loader.ModelExtension, false).FirstOrDefault();
            if (modelFile == null)
            {
                var logger = _serviceProvider.GetService<ILogger>();
                if (logger != null)
                {
                    logger.LogEvent(
                        string.Format("Invalid package. The package '{0}' must have one (and only one) valid model", fullPath),
                        EventLogEntryType.Error);
                }
                return null;
            }
            ModelInfo metadata = ReadMetadata(modelFile);
            if (!loadInATemporaryPlace)
            {
                Merge(RepositoryLocation.Remote, new List<ModelInfo>() { metadata });
                OnMetadataChanged(new MetadataChangedEventArgs() { Action = MetadataChangedEventArgs.MetadataAction.Added, Metadata = metadata });
            }
            if (loadInATemporaryPlace)
                metadata.ModelFileName = modelFile;
            return metadata;
        }
        public string GetPhysicalFileName(Guid id, string version)
        {
            // Returns null when the id and version are not in the list, because the overload then
            // receives null.
            ModelInfo metadata = ReadMetadata(id, version);
            return GetPhysicalFileName(metadata);
        }

        public string GetPhysicalFileName(ModelInfo metadata)
        {
            if (metadata != null && _localProvider != null)
            {
                return Path.Combine(_localProvider.GetFolderPath(metadata.Id, metadata.Version), metadata.ModelFileName);
            }
            return null;
        }

        /// <summary>
        /// Opens the file in place when the solution contains it and it lies under the solution's
        /// ProjectDir; e.g. ProjectDir "C:\Sol" with "C:\Sol\Models\a.dsl" matches on the "C:\Sol"
        /// prefix. Otherwise a temporary copy is made and that copy is opened.
        /// </summary>
        public void OpenModel(ModelInfo metadata)
        {
            if (!metadata.CheckValidity()) return;
            var solutionmanager = _serviceProvider.GetService<ISolutionManagerService>();
            string fileName = GetPhysicalFileName(metadata);
            if (string.IsNullOrEmpty(fileName) || solutionmanager == null)
                return;
            var node = solutionmanager.CurrentSolution.RecursiveFindByPath(fileName);
            if (node != null)
            {
                string solutionPath = solutionmanager.CurrentSolution.ProjectDir;
                // The length test keeps Substring from throwing when the file path is shorter than
                // the solution path.
                if (fileName.Length >= solutionPath.Length && Utils.IsSamePath(solutionPath, fileName.Substring(0, solutionPath.Length)))
                {
                    solutionmanager.OpenFile(fileName);
                    return;
                }
            }
            fileName = LoadModelInTemporaryPlace(metadata);
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return;
            solutionmanager.OpenFile(fileName);
        }
        #endregion
        #endregion
    }
}
