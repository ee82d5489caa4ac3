/*
 * Moves the layers of a component along when the component's Namespace changes outside undo, redo
 * or rollback.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Changing the namespace of a component moves the namespaces of its layers that started with the old one.
	/// </summary>
	[RuleOn(typeof(SoftwareComponent), FireTime = TimeToFire.TopLevelCommit)]
	public class SoftwareComponentChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			SoftwareComponent component = e.ModelElement as SoftwareComponent;
			if (component == null || e.DomainProperty.Id != Component.NamespaceDomainPropertyId || component.Store.InUndoRedoOrRollback)
			{
				return;
			}
			// With a null old value the string is empty, so the prefix branch below never runs and
			// only empty layer namespaces are filled.
			string oldNamespace = e.OldValue as string ?? string.Empty;
			foreach (SoftwareLayer layer in component.Layers)
			{
				if (string.IsNullOrEmpty(layer.Namespace))
				{
					layer.Namespace = component.Namespace;
				}
				else if (oldNamespace.Length > 0 && (layer.Namespace == oldNamespace || layer.Namespace.StartsWith(oldNamespace + ".", StringComparison.Ordinal)))
				{
					// The old prefix is swapped for the new one. Example: old "Shop", new "Store":
					// "Shop.Data" becomes "Store" + ".Data"; "Shop" becomes "Store"; "ShopX" is
					// kept, because the prefix test needs the dot.
					layer.Namespace = component.Namespace + layer.Namespace.Substring(oldNamespace.Length);
				}
			}
		}
	}
}
