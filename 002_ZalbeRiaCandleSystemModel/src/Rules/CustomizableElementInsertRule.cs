using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A new element without a root name takes its name as root name (the name strategies start from).
	/// </summary>
	[RuleOn(typeof(CandleElement), FireTime = TimeToFire.TopLevelCommit)]
	public class CustomizableElementInsertRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			CandleElement element = e.ModelElement as CandleElement;
			if (element == null || element.IsDeleted || element.Store.InUndoRedoOrRollback)
			{
				return;
			}
			if (string.IsNullOrEmpty(element.RootName))
			{
				element.RootName = element.Name;
			}
		}
	}
}
