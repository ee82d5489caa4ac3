/*
 * When an external component's name is changed, its Namespace follows the new name only if it was
 * empty or still equal to the old name; a namespace set by hand is kept.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Renaming an external component renames its namespace when that followed the name.
	/// </summary>
	[RuleOn(typeof(ExternalComponent), FireTime = TimeToFire.TopLevelCommit)]
	public class ExternalComponentChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ExternalComponent element = e.ModelElement as ExternalComponent;
			if (element == null || e.DomainProperty.Id != NamedElement.NameDomainPropertyId || element.Store.InUndoRedoOrRollback)
			{
				return;
			}
			string oldValue = e.OldValue as string;
			// Example: renaming Billing to Payments with Namespace Billing gives Namespace
			// Payments; Namespace Shop.Billing stays as it is.
			if (string.IsNullOrEmpty(element.Namespace) || element.Namespace == oldValue)
			{
				element.Namespace = element.Name;
			}
		}
	}
}
