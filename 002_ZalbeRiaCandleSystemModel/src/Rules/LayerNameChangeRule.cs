/*
 * Keeps a layer's project name and assembly name following its Name. When Name changes outside
 * undo, redo or rollback, each of the two that was empty or still equal to the old name takes the
 * new name, while a value set by hand stays.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Renaming a software layer renames its Visual Studio project and assembly when these followed the name.
	/// </summary>
	[RuleOn(typeof(SoftwareLayer), FireTime = TimeToFire.TopLevelCommit)]
	public class LayerNameChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			SoftwareLayer element = e.ModelElement as SoftwareLayer;
			if (element == null || e.DomainProperty.Id != NamedElement.NameDomainPropertyId || element.Store.InUndoRedoOrRollback)
			{
				return;
			}
			string oldValue = e.OldValue as string;
			// Example: renaming "Data" to "Dal" turns a project name of "Data" or "" into "Dal",
			// but keeps "Data.Access".
			if (string.IsNullOrEmpty(element.VSProjectName) || element.VSProjectName == oldValue)
			{
				element.VSProjectName = element.Name;
			}
			if (string.IsNullOrEmpty(element.AssemblyName) || element.AssemblyName == oldValue)
			{
				element.AssemblyName = element.Name;
			}
		}
	}
}
