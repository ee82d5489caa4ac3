using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A new layer package without a level goes above the other packages of its component.
	/// </summary>
	[RuleOn(typeof(LayerPackage), FireTime = TimeToFire.TopLevelCommit)]
	public class LayerPackageInsertRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			LayerPackage package = e.ModelElement as LayerPackage;
			if (package == null || package.IsDeleted || package.Store.InUndoRedoOrRollback || package.Level != 0 || package.Component == null)
			{
				return;
			}
			short level = 0;
			foreach (LayerPackage other in package.Component.LayerPackages)
			{
				if (other != package && other.Level >= level)
				{
					level = (short)(other.Level + 1);
				}
			}
			package.Level = level;
		}
	}
}
