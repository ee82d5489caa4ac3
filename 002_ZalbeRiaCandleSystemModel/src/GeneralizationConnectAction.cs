using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	#region GeneralizationConnectAction class definition
	/// <summary>
	/// Represents the UI action that creates a new generalization by drawing a connection between two shapes
	/// </summary>
	public class GeneralizationConnectAction : ConnectAction
	{
		#region Constructors
		/// <summary>
		/// Creates a GeneralizationConnectAction
		/// </summary>
		public GeneralizationConnectAction(Diagram diagram)
			: base(diagram, true)
		{
		}
		#endregion

		#region Base overrides
		/// <summary>
		/// Returns an appropriate cursor for the current UI state
		/// </summary>
		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Before the press, the shape under the mouse is checked as a generalization source to
			// pick the cursor.
			if (MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				// HitDiagramItem is used without a null check, so a hit item is assumed to exist.
				ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;
				// Exactly one connection type exists, so index 0 is always present.
				ConnectionType connectionType = GetConnectionTypes(sourceShapeElement, null)[0];
				string connectWarning = String.Empty;
				if (!connectionType.CanCreateConnection(sourceShapeElement, null, ref connectWarning))
				{
					return Cursors.No;
				}
			}
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}
		#endregion

		#region Internal implementation
		/// <summary>
		/// Gets the connection types implemented by this ConnectAction
		/// </summary>
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// Only have one ConnectionType - base method returns array of length 0
			if (this.connectionTypes == null)
			{
				// Cached on first use; later calls return the same array.
				this.connectionTypes = new ConnectionType[] { new GeneralizationConnectionType() };
			}
			return this.connectionTypes;
		}
		private ConnectionType[] connectionTypes;
		#endregion

		#region GeneralizationConnectionTypeBase class definition
		/// <summary>
		/// Base class overriden to implement the custom connection
		/// </summary>
		private class GeneralizationConnectionTypeBase : ConnectionType
		{
			#region Constructors
			/// <summary>
			/// Protected base constructor
			/// </summary>
			protected GeneralizationConnectionTypeBase()
			{
			}
			#endregion
			#region Helpers
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				// Compartment shapes are diagram only concepts. We need to redirect them to the parent shape on the diagram.
				if (shape is Compartment)
				{
					// A compartment is resolved to its parent shape so the link joins the owning
					// entity.
					return shape.ParentShape;
				}
				SwimlaneShape swimlaneShape = shape as SwimlaneShape;
				// A swimlane is redirected only when it forwards drag and drop to its parent.
				if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
				{
					return shape.ParentShape;
				}
				return shape;
			}
			#endregion

			#region Base overrides
			/// <summary>
			/// Determines whether two shapes can be connected
			/// </summary>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}

				// Retrieve the source domain element for the passed shape element
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement sourceElement = sourceShapeElement.ModelElement;
				if (sourceElement == null)
				{
					// If the shape has no model element, the shape itself is passed on and is
					// refused since it is not an Entity.
					sourceElement = sourceShapeElement;
				}

				// Without a target, only the source is checked, which must be an Entity.
				if (targetShapeElement == null)
				{
					return GeneralizationBuilder.CanAcceptSource(sourceElement);
				}

				// Retrieve the target domain element for the passed shape element
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement targetElement = targetShapeElement.ModelElement;
				if (targetElement == null)
				{
					targetElement = targetShapeElement;
				}

				return GeneralizationBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
			}

			/// <summary>
			/// Determines whether the source and target shapes are valid
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// The real check lives in CanCreateConnection; every pair passes here.
				return true; // All source/target combinations are permissable
			}

			/// <summary>
			/// Creates a generalization and visual connection shapes
			/// </summary>
			/// <remarks>Implements CreateConnection instead of CreateDomainConnection so that the custom implementation can cover both cases</remarks>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				// Retrieve the target domain elements for the passed shape elements
				if (sourceShapeElement == null)
				{
					throw new ArgumentNullException("sourceShapeElement");
				}
				if (targetShapeElement == null)
				{
					throw new ArgumentNullException("targetShapeElement");
				}
				// Shapes are resolved as in validation so the same elements are connected.
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);

				ModelElement sourceElement = sourceShapeElement.ModelElement;
				if (sourceElement == null)
				{
					sourceElement = sourceShapeElement;
				}
				ModelElement targetElement = targetShapeElement.ModelElement;
				if (targetElement == null)
				{
					targetElement = targetShapeElement;
				}
				// GeneralizationBuilder.Connect does nothing if validation fails, so an invalid
				// drop ends without an error.
				GeneralizationBuilder.Connect(sourceElement, targetElement);
				return;
			}
			#endregion
		}
		#endregion

		#region GeneralizationConnectionType class definition
		/// <summary>
		/// Implements ConnectionType by connecting a generalization
		/// </summary>
		private class GeneralizationConnectionType : GeneralizationConnectionTypeBase
		{
			#region Constructors
			/// <summary>
			/// Basic constructor
			/// </summary>
			public GeneralizationConnectionType()
			{
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
