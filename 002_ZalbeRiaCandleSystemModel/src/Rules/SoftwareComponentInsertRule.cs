/*
 * Gives a newly added software component its own name as namespace at the top-level commit, when
 * it was added with none.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A new component without a namespace gets its name as namespace.
	/// </summary>
	[RuleOn(typeof(SoftwareComponent), FireTime = TimeToFire.TopLevelCommit)]
	public class SoftwareComponentInsertRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			SoftwareComponent component = e.ModelElement as SoftwareComponent;
			if (component == null || component.IsDeleted || component.Store.InUndoRedoOrRollback)
			{
				return;
			}
			// Null and empty count alike; a namespace set before the add is kept.
			if (string.IsNullOrEmpty(component.Namespace))
			{
				component.Namespace = component.Name;
			}
		}
	}
}
