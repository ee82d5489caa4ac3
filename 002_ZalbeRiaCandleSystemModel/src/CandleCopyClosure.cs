/*
 * Supplies the rule that decides which links and related elements a model copy carries along. The
 * rule is a visitor filter that the modeling framework's element walker asks at each link and at
 * each element on the far side of a link. The constructor fills a set of domain role ids. Both
 * filter methods answer Yes only when the relevant role is in that set. Otherwise they answer
 * DoNotCare, so this filter neither forces nor blocks that step.
 */
namespace ZalbeRia.Candle.SystemModel
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    public class CandleCopyClosureBase : IElementVisitorFilter
    {
        /// <summary>
        /// Used as a set of role ids, since every value stored is true. Only ContainsKey reads it.
        /// </summary>
        private Dictionary<Guid, bool> domainRoles;

        public CandleCopyClosureBase()
        {
            // Dictionary.Add throws on a duplicate key, so each of these 23 role ids must appear
            // only once or construction fails.
            DomainRoles.Add(OperationHasArguments.ArgumentDomainRoleId, true);
            DomainRoles.Add(PackageHasTypes.TypeModelDomainRoleId, true);
            DomainRoles.Add(DataLayerHasPackages.PackageDomainRoleId, true);
            DomainRoles.Add(CandleModelHasExternalComponents.ExternalComponentDomainRoleId, true);
            DomainRoles.Add(ScenarioHasUIView.ViewDomainRoleId, true);
            DomainRoles.Add(AppWorkflowLayerHasScenarios.ScenarioDomainRoleId, true);
            DomainRoles.Add(EntityHasProperties.PropertyDomainRoleId, true);
            DomainRoles.Add(ElementHasDependencyProperties.DependencyPropertyDomainRoleId, true);
            DomainRoles.Add(AssociationHasProperties.DependencyPropertyDomainRoleId, true);
            DomainRoles.Add(AssociationHasForeignKeys.ForeignKeyDomainRoleId, true);
            DomainRoles.Add(TypeWithOperationsHasOperations.OperationDomainRoleId, true);
            DomainRoles.Add(ModelRootHasComponent.ComponentDomainRoleId, true);
            DomainRoles.Add(LayerHasArtifacts.ArtifactDomainRoleId, true);
            DomainRoles.Add(InterfaceLayerHasContracts.ServiceContractDomainRoleId, true);
            DomainRoles.Add(ExternalServiceReferenceHasDependencyProperties.DependencyPropertyDomainRoleId, true);
            DomainRoles.Add(SoftwareComponentHasLayers.SoftwareLayerDomainRoleId, true);
            DomainRoles.Add(BinaryComponentHasAssemblies.DotNetAssemblyDomainRoleId, true);
            DomainRoles.Add(ComponentHasLayerPackages.LayerPackageDomainRoleId, true);
            DomainRoles.Add(LayerHasClassImplementations.ClassImplementationDomainRoleId, true);
            DomainRoles.Add(ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId, true);
            DomainRoles.Add(LayerHasConfigurationParts.ConfigurationPartDomainRoleId, true);
            DomainRoles.Add(ExternalComponentHasPublicPorts.PortDomainRoleId, true);
            DomainRoles.Add(ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId, true);
        }

        #region IElementVisitorFilter Members

        public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo,
                                                                   DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
        {
            // Unlike the delete closure, links are followed only when the element opposite the
            // source plays a listed role, so references to unrelated elements are not copied.
            if (DomainRoles.ContainsKey(sourceRoleInfo.OppositeDomainRole.Id))
            {
                // Example: walking from an entity over an EntityHasProperties link, the opposite
                // role is the property role, which is listed, so the link is taken. Walking the
                // same link from the property side, the opposite role is the entity's, so the
                // answer is DoNotCare.
                return VisitorFilterResult.Yes;
            }

            return VisitorFilterResult.DoNotCare;
        }

        public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement,
                                                                 ElementLink elementLink, DomainRoleInfo targetDomainRole,
                                                                 ModelElement targetRolePlayer)
        {
            // Once a link is taken, the element at its far end is included only if it plays a
            // listed role. For example, a property reached from its entity is included.
            if (DomainRoles.ContainsKey(targetDomainRole.Id))
            {
                return VisitorFilterResult.Yes;
            }

            return VisitorFilterResult.DoNotCare;
        }

        #endregion

        /// <summary>
        /// Created on first use, which happens in the constructor. It is private, so subclasses can
        /// override the filter methods but cannot change this set.
        /// </summary>
        private Dictionary<Guid, bool> DomainRoles
        {
            get
            {
                if (domainRoles == null)
                {
                    domainRoles = new Dictionary<Guid, bool>();
                }
                return domainRoles;
            }
        }
        
    }

    /// <summary>
    /// Adds nothing to the base class; the CLS-compliant type is the one exposed for use.
    /// </summary>
    [CLSCompliant(true)]
    public class CandleCopyClosure : CandleCopyClosureBase, IElementVisitorFilter
    {
    }
}
