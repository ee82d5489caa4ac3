namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    /// <summary>
    /// Class VSWebSiteElementShape.
    /// </summary>
    [DomainObjectId("89c7cb73-443b-4ebe-98fa-483ccf4c76fb")]
    [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSWebSiteElementShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSWebSiteElementShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    public class VSWebSiteElementShape
        : VSProjectShape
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
                // The style set is built once and kept in a static field, so every shape of this
                // class shares one set.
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
                // Shape fields are built on first use and then shared by all instances of this
                // class.
                if (shapeFields == null)
                {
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
                // Decorators are built once per class, and the event fires only on that first
                // build, so handlers added later never run.
                if (decorators == null)
                {
                    decorators = CreateDecorators();
                    // The handler is invoked with the first instance that reads the property as
                    // sender.
                    if (DecoratorsInitialized != null)
                    {
                        DecoratorsInitialized(this, EventArgs.Empty);
                    }
                }
                return decorators;
            }
        }
        #endregion // Public properties

        #region Public methods

        /// <summary>
        /// Searches the decorators list and finds a decorator with a specific name. If a decorator is not found null is returned.
        /// </summary>
        /// <param name="decoratorName">The name of the deocrator to search for.</param>
        /// <returns>Returns the decorator.</returns>
        public static Decorator FindVSWebSiteElementShapeDecorator(string decoratorName)
        {
            // Before any shape has read Decorators, the static list is null and no decorator can
            // be found.
            if (decorators == null)
            {
                return null;
            }
            return ShapeElement.FindDecorator(decorators, decoratorName);
        }
        #endregion // Public methods

        #region Customize appearance

        /// <summary>
        /// The default size for this shape, override from base class
        /// </summary>
        public override SizeD DefaultSize
        {
            get
            {
                // Width 1.5 and height 0.6 in diagram units; the installer shape uses the same
                // width with half the height.
                return new SizeD(1.5, 0.6);
            }
        }

        /// <summary>
        /// Initializes the class resources for the shape.
        /// </summary>
        /// <param name="classStyleSet">The class StyleSet for this instance.</param>
        protected override void InitializeResources(StyleSet classStyleSet)
        {
            // Base resources are set first so the pen and brush below replace the base values
            // rather than being replaced by them.
            base.InitializeResources(classStyleSet);
            // Override default pen
            PenSettings outlineShapePen = new PenSettings();
            // Full alpha with red 255, green 128 and blue 0.
            outlineShapePen.Color = Color.FromArgb(255, 255, 128, 0); // RGB value for Orange
            // The width is in diagram units, the same as the shape size.
            outlineShapePen.Width = 0.02f;
            classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlineShapePen);


            BrushSettings shapeBackgroundBrush = new BrushSettings();
            // A light orange fill at full alpha, paired with the orange outline above.
            shapeBackgroundBrush.Color = Color.FromArgb(255, 255, 195, 141);
            classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, shapeBackgroundBrush);
        }

        /// <summary>
        /// Enable support for gradient background.
        /// </summary>
        public override bool HasBackgroundGradient
        {
            get
            {
                // With the gradient on, the background brush above is one colour of the gradient
                // rather than a flat fill.
                return true;
            }
        }

        /// <summary>
        /// Disables connection points if not needed allowing lines to anchor to the border of the shape.
        /// </summary>
        public override bool HasConnectionPoints
        {
            get
            {
                // With no connection points, connectors attach anywhere on the border.
                return false;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Domain class Id of this class.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid(0x89C7CB73, 0x443B, 0x4EBE, 0x98, 0xFA, 0x48, 0x3C, 0xCF, 0x4C, 0x76, 0xFB);

        /// <summary>
        /// Creates a new VSWebSiteElementShape.
        /// </summary>
        public VSWebSiteElementShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }
        /// <summary>
        /// Creates a new VSWebSiteElementShape.
        /// </summary>
        public VSWebSiteElementShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
    }
}
