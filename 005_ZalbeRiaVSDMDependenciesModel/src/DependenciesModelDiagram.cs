/*
 * Diagram for a dependency model that lets the user drop files, .cdm sub-models and repository
 * components onto the surface, turning each drop into a model element created inside its own
 * transaction. Before creating anything, each drop records the mouse position in a
 * DropTargetContext on the transaction; OnChildConfigured later reads that context and places the
 * new, still unplaced node shapes at that point. A point-of-view shape id, toggled by
 * SetPointOfView, limits which links PermitLinkVisibility allows to show. Two private helpers
 * resolve connector targets, redirecting a reference to a port onto the port's owning external
 * component.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using ZalbeRia.VSDM.VisualStudio;
    using ZalbeRia.VSDM.Utilities;
    using System;
    using System.IO;
    using System.Collections.Generic;
    using ZalbeRia.VSDM.Repository;

    /// <summary>
    /// A collection of methods and properties that support modeling tool behavior.
    /// </summary>
	[CLSCompliant(true)]
    public class DependenciesModelDiagram : DependenciesModelDiagramBase
    {
        /// <summary>
        /// Create a new <see cref="DependenciesModelDiagram"/>.
        /// </summary>
        /// <param name="store">The <see cref="Store"/> that contains the <see cref="DependenciesModelDiagram"/>.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
        public DependenciesModelDiagram(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartition : null, propertyAssignments)
        {
        }

        /// <summary>
        /// Create a new <see cref="DependenciesModelDiagram"/> in the given partition.
        /// </summary>
        public DependenciesModelDiagram(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

		/// <summary>
		/// Id of the point-of-view shape; Guid.Empty means no point of view is set and every link
		/// is permitted.
		/// </summary>
		private Guid _povShape = Guid.Empty;
        internal event EventHandler BeginLongOperation;

		/// <summary>
		/// Toggles the point of view: picking a new shape selects it, and picking the current one
		/// again resets the id to Guid.Empty. Child visibility is then refreshed and the diagram is
		/// invalidated so links repaint under the new filter.
		/// </summary>
		internal void SetPointOfView(NodeShape shape)
		{
			if (_povShape != shape.Id)
				_povShape = shape.Id;
			else
				_povShape = Guid.Empty;

			UpdateChildVisibility();
			Invalidate(true); // to Update the links
		}

		/// <summary>
		/// A link passes when no point of view is set or when either end is the point-of-view
		/// shape; a null end never matches.
		/// </summary>
		internal bool PermitLinkVisibility(BinaryLinkShape link)
		{
			if (_povShape == Guid.Empty)
				return true;

			if (link.FromShape != null && link.FromShape.Id == _povShape)
				return true;

			if (link.ToShape != null && link.ToShape.Id == _povShape)
				return true;

			return false;
		}

        public override void OnInitialize()
        {
            base.OnInitialize();
            // Free placement without snapping, and crossing routes are drawn without line jumps.
            this.SnapToGrid = false;
            this.RouteJumpType = Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGPageLineJumpCode.NoJumps;
        }

        public override string WatermarkText
        {
            get { return base.WatermarkText; }
        }

        /// <summary>
        /// The delegate is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null to invoke; the event arguments are passed as
        /// null.
        /// </summary>
        internal void OnBeginLongOperation()
        {
            EventHandler e = this.BeginLongOperation;
            if (e != null)
            {
                e(this, null);
            }
        }

         protected override void OnChildConfigured(ShapeElement child, bool childWasPlaced, bool createdDuringViewFixup)
         {
             // Only node shapes the framework has not placed yet are repositioned; already placed
             // shapes and links go straight to the base.
             if (!childWasPlaced && child is NodeShape)
             {
                 NodeShape nodeShape = child as NodeShape;
                 Transaction t = child.Store.TransactionManager.CurrentTransaction.TopLevelTransaction;
                 // The drop context exists only on transactions opened by OnDragDrop, so shapes
                 // created in other transactions keep their default placement.
                 if (DropTargetContext.HasDropTargetContext(t))
                 {
                     Diagram diagram = child.Diagram;
                     UnplacedShapesContext.GetUnplacedShapesMap(t, diagram.Id).Contains(nodeShape);
                     PointD dropLocation = DropTargetContext.GetDropLocation(t);
                     SizeD size = nodeShape.Size;
                     // The top-left corner goes to the drop point and the shape's current size is
                     // kept, e.g. a 2 x 1 shape dropped at (3, 4) gets bounds (3, 4, 2, 1).
                     nodeShape.AbsoluteBounds = new RectangleD(dropLocation.X, dropLocation.Y, size.Width, size.Height);
                 }
             }

             base.OnChildConfigured(child, childWasPlaced, createdDuringViewFixup);
         }
         /// <summary>
         /// Called when an object is dragged onto the diagram surface.
         /// </summary>
         /// <param name="e"></param>
         public override void OnDragOver(DiagramDragEventArgs e)
         {
             // Copy is shown whenever CanDropItem accepts the data; otherwise the base decides the
             // effect.
             if (this.CanDropItem(e))
             {
                 e.Effect = DragDropEffects.Copy;
             }
             else
             {
                 base.OnDragOver(e);
             }

         }


        internal bool CanDropItem(DiagramDragEventArgs e)
        {
            ISolutionManagerService solutionManager = this.Store.GetService<ISolutionManagerService>();
            // Text data, or a dragged project item that is not a whole project, is checked by the
            // file it resolves to.
            if (e.Data.GetDataPresent("Text") || (solutionManager.IsProjectItemDragged(e.Data) && !solutionManager.IsProjectDragged(e.Data)))
            {
                IHierarchyNode node = solutionManager.GetProjectItemDropped(e.Data);
				
                if (node != null)
                {
                    string fileName = node.Path;
                    // Assemblies and executables are refused; every other extension is accepted,
                    // e.g. "lib.DLL" is refused because the comparison ignores case.
                    return !Path.GetExtension(fileName).CompareEqualsIgnoreCase(".dll") &&
                    					!Path.GetExtension(fileName).CompareEqualsIgnoreCase(".exe");
                }
            }

          	// Reached as well when the dragged item resolves to no node; repository component data
          	// is always accepted.
          	if (e.Data.GetDataPresent(typeof(DDXRepositoryData)))
			{
				return true;
			}
			
            return false;
        }
        /// <summary>
        /// Called when an object is dropped on the diagram surface.
        /// </summary>
        /// <param name="e"></param>
        public override void OnDragDrop(DiagramDragEventArgs e)
        {
            ISolutionManagerService solutionManager = this.Store.GetService<ISolutionManagerService>();
            if (e.Data.GetDataPresent("Text") || (solutionManager.IsProjectItemDragged(e.Data) && !solutionManager.IsProjectDragged(e.Data)))
            {
                IHierarchyNode node = solutionManager.GetProjectItemDropped(e.Data);
                string fileName = node.Path;
                // A .cdm file becomes a sub-model; any other file becomes an artifact in the else
                // branch.
                if (Path.GetExtension(fileName).CompareEqualsIgnoreCase(".cdm"))
                {
                	ExternalComponent submodel = null;
	                using (Transaction t = this.Store.TransactionManager.BeginTransaction("Create external model"))
					{
						DropTargetContext.Set(t, Diagram.Id, e.MousePosition, null);
						submodel = CreateSubModel(fileName);
	                    // When CreateSubModel returns null the transaction is disposed without
	                    // Commit, which rolls back the sub-model it already added to the store.
	                    if (submodel != null)
		                    t.Commit();
		            }
                    if (submodel != null)
        				submodel.NormalizeModel();	
                }
                else
                {
                	
                	using (Transaction t = this.Store.TransactionManager.BeginTransaction("Create artifact"))
					{
						DropTargetContext.Set(t, Diagram.Id, e.MousePosition, null);
	                    ArtifactElement artifact = CreateArtifact(this.Subject as DependencyModel, fileName);
	                    if (artifact!= null)
		                    t.Commit();
		                
		            }
				}

            }
            else if (e.Data.GetDataPresent(typeof(DDXRepositoryData)))
            {
	            ExternalComponent ecCRepo = null; 
	            using (Transaction t = Store.TransactionManager.BeginTransaction("Create external model"))
				{
					DropTargetContext.Set(t, Diagram.Id, e.MousePosition, null);
	            	DDXRepositoryData data = (DDXRepositoryData) e.Data.GetData(typeof(DDXRepositoryData));
					DependencyModel currentModel = this.Subject as DependencyModel;
					// The drop is refused when it is this very model (same id and version) or when
					// FindExternalComponent already finds that name and version.
					if ((currentModel.Id != data.MetaData.Id ||
					    currentModel.Version != data.MetaData.Version) &&
					    currentModel.FindExternalComponent(data.MetaData.Name, data.MetaData.Version, true) == null)
					{
						ecCRepo = new ExternalComponent(this.Store);
						currentModel.ExternalElements.Add(ecCRepo);
						
						ecCRepo.ModelMoniker = data.MetaData.Id;
						ecCRepo.Name = data.MetaData.Name;
						ecCRepo.Version = data.MetaData.Version;
						// A component with the same id but a different version than the current
						// model is flagged as a sub-component.
						ecCRepo.IsSubComponent = data.MetaData.Id == currentModel.Id;
               			// The component is committed only when EnsureInstallers succeeds;
               			// otherwise the transaction rolls back on dispose and nothing is kept.
               			if (ecCRepo.EnsureInstallers())
               			{
               				t.Commit();
               			}
               			else
               			{
               				ecCRepo = null;
               			}
					}
					else
						MessageBox.Show("This component is already in the model (directly or like a subcomponent)");
				}
	            // Non-null only when the component was committed; a failed EnsureInstallers
	            // clears it, since the transaction rolled back.
	            if (ecCRepo != null)
    				ecCRepo.NormalizeModel();	
            }
            else
            {
                base.OnDragDrop(e);
            }
            
        }

        
        /// <summary>
        /// Must run inside an open transaction because it creates elements. Returns null, having
        /// created nothing, when an artifact with the same path exists.
        /// </summary>
        internal static ArtifactElement CreateArtifact(DependencyModel currentModel, string initialPath)
        {

            // The path is stored relative to the model file's folder when it can be expressed that
            // way; when the helper returns null the absolute path is kept.
            string path = Utils.PathRelativePathToFolder(Path.GetDirectoryName(currentModel.ModelFileName),
                                                         initialPath);
            if (path == null)
                path = initialPath;
                
            if (currentModel.FindArtifact(path) != null)
            {
                MessageBox.Show("This artifact already exists in the model");
                return null;
            }

            ArtifactElement artifact = new ArtifactElement(currentModel.Store);
            artifact.FilePath = path;
            artifact.Name = Path.GetFileName(path);
            currentModel.ExternalElements.Add(artifact);

            // When the model has a publication root, the root gets a Runtime-scoped reference to
            // the new artifact.
            if (currentModel.PublicationRoot != null)
            {
                Reference reference = new Reference(currentModel.PublicationRoot, artifact);
                reference.Scope = ReferenceScope.Runtime;
            }

            return artifact;
        }

        /// <summary>
        /// The SubModel is created in the store before any check, so a null return relies on the
        /// caller rolling the transaction back.
        /// </summary>
        internal SubModel CreateSubModel(string fileName)
        {
            SubModel submodel = new SubModel(Store);
            DependencyModel currentModel = this.Subject as DependencyModel;
            submodel.Location = Utils.PathRelativePathToFolder(Path.GetDirectoryName(currentModel.ModelFileName), fileName);

            DependencyModel referencedModel = submodel.LoadReferencedModelFromLocation();
            // When the referenced model cannot be loaded, no moniker or version is set, the
            // duplicate checks are skipped and the sub-model is still added.
            if (referencedModel != null)
            {
                submodel.ModelMoniker = referencedModel.Id;
                submodel.Version = referencedModel.Version;

                Guid idReferencedModel = submodel.ReferencedModel.Id;
                // Null is returned for a reference to the current model itself, or to a model that
                // another SubModel already points to by moniker.
                if (currentModel.Id == idReferencedModel ||
                    currentModel.ExternalElements.Exists(elem => elem is SubModel && ((SubModel) elem).ModelMoniker == idReferencedModel))
                    return null;
            }

            currentModel.ExternalElements.Add(submodel);

            return submodel;
        }
        /// <summary>
        /// Gets the target shape for internalElementReferencesElementsLink, which is mapped by 
        /// InternalElementShapeReferencesElementsConnector add rule.
        /// </summary>
        /// <param name="internalElementReferencesElementsLink">
        /// Instance of a link to get the target shape for.
        /// </param>
        /// <returns>
        /// An instance of NodeShape mapped by internalElementReferencesElementsLink through
        /// InternalElementShapeReferencesElementsConnector connector.
        /// </returns>
        private NodeShape GetTargetShapeForInternalElementReferencesElementsLink(ReferenceLink internalElementReferencesElementsLink)
        {
            // The reference's target is used as is unless it is an external component port, in
            // which case the shape of the port's owning component is looked up instead.
            Reference link = internalElementReferencesElementsLink.ModelElement as Reference;
            Element target = link.ReferenceTarget;
            if (target != null && target is ExternalComponentPort)
            {
                ExternalComponentPort port = target as ExternalComponentPort;
                target = port.ExternalComponent;
            }
            Diagram diagram = this.Diagram;
            IList<PresentationElement> presentationLinks = PresentationViewsSubject.GetPresentation(target);
            // The element may be shown on several diagrams; the first node shape belonging to this
            // diagram is returned, or null when it has none here.
            foreach (PresentationElement link1 in presentationLinks)
            {
                NodeShape shape1 = link1 as NodeShape;
                if (shape1 != null && shape1.Diagram == diagram)
                {
                    return shape1;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the target RolePlayer for instanceOfInternalElementReferencesElementsLink link, which is mapped by 
        /// an InternalElementShapeReferencesElementsConnector add rule.
        /// </summary>
        /// <param name="instanceOfInternalElementReferencesElementsLink">
        /// Link instance to get the target shape for.
        /// </param>
        /// <returns>
        /// RolePlayer of a connector that is mapped by the instanceOfInternalElementReferencesElementsLink.
        /// This is either NodeShape or a BinaryLinkShape.
        /// </returns>
        private ModelElement GetTargetRolePlayerForLinkMappedByInternalElementReferencesElementsLink(ReferenceLink instanceOfInternalElementReferencesElementsLink)
        {
            // Resolves the target through the base class's generic connector mapping.
            return this.GetTargetRolePlayerForLinkMappedByConnector(instanceOfInternalElementReferencesElementsLink);
        }
    }
}
