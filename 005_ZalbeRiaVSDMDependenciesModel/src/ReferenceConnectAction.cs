/*
 * Provides the connect tool for drawing references on the diagram. It has one connection type,
 * which rejects cyclic links before a base type resolves pass-through shapes and hands the check
 * to ReferenceBuilder. GetCursor shows the No cursor before any mouse-down while the pointer is
 * over a shape that this type will not accept as a source. The array of connection types is built
 * once and then reused. Both nested types climb from a compartment, or from a swimlane that
 * forwards to its parent, up to the parent shape. They then pass ReferenceBuilder the shape's
 * model element, or the shape itself if it has none.
 */
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// We are overriding forward drag to parent behavior. Links should get created even when cursor is over the border of shape.
    /// </summary>
    internal class ReferenceConnectAction : ConnectAction
    {
        #region Constructors
        public ReferenceConnectAction(Diagram diagram) : base(diagram, true)
        {
        }
        #endregion

        #region Overriden Functions
        public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
        {
            // Applies only while no mouse-down shape is set, that is while a source is being
            // chosen, and only when the cursor is not already No.
            if (MouseDownHitShape == null && currentCursor != Cursors.No)
            {
                DiagramHitTestInfo hitTestInfo = new DiagramHitTestInfo(diagramClientView);
                Diagram.DoHitTest(mousePosition, hitTestInfo);
                ShapeElement targetShape = hitTestInfo.HitDiagramItem.Shape;

                // The only type returned is ReferenceConnectionType. With a null target its
                // override skips the cycle checks, and the base falls through to
                // ReferenceBuilder.CanAcceptSource; the warning text is discarded.
                ConnectionType chosenConnectionType = GetConnectionTypes(targetShape, null)[0];
                string warningMessage = string.Empty;

                if (!chosenConnectionType.CanCreateConnection(targetShape, null, ref warningMessage))
                {
                    return Cursors.No;
                }
            }
            return base.GetCursor(currentCursor, diagramClientView, mousePosition);
        }

        protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
        {
            // Built on the first call and reused; the shape arguments are ignored, so every call
            // returns the same array with one entry.
            if (this.connectionTypes == null)
            {
                this.connectionTypes = new ConnectionType[] { 
                    new ReferenceConnectionType()
                };
            }
            return this.connectionTypes;
        }

        private ConnectionType[] connectionTypes;

        #endregion

        #region Nested type: ReferenceConnectionTypeBase
        /// <summary>
        /// Base class for ConnectionTypes with common code.
        /// </summary>
        private class ReferenceConnectionTypeBase : ConnectionType
        {
            #region Constructors
            protected ReferenceConnectionTypeBase()
            {
            }
            #endregion

            #region Overriden Functions
            /// <summary>
            /// Processes passthrough shape and returns actual shape which can participate in connections.
            /// </summary>
            private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
            {
                // Go one level up to reach the actual shape.
                if ((shape is Compartment))
                {
                    return shape.ParentShape;
                }
                // A swimlane passes through only when ForwardDragDropToParent is set; any other
                // shape comes back unchanged. Only one level is climbed.
                SwimlaneShape laneShapeElement = shape as SwimlaneShape;
                if ((laneShapeElement != null) && laneShapeElement.ForwardDragDropToParent)
                {
                    return shape.ParentShape;
                }
                return shape;
            }
            public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
            {
                if (sourceShapeElement == null)
                {
                    throw new System.ArgumentNullException(nameof(sourceShapeElement));
                }

                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                // A shape with no model element is itself handed to ReferenceBuilder.
                var sourceElement = (sourceShapeElement.ModelElement ?? sourceShapeElement);

                if (targetShapeElement == null)
                {
                    // This is just a source acceptance call, for reconnecting the existing connection's target end instead of this function being called to create a new connection.
                    return ReferenceBuilder.CanAcceptSource(sourceElement);
                }

                targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                var targetElement = (targetShapeElement.ModelElement ?? targetShapeElement);

                return ReferenceBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
            }

            /// <summary>
            /// Accepts every pair without checking; ReferenceBuilder's rules are applied only in
            /// CanCreateConnection.
            /// </summary>
            public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
            {
                return true;
            }

            public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
            {
                if (sourceShapeElement == null)
                {
                    throw new System.ArgumentNullException(nameof(sourceShapeElement));
                }
                if (targetShapeElement == null)
                {
                    throw new System.ArgumentNullException(nameof(targetShapeElement));
                }

                // Both ends are resolved as in CanCreateConnection, so the elements connected are
                // the ones that were checked.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);

                var sourceElement = (sourceShapeElement.ModelElement ?? sourceShapeElement);
                var targetElement = (targetShapeElement.ModelElement ?? targetShapeElement);

                ReferenceBuilder.Connect(sourceElement, targetElement);
            }
            #endregion
        }
        #endregion

        #region Nested type: ReferenceConnectionType
        /// <summary>
        /// Rejects cyclic references before the base connection type checks the connection.
        /// </summary>
        private class ReferenceConnectionType : ReferenceConnectionTypeBase
        {
            #region Private Functions
            /// <summary>
            /// The base class's copy is private and cannot be called here. This one climbs the same
            /// single level and returns null for a null shape.
            /// </summary>
            private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
            {
                // Go one level up to reach the actual shape.
                if ((shape is Compartment))
                {
                    return shape.ParentShape;
                }
                SwimlaneShape laneShapeElement = shape as SwimlaneShape;
                if ((laneShapeElement != null) && laneShapeElement.ForwardDragDropToParent)
                {
                    return shape.ParentShape;
                }
                return shape;
            }
            #endregion

            #region Overriden Functions
            public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
            {
                ShapeElement source = RemovePassThroughShapes(sourceShapeElement);
                ShapeElement target = RemovePassThroughShapes(targetShapeElement);
                // The cycle checks need both shapes; with a null target, control goes straight to
                // the base's source-only check.
                if ((source != null) && (target != null))
                {
                    VSProjectElement sourceElem = ((source.Subject as VSProjectElement));
                    VSProjectElement targetElem = ((target.Subject as VSProjectElement));
                    if (sourceElem != null)
                    {
                        // Rejects the link with the circular-reference warning when
                        // CyclicReferenceAddRule reports that linking these two project elements
                        // would close a cycle.
                        if ((targetElem != null) && DependenciesModel.Rules.CyclicReferenceAddRule.IsReferenceInCycle(sourceElem, targetElem))
                        {
                            connectionWarning = Properties.Resources.cicularReference;
                            return false;
                        }

                        // A link from a project element to an external component port is also
                        // rejected when the source's own model holds an external component with
                        // that model's own name and version.
                        if ((target.Subject) is ExternalComponentPort)
                        {
                            ExternalComponent comp = sourceElem.DependencyModel.FindExternalComponent(sourceElem.DependencyModel.Name, sourceElem.DependencyModel.Version, true);
                            if (comp != null)
                            {
                                connectionWarning = Properties.Resources.cicularReference;
                                return false;
                            }
                        }

                    }
                }

                // Passes the original, unresolved shapes; the base resolves them again before
                // ReferenceBuilder is asked.
                return base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
            }
            #endregion

        }
        #endregion
    }
}
