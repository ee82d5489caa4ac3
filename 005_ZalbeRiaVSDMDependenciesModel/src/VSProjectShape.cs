namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using ZalbeRia.VSDM.VisualStudio;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    /// <summary>
    /// VSProjectShape is a node shape that is used to display the host project in the diagram. The VSProjectShape
    /// can be used to connect to artifacts as well as to select the references of the project.
    /// </summary>
    [CLSCompliant(true)]
    public class VSProjectShape : VSProjectShapeBase
    {
        /// <summary>
        /// Initializes a new instance of <see cref="VSProjectShape"/> class.
        /// </summary>
        /// <param name="store">The <see cref="Store"/> where the new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.
        /// The element is initialized within a transaction, so all property assignments derived from these pairs execute within
        /// the same transaction.</param>
        public VSProjectShape(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VSProjectShape"/> class.
        /// </summary>
        /// <param name="partition">The <see cref="Partition"/> where the new element is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element has been created.
        /// The element is initialized within a transaction, so all property assignments derived from these pairs execute within
        /// the same transaction.</param>
        public VSProjectShape(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// This is called after the ShapeFields have been created and can be used to perform custom initialization
        /// of the list of child Decorators. Default shape name is added to the list.
        /// </summary>
        /// <param name="shapeFields">The ShapeFields for all shapes created for this class.</param>
        /// <param name="decorators">Initialize with decorators in preferred paint order, from bottom to top.</param>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            // The base call must run first so the generated name field exists before it is looked
            // up and adjusted here.
            base.InitializeDecorators(shapeFields, decorators);
            // The cast assumes the base created a TextField named NameDecorator; a missing field
            // would make this null and the next line would throw.
            TextField nameDecorator = (TextField)ShapeElement.FindShapeField(shapeFields, "NameDecorator");
            nameDecorator.DefaultSelectable = false;
            nameDecorator.DefaultMultipleLine = true;
            nameDecorator.DefaultAutoSize = false;
            nameDecorator.DefaultFocusable = false;
            nameDecorator.DefaultSelectable = false;
            // Clearing removes the anchors set by the base so only the four edges below apply.
            nameDecorator.AnchoringBehavior.Clear();
            // Anchors are fractions of the shape size, so on a 1.5 wide shape a left inset of .025
            // is about 0.0375 units.
            nameDecorator.AnchoringBehavior.SetLeftAnchor(AnchoringBehavior.Edge.Left, .025);
            nameDecorator.AnchoringBehavior.SetRightAnchor(AnchoringBehavior.Edge.Right, .02);
            nameDecorator.AnchoringBehavior.SetTopAnchor(AnchoringBehavior.Edge.Top, .02);
            nameDecorator.AnchoringBehavior.SetBottomAnchor(AnchoringBehavior.Edge.Bottom, .02);
        }

        /// <summary>
        /// Project shapes don't have shadows.
        /// </summary>
        /// <value>Always returns false</value>
        public override bool HasShadow
        {
            get
            {
                // No shadow is drawn for this shape or for subclasses that do not override this
                // property.
                return false;
            }
        }

        /// <summary>
        /// Drag connecting - draggy thing.
        /// </summary>
        /// <param name="mouseButtons">Indicates which mouse buttons are pressed.</param>
        /// <param name="point">Location of mouse pointer.</param>
        /// <param name="hitTestInfo">Additional hit-test information.</param>
        /// <returns>MouseAction to handle mouse movement.</returns>
        public override MouseAction GetPotentialMouseAction(MouseButtons mouseButtons, PointD point, DiagramHitTestInfo hitTestInfo)
        {
            // Only the Alt key is tested, so Alt with any other modifier or mouse button still
            // starts a reference connection.
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                // The action is bound to the whole diagram, not to this shape, so the connection
                // can end on any target the action accepts.
                return new ReferenceConnectAction(this.Diagram);
            }

            // Without Alt, normal selection and move behaviour from the base applies.
            return base.GetPotentialMouseAction(mouseButtons, point, hitTestInfo);
        }

        /// <summary>
        /// Used to visually determine if a copy or move of an element is allowed from a drop into a diagram.
        /// </summary>
        /// <param name="e">A DiagramDragEventArgs that contains the event data.</param>
        public override void OnDragOver(DiagramDragEventArgs e)
        {
            // The service is fetched before the format check, so it is fetched even when the drop
            // is not text.
            ISolutionManagerService solutionService = this.Store.GetService<ISolutionManagerService>();

            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                // Text data is treated as a dropped solution item; the path is read without a null
                // check on the returned node.
                IHierarchyNode projectItem = solutionService.GetProjectItemDropped(e.Data);
                string filename = projectItem.Path;
                string extension = System.IO.Path.GetExtension(filename);

                // Only files that are not .cdm, .dll or .exe show a copy cursor; those three
                // extensions and non-text data fall through to the base.
                if (!extension.CompareEqualsIgnoreCase(".cdm") && !extension.CompareEqualsIgnoreCase(".dll") && !extension.CompareEqualsIgnoreCase(".exe"))
                {
                    // Returning here skips the base so the base does not replace the copy effect.
                    e.Effect = DragDropEffects.Copy;
                    // Nothing else runs once the copy effect is set.
                    return;
                }
            }

            // Non-text data, and the excluded extensions, get the base drag behaviour.
            base.OnDragOver(e);
        }

        /// <summary>
        /// Handles the drag/drop operations that have been dropped (Copy or Move).
        /// </summary>
        /// <param name="e">A DiagramDragEventArgs that contains the event data.</param>
        public override void OnDragDrop(DiagramDragEventArgs e)
        {
            ISolutionManagerService solutionService = this.Store.GetService<ISolutionManagerService>();

            // Drop does not repeat the extension filter from drag over, so any text drop that
            // reaches here creates an artifact.
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                IHierarchyNode projectItem = solutionService.GetProjectItemDropped(e.Data);
                string filename = projectItem.Path;
                
                // Creating the artifact and adding the reference share one transaction, so both
                // are committed together or neither is.
                using (var trans = this.Store.TransactionManager.BeginTransaction("Create artifact"))
                {
                    // The subject is cast with as and used without a null check, so this assumes
                    // the shape always presents a VSProjectElement.
                    VSProjectElement vsProjectElement = this.Subject as VSProjectElement;
                    ArtifactElement artifact = DependenciesModelDiagram.CreateArtifact(vsProjectElement.DependencyModel, filename);
                    vsProjectElement.References.Add(artifact);

                    // Leaving the using block without this commit rolls the transaction back.
                    trans.Commit();
                }
            }
            else
            {
                // Non-text drops keep the base drop behaviour.
                base.OnDragDrop(e);
            }
        }

        /// <summary>
        /// Called when an item on the diagram (e.g. a shape or a connector), or the view itself, is selected; also during initialization of a DiagramClientView.
        /// </summary>
        /// <param name="item">The item that was selected.</param>
        /// <param name="view">Gives access to the DiagramClientView, e.g. via view.Diagram; can also be null in some circumstances.</param>
        /// <param name="isAddition">True if particular item is being added to selection, false if entire selection is being replaced. This value does not have anything to do with extending selection with shift key. It comes from the item being selected already.</param>
        /// <remarks>
        /// Is called when an item is selected.
        /// If you need to override the selection as coerced by the designer, then get the selection via <see cref="DiagramClientView.CurrentDiagram"/>.
        /// </remarks>
        public override void CoerceSelection(DiagramItem item, DiagramClientView view, bool isAddition)
        {
            // The extra selection only happens when Ctrl is held and the item is added to, not
            // replacing, the selection.
            if (isAddition && (Control.ModifierKeys & Keys.Control) > 0)
            {
                InternalElement subject = this.Subject as InternalElement;
                if (subject != null)
                {
                    // Links in both directions are added so the project's incoming and outgoing
                    // references are both selected.
                    AddToSelection(view, Reference.GetLinksToReferencedBy(subject));
                    AddToSelection(view, Reference.GetLinksToReferences(subject));

                    // Connectors of this type are found by scanning the whole store for ones whose
                    // either end is this shape.
                    var links = this.Store.ElementDirectory.FindElements<SingleReferenceLink>().Where(i => i.ToShape == this || i.FromShape == this);

                    foreach (var attachedConnectors in links)
                    {
                        DiagramItem wrapperHit = new DiagramItem(attachedConnectors);
                        view.Selection.Add(wrapperHit);
                    }
                }
            }
        }

        /// <summary>
        /// Given a set of link elements, adds the presentation elements associated with those elements in the specified view.
        /// </summary>
        /// <param name="view">The DiagramClientView that should be updated.</param>
        /// <param name="links">An enumeration of Link elements.</param>
        private static void AddToSelection(DiagramClientView view, System.Collections.IEnumerable links)
        {
            // Each item is cast to ElementLink, so the enumeration must yield only links or the
            // loop throws.
            foreach (ElementLink link in links)
            {
                IList<PresentationElement> presentationElements = PresentationViewsSubject.GetPresentation(link);

                // Links with no presentation on any diagram are skipped.
                if (presentationElements.Count > 0)
                {
                    // Only the first presentation element is selected, even if the link is shown
                    // more than once.
                    DiagramItem wrapperHit = new DiagramItem(presentationElements[0] as ShapeElement);
                    view.Selection.Add(wrapperHit);
                }
            }
        }
    }
}
