using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Setting the value of an enumeration value marks it as having an explicit value.
	/// </summary>
	[RuleOn(typeof(EnumValue), FireTime = TimeToFire.TopLevelCommit)]
	public class EnumValueChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			EnumValue value = e.ModelElement as EnumValue;
			if (value == null || e.DomainProperty.Id != EnumValue.ValueDomainPropertyId || value.Store.InUndoRedoOrRollback)
			{
				return;
			}
			value.HasValue = true;
		}
	}
}
