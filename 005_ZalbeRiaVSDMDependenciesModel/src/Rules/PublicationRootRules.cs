/*
 * Keeps the diagram in step with the model's publication root: adding or deleting the link between
 * model and root, or changing the root end of that link, invalidates the diagram that shows the
 * model. All three rules fire at top-level commit, so the redraw sees the committed state and runs
 * once per commit.
 */
namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using System.Linq;

    [RuleOn(typeof(DependencyModelHasPublicationRoot), FireTime = TimeToFire.TopLevelCommit)]
    internal class PublicationRootAddRule : AddRule
    {
        public override void ElementAdded(ElementAddedEventArgs e)
        {
            DependencyModelHasPublicationRoot link = e.ModelElement as DependencyModelHasPublicationRoot;

            PublicationRootChangeRule.RefreshDesigner(link);
        }
    }
    [RuleOn(typeof(DependencyModelHasPublicationRoot), FireTime = TimeToFire.TopLevelCommit)]
    internal class PublicationRootDeleteRule : DeleteRule
    {
        public override void ElementDeleted(ElementDeletedEventArgs e)
        {
            DependencyModelHasPublicationRoot link = e.ModelElement as DependencyModelHasPublicationRoot;

            PublicationRootChangeRule.RefreshDesigner(link);
        }
    }

    [RuleOn(typeof(DependencyModelHasPublicationRoot), FireTime = TimeToFire.TopLevelCommit)]
    internal class PublicationRootChangeRule : RolePlayerChangeRule
    {
        public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
        {
            // Only a change of the role identified by InternalElementDomainRoleId triggers a
            // redraw; a change of the other end is ignored.
            if (e.DomainRole.Id == DependencyModelHasPublicationRoot.InternalElementDomainRoleId)
            {
                DependencyModelHasPublicationRoot link = e.ElementLink as DependencyModelHasPublicationRoot;
                RefreshDesigner(link);
            }
        }
        internal static void RefreshDesigner(DependencyModelHasPublicationRoot link)
        {
            // Takes the first DependenciesModelDiagram presenting the model; when none exists,
            // nothing happens.
            var d = PresentationViewsSubject.GetPresentation(link.DependencyModel)
                                            .OfType<DependenciesModelDiagram>()
                                            .FirstOrDefault();
            if (d != null)
            {
                // Invalidates the diagram and its children so shapes that depend on the
                // publication root repaint.
                d.Invalidate(true);
            }
        }
    }
}
