namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;

	using ZalbeRia.Candle.SystemModel.Commands;
	using ZalbeRia.Candle.SystemModel.Utilities;
	using EnvDTE;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Shell;

	/// <summary>
	/// Diagram shape Package
	/// </summary>
	[DomainObjectId("fd27ac3d-9fb2-4a77-ab40-52f547872a8c")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.PackageShape.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.PackageShape.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class PackageShape : NodeShape, ISupportArrangeShapes
	{
		/// <summary>
		/// These caches are static, so every PackageShape shares one style set, one field list and
		/// one decorator list, built by whichever instance asks first.
		/// </summary>
		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;
		#region Base overrides
        /// <summary>
        /// Returns the ClassStyleSet overrides.
        /// </summary>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                // The first instance to read this creates the shared style set, and every later
                // PackageShape reuses it unchanged.
                if(classStyleSet == null)
                {
                    classStyleSet = this.CreateClassStyleSet();
                }
                return classStyleSet;
            }
        }

		/// <summary>
		/// Gets the ShapeFields for this shape.
		/// </summary>
		public override IList<ShapeField> ShapeFields 
		{
            get
            {
                if (shapeFields == null)
                {
                    shapeFields = base.CreateShapeFields();
                }
				return shapeFields;
			}
		}
		
		/// <summary>
		/// Called when Decorators have been initialized.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;
		
		/// <summary>
		/// Gets the Decorators for this shape.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get 
			{
    			// The decorator list is built once per type, so DecoratorsInitialized fires at
    			// most once; a handler that subscribes after the first read never sees it.
    			if (decorators == null)
    			{
    				decorators = base.CreateDecorators();
    				// Copying the event to a local first means a handler removed between the null
    				// check and the call cannot cause a null invocation.
    				EventHandler handler = DecoratorsInitialized;
    				if (handler != null) 
    				{
                        handler(this, EventArgs.Empty);
    				}
    			}
				return decorators;
			}
		}
		
		/// <summary>
		/// Finds a Decorator by name on this shape.
		/// </summary>
		/// <param name="decoratorName">Name of the Decorator to find.</param>
		/// <returns>Decorator.</returns>
		public static Decorator FindPackageShapeDecorator(string decoratorName)
		{
			// This returns null until some PackageShape has read Decorators; it never triggers
			// creation itself.
			if (decorators == null)
			{
				return null;
			}
			return FindDecorator(decorators, decoratorName);
		}

		/// <summary>
		/// Called when this shape is added to the diagram.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Reading Decorators here can be the call that builds the shared list and raises
			// DecoratorsInitialized.
			foreach (Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

        /// <summary>
        /// Gets the default size for the shape.
        /// </summary>
        public override SizeD DefaultSize
        {
            get
            {
                return new SizeD(3f, 3f);
            }
        }

        /// <summary>
        /// Initializes an element's class styleSet resources.
        /// </summary>
        /// <param name="classStyleSet">The class styleSet that will be initialized.  This is typically this.ElementGraphicsManager.DefaultClassStyleSet.</param>
        protected override void InitializeResources(StyleSet classStyleSet)
        {
			base.InitializeResources(classStyleSet);
			PenSettings shapeOutlinePenSettings = new PenSettings();
            shapeOutlinePenSettings.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            // This width is in diagram units, the same inches used by DefaultSize, so the dotted
            // outline stays thin against a 3 by 3 shape.
            shapeOutlinePenSettings.Width = 0.02125f;
            classStyleSet.OverridePen(DiagramPens.ShapeOutline, shapeOutlinePenSettings);
        }

        /// <summary>
        /// Gets a value indicating whether or not the shape has a gradient drawn on the background.
        /// </summary>
        public override bool HasBackgroundGradient
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Called when ShapeFields are initialized in CreateShapeFields.
        /// </summary>
        /// <param name="shapeFields">List of shapeFields being initialized.</param>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);
        }

        /// <summary>
        /// Called when Decorators are initialized in CreateDecorators.
        /// </summary>
        /// <param name="shapeFields">List of shapeFields which should include all decorator fields.</param>
        /// <param name="decorators">List of decorators being initialized.</param>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);
            // The name field is created here rather than in InitializeShapeFields, so it is never
            // added to ShapeFields and FindShapeField cannot find it by name.
            TextField namedecoratorRectangleDecorator = new TextField("NameDecorator");
            namedecoratorRectangleDecorator.DefaultText = CandleDomainModel.SingletonResourceManager.GetString("PackageShapeNameDecoratorDefaultText");
            namedecoratorRectangleDecorator.DefaultFocusable = true;
            namedecoratorRectangleDecorator.DefaultAutoSize = true;
            namedecoratorRectangleDecorator.AnchoringBehavior.MinimumHeightInLines = 1;
            namedecoratorRectangleDecorator.AnchoringBehavior.MinimumWidthInCharacters = 1;
            namedecoratorRectangleDecorator.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
            // OuterTopCenter places the name label above the package outline, so it never overlaps
            // the nested child shapes.
            Decorator namedecorator = new ShapeDecorator(namedecoratorRectangleDecorator, ShapeDecoratorPosition.OuterTopCenter, PointD.Empty);
            decorators.Add(namedecorator);
        }

        /// <summary>
        /// Called during population of a <see cref="PackageShape"/> element
        /// in order to resize its constituent decorators based on updated text measurements.
        /// </summary>
        public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
        {
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Repositioning is limited to the first fixup pass; running it on later passes would
			// move host shapes again while bounds are still settling.
			if (iteration == 0)
			{
				foreach (Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
			#endregion

		/// <summary>
		/// PackageShape Constructor
		/// </summary>
		/// <param name="store">Store where this element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values to be assigned immediately on creation.</param>
		public PackageShape(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// PackageShape Constructor
		/// </summary>
		/// <param name="partition">Partition where this element is to be created. Must belong to the context.Store.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values to be assigned immediately on creation.</param>
		public PackageShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Gets a value indicating whether nested child shapes should be arranged automatically.
		/// </summary>
		public override bool ShouldAutoPlaceChildShapes
		{
			get 
			{
				return true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this shape has visible shadow.
		/// </summary>
		public override bool HasShadow
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether or not this shape can be Highlighted.
		/// </summary>
		public override bool HasHighlighting
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether child shapes are allowed to resize parent that auto-expands.
		/// </summary>
		public override bool AllowsChildrenToResizeParent
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Arrange shapes when ArrangeShapes selected.
		/// </summary>
		public void ArrangeShapes()
		{
            // The child shapes are laid out from a 0.2 by 0.2 offset inside the package, with 0.1
            // spacing each way; the 0 and 3 are passed unchanged to the helper.
            ShapeHelper.ArrangeChildShapes(this, this.NestedChildShapes, 0, 3, new PointD(0.2, 0.2), 0.1, 0.1);
		}

		/// <summary>
		/// Called when a DragDrop is completed by the user within the bounds of the Shape.
		/// </summary>
		/// <param name="e">Information about the drag.</param>
		public override void OnDragDrop(Microsoft.VisualStudio.Modeling.Diagrams.DiagramDragEventArgs e)
		{
			base.OnDragDrop(e);

			// This is sampled before anything is imported, so arranging only happens when the
			// package was empty. Drops into a package that already has children keep the user's
			// layout.
			bool arrangeNeeded = this.NestedChildShapes.Count == 0;
			
            // When the helper handles the drop, the server explorer branch is skipped entirely, so
            // one drop never imports twice.
            if (DragDropHelper.OnDragDropOnPackage(this, e))
            {
				if (arrangeNeeded)
				{
					ArrangeShapes();
				}
				return;
            }

			if (e.Data.GetDataPresent(ServerExplorerHelper.DataSourceReferenceFormat))
			{
				if (ServerExplorerHelper.ContainsTable(e.Data))
				{
					// The service provider is built from the global DTE service. The as cast gives
					// null if the model element is not a Package, and that null goes straight to
					// the importer.
					if (ServerExplorerHelper.ImportTables(base.ModelElement as Package, new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DTE))), e.Data))
					{
						if (arrangeNeeded)
						{
							ArrangeShapes();
						}
					}
				}
				// This is not an else branch: a drop holding both tables and stored procedures
				// imports both. When the package started empty, ArrangeShapes may then run twice.
				if (ServerExplorerHelper.ContainsStoredProcedures(e.Data))
				{
					if (ServerExplorerHelper.ImportStoredProcedures(base.ModelElement as Package, new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(DTE))), e.Data))
					{
						if (arrangeNeeded)
						{
							ArrangeShapes();
						}
					}
				}

			}
		}

		/// <summary>
		/// Called when a DragOver event is received from the user within the bounds of the Shape.
		/// </summary>
		/// <param name="e">Information about the drag.</param>
		public override void OnDragOver(DiagramDragEventArgs e)
		{
			base.OnDragOver (e);

			// As in OnDragDrop, the helper gets the first chance; when it accepts, the effect it
			// set is kept.
			if (DragDropHelper.OnDragOverPackage(this, e))
            {
				return;
            }

			if (e.Data.GetDataPresent(ServerExplorerHelper.DataSourceReferenceFormat))
			{
				// Copy is only offered when the importer can handle the content. Otherwise the
				// effect stays as the base call left it, so the drop is refused.
				if (ServerExplorerHelper.ContainsTable(e.Data) || ServerExplorerHelper.ContainsStoredProcedures(e.Data))
				{
					e.Effect = System.Windows.Forms.DragDropEffects.Copy;
				}
			}
		}

		/// <summary>
		/// DomainClassId for this nested shape or connector
		/// </summary>
		public static readonly Guid DomainClassId = new Guid("FD27AC3D-9FB2-4A77-AB40-52F547872A8C");
	}
}
