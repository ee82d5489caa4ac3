using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Renaming a type member renames its XML name when that followed the name (empty or equal to the old name).
	/// </summary>
	[RuleOn(typeof(TypeMember), FireTime = TimeToFire.TopLevelCommit)]
	public class XmlNameChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			TypeMember element = e.ModelElement as TypeMember;
			if (element == null || e.DomainProperty.Id != NamedElement.NameDomainPropertyId || element.Store.InUndoRedoOrRollback)
			{
				return;
			}
			string oldValue = e.OldValue as string;
			if (string.IsNullOrEmpty(element.XmlName) || element.XmlName == oldValue)
			{
				element.XmlName = element.Name;
			}
		}
	}
}
