using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A new use of a contract or class is named after its target.
	/// </summary>
	[RuleOn(typeof(ClassUsesOperations), FireTime = TimeToFire.TopLevelCommit)]
	public class ClassUsesOperationsInsertRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			ClassUsesOperations link = e.ModelElement as ClassUsesOperations;
			if (link == null || link.IsDeleted || link.Store.InUndoRedoOrRollback)
			{
				return;
			}
			if (string.IsNullOrEmpty(link.Name) && link.TargetService != null)
			{
				link.Name = link.TargetService.Name;
			}
		}
	}
}
