using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Deleting a Layer rearranges the shapes of its LayerPackage
	/// </summary>
	[RuleOn(typeof(Layer), FireTime = TimeToFire.Inline)]
	public class LayerDeleteRule : DeleteRule
	{
		/// <summary>
		/// Deleting called when a change occurs to some element instance in a model.
		/// </summary>
		/// <param name="e">Event args.</param>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			#region Customizable Implementation

			Layer layer = e.ModelElement as Layer;
			if (layer == null)
			{
				return;
			}

			// Undo, redo and rollback replay recorded changes, so shapes are rearranged only for a
			// direct delete.
			if (layer.Store.InUndoRedoOrRollback)
			{
				return;
			}

			if (layer.LayerPackage != null)
			{
				// Every presentation of the package is cast to SoftwareComponentShape; any other
				// presentation type throws InvalidCastException here.
				var links = PresentationViewsSubject.GetLinksToPresentation(layer.LayerPackage);
				foreach (var link in links)
				{
					((SoftwareComponentShape)link.Presentation).ArrangeShapes();
				}
			}
			#endregion
		}
	}
}
