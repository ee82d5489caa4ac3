using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.VisualStudio;


namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Interface règissant la synchronistation de la solution lors d'un changement de dépendance.
    /// In case of reverse-engineering, the synchronization should handle creation of IVSDMModel
    /// based on default settings of Namespace, DomainDataDirectory and main extension. 
    /// </summary>
    public interface IDependenciesSynchronizer
    {
        /// <summary>
        /// Called when a sln is being opened with projects/plugins already added and when a project is removed from sln explorer
        /// To handle Dependencies between Dsl Projects convention (.Dsl, .modelName.Designer, .modelName.Integration)
        /// </summary>
        /// <param name="model">Model to synchronize</param>
        /// <param name="rootNode">Root Node of solution</param>
        /// <param name="deletedProject">In case of a request after the removal of a project</param>
        /// <returns>True if updates have been performed, false if reverse engineered projects has been created</returns>
        bool ReverseSolution(IVSDMModel model, IHierarchyNode rootNode, IProjectNode deletedProject);
    }
}
