using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Changing the namespace of a layer: an empty one takes the namespace of its component back.
	/// </summary>
	[RuleOn(typeof(SoftwareLayer), FireTime = TimeToFire.TopLevelCommit)]
	public class LayerChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			SoftwareLayer layer = e.ModelElement as SoftwareLayer;
			if (layer == null || e.DomainProperty.Id != SoftwareLayer.NamespaceDomainPropertyId || layer.Store.InUndoRedoOrRollback)
			{
				return;
			}
			if (string.IsNullOrEmpty(layer.Namespace) && layer.Component != null)
			{
				layer.Namespace = layer.Component.Namespace;
			}
		}
	}
}
