using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	#region ActionConnectAction class definition
	/// <summary>
	/// Represents the UI action that creates a new ReferenceExplicit by drawing a connection between two shapes
	/// </summary>
	public class ActionConnectAction : ConnectAction
	{
		#region Constructors
		/// <summary>
		/// Creates a ActionConnectAction
		/// </summary>
		public ActionConnectAction(Diagram diagram)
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
			// Before a mouse press, the hovered shape is tested as a source so an invalid start
			// shows the "No" cursor.
			if (MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				// Assumes the hit test always returns a diagram item, as its Shape is read without
				// a null check.
				ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;
				// The single cached connection type makes index 0 always valid.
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
				// Built once on first use and reused for every later call on this action.
				this.connectionTypes = new ConnectionType[] { new ActionConnectionType() };
			}
			return this.connectionTypes;
		}
		private ConnectionType[] connectionTypes;
		#endregion

		#region ActionConnectionTypeBase class definition
		/// <summary>
		/// Base class overriden to implement the custom connection
		/// </summary>
		private class ActionConnectionTypeBase : ConnectionType
		{
			#region Constructors
			/// <summary>
			/// Protected base constructor
			/// </summary>
			protected ActionConnectionTypeBase()
			{
			}
			#endregion

			#region Helpers
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				// Compartment shapes are diagram only concepts. We need to redirect them to the parent shape on the diagram.
				if (shape is Compartment)
				{
					// Compartments exist only on the diagram, so their parent shape supplies the
					// model element.
					return shape.ParentShape;
				}
				SwimlaneShape swimlaneShape = shape as SwimlaneShape;
				// Only swimlanes set to forward drag and drop redirect to the parent; other
				// swimlanes are used as they are.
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
					// With no model element behind the shape, the shape itself is handed to the
					// builder, which judges it by type.
					sourceElement = sourceShapeElement;
				}

				// A null target marks the early hover check, when only the source can be judged.
				if (targetShapeElement == null)
				{
					return ActionBuilder.CanAcceptSource(sourceElement);
				}

				// Retrieve the target domain element for the passed shape element
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement targetElement = targetShapeElement.ModelElement;
				if (targetElement == null)
				{
					targetElement = targetShapeElement;
				}

				return ActionBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
			}

			/// <summary>
			/// Determines whether the source and target shapes are valid
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// Every pair is let through here; ActionBuilder decides in
				// CanCreateConnection.
				return true; // All source/target combinations are permissable
			}

			/// <summary>
			/// Creates a ReferenceExplicit and visual connection shapes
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
				// Both shapes are resolved the same way as during validation, so the connected
				// elements match those checked.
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

				// The link is created by ActionBuilder, which carries out its own validation.
				ActionBuilder.Connect(sourceElement, targetElement);
				return;
			}
			#endregion
		}
		#endregion

		#region ActionConnectionType class definition
		/// <summary>
		/// Implements ConnectionType by connecting a ReferenceExplicit
		/// </summary>
		private class ActionConnectionType : ActionConnectionTypeBase
		{
			#region Constructors
			/// <summary>
			/// Basic constructor
			/// </summary>
			public ActionConnectionType()
			{
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
