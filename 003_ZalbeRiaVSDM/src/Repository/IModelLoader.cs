using System;
using Microsoft.VisualStudio.Modeling;
namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Interface that defines any ModelLoader: a class encapsulating serialization of VSDM models
    /// </summary>
    public interface IModelLoader
    {
        /// <summary>
        /// Returns the extension associated with this ModelLoader in VSDM
        /// </summary>
        string ModelExtension { get; }
        /// <summary>
        /// Clear the full cache (contained models associated with their status as of last file update)
        /// </summary>
        void ClearCache();
        /// <summary>
        /// Clear a cached Model
        /// </summary>
        /// <param name="fileName"></param>
        void ClearCache(string fileName);
        /// <summary>
        /// Get metadata corresponding to the model located at <paramref name="fileName"/>
        /// </summary>
        /// <param name="fileName">physical file containing xml serialized model</param>
        /// <returns>ModelInfo object</returns>
        ModelInfo GetMetadata(string fileName);
        /// <summary>
        /// Check existence of xsl to upgrade the model contained in <paramref name="fileName"/> to <paramref name="targetVersion"/>
        /// </summary>
        /// <param name="fileName">phis file name of the model to "upgrade"</param>
        /// <param name="targetVersion">version towards to upgrade the file to</param>
        /// <returns>true if success, false otherwhise</returns>
        bool UpgradeModelIfNeeded(string fileName, string targetVersion);
        /// <summary>
        /// Load a model file serialized according to this ModelLoader xsd
        /// <see cref="ZalbeRia.VSDM.Repository.ModelLoader"/>
        /// </summary>
        /// <param name="fileName">physical file containing xml serialized model</param>
        /// <param name="enableCache">true if caching is to be applied. Cache is internal to loader</param>
        /// <returns>a model root element. <see cref="ZalbeRia.VSDM.IVSDMModel"/> </returns>
        IVSDMModel LoadModel(string fileName, bool enableCache);
        /// <summary>
        /// Create a new model
        /// </summary>
        /// <param name="name"></param>
        /// <param name="version"></param>
        /// <param name="initialId"></param>
        /// <returns></returns>
        IVSDMModel CreateModel(string name, string version, Guid initialId);
        /// <summary>
        /// Save the model in the file referenced in <see cref="ZalbeRia.VSDM.IVSDMModel.ModelFileName"/>
        /// </summary>
        /// <param name="model">a model</param>
        void Save(IVSDMModel model);
    }
}
