using System;
using System.Collections.Generic;

namespace ZalbeRia.VSDM.Repository.Providers
{
    /// <summary>
    /// A store of dependencies models, each version of a model in its own place
    /// (<see cref="ModelInfo.RepositoryRelativePath"/>): a folder or a models server.
    /// </summary>
    public interface IDependenciesModelRepositoryProvider
    {
        /// <summary>
        /// Where the store is (its folder or its URL)
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Metadata of every model version of the store
        /// </summary>
        List<ModelInfo> ListAllMetadata();

        /// <summary>
        /// Metadata of one model version, null when the store does not have it
        /// </summary>
        ModelInfo ReadMetadata(Guid id, string version);

        /// <summary>
        /// Folder of a model version in the store
        /// </summary>
        string GetFolderPath(Guid id, string version);

        /// <summary>
        /// Called before the files of a model version are published
        /// </summary>
        void BeginPublication(ModelInfo metadata);

        /// <summary>
        /// Called once all the files of a model version are published
        /// </summary>
        void CommitPublication(ModelInfo metadata);

        /// <summary>
        /// Puts a file (model, diagram, binary or a package of them) in the place of a model version
        /// </summary>
        /// <param name="metadata">the model version</param>
        /// <param name="fileName">the file to publish</param>
        /// <param name="targetFileName">its name in the store (only the file name part is kept)</param>
        void PublishFile(ModelInfo metadata, string fileName, string targetFileName);

        /// <summary>
        /// Removes a model version from the store
        /// </summary>
        void RemoveModel(ModelInfo metadata);

        /// <summary>
        /// Gets a model version as a package in <paramref name="destination"/>
        /// </summary>
        /// <returns>the full path of the package, null when the store does not have the model version</returns>
        string GetModel(Guid id, string version, string destination, string packageFileName);
    }
}
