using System;
using System.Collections.Generic;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Interface that defines the prototype for services that must query a repository of VSDM Core or Application models,
    /// This repository can be of differents types :
    ///    - Located on simple file system, packaged into solution .packages folder or located within sln resources
    ///    - Located on a remote XML-WebService managing some kind of local copy cache
    /// </summary>
    public interface IRepositoryService
    {
        /// <summary>
        /// Event reporting publishing progress
        /// </summary>
        event EventHandler<PublishEventArgs> PublishEvent;

        /// <summary>
        /// This event must be called whenever a core model is published
        /// </summary>
        event EventHandler<MetadataChangedEventArgs> MetadataChanged;

        /// <summary>
        /// Returns a list of all available models repository independFor implementing this method, you need to get
        /// all models matadata available on a particular repository.
        /// (File system, SqlServer etc.)
        /// </summary>
        /// <param name="forceReload">Specifies whether to force the reloading of data</param>
        /// <returns>All <see cref="ModelInfo">metadata</see></returns>
        List<ModelInfo> ListAllMetadata(bool forceReload);

        /// <summary>
        /// Read the metadata corresponding to a given model id id and version number
        /// </summary>
        /// <param name="id">model id</param>
        /// <param name="version">model version number</param>
        /// <returns></returns>
        ModelInfo ReadMetadata(Guid id, string version);

        /// <summary>
        /// Read metadata as defined in the specified location
        /// </summary>
        /// <param name="location">Relative path inside the repository</param>
        /// <returns></returns>
        ModelInfo ReadMetadata(string location);

        /// <summary>
        /// Reads all metadatas corresponding to the model corresponding to id.
        /// Read all available versions in an unsorted manner: just the list
        /// </summary>
        /// <param name="id">Model id to look for</param>
        /// <returns>List of all corresponding metadata</returns>
        List<ModelInfo> ReadMetadatas(Guid id);
        
        /// <summary>
        /// Publishes a model in repository
        /// </summary>
        /// <param name="model">the model to be added in repository</param>
        /// <param name="location">Publish location (local or remote)</param>
        /// <param name="saveBefore">Set to true if you want the Repository service to save the model itself</param>
        void PublishModel(IVSDMModel model, RepositoryLocation location, bool saveBefore);

        /// <summary>
        /// Removes a model from the local repository
        /// </summary>
        /// <param name="metadata">Metadata of the model to remove</param>
        void RemoveLocal(ModelInfo metadata);
        /// <summary>
        /// Loads model metadata from a remote server
        /// </summary>
        /// <param name="id">model identifier</param>
        /// <param name="version">model version</param>
        /// <returns>modelInfo</returns>
        ModelInfo LoadModelFromRemoteServer(Guid id, string version, bool loadInATemporaryPlace);
        /// <summary>
        /// Loads model metadata from a remote server
        /// </summary>
        /// <param name="url">url of metadata</param>
        /// <returns>modelinfo</returns>
        ModelInfo LoadModelFromUrl(string url);
        /// <summary>
        /// Gets the physical name of the model to load
        /// </summary>
        /// <param name="id">model GUID</param>
        /// <param name="version">version</param>
        /// <returns></returns>
        string GetPhysicalFileName(Guid id, string version);

        /// <summary>
        /// Loads a core model (dsl, diagram artifact) within the calling Visual Studio environment
        /// </summary>
        /// <param name="metadata">Metadata of the model to load. It must contain physically accessible URL of the model root element</param>
        /// <param name="enableCache">Set to true is the metadata retrieval must hit the cache</param>
        /// <param name="forceReload">Reload model from the specified location. Might need to set to true if the remote publishing does not call "RemoveLocal" before loading it</param>
        /// <returns>A Core model as IVSDMModel</returns>
        IVSDMModel LoadModel(ModelInfo metadata, bool enableCache, bool forceReload);

        /// <summary>
        /// Loads a core model (dsl, diagram artifact) within the calling Visual Studio environment
        /// </summary>
        /// <param name="location">Location of the model</param>
        /// <param name="modelID">Identifier of the model</param>
        /// <param name="version">Version of the model</param>
        /// <param name="enableCache">Set to true is the metadata retrieval must hit the cache</param>
        /// <param name="forceReload">Reload model from the specified location. Might need to set to true if the remote publishing does not call "RemoveLocal" before loading it</param>
        /// <returns>A Core model as IVSDMModel</returns>
        IVSDMModel LoadModel(string location, Guid modelID, string version, bool enableCache, bool forceReload);

        /// <summary>
        /// Loads a model in a temporary cache area. Used in creation of Test solution
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        string LoadModelInTemporaryPlace(ModelInfo metadata);

        /// <summary>
        /// Creates a new model called 'name' with Id 'initialId' inside the IVSDMModel
        /// Has the effect of creating the new file on disk and opening it in the corresponding VSDMExplorer
        /// </summary>
        /// <param name="name">Name of the newly created model</param>
        /// <param name="version">Version of the newly created model</param>
        /// <param name="initialId">Identifier of the newly created model</param>
        /// <param name="saveOnDisk">Set to true to save the new model on disk</param>
        IVSDMModel CreateModel(string name, string version, Guid initialId, bool saveOnDisk);

        /// <summary>
        /// Opens a model based on specified metadata in the Visual Studio environment
        /// </summary>
        /// <param name="metadata">A metadata object describing a core model</param>
        void OpenModel(ModelInfo metadata);
    }
}
