using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling.Diagrams;
    
    /// <summary>
    /// BusinessLayerShape NodeShape is used to display Layers that represent business layers such as UI, Service, Controller, w/e.
    /// </summary>
    [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.BusinessLayerShape.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.BusinessLayerShape.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
    [DomainObjectId("9eb28bfd-1f70-4d1f-8aac-193dfc870d7a")]
    [CLSCompliant(true)]
    public abstract class BusinessLayerShapeBase : NodeShape
	{
		/// <summary>
		/// These three caches are static on this base type, so every instance, and every subclass
		/// that does not override the matching property, shares one style set, one field list and
		/// one decorator list, built by whichever shape reads it first.
		/// </summary>
		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;

		#region Constructor, domain properties
		/// <summary>
		/// This property returns the Guid for this class, and should
		/// be used instead of a typeof() expression. If the class name
		/// changes, this property will have to be manually changed.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x9eb28bfd, 0x1f70, 0x4d1f, 0x8a, 0xac, 0x19, 0x3d, 0xfc, 0x87, 0x0d, 0x7a);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected BusinessLayerShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
        #endregion

        #region StyleSet support

		/// <summary>
		/// Style set associated with the class. All instances of this shape type in a view share the same style set.
		/// You can override whatever settings from this style set you want by customizing the corresponding properties in the property grid. If you want to use
		/// a different style set for every instance of this shape type, override the XXX shape instead of the XXX.
		/// </summary>
		/// <value>The class style set.</value>
		protected override StyleSet ClassStyleSet
		{
			get
			{
                if (BusinessLayerShapeBase.classStyleSet == null)
                {
                    BusinessLayerShapeBase.classStyleSet = CreateClassStyleSet();
                }
                return BusinessLayerShapeBase.classStyleSet;
			}
		}
		#endregion

        #region ShapeField support for Shapes
		
		#region ShapeFields initialization
		/// <summary>
		/// Defines all <see cref="ShapeField"/> instances for this shape type. Each field has a
		/// <see cref="ShapeField.DefaultFocusable">focusability</see> and
		/// <see cref="ShapeField.DefaultVisibility">default visibility</see> value. If these properties are left unchanged, the end user can dynamically
		/// change them through contextual UI commands.
		/// </summary>
		/// <value>The shape fields.</value>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (BusinessLayerShapeBase.shapeFields == null)
				{
					// Built on first read only, so the field list must not depend on per-instance
					// state of the shape that happens to trigger it.
					BusinessLayerShapeBase.shapeFields = this.CreateShapeFields();
				}

				return BusinessLayerShapeBase.shapeFields;
			}
		}
		#endregion
		#endregion

		#region Decorator support for Shapes
		
		/// <summary>
		/// Event which is called after shape decorators are created. It allows specialized shape types
		/// to attach event handlers to shape decorators.
		/// </summary>
		public static event System.EventHandler DecoratorsInitialized;
		
		#region Decorators initialization
		/// <summary>
		/// Defines the <see cref="ShapeElement.Decorators">decorators</see> for this shape type.
		/// </summary>
		/// <value>The decorators.</value>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (BusinessLayerShapeBase.decorators == null)
				{
					BusinessLayerShapeBase.decorators = this.CreateDecorators();
					// The event fires only when the shared list is first built, with that first
					// shape as sender; handlers attached afterwards are never called.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}

				return BusinessLayerShapeBase.decorators;
			}
		}
		#endregion

		/// <summary>
		/// Find the Decorator instance with the given name in the list of all predefined decorators for this shape type.
		/// </summary>
		/// <param name="decoratorName">The unique name of the decorator.</param>
		/// <returns>Null if decoratorName is not found in the list of predefined decorators for this shape type.</returns>
		public static Decorator FindBusinessLayerShapeDecorator(string decoratorName)
		{
			// This does not build the list: it returns null until some shape has read Decorators
			// at least once.
			if (decorators == null)
			{
				return null;
			}

			return ShapeElement.FindDecorator(decorators, decoratorName);
		}

		#endregion

		#region Response to initialization, defaults and bounds fixup

		/// <summary>
		/// Called after a new instance of the shape has been fully constructed.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			// allow for adding more decorators at run-time
			foreach (Decorator decorator in this.Decorators)
			{
				// Only decorators that require a host get one configured; reading Decorators here
				// builds the shared list if no shape has done so yet.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region Implementation of shapeDesignPattern1

		/// <summary>
		/// Provides an implementation parameter for the ShapeDesignPattern1 pattern which defines the
		/// DefaultSize of the shape.
		/// </summary>
		/// <value>Always returns: 6m, 1m.</value>
		public override SizeD DefaultSize
		{
			// Width 6 and height 1 in diagram units, so a new layer shape is a wide, one-line bar.
			get { return new SizeD(6, 1); }
		}

		#endregion
 
		/// <summary>
		/// Provides an implementation parameter for the ShapeDesignPattern1 pattern which defines the
		/// looks of the shape instances. This method is invoked once per shape type and the
		/// resulting style set is shared by all instances of the same shape type.
		/// </summary>
		/// <param name="classStyleSet">The class style set.</param>
        protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			
			PenSettings penSettings1 = new PenSettings();
			penSettings1.Color = Color.FromArgb(255, (byte)(148), (byte)(182), (byte)(247));
			penSettings1.Width = 0.02F;
			// Only the outline pen of this type's shared style set is overridden; other pens keep
			// the base style.
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, penSettings1);
			
			FontSettings fontSettings1 = new FontSettings();
			fontSettings1.Style = FontStyle.Bold;
			// The font id says 10; 10 points at 72 per inch is 10 / 72 = 0.1388889 in the
			// diagram's inch-based units.
			fontSettings1.Size = 0.1388889F;
			// The id "ShapeTextBold10" must match the DefaultFontId set on the name field in
			// InitializeShapeFields; renaming one without the other detaches the field from this
			// font.
			classStyleSet.AddFont(new StyleSetResourceId(string.Empty, "ShapeTextBold10"), DiagramFonts.ShapeText, fontSettings1);
		}

		/// <summary>
		/// Provides an implementation parameter for the ShapeDesignPattern1 pattern which defines the
		/// looks of the shape instances.
		/// </summary>
		/// <value>Always returns: This value should be one control point: false.</value>
		public override bool HasBackgroundGradient
		{
			get { return false; }
		}

		/// <summary>
		/// Provides an implementation parameter for the ShapeDesignPattern1 pattern which defines the
		/// looks of the shape instances. Defines the geometry (aka the "path") of the shape. Used for
		/// drawing, hit testing, rubberbanding, etc.
		/// </summary>
		/// <value>Always returns "RoundedRectangle".</value>
		public override ShapeGeometry ShapeGeometry
		{
			get { return ShapeGeometries.RoundedRectangle; }
		}        
		
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            base.InitializeShapeFields(shapeFields);
        
            TextField textField1 = new TextField("NameDecorator");
            // The default text comes from the model's resource table; a missing key gives null
            // text.
            textField1.DefaultText = CandleDomainModel.SingletonResourceManager.GetString("BusinessLayerShapeNameDecoratorDefaultText");
            textField1.DefaultFocusable = true;
            textField1.DefaultAutoSize = true;
            // Auto-size is bounded below at one line high and one character wide, so an empty name
            // does not shrink the field to nothing.
            textField1.AnchoringBehavior.MinimumHeightInLines = 1;
            textField1.AnchoringBehavior.MinimumWidthInCharacters = 1;
            textField1.DefaultAccessibleState = AccessibleStates.Invisible;
            textField1.DefaultFontId = new StyleSetResourceId(string.Empty, "ShapeTextBold10");
            shapeFields.Add(textField1);
            
            ImageField imageField1 = new ImageField("IconDecorator1");
            imageField1.DefaultImage = ImageHelper.GetImage(CandleDomainModel.SingletonResourceManager.GetObject("BusinessLayerShapeIconDecorator1DefaultImage"));
            shapeFields.Add(imageField1);
        }

		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
            // These names must equal the ones given to the fields in InitializeShapeFields,
            // because the lookup is by name.
            ShapeField shapeField0 = FindShapeField(shapeFields, "NameDecorator");
			Decorator decorator0 = new ShapeDecorator(
				shapeField0, // The field to render 
				ShapeDecoratorPosition.Center, // The position of the decorator in the shape 
				PointD.Empty); // The offset of the decorator from its default position.
			decorators.Add(decorator0);

			ShapeField iconShapeField1 = FindShapeField(shapeFields, "IconDecorator1");
			Decorator iconDecorator1 = new ShapeDecorator(
				iconShapeField1, // The field to render 
				ShapeDecoratorPosition.InnerMiddleRight, // The position of the decorator in the shape 
				PointD.Empty); // The offset of the decorator from its default position.
			decorators.Add(iconDecorator1);

		}

		#region Customize fixup and aspect shapes and decorator hosts
		/// <summary>
		/// Called when the shape is joined to its diagram and whenever the bounds of its decorators have changed.
		/// </summary>
		/// <param name="fixupState">The state for fixing up bounds for a shape and its decorators.</param>
		/// <param name="iteration">The current fixup iteration.</param>
		/// <param name="createdDuringViewFixup">True if the shape is being fixed-up during view fixup.</param>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			// Hosts are repositioned only on the first fixup iteration, so later iterations caused
			// by decorator bound changes do not move them again.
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
	}
}
