using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Loader of X-Rules Xml models. It is able to upgrade models between two versions
    /// Using Xslt transformations
    /// </summary>
    public abstract class ModelLoader<TModelDomain, TModel> : IDisposable, IModelLoader
        where TModel : ModelElement, IVSDMModel
    {
        #region Internal cache of loaded models
        /// <summary>
        /// Process-wide cache keyed by full file path and shared by every loader instance of the
        /// same closed generic type. Access is not synchronized.
        /// </summary>
        static readonly Dictionary<string, CacheItem> s_modelsCache = new Dictionary<string, CacheItem>();
        /// <summary>
        /// Pairs a loaded model with the file write time it was loaded from, so a newer file on
        /// disk triggers a reload.
        /// </summary>
        class CacheItem
        {
            public TModel model;
            public DateTime lastUpdate;
        }
        #endregion

        #region Private fields
        private IServiceProvider _serviceProvider;

        /// <summary>
        /// Methode permettant de charger un modèle en utilisant toutes les ruses des modèles X-Rules
        /// Dont la gestion des Cores Diagram & co.
        /// </summary>
        private ModelLoaderFunction<TModel> _loadCallback;

        /// <summary>
        /// Methode permettant de sauvegarder un modèle en utilisant toutes les ruses des modèles X-Rules
        /// Dont la gestion des Cores Diagram & co.
        /// </summary>
        private ModelSaverFunction<TModel> _saveCallback;
        #endregion

        #region Abstraction
        /// <summary>
        /// Récupère les caractéristiques de maintenance du modèle
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public abstract ModelInfo GetMetadata(string fileName);

        /// <summary>
        /// Enregistre le modèle dans son format natif
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public abstract void Save(IVSDMModel model);

        public abstract IVSDMModel CreateModel(string name, string version, Guid initialId);

        /// <summary>
        /// Version de l'instance de ModelLoader
        /// </summary>
        protected abstract string ModelVersion { get; }

        /// <summary>
        /// Retrieve the string of an xsl embedded resour and identified by its resource id
        /// </summary>
        /// <param name="resId">id of the resource</param>
        /// <returns>full xsl file as string</returns>
        protected abstract string GetXslStringFromResourceId(string resId);

        /// <summary>
        /// string representing the extension of the model serialized
        /// </summary>
        public abstract string ModelExtension { get; }
        #endregion
        /// <summary>
        /// Gestion du cache applicatif
        /// </summary>
        public void ClearCache(string fileName)
        {
            // The field is static readonly and initialized inline, so this check never fails.
            // Removal is by full path, matching how LoadModel stores entries.
            if (s_modelsCache != null)
            {
                // Normalizes relative paths to the same key LoadModel uses. Removing a path that
                // is not cached does nothing.
                FileInfo fileInfo = new FileInfo(fileName);
                s_modelsCache.Remove(fileInfo.FullName);
            }
        }

        /// <summary>
        /// Gestion du cache applicatif
        /// </summary>
        public void ClearCache()
        {
            s_modelsCache.Clear();
        }

        protected List<XslMapItem> _xslMap = new List<XslMapItem>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="loadCallback"></param>
        /// <param name="saveCallback"></param>
        public ModelLoader(IServiceProvider serviceProvider, ModelLoaderFunction<TModel> loadCallback, ModelSaverFunction<TModel> saveCallback)
        {
            _serviceProvider = serviceProvider;
            _loadCallback = loadCallback;
            _saveCallback = saveCallback;
        }

        protected List<XslMapItem> XslMap
        {
            get { return _xslMap; }
        }

        /// <summary>
        /// Loads the model located at 'fileName'
        /// </summary>
        /// <param name="fileName">URL</param>
        /// <param name="enableCache">Whether to use the internal cache for model caching or not</param>
        /// <returns>IVSDMModel</returns>
        public IVSDMModel LoadModel(string fileName, bool enableCache)
        {
            // Null, empty or missing files yield null rather than an exception. Callers must
            // handle a null model.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            FileInfo fileInfo = new FileInfo(fileName);
            if (!fileInfo.Exists)
            {
                return null;
            }

            try
            {
                if (!enableCache)
                {
                    // Bypasses the cache in both directions: nothing is read from it and the fresh
                    // model is not stored.
                    return LoadModel(fileInfo.FullName);
                }

                CacheItem cacheItem;
                s_modelsCache.TryGetValue(fileInfo.FullName, out cacheItem);

                // Write time is local-time resolution. A file rewritten within the same timestamp
                // is not reloaded.
                DateTime lastUpdate = fileInfo.LastWriteTime;

                // Reloads only when the file is strictly newer than the cached copy. An equal time
                // keeps the cached model.
                if (cacheItem == null || cacheItem.lastUpdate < lastUpdate)
                {
                    if (cacheItem == null)
                    {
                        cacheItem = new CacheItem();
                    }

                    // If loading throws, the catch below returns null and an existing cache entry
                    // keeps its old model and time.
                    cacheItem.model = LoadModel(fileInfo.FullName);
                    cacheItem.lastUpdate = lastUpdate;
                    // Stored after a successful load, so a failed first load leaves no entry and
                    // the next call retries.
                    s_modelsCache[fileInfo.FullName] = cacheItem;
                }

                return cacheItem.model;
            }
            catch (Exception ex)
            {
                // Every load failure, including a failed upgrade, is logged and turned into null.
                // No exception reaches the caller.
                ILogger logger = _serviceProvider.GetService<ILogger>();
                if (logger != null)
                {
                    logger.LogEventException(string.Format("Error when loading external system {0}", Path.GetFileNameWithoutExtension(fileName)), ex);
                }
                return null;
            }
        }

        #region Model/Diagram load
        /// <summary>
        /// Low level model loading, returns model within its own store
        /// </summary>
        /// <param name="fileName">URL</param>
        /// <returns></returns>
        private TModel LoadModel(string fileName)
        {
            try
            {
                // First attempt uses the file as is. Only a serialization failure triggers the
                // version upgrade.
                return LoadInternal(fileName);
            }
            catch (SerializationException)
            {
                // If no upgrade was applied, the original serialization error is rethrown. After a
                // successful upgrade a second failure propagates from the retry.
                if (!UpgradeModelIfNeeded(fileName, ModelVersion))
                    throw;
                return LoadInternal(fileName);
            }
        }

        /// <summary>
        /// Internal method to avoid the double spelling of the upgrade check process (call once only)
        /// </summary>
        /// <param name="fileName">URL</param>
        /// <returns>Model element</returns>
        private TModel LoadInternal(string fileName)
        {
            // Each load gets its own fresh store, so models loaded separately never share a store.
            Store store = CreateStore();

            using (Transaction transaction = store.TransactionManager.BeginTransaction("Load model", true))
            {
                SerializationResult result = new SerializationResult();
                // The null resolver and validation controller mean no schema resolution or
                // validation is requested here.
                TModel tModel = _loadCallback.Invoke(result, store, fileName, null, null);
                // Throwing inside the using block disposes the transaction without commit, which
                // rolls back the partial load.
                if (result.Failed)
                    throw new SerializationException(result);
                transaction.Commit();
                // Set after commit, outside the load transaction.
                tModel.ModelFileName = fileName;
                return tModel;
            }
        }
        #endregion

        #region Model Upgrade
        /// <summary>
        /// Méthode de reconnaissance de la version d'un modèle
        /// et de son "upgrade" avec les transformations Xslt adéquates
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="targetVersion"></param>
        public bool UpgradeModelIfNeeded(string fileName, string targetVersion)
        {
            Guard.ArgumentNotNull(fileName, "fileName");

            if (targetVersion == null)
            {
                // A null target means the loader's own version.
                targetVersion = ModelVersion;
            }

            string modelVersion = GetModelVersion(fileName);
            // A file with no readable dslVersion, or already at target, is left untouched and
            // reports false.
            if (modelVersion == null || modelVersion == targetVersion)
            {
                return false;
            }

            // Applies one step per pass and rereads the version from the rewritten file. Each XSL
            // must change dslVersion, or the loop repeats the same map entry without end.
            while (modelVersion != null && modelVersion != targetVersion)
            {
                // Stops as soon as a version has no model or diagram transform that succeeds.
                // Files changed by earlier steps stay changed on disk.
                if (!ApplyModelTransformation(modelVersion, fileName))
                {
                    return false;
                }

                modelVersion = GetModelVersion(fileName);
            }

            return true;
        }

        /// <summary>
        /// Méthode de récupération de la version du modèle
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetModelVersion(string fileName)
        {
            try
            {
                // Only the root element's dslVersion attribute is read. The resolver is disabled
                // so no external resources are fetched.
                using (XmlReader reader = new XmlTextReader(fileName) { XmlResolver = null })
                {
                    reader.MoveToContent();

                    return reader.GetAttribute("dslVersion");
                }
            }
            catch
            {
                // File does not match an X-RulesModel
            }
            // Any read or parse failure, or a missing attribute, gives null. The caller treats
            // that as "no upgrade".
            return null;
        }

        /// <summary>
        /// Applique la ou les transformations généralistes décrite(s) dans le modèle généré
        /// Il faut qu'elles soient embarquées dans l'assemblage des base SDK utilisé (ResId)
        /// </summary>
        /// <param name="modelVersion"></param>
        /// <param name="fileName"></param>
        private bool ApplyModelTransformation(string modelVersion, string fileName)
        {
            Guard.ArgumentNotNull(fileName, "fileName");
            Guard.ArgumentNotNull(modelVersion, "modelVersion");

            // Only the first matching entry per source version is used. Model and diagram entries
            // are looked up separately.
            XslMapItem entry = XslMap.Find(delegate(XslMapItem m) { return m.SourceVersion == modelVersion && !m.IsDiagram; });
            bool bResult = false;

            if (entry != null)
                bResult = ApplyXslTransformation(fileName, GetXslStringFromResourceId(entry.ResId));

            // The diagram file is the model path with ".diagram" appended, for example "a.xr"
            // gives "a.xr.diagram".
            fileName = string.Concat(fileName, ".diagram");
            entry = XslMap.Find(delegate(XslMapItem m) { return m.SourceVersion == modelVersion && m.IsDiagram; });

            if (entry != null)
                bResult |= ApplyXslTransformation(fileName, GetXslStringFromResourceId(entry.ResId));

            return bResult;
        }

        /// <summary>
        /// Applique si possible une transformation à un fichier donné
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="xslContent"></param>
        private bool ApplyXslTransformation(string fileName, string xslContent)
        {
            Guard.ArgumentNotNull(fileName, "fileName");

            // A null resource string counts as "transform not applied".
            if (xslContent == null) return false;

            XslCompiledTransform xt = new XslCompiledTransform();

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xslContent);
                XmlReader reader = new XmlNodeReader(doc);

                xt.Load(reader);

                XPathDocument document;
                // The source is fully read and its reader closed before the same file is
                // overwritten below.
                using (XmlReader source = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    document = new XPathDocument(source);
                }
                // The whole transformed document is buffered in memory, then written back over the
                // source.
                StringBuilder sb = new StringBuilder(4096);
                XmlWriter writer = XmlWriter.Create(sb, xt.OutputSettings);
                xt.Transform(document, writer);

                // Empty output leaves the original file untouched and reports false.
                if (sb.Length > 0)
                {
                    // Overwrites the source file in place, in UTF-8 (the stylesheet's output settings
                    // decide the XML declaration).
                    using (TextWriter tw = new StreamWriter(fileName, false))
                    {
                        tw.Write(sb.ToString());
                    }
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Construit un store correctement initialisé pour le chargement + Restore default state
        /// </summary>
        /// <returns></returns>
        protected Store CreateStore()
        {
            // The store is created with no domain models, then the core design surface and the
            // model's domain are loaded together so diagram elements deserialize.
            Store store = new Store(_serviceProvider, new Type[] { });

            store.LoadDomainModels(typeof(CoreDesignSurfaceDomainModel), typeof(TModelDomain));
            return store;
        }
        #endregion

        #region Initialization/Disposing
        /// <summary>
        /// Destructeur
        /// </summary>
        ~ModelLoader()
        {
            Dispose(true);
        }

        /// <summary>
        /// Implementation of Dispose according to .NET Framework Design Guidelines.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Standard dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected void Dispose(bool disposing)
        {
        }
        #endregion

        #region Save Model
        /// <summary>
        /// Save the model contained in 'model' to it's model's URL
        /// </summary>
        /// <param name="model">Model element</param>
        public void Save(TModel model)
        {
            Save(model, model.ModelFileName);
        }

        /// <summary>
        /// Save model contained in 'model' to 'fileName'
        /// </summary>
        /// <param name="model">Model element</param>
        /// <param name="fileName">URL</param>
        public void Save(TModel model, string fileName)
        {
            // Creates the target folder first so the save callback can write to a new path.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));

            SerializationResult result = new SerializationResult();
            // Without a save callback nothing is written, and the save does not fail.
            if (_saveCallback != null)
                _saveCallback.Invoke(result, model, fileName);

            if (result.Failed)
                throw new SerializationException(result);
        } 
        #endregion

        #region Delegate Definitions
        /// <summary>
        /// Delegate signature for loading core models
        /// </summary>
        /// <typeparam name="T">Model ModelElement type</typeparam>
        /// <param name="result">Serialization result</param>
        /// <param name="store">Model store</param>
        /// <param name="modelPath">Model URL</param>
        /// <param name="resolver">Schema resolver (SchemaResolver/SchemaCatalog)</param>
        /// <param name="controler">Validation controler</param>
        /// <returns>ModelElement</returns>
        public delegate T ModelLoaderFunction<T>(SerializationResult result, Store store, string modelPath, ISchemaResolver resolver, Microsoft.VisualStudio.Modeling.Validation.ValidationController controler) where T : ModelElement;

        /// <summary>
        /// Delegate signature for saving core models
        /// </summary>
        /// <typeparam name="T">Model ModelElement type</typeparam>
        /// <param name="result">Serialization result</param>
        /// <param name="model">Model element</param>
        /// <param name="modelPath">Model URL</param>
        public delegate void ModelSaverFunction<T>(SerializationResult result, T model, string modelPath) where T : ModelElement;
        #endregion
    }
}
