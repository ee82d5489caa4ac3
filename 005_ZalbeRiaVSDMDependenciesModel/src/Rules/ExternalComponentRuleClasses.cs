/*
 * Two store rules that run at local commit. The first clears the connection points of nested node
 * shapes when an external component shape changes size. The second copies the owning component's
 * Id onto each port linked to it.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace ZalbeRia.VSDM.DependenciesModel.Rules
{
	[RuleOn(typeof(ExternalComponentShape), FireTime=TimeToFire.LocalCommit, InitiallyDisabled=false)]
	internal class ExternalComponentShapeChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ExternalComponentShape shape = e.ModelElement as ExternalComponentShape;
			if (shape == null)
			{
				return;
			}
			
			// Changes made while loading, or during undo, redo or rollback, are left alone.
			if (shape.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.IsSerializing || shape.Store.InUndoRedoOrRollback)
			{
				return;
			}
			
			if ( e.DomainProperty.Id == NodeShape.AbsoluteBoundsDomainPropertyId )
			{
				RectangleD oldBounds = (RectangleD) e.OldValue;
				RectangleD newBounds = shape.AbsoluteBounds;
                
 				double widthDelta = newBounds.Width - oldBounds.Width;
				double heightDelta = newBounds.Height - oldBounds.Height;
				// Only a change in size counts. Moving a 100 by 50 shape leaves both deltas at 0,
				// while widening it to 120 gives a delta of 20 and clears the points.
				if(widthDelta != 0 || heightDelta != 0)
				{
					foreach (ShapeElement child in shape.NestedChildShapes)
					{
						if (child is NodeShape)
						{
							((NodeShape)child).ConnectionPoints.Clear();
						}
					}
				}
			}
			
		}
	}
	[RuleOn(typeof(ExternalComponentHasPorts), FireTime = TimeToFire.LocalCommit, InitiallyDisabled = false)]
	class ExternalComponentHasPortsAddRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			ExternalComponentHasPorts link = e.ModelElement as ExternalComponentHasPorts;
			link.Port.ExternalComponentId = link.ExternalComponent.Id;
		}
	}

}
