using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A shape nested in a shape that arranges its children makes it arrange them again.
	/// </summary>
	[RuleOn(typeof(ParentShapeContainsNestedChildShapes), FireTime = TimeToFire.TopLevelCommit)]
	public class ParentShapeContainsNestedChildShapesInsertRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			ParentShapeContainsNestedChildShapes link = e.ModelElement as ParentShapeContainsNestedChildShapes;
			if (link == null || link.IsDeleted || link.Store.InUndoRedoOrRollback)
			{
				return;
			}
			ISupportArrangeShapes parent = link.ParentShape as ISupportArrangeShapes;
			if (parent != null)
			{
				parent.ArrangeShapes();
			}
		}
	}
}
