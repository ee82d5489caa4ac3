/*
 * When the link between a component and one of its layer packages is removed, every shape showing
 * that component that can arrange its nested shapes lays them out again at the top-level commit.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Deleting a layer package rearranges the shapes of its component.
	/// </summary>
	[RuleOn(typeof(ComponentHasLayerPackages), FireTime = TimeToFire.TopLevelCommit)]
	public class LayerPackageDeleteRule : DeleteRule
	{
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ComponentHasLayerPackages link = e.ModelElement as ComponentHasLayerPackages;
			// If the component went in the same transaction, there is nothing to arrange; changes
			// replayed by undo, redo or rollback are left as they come.
			if (link == null || link.Component == null || link.Component.IsDeleted || link.Store.InUndoRedoOrRollback)
			{
				return;
			}
			// A component may have several presentations, and only those implementing
			// ISupportArrangeShapes are asked.
			foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(link.Component))
			{
				ISupportArrangeShapes shape = presentation as ISupportArrangeShapes;
				if (shape != null)
				{
					shape.ArrangeShapes();
				}
			}
		}
	}
}
