using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ZalbeRia.VSDM.Repository;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// The ExternalComponentShape shape in VisualStudioDependenciesManagerDomainModel DSL custom assembly.
	/// </summary>
	[CLSCompliant(true)]
	public class ExternalComponentShape : ExternalComponentShapeBase
	{
		
		private double _oldHeight = 0d;
		
		/// <summary>
		/// Initializes a new instance of ExternalComponentShape.
		/// </summary>
		/// <param name="store">Store where new element is to be created. May not be null.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>
		/// Calling this constructor will cause OnInitialize to be called.
		/// Depending on the arguments, implicit default and constructor rules may also be applied. 
		/// These happen before OnInitialize is called.
		/// </remarks>
		public ExternalComponentShape(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{		
		}
		
		/// <summary>
		/// Initializes a new instance of ExternalComponentShape.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created. May not be null.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>
		/// Calling this constructor will cause OnInitialize to be called.
		/// Depending on the arguments, implicit default and constructor rules may also be applied. 
		/// These happen before OnInitialize is called.
		/// </remarks>
		public ExternalComponentShape(Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{		
		}

		/// <summary>
		/// Called to retrieve the nested children of the specified element.
		/// </summary>
		/// <param name="parentElement"> This parameter specifies the element from which to get the child elements. </param>
		public override System.Collections.ICollection GetChildElements(ModelElement parentElement)
		{
			ExternalComponent component = (ExternalComponent)parentElement;
			return component.Ports;
		}
		
		/// <summary>
		/// Gets the size in the collapsed state
		/// </summary>
		public SizeD CollapsedSize
		{
			get
			{
				return new SizeD(Bounds.Width, 0.5d); // Make it a little more than just the rectangle that is drawn on
			}
		}

		/// <summary>
		/// Gets the size that this component shape could be after being expanded, but before nested shapes are added, re-laid out etc
		/// </summary>
		public SizeD ExpandedSize
		{
			get
			{
				SizeD s = this.Size;
				// Height starts at the default height plus 0.01, the same top offset
				// AnchorAllPorts gives the first port, then adds each port's height and 0.1
				// padding. With a default height of 0.4 and two ports of 0.2, the result is 0.41 +
				// 0.4 + 0.1 = 0.91.
				s.Height = this.DefaultSize.Height + 0.01d;
				foreach(ShapeElement subShape in NestedChildShapes)
				{
					RectangleD bounds = subShape.AbsoluteBoundingBox;
					s.Height += bounds.Height;
				}
				s.Height += .1; // some padding

				// Re-anchoring runs only when a previous height exists and the height changed, so
				// the first read after construction or collapse does not trigger a transaction.
				// Reading this property therefore has side effects and updates _oldHeight.
				if (_oldHeight != 0 && s.Height != _oldHeight)
				{
					AnchorAllPorts();
				}
				_oldHeight = s.Height;
				return s;
			}
		}

		/// <summary>
		/// Expands this element, but we need to
		/// a) set the size (if you rely on AutoSize, the size is calculated BEFORE expander shapes are expanded and given size zero
		/// b) remove any single reference links so we can re-create them in the correct order
		/// </summary>
		protected override void Expand()
		{
			base.Expand();
			// Size is set explicitly after base.Expand, since an automatic size would be computed
			// before the nested port shapes have been expanded and would count them as zero
			// height.
			Size = ExpandedSize;
			// The links are copied into a queue before any is deleted, because deleting while
			// enumerating the store's element directory would change the collection being walked.
			// Only links pointing at this shape are removed; collapsing recreates them.
			Queue<SingleReferenceLink> links = new Queue<SingleReferenceLink>(this.Store.ElementDirectory.FindElements<SingleReferenceLink>().Where(i=> i.ToShape == this)); // copy - you can't change the collection while iterating
			while (links.Count > 0)
			{
				links.Dequeue().Delete();
			}
		}

		/// <summary>
		/// Disallows any child to resize this parent component. The only way to resize is to make the component's autosize actually affect the force applied
		/// to the nested child DesignComputation.LayoutEngine
		/// ( see DesignComputation.FindAllManagedChildSubGraphItems ), and the LayoutEngine resizes (ExpandCollapsedShapes -> ApplyPerNodeProperties -> AutoResizeNode)
		/// because the LayoutEngine is emplyed whan an element is first layed out in a diagram. 
		/// Ideally, you'd want the LayountEngine to be run whenever a child is resized, and MAYBE the parent's AutoSize property included.
		/// But the engine doesn't use the child, so the parent node autosize can't work.
		/// 		
		/// Unless someone else figures it out, the parent can't force auto resize when a child resizes.
		/// 
		/// An alternative solution could be to have a ModelElement for this Shape that has properties like Shape Height, that change
		/// whenver a child resizes (Using a PropertyChangeRule), but then the file would contain the size of the component without
		/// for example knowing if you expanded it or not - which kind of defeats the purpose to topmost it.
		/// </summary>
		public override bool AllowsChildrenToResizeParent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Collapses this shape and resizes it to a smaller size
		/// </summary>
		protected override void Collapse()
		{
			base.Collapse();
			// The size has to be assigned here; otherwise the shape does not shrink below its
			// previous size.
			Size = CollapsedSize; //comment this out and the component refuses to get even smaller than previous size
			EnsureGlobalReferencesCreated();
		}

		/// <summary>
		/// Run when collapse - otherwise global references would be visible also in collapsed mode depicting all references from the outside
		/// </summary>
		internal void EnsureGlobalReferencesCreated()
		{
			// Links from referencing elements are only added while collapsed; when expanded, the
			// individual ports show the references instead.
			if (IsExpanded) { return; }
			ExternalComponent ec = Subject as ExternalComponent;
			if (ec == null) { return; }
			IEnumerable<InternalElement> referenced = new List<InternalElement>();
			foreach (ExternalComponentPort port in ec.Ports)
			{
				// Union removes duplicates, so an element referencing several ports is counted
				// once.
				referenced = referenced.Union(port.ReferencedBy); // Union returns a IEnumerable<T>
			}
			if (referenced.Any())
			{
				// Only the first presentation of each referencing element is used; elements
				// without one yield null, which the NodeShape check below skips.
				IEnumerable<PresentationElement> presentations = referenced.Select(e => PresentationViewsSubject.GetPresentation(e).FirstOrDefault()).Distinct();
				foreach (PresentationElement presentation in presentations)
				{
					NodeShape ns = presentation as NodeShape;
					if (ns != null)
					{
						ReadOnlyCollection<SingleReferenceLink> links = Store.ElementDirectory.FindElements<SingleReferenceLink>();
						// A link is created only if none already joins that shape to this one, so
						// repeated collapses do not add duplicate links.
						if (!links.Where(e => e.FromShape == ns && e.ToShape == this).Any())
						{
							SingleReferenceLink link = new SingleReferenceLink(Partition);
							link.Connect(ns, this);
							// The new link is added to the parent's nested shapes, so this shape
							// must have a parent shape when collapsed.
							this.ParentShape.NestedChildShapes.Add(link);
						}
					}
				}
			}
		}

		/// <summary>
		/// Called when the child shapes are being configured.
		/// Re-anchors the ports and, when expanded, resizes this shape to fit them.
		/// </summary>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			base.OnChildConfiguring(child, createdDuringViewFixup);
			AnchorAllPorts(); 
			if (IsExpanded)
			{
				this.Size = this.ExpandedSize;
			}
		}

		/// <summary>
		/// Override to prevent element from being resized in all directions.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Diagrams.NodeShape.NodeSides ResizableSides
		{
			get
			{
				return NodeSides.Horizontal;
			}
		}

		/// <summary>
		/// Ensures that ports anchored in order and anchored correctly
		/// </summary>
		internal void AnchorAllPorts()
		{
			using (Transaction t = this.Store.TransactionManager.BeginTransaction("Anchor all ports"))
			{
				// Make sure ports are anchored one after the other with the correct offsets
				NodeShape prevConstraintpuller = null;
				// Only port shapes are sorted, by port display name; other nested shapes keep
				// whatever positions remain after the ports are moved to the front.
				ShapeElement[] orderedShapes = NestedChildShapes.Select(s => new { s, port = s.Subject as ExternalComponentPort }).Where(c => c.port != null).OrderBy(c => c.port.DisplayName).Select(c => c.s).ToArray();
				for (int position = 0; position < orderedShapes.Length; position++)
				{
					// Order nested child shapes by port display name
					int index = NestedChildShapes.IndexOf(orderedShapes[position]);
					if (index != position)
					{
						NestedChildShapes.Move(index, position);
					}
				}

				foreach (ShapeElement shape in NestedChildShapes)
				{
					ExternalComponentPortShape ecps = shape as ExternalComponentPortShape;
					if (ecps != null)
					{
						ecps.Anchoring.Clear();
						if (prevConstraintpuller == null)
						{
							// The first port sits 0.01 below the default height, matching the base
							// height in ExpandedSize so the shape fits its ports.
							double dtsHeight = DefaultSize.Height + 0.01d;
							ecps.Anchoring.SetTopAnchor(AnchoringBehavior.Edge.Top, dtsHeight);
						}
						else
						{
							// Each later port hangs from the bottom of the previous port, so the
							// order of NestedChildShapes sets the vertical order.
							ecps.Anchoring.SetTopAnchor(prevConstraintpuller, AnchoringBehavior.Edge.Bottom, 0);
						}
						ecps.Anchoring.SetLeftAnchor(AnchoringBehavior.Edge.Left, 0.015d);
						ecps.Anchoring.SetRightAnchor(AnchoringBehavior.Edge.Right, 0.015d);
						// The anchoring rule is applied immediately so each port's position is
						// updated before the next port anchors to it.
						ecps.PerformShapeAnchoringRule();// This is required - do not remove
						prevConstraintpuller = ecps;
					}
				}
				t.Commit();
			}
		}

		public override void OnDragOver(DiagramDragEventArgs e)
		{
			ExternalComponent target = this.Subject as ExternalComponent;
			ExternalComponent draggedElement = GetDraggedExternalComponent(e);
			// Copy is shown only when dragging a different component onto one that has a
			// referenced model and that recognises it as a sub-component; target is assumed
			// non-null once draggedElement is found.
			if ((draggedElement != null) && (target != draggedElement) && (target.ReferencedModel != null) && target.CheckIfSubComponent(draggedElement))
			{
				e.Effect = DragDropEffects.Copy;
				return;
			}
			base.OnDragOver(e);
		}
		
		public override void OnDragDrop(DiagramDragEventArgs e)
		{
			ExternalComponent target = this.Subject as ExternalComponent;
			ExternalComponent draggedElement = GetDraggedExternalComponent(e);
			// If the merge is refused or nothing was dragged, normal drop handling runs.
			if ((target != null) && target.MergeSubComponent(draggedElement))
			{
				return;
			}
			base.OnDragDrop(e);
		}

		private ExternalComponent GetDraggedExternalComponent(DiagramDragEventArgs e)
		{
			// Check if this is a drag operation.
			if (e.Data.GetDataPresent(ElementGroupPrototype.Format))
			{
				// Find the external component shape at the root of the dragged prototype
				ElementGroupPrototype copiedElementGroup = (ElementGroupPrototype) e.Data.GetData(ElementGroupPrototype.Format);
				Guid[] idList = (Guid[]) copiedElementGroup.SourceContext.ContextInfo["RootElementIdList"];
				if (idList != null)
				{
					// Only the first root element of the dragged prototype is considered, and it
					// must be an ExternalComponentShape already in this store.
					ExternalComponentShape dragged = this.Store.ElementDirectory.GetElement(idList[0]) as ExternalComponentShape;
					if (dragged != null)
					{
						return dragged.Subject as ExternalComponent;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Open Model when double clicked
		/// </summary>
		/// <param name="e"></param>
		public override void OnDoubleClick(DiagramPointEventArgs e)
		{
            // The cast assumes this shape's subject is always an ExternalComponent. Without a
            // repository service the double-click does nothing.
            ExternalComponent ec = (ExternalComponent)Subject;
            IRepositoryService repositoryService = IServiceProviderExtensions.GetService<IRepositoryService>(Store);
            if (repositoryService != null)
			{
				repositoryService.OpenModel(ec.Metadata);
			}
		}

		/// <summary>
		/// Get whether to draw a shadow
		/// </summary>
		public override Boolean HasShadow
		{
			get
			{
				return false;
			}
		}

		
		/// <summary>
		/// When the Control key is held while this shape is added to the selection,
		/// also selects the reference links into and out of it.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="view"></param>
		/// <param name="isAddition">A boolean value indicating whether the item is being added or removed from the selection.</param>
		public override void CoerceSelection(DiagramItem item, DiagramClientView view, bool isAddition)
		{
			// Extra links are added only when an item is being added to the selection with the
			// Control key held.
			if (isAddition && (Control.ModifierKeys & Keys.Control) > 0)
			{
				InternalElement ie = this.Subject as InternalElement;
				if (ie != null)
				{
					AddToSelection(view, Reference.GetLinksToReferencedBy(ie));
					foreach (SingleReferenceLink srl in this.Store.ElementDirectory.FindElements<SingleReferenceLink>().Where(i => i.ToShape == this || i.FromShape == this))
					{
						view.Selection.Add(new DiagramItem(srl));
					}
					AddToSelection(view, Reference.GetLinksToReferences(ie));
				}
			}
		}

		private static void AddToSelection(DiagramClientView view, IEnumerable links)
		{
			foreach (ElementLink elementLink in links)
			{
				IList<PresentationElement> pels = PresentationViewsSubject.GetPresentation(elementLink);
				// Links with no presentation on any diagram are skipped; only the first
				// presentation is selected.
				if (pels.Count > 0)
				{
					DiagramItem di = new DiagramItem(pels[0]);
					view.Selection.Add(di);
				}
			}
		}
	}
}
