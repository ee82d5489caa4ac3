using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Service of a models repository server, as <see cref="Providers.ServerRepositoryProvider"/> calls it.
    /// </summary>
    [ServiceContract]
    public interface IModelsRepositoryService
    {
        /// <summary>
        /// Metadata of every model version on the server
        /// </summary>
        [OperationContract(Action = "ListAllMetadata")]
        List<ModelInfo> ListAllMetadata();

        /// <summary>
        /// Receives the package of a model version
        /// </summary>
        [OperationContract(Action = "Upload")]
        void Upload(TransfertFileMessage message);

        /// <summary>
        /// Sends the package of a model version, an empty stream when the server does not have it
        /// </summary>
        [OperationContract(Action = "Download")]
        Stream Download(Guid id, string version, string fileName);
    }
}
