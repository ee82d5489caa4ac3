using System;
using Microsoft.VisualStudio.Modeling;
using ZalbeRia.VSDM.Repository;

namespace ZalbeRia.VSDM
{

    /// <summary>
    /// Has Metadata contract for reporting on MetadataDisplayControl
    /// </summary>
    public interface IHasMetadata
    {

        /// <summary>
        /// Model Metadata
        /// </summary>
        ModelInfo Metadata { get; }

        /// <summary>
        /// Microsoft.VisualStudio.Modeling.Store of the underlying VSDMModel
        /// </summary>
        Store Store { get; }

        /// <summary>
        /// Model Identifier
        /// </summary>
        Guid Id { get; }
        /// <summary>
        /// Model Version
        /// </summary>
        string Version { get; }
    }
}
