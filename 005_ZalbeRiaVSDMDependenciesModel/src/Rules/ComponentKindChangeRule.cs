/*
 * Clears a DependencyModel's internal and external elements when its Kind changes from Default to
 * Static, acting at top-level commit.
 */
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Utilities;
using ZalbeRia.VSDM.DependenciesModel;
using Microsoft.VisualStudio.Modeling;
namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
	[RuleOnAttribute(typeof(DependencyModel), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = false)]
	internal class ComponentKindChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e.DomainProperty.Id == DependencyModel.KindDomainPropertyId)
			{
				// Undo, redo, rollback and loading replay stored state, so clearing here would
				// discard elements that are being restored.
				if (e.ModelElement.Store.InUndoRedoOrRollback ||
					e.ModelElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.IsSerializing)
				{
					return;
				}

				var dependencyModel = e.ModelElement as DependencyModel;
				ComponentKind oldKind = (ComponentKind)e.OldValue;
				ComponentKind newKind = (ComponentKind)e.NewValue;

				// Any other transition, including Static back to Default, leaves the collections
				// untouched.
				if (oldKind == ComponentKind.Default && newKind == ComponentKind.Static)
				{
					dependencyModel.InternalElements.Clear();
					dependencyModel.ExternalElements.Clear();
				}
			}
		}
	}
}
