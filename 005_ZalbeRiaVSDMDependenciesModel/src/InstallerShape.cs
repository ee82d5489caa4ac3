namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    /// <summary>
    /// Class InstallerShape.
    /// </summary>
    [DomainObjectId("a2882b82-a5c8-4760-b8b3-1b4756391670")]
    [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.InstallerShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.InstallerShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    public class InstallerShape : NodeShape
    {
        #region Static fields

        /// <summary>
        /// The class style set is created when we instantiate the first instance
        /// of this shape type on a diagram.
        /// </summary>
        private static StyleSet classStyleSet;

        /// <summary>
        /// List of shape fields is created when the first shape is instantiated, and is re-used for all shapes of this class.
        /// </summary>
        private static IList<ShapeField> shapeFields;

        /// <summary>
        /// List of decorators is created when the first shape is instantiated, and is re-used for all shapes of this class.
        /// </summary>
        private static IList<Decorator> decorators;

        #endregion // Static fields

        #region Public properties

        /// <summary>
        /// The class style set is created when we instantiate the first instance
        /// of this shape type on a diagram.
        /// </summary>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                // Shared static style set, created by the first instance and kept for all later
                // ones.
                if (classStyleSet == null)
                {
                    classStyleSet = CreateClassStyleSet();
                }
                return classStyleSet;
            }
        }

        /// <summary>
        /// Shape fields should be added here in layer order, from bottom to top.
        /// </summary>
        public override IList<ShapeField> ShapeFields
        {
            get
            {
                if (shapeFields == null)
                {
                    // Built once and reused for every InstallerShape, so changes in
                    // InitializeShapeFields only take effect for the first build.
                    shapeFields = CreateShapeFields();
                }
                return shapeFields;
            }
        }
        /// <summary>
        /// An event that is raised after the value of
        /// <see cref="Decorators"/> is initialized. Use this event to execute custom code that
        /// accesses <see cref="Decorators"/> to modify global styles and
        /// ensure that they are applied to all instances.
        /// </summary>
        public static event EventHandler DecoratorsInitialized;
        /// <summary>
        /// List of decorators is created when the first shape is instantiated, and is re-used for all shapes of this class.
        /// </summary>
        public override IList<Decorator> Decorators
        {
            get
            {
                // The list is static, so decorators are created once and the event fires only on
                // that first creation.
                if (decorators == null)
                {
                    decorators = CreateDecorators();
                    if (DecoratorsInitialized != null)
                    {
                        // The first instance to read Decorators is passed as the sender.
                        DecoratorsInitialized(this, EventArgs.Empty);
                    }
                }
                return decorators;
            }
        }

        #endregion // Public properties

        #region Public methods

        #region FindInstallerShapeDecorator method
        /// <summary>
        /// Searches the decorators list and finds a decorator with a specific name. If a decorator is not found null is returned.
        /// </summary>
        /// <param name="decoratorName">The name of the deocrator to search for.</param>
        /// <returns>Returns the decorator.</returns>
        public static Decorator FindInstallerShapeDecorator(string decoratorName)
        {
            // Returns null until some shape has read Decorators and filled the static list.
            if (decorators == null)
            {
                return null;
            }
            return ShapeElement.FindDecorator(decorators, decoratorName);
        }
        #endregion
        #region OnInitialize method
        /// <summary>
        /// Called by Diagram after its shapes and connectors have been fixed up.
        /// </summary>
        public override void OnInitialize()
        {
            // The base runs first so the diagram fixup is done before decorators are attached to a
            // host shape.
            base.OnInitialize();
            // Reading Decorators here also builds the shared list if this is the first shape.
            foreach (Decorator decorator in this.Decorators)
            {
                // Only decorators that draw in a separate host shape need that host set up for
                // this instance.
                if (decorator.RequiresHost)
                    decorator.ConfigureHostShape(this);
            }
        }


        #endregion

        #endregion // Public methods

        #region Customize appearance
        /// <summary>
        /// Default size for this shape, overrides base class
        /// </summary>
        public override SizeD DefaultSize
        {
            get
            {
                // Width 1.5 and height 0.3 in diagram units, a single-line bar.
                return new SizeD(1.5, 0.3);
            }
        }

        /// <summary>
        /// Enables support for gradient shape background, using ShapeGradientMode to control the gradient direction, and ShapeGradientColors to control the gradient colors.
        /// </summary>
        public override bool HasBackgroundGradient
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Controls direction of the background shape gradient, horizontal or vertical.
        /// </summary>
        public override LinearGradientMode BackgroundGradientMode
        {
            get
            {
                // The gradient runs left to right across the shape.
                return LinearGradientMode.Horizontal;
            }
        }

        /// <summary>
        /// Shape is drawn with rounded corners.
        /// </summary>
        public override ShapeGeometry ShapeGeometry
        {
            get { return ShapeGeometries.RoundedRectangle; }
        }
        #endregion
        #region Shape field initialization
        /// <summary>
        /// Called when the shape fields are being initialized. 
        /// This can be used to initialize the default values for the corresponding ShapeFields.
        /// </summary>
        /// <param name="shapeFields">All shape fields.</param>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);
            // The field name must be NameDecorator because InitializeDecorators looks it up by
            // that exact name.
            global::Microsoft.VisualStudio.Modeling.Diagrams.TextField installerShapeNameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
            // The default text comes from the domain model resources, not a literal.
            installerShapeNameDecorator.DefaultText = global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("InstallerShapeNameDecoratorDefaultText");
            installerShapeNameDecorator.DefaultFocusable = true;
            installerShapeNameDecorator.DefaultAutoSize = true;
            // At least one line high and one character wide so the label never shrinks to nothing
            // while auto-sizing.
            installerShapeNameDecorator.AnchoringBehavior.MinimumHeightInLines = ((double)(1));
            installerShapeNameDecorator.AnchoringBehavior.MinimumWidthInCharacters = ((double)(1));
            // The label is marked invisible to accessibility clients.
            installerShapeNameDecorator.DefaultAccessibleState = AccessibleStates.Invisible;
            shapeFields.Add(installerShapeNameDecorator);
        }


        /// <summary>
        /// This is called after the ShapeFields have been created and can be used to perform custom initialization 
        /// of the list of child Decorators.
        /// </summary>
        /// <param name="shapeFields">All shape fields.</param>
        /// <param name="decorators">List of decorators. This list is initially empty and can contain only those decorators created on ShapeFields, so that
        /// normal shape label editing can be done. Typically the added decorators correspond 1:1 with the ShapeFields, and in the same order. 
        /// Initialize with decorators in preferred paint order, from bottom to top.</param>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            // The base adds its decorators first so this one paints above them.
            base.InitializeDecorators(shapeFields, decorators);
            // Finds the field added in InitializeShapeFields; that method must have run first for
            // this lookup to succeed.
            global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField installerShapeNameField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
            // The name is centred in the shape with no offset.
            global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator installerShapeNameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(installerShapeNameField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
            decorators.Add(installerShapeNameDecorator);
        }


        /// <summary>
        /// This method is called by BoundsRuleFixup.Fixup after the anchoring has been computed but before the view pipeline has been applied.
        /// These BoundsRules are called in an OnChanged transaction and therefore must not call FireRuleEvents.
        /// Just before returning, and outside of a ChangedTransaction,  FireRuleEvents will automatically be called, if needed.
        /// </summary>
        /// <param name="fixupState">Use the constants defined in this class to determine where this fixup came from.</param>
        /// <param name="iteration">Number of iterations of fixup. 0 if this is the first one.</param>
        /// <param name="createdDuringViewFixup">Whether the ModelElement was created during view fixup. This can be used to differentiate between partially created elements and those that are complete.</param>
        public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
        {
            // Base fixup runs first so the shape's own bounds are final before hosted decorators
            // are moved.
            base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

            // Host shapes are repositioned only on the first fixup pass, so later passes do not
            // move them again.
            if (iteration == 0)
            {

                // Each decorator with a host shape moves its host to follow this shape's new
                // bounds.
                foreach (Decorator decorator in this.Decorators)
                {
                    if (decorator.RequiresHost)
                        decorator.RepositionHostShape(decorator.GetHostShape(this));
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Domain class Id of this class.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid(0xa2882b82, 0xa5c8, 0x4760, 0xb8, 0xb3, 0x1b, 0x47, 0x56, 0x39, 0x16, 0x70);

        /// <summary>
        /// Creates a new InstallerShape.
        /// </summary>
        public InstallerShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }
        /// <summary>
        /// Creates a new InstallerShape.
        /// </summary>
        public InstallerShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
    }
}
