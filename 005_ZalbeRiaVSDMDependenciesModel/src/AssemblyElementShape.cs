/*
 * Diagram shape for assembly elements that makes its name text wrap inside fixed margins, draws no
 * shadow, and adds two mouse and selection gestures. Holding Alt over the shape offers a
 * ReferenceConnectAction for drawing a reference. Ctrl-adding the shape to the selection also
 * selects the reference links into and out of its InternalElement subject and the
 * SingleReferenceLink connectors attached to it. AddToSelection turns model links into diagram
 * items by taking the first shape that presents each link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;

namespace ZalbeRia.VSDM.DependenciesModel
{
    [CLSCompliant(true)]
    public class AssemblyElementShape : AssemblyElementShapeBase
    {
        public AssemblyElementShape(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartition : null, propertyAssignments)
        {
        }

        public AssemblyElementShape(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// Runs after the base setup so that the NameDecorator field already exists. The last
        /// writes leave the field multi-line, fixed-size, non-focusable and non-selectable, because
        /// DefaultSelectable is set again to false below.
        /// </summary>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);
            TextField nameField = (TextField)FindShapeField(shapeFields, "NameDecorator");
            nameField.DefaultSelectable = true;
            nameField.DefaultMultipleLine = true;
            nameField.DefaultAutoSize = false;
            nameField.DefaultFocusable = false;
            nameField.DefaultSelectable = false;
            // Existing anchors are cleared so that only these four apply: small offsets at the
            // left, right and top, and a larger 0.20 at the bottom, which leaves a band under the
            // text.
            nameField.AnchoringBehavior.Clear();
            nameField.AnchoringBehavior.SetLeftAnchor(AnchoringBehavior.Edge.Left, 0.01);
            nameField.AnchoringBehavior.SetRightAnchor(AnchoringBehavior.Edge.Right, 0.01);
            nameField.AnchoringBehavior.SetTopAnchor(AnchoringBehavior.Edge.Top, 0.02);
            nameField.AnchoringBehavior.SetBottomAnchor(AnchoringBehavior.Edge.Bottom, 0.20);
        }

        /// <summary>
        /// Always false, so the shape is drawn without a shadow.
        /// </summary>
        public override bool HasShadow
        {
            get 
            {
                return false;
            }
        }

        #region Reference Handling

        /// <summary>
        /// Holding Alt while the mouse is over the shape starts a ReferenceConnectAction on the
        /// diagram instead of the base action.
        /// </summary>
        public override MouseAction GetPotentialMouseAction(MouseButtons mouseButtons, PointD point, DiagramHitTestInfo hitTestInfo)
        {
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                return new ReferenceConnectAction(Diagram);
            }

            return base.GetPotentialMouseAction(mouseButtons, point, hitTestInfo);
        }

        /// <summary>
        /// Only when the shape is being added with Ctrl held, and its subject is an
        /// InternalElement, this adds three groups to the selection: the links that reference the
        /// subject, every SingleReferenceLink whose FromShape or ToShape is this shape, and the
        /// subject's own references.
        /// </summary>
        public override void CoerceSelection(DiagramItem item, DiagramClientView view, bool isAddition)
        {
            
            if (isAddition && (Control.ModifierKeys & Keys.Control) > 0)
            {
                InternalElement cmeShared = this.Subject as InternalElement;

                if (cmeShared != null)
                {
                    // Select all links that are pointing to us
                    AddToSelection(view, Reference.GetLinksToReferencedBy(cmeShared));

                    // Select all links that we are pointing to
                    foreach (SingleReferenceLink connector in Store.ElementDirectory.FindElements<SingleReferenceLink>().Where(i => i.ToShape == this || i.FromShape == this))
                    {
                        view.Selection.Add(new DiagramItem(connector));
                    }

                    // Select all references
                    AddToSelection(view, Reference.GetLinksToReferences(cmeShared));
                }
            }
        }

        /// <summary>
        /// Selects the first diagram shape of each model link. Links with no presentation on the
        /// diagram are skipped.
        /// </summary>
        private static void AddToSelection(DiagramClientView view, System.Collections.IEnumerable links)
        {
            foreach (ElementLink link in links)
            {
                IList<PresentationElement> presentations = (IList<PresentationElement>)PresentationViewsSubject.GetPresentation(link);
                if (presentations.Count > 0)
                {
                    DiagramItem item = new DiagramItem((ShapeElement)presentations[0]);
                    view.Selection.Add(item);
                }
            }
        }
        #endregion
    }
}
