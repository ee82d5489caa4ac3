/*
 * Keeps the InternalsVisibleTo attribute of Visual Studio projects in step with the
 * InternalsVisible property of ProjectReference links. The change rule fires at local commit when
 * that property changes. It calls SetInternalsVisibleToAttribute, which ReferenceListener also
 * calls with delete true when it removes a project reference.
 */
using System;
using ZalbeRia.VSDM.VisualStudio;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
    [RuleOn(typeof(ProjectReference), InitiallyDisabled = false, FireTime = TimeToFire.LocalCommit)]
    internal class InternalsVisibleToChangeRule : ChangeRule
    {
        /// <summary>
        /// ChangeRule: procedure to keep the model up to date.
        /// Creates, deletes or redefines the project links corresponding to each change in the model.
        /// </summary>
        public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
        {
            if (e.DomainProperty.Id == ProjectReference.InternalsVisibleDomainPropertyId)
            {
                // During undo, redo or rollback, the projects are not edited.
                if (e.ModelElement.Store.InUndoRedoOrRollback) return;
                try
                {
                    var pprRelationShip = e.ModelElement as ProjectReference;
                    // delete is the negation of the new value: setting InternalsVisible to true
                    // adds the attribute, and setting it to false removes it.
                    SetInternalsVisibleToAttribute(pprRelationShip, !pprRelationShip.InternalsVisible);

                }
                catch (Exception ex)
                {
                    if (e.ModelElement.Store.GetService<ILogger>() != null)
                        e.ModelElement.Store.GetService<ILogger>().ShowMessage("Unable to manage the InternalsVisibleToAttribute - " + ex.Message);
                    // On failure the message is shown and the current transaction is rolled back,
                    // which undoes the property change itself.
                    e.ModelElement.Store.TransactionManager.CurrentTransaction.Rollback();
                }
            }
        }
        /// <summary>
        /// Calls SetInternalsVisibleAttribute on the project of the link's Reference end, passing
        /// the project of its ReferencedBy end. Nothing happens if either end, or its project in
        /// the current solution, is missing.
        /// </summary>
        internal static void SetInternalsVisibleToAttribute(ProjectReference relationShip, Boolean delete)
        {

            var solutionManager = relationShip.Store.GetService<ISolutionManagerService>();
            var source = relationShip.Reference;
            var target = relationShip.ReferencedBy;
            if ((source != null) && (target != null))
            {
                var sourcePrj = solutionManager.CurrentSolution.GetProject(source.ProjectGuid);
                var targetPrj = solutionManager.CurrentSolution.GetProject(target.ProjectGuid);
                if ((sourcePrj != null) && (targetPrj != null))
                {
                    sourcePrj.SetInternalsVisibleAttribute(targetPrj, delete);
                }
            }
        }

    }

}
