using System.Collections.Generic;

using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Repository;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Defines the interface to the Dependency service
    /// </summary>
    public interface IDependencyService
    {
        /// <summary>
        /// Copy runtime binaries to binaries directory
        /// </summary>
        /// <param name="solutionManagerService"></param>
        /// <param name="node"></param>
        /// <param name="configurationName"></param>
        void CopyRuntimeBinaries(ISolutionManagerService solutionManagerService, IHierarchyNode node, string configurationName);

        /// <summary>
        /// Retrieve all compile, runtime & Publish references
        /// </summary>
        /// <param name="model">A Core model</param>
        /// <param name="referenceScope">Binary reference scope (compile, runtime, Publish)</param>
        /// <param name="configurationName">debug/release configuration <see cref="Utilities.Constants.ReleaseConfiguration">ZalbeRia.VSDM.Utilities.Constants</see></param>
        /// <returns>List of projects being involved in the domain</returns>
        IEnumerable<IProjectReference> GetReferences(IVSDMModel model, ReferenceScope referenceScope, string configurationName);
    }
}
