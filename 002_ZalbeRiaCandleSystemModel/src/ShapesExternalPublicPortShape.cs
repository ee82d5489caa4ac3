namespace ZalbeRia.Candle.SystemModel
{
	using System;

	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.ComponentModel;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// Diagram shape ExternalPublicPortShape
	/// </summary>
	/// <remarks>This is not marked partial so that this type can be inherited from and fixed up appropriately by the user.</remarks>
	[DomainObjectId("169a580a-714a-451b-8f7f-040064acb5da")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.ExternalPublicPortShape.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.ExternalPublicPortShape.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract class ExternalPublicPortShapeBase : Port
	{
		#region Constructors, etc.
		// These should be protected constructors as this class should not be directly instantiated.
		/// <summary>
		/// Instantiates a new ExternalPublicPortShapeBase.
		/// </summary>
		/// <param name="partition">Partition where this element is to be created. Must belong to the context.Store.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values to be assigned immediately on creation.</param>
		protected ExternalPublicPortShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

        /// <summary>
        /// These caches are static, so every port shape of this type, including subclasses, shares
        /// the field and decorator lists built by the first instance.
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
                if (classStyleSet == null)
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
                // DecoratorsInitialized is raised only when the shared list is first built, so a
                // handler added later never runs.
                if (decorators == null)
                {
                    decorators = base.CreateDecorators();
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
        public static Decorator FindExternalPublicPortShapeDecorator(string decoratorName)
        {
            // This returns null until some instance has read Decorators.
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
                // This is a wide, thin strip, 0.98 by 0.15 diagram units, sized to hold a single
                // line of name text.
                return new SizeD(0.98, 0.15);
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the shape has a gradient drawn on the background.
        /// </summary>
        public override bool HasBackgroundGradient
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the mode of the background gradient.
        /// </summary>
        public override System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
        {
            get
            {
                return System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            }
        }

        /// <summary>
        /// Called when ShapeFields are initialized in CreateShapeFields.
        /// </summary>
        /// <param name="shapeFields">List of shapeFields being initialized.</param>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);
            // Unlike PackageShape, the name field is added to the shape fields here.
            // InitializeDecorators then finds it by name, so both must use "NameDecorator".
            TextField namedecoratorRectangleDecorator = new TextField("NameDecorator");
            namedecoratorRectangleDecorator.DefaultText = CandleDomainModel.SingletonResourceManager.GetString("ExternalPublicPortShapeNameDecoratorDefaultText");
            namedecoratorRectangleDecorator.DefaultFocusable = true;
            namedecoratorRectangleDecorator.DefaultAutoSize = true;
            namedecoratorRectangleDecorator.AnchoringBehavior.MinimumHeightInLines = 1;
            namedecoratorRectangleDecorator.AnchoringBehavior.MinimumWidthInCharacters = 1;
            namedecoratorRectangleDecorator.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
            shapeFields.Add(namedecoratorRectangleDecorator);
        }

        /// <summary>
        /// Called when Decorators are initialized in CreateDecorators.
        /// </summary>
        /// <param name="shapeFields">List of shapeFields which should include all decorator fields.</param>
        /// <param name="decorators">List of decorators being initialized.</param>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);
            // FindShapeField matches on the name, so this picks up whatever field the subclass
            // left under "NameDecorator", including the read-only replacement.
            ShapeField namedecoratorRectangleDecorator = FindShapeField(shapeFields, "NameDecorator");
            Decorator namedecorator = new ShapeDecorator(namedecoratorRectangleDecorator, ShapeDecoratorPosition.InnerMiddleLeft, PointD.Empty);
            decorators.Add(namedecorator);
        }

        /// <summary>
        /// Called during population of a <see cref="ExternalPublicPortShape"/> element
        /// in order to resize its constituent decorators based on updated text measurements.
        /// </summary>
        public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
        {
            base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
            // Host shapes are repositioned only on the first fixup pass.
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
        /// <summary>
        /// Indicates whether this shape has tooltip. Returning true here will enable the display of the tooltip on the shape.
        /// </summary>
        public override bool HasToolTip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the tooltip text to display on the shape.
        /// </summary>
        /// <param name="item">Item indentifier.</param>
        /// <returns>Tooltip text.</returns>
        public override string GetToolTipText(DiagramItem item)
        {
            return GetVariableTooltipText(item);
        }
        #endregion
        #region Custom tooltip code
        /// <summary>
        /// Gets the tootip text for display on the shape.
        /// </summary>
        /// <param name="item">A DiagramItem item associated with this shape.</param>
        /// <returns>String containing the port name.</returns>
        private string GetVariableTooltipText(DiagramItem item)
        {
            // This cast assumes every shape of this type is mapped to an ExternalPublicPort. Any
            // other model element makes the cast throw while the tooltip is being built.
            return ((ExternalPublicPort)item.Shape.ModelElement).Name;
        }
        #endregion

        /// <summary>
        /// DomainClassId for this Shape
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("169A580A-714A-451B-8F7F-040064ACB5DA");
    }

	/// <summary>
	/// Diagram shape ExternalPublicPortShape.
	/// </summary>
	/// <remarks>This class has been split into two parts (a set of two classes) so that it can be reliably customized appropriately without causing issues with regeneration of code.</remarks>
	[CLSCompliant(true)]
	public class ExternalPublicPortShape : ExternalPublicPortShapeBase
	{
		/// <summary>
		/// Instantiates a new ExternalPublicPortShape.
		/// </summary>
		/// <param name="store">Store where this element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values to be assigned immediately on creation.</param>
		public ExternalPublicPortShape(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Instantiates a new ExternalPublicPortShape.
		/// </summary>
		/// <param name="partition">Partition where this element is to be created. Must belong to the context.Store.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values to be assigned immediately on creation.</param>
		public ExternalPublicPortShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

        /// <summary>
		/// Called when ShapeFields are initialized in CreateShapeFields.  Shape authors should first call the base implementation.
		/// </summary>
		/// <param name="shapeFields">List of shapeFields being initialized.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			// The base call must run first, because it adds the editable name field that this
			// override then replaces.
			base.InitializeShapeFields (shapeFields);
			// Find the name decorator added by the base initialize shapfields.
			TextField namefield = null;
			// Only the first field named "NameDecorator" is removed; this relies on the base
			// adding exactly one.
			foreach (ShapeField shapefield in shapeFields)
			{
				if (shapefield.Name == "NameDecorator")
				{
					namefield = shapefield as TextField;
					break;		
				}
			}
			// If no editable field is found, the read-only field is still added, so the list ends
			// up with exactly one "NameDecorator" in either case.
			if (namefield != null)
			{
				// Remove the field and it's mapping and then change the field to a read only text field.
				shapeFields.Remove(namefield);
			}
            // Keeping the same name lets the base InitializeDecorators attach the read-only field,
            // which blocks in-place editing of the port name.
            namefield = new ReadOnlyTextField("NameDecorator");
			// The default text comes from the ExternalServiceContractShape resource key, not from
			// this port shape's own key.
			namefield.DefaultText = CandleDomainModel.SingletonResourceManager.GetString("ExternalServiceContractShapeNameDecoratorDefaultText");
            namefield.DefaultFocusable = true;
            namefield.DefaultAutoSize = true;
            namefield.AnchoringBehavior.MinimumHeightInLines = 1;
            namefield.AnchoringBehavior.MinimumWidthInCharacters = 1;
            namefield.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
            shapeFields.Add(namefield);
		}
    }
}
