using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	#region ReferenceConnectAction class definition
	/// <summary>
	/// Represents the UI action that creates a new ReferenceImplicit by drawing a connection between two shapes
	/// </summary>
	public class ReferenceConnectAction : ConnectAction
	{
		#region Constructors
		/// <summary>
		/// Creates a ReferenceConnectAction
		/// </summary>
		public ReferenceConnectAction(Diagram diagram)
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
			// Before a mouse press, the hovered shape is checked as a possible source so the
			// cursor can show "No" early.
			if (MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitInfo = new DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitInfo);
				// HitDiagramItem is read without a null check, so this assumes the hit test always
				// finds some diagram item.
				ShapeElement sourceShapeElement = hitInfo.HitDiagramItem.Shape;
				// Index 0 is safe because GetConnectionTypes always returns exactly one entry.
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
				// Created lazily and cached, so every call on this action shares the same
				// connection type instance.
				this.connectionTypes = new ConnectionType[] { new ReferenceConnectionType() };
			}
			return this.connectionTypes;
		}
		private ConnectionType[] connectionTypes;
		#endregion

		#region ReferenceConnectionTypeBase class definition
		/// <summary>
		/// Base class overriden to implement the custom connection
		/// </summary>
		private class ReferenceConnectionTypeBase : ConnectionType
		{
			#region Constructors
			/// <summary>
			/// Protected base constructor
			/// </summary>
			protected ReferenceConnectionTypeBase()
			{
			}
			#endregion

			#region Helpers
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				// Compartment shapes are diagram only concepts. We need to redirect them to the parent shape on the diagram.
				if (shape is Compartment)
				{
					// A compartment stands for its parent shape's element, so the link is made to
					// the parent instead.
					return shape.ParentShape;
				}
				SwimlaneShape swimlaneShape = shape as SwimlaneShape;
				// Swimlanes that forward drag and drop to their parent pass the connection up in
				// the same way.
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
					// A shape with no model element stands in as the element itself, and
					// ReferenceBuilder then judges it by its own type.
					sourceElement = sourceShapeElement;
				}

				// A null target means the hover check before a target exists, so only the source
				// is tested.
				if (targetShapeElement == null)
				{
					return ReferenceBuilder.CanAcceptSource(sourceElement);
				}

				// Retrieve the target domain element for the passed shape element
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement targetElement = targetShapeElement.ModelElement;
				if (targetElement == null)
				{
					targetElement = targetShapeElement;
				}

				return ReferenceBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
			}

			/// <summary>
			/// Determines whether the source and target shapes are valid
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				// All real filtering happens in CanCreateConnection; this override accepts every
				// pair.
				return true; // All source/target combinations are permissable
			}

			/// <summary>
			/// Creates a ReferenceImplicit and visual connection shapes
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
				// Pass-through shapes are resolved before reading model elements, matching what
				// CanCreateConnection checked.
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

				// No validation is repeated here; ReferenceBuilder.Connect performs its own check.
				ReferenceBuilder.Connect(sourceElement, targetElement);
				return;
			}
			#endregion
		}
		#endregion

		#region ReferenceConnectionType class definition
		/// <summary>
		/// Implements ConnectionType by connecting a ReferenceImplicit
		/// </summary>
		private class ReferenceConnectionType : ReferenceConnectionTypeBase
		{
			#region Constructors
			/// <summary>
			/// Basic constructor
			/// </summary>
			public ReferenceConnectionType()
			{
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
