/*
 * Supplies the rule that decides what a model delete reaches from the element being removed. As a
 * visitor filter consulted by the element walker, it accepts every link of a visited element. It
 * follows a link to the element at the far end only when that element plays one of the 23 roles
 * listed in the constructor, the same list the copy closure uses. Anything else gets DoNotCare,
 * leaving that step to the walker's other rules.
 */
namespace ZalbeRia.Candle.SystemModel
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    public class CandleDeleteClosureBase : IElementVisitorFilter
    {
        private Dictionary<Guid, bool> domainRoles;

        public CandleDeleteClosureBase()
        {
            // Dictionary.Add throws on a repeated key, so each role id may be listed only once.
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
            // Every link touching a visited element is accepted, whatever its roles. This way no
            // link is left pointing at an element the walk has reached, even when the element on
            // the other end is not itself reached.
            return VisitorFilterResult.Yes;
        }

        public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement,
                                                                 ElementLink elementLink, DomainRoleInfo targetDomainRole,
                                                                 ModelElement targetRolePlayer)
        {
            // Example: from a type, a TypeWithOperationsHasOperations link leads to an operation
            // in the listed operation role, so the operation is reached. From that operation, the
            // same link leads back to the type in an unlisted role, so the owner is not pulled in.
            if (DomainRoles.ContainsKey(targetDomainRole.Id))
            {
                return VisitorFilterResult.Yes;
            }

            return VisitorFilterResult.DoNotCare;
        }

        #endregion

        /// <summary>
        /// The set is built lazily on first access, which the constructor triggers. It is private,
        /// so derived filters cannot edit it.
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
    /// An empty subclass that gives the filter a CLS-compliant public type.
    /// </summary>
    [CLSCompliant(true)]
    public class CandleDeleteClosure : CandleDeleteClosureBase, IElementVisitorFilter
    {
    }
}
