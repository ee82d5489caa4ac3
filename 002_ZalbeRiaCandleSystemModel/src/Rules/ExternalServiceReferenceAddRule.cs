using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A new reference to an external port applies to every configuration when none is given.
	/// </summary>
	[RuleOn(typeof(ExternalServiceReference), FireTime = TimeToFire.TopLevelCommit)]
	public class ExternalServiceReferenceAddRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			ExternalServiceReference link = e.ModelElement as ExternalServiceReference;
			if (link == null || link.IsDeleted || link.Store.InUndoRedoOrRollback)
			{
				return;
			}
			if (string.IsNullOrEmpty(link.ConfigurationMode))
			{
				link.ConfigurationMode = "*";
			}
		}
	}
}
