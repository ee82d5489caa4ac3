/*
 * When the link between an element and a dependency property is deleted, this rule runs inline and
 * deletes that dependency property too, so no strategy value is left without an owner.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Deleting an element deletes the strategy values (dependency properties) left without owner.
	/// </summary>
	[RuleOn(typeof(ElementHasDependencyProperties), FireTime = TimeToFire.Inline)]
	public class CustomizableElementDeleteRule : DeleteRule
	{
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ElementHasDependencyProperties link = e.ModelElement as ElementHasDependencyProperties;
			if (link == null || link.Store.InUndoRedoOrRollback)
			{
				return;
			}
			DependencyProperty property = link.DependencyProperty;
			// The check avoids deleting a property that is already deleted.
			if (property != null && !property.IsDeleted)
			{
				property.Delete();
			}
		}
	}
}
