/*
 * When a CandleElement's name is changed, its RootName follows the new name only if it was empty
 * or still equal to the old name, so a root name set by hand survives.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Renaming an element renames its root name when that followed the name.
	/// </summary>
	[RuleOn(typeof(CandleElement), FireTime = TimeToFire.TopLevelCommit)]
	public class CustomizableElementChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			CandleElement element = e.ModelElement as CandleElement;
			if (element == null || e.DomainProperty.Id != NamedElement.NameDomainPropertyId || element.Store.InUndoRedoOrRollback)
			{
				return;
			}
			string oldValue = e.OldValue as string;
			// Example: renaming Order to Invoice with RootName Order gives RootName Invoice;
			// RootName Base stays Base.
			if (string.IsNullOrEmpty(element.RootName) || element.RootName == oldValue)
			{
				element.RootName = element.Name;
			}
		}
	}
}
