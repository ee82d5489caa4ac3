/*
 * When a nested child shape is detached from its parent shape, the parent arranges its remaining
 * children again at the top-level commit, provided it supports arranging and is not itself
 * deleted.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Removing a nested shape makes its parent arrange the others again.
	/// </summary>
	[RuleOn(typeof(ParentShapeContainsNestedChildShapes), FireTime = TimeToFire.TopLevelCommit)]
	public class ParentShapeContainsNestedChildShapesDeleteRule : DeleteRule
	{
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ParentShapeContainsNestedChildShapes link = e.ModelElement as ParentShapeContainsNestedChildShapes;
			if (link == null || link.Store.InUndoRedoOrRollback)
			{
				return;
			}
			ISupportArrangeShapes parent = link.ParentShape as ISupportArrangeShapes;
			// Deleting a parent also removes its nesting links, so this check keeps a deleted
			// shape from being arranged.
			if (parent != null && !((ShapeElement)parent).IsDeleted)
			{
				parent.ArrangeShapes();
			}
		}
	}
}
