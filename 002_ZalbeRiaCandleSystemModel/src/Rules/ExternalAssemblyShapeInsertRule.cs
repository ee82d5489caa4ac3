using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A new DotnetAssemblyShape is sized to hold its nested shapes.
	/// </summary>
	[RuleOn(typeof(DotnetAssemblyShape), FireTime = TimeToFire.TopLevelCommit)]
	public class ExternalAssemblyShapeInsertRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			NodeShape shape = e.ModelElement as NodeShape;
			if (shape == null || shape.IsDeleted || shape.Store.InUndoRedoOrRollback)
			{
				return;
			}
			ShapeHelper.ResizeToContent(shape);
		}
	}
}
