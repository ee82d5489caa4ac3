/*
 * When an InternalElement is deleted, clears its DependencyModel's PublicationRoot if it pointed
 * at that element. This keeps the model from naming a deleted element as its publication root.
 */
#region Using directives

using Microsoft.VisualStudio.Modeling;

#endregion

namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
    [RuleOn(typeof(InternalElement))]
    internal class InternalElementDeleteRule : DeleteRule
    {

        public override void ElementDeleted(ElementDeletedEventArgs e)
        {
            var cmeShared = e.ModelElement as InternalElement;
            if (cmeShared.DependencyModel != null && cmeShared.DependencyModel.PublicationRoot == cmeShared)
            {
                cmeShared.DependencyModel.PublicationRoot = null;
            }

        }
    }
}
