using System.Collections.Generic;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Contract of a VSDM model root element
    /// </summary>
    public interface IVSDMModel : IHasMetadata
    {
        /// <summary>
        /// Model visibility
        /// </summary>
        Visibility Visibility { get; }

        /// <summary>
        /// Physical file containing the serialized model
        /// </summary>
        string ModelFileName { get; set; }

        /// <summary>
        /// Model description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Path of the model inside the repository
        /// </summary>
        string RepositoryPath { get; }

        /// <summary>
        /// Documentation URL
        /// </summary>
        string DocUrl { get; }

        /// <summary>
        /// Retrieve the binary references of the model for a given scope
        /// </summary>
        /// <param name="referenceScope">Binary reference scope (compile, runtime, Publish)</param>
        /// <param name="configurationName">debug/release configuration</param>
        /// <returns>References of the model</returns>
        IEnumerable<IProjectReference> GetReferences(ReferenceScope referenceScope, string configurationName);

        /// <summary>
        /// Whether the revision number may be incremented on publishing
        /// </summary>
        bool CanIncrementRevisionOnPublish { get; }

        /// <summary>
        /// Model version number
        /// </summary>
        int ModelVersion { get; set; }

        /// <summary>
        /// Increments the model version
        /// </summary>
        /// <param name="incrementRevisionNumber">true to increment the revision number</param>
        void IncrementVersion(bool incrementRevisionNumber);

        /// <summary>
        /// Get the installers of the model
        /// </summary>
        /// <returns>List of installers</returns>
        IList<IInstaller> GetInstallers();
    }
}
