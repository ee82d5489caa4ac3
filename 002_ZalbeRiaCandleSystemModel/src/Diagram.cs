#pragma warning disable 1591
#pragma warning disable 649

namespace ZalbeRia.Candle.SystemModel
{
	#region UiViewShape
	/// <summary>
	/// A shape representation of the UiView class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("60071cd6-9bda-4eda-8d7c-deb0a520a5d1")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.UiViewShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.UiViewShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class UiViewShape : Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// UiViewShape domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x60071cd6, 0x9bda, 0x4eda, 0x8d, 0x7c, 0xde, 0xb0, 0xa5, 0x20, 0xa5, 0xd1);

		/// <summary>
		/// Initializes a new instance of <see cref="UiViewShape"/>.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public UiViewShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="UiViewShape"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public UiViewShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Style set and font set creation

		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Gets a StyleSet that contains all of the customized resources for this shape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// This is a static cache. The first shape to ask builds the style set, and
				// InitializeResources runs for it then. Every later shape of this class reuses
				// that one object, so a change made to it affects all of them.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region ShapeField definition, methods and properties

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// List of ShapeField objects that describe this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// Like the style set, the field list is built once and shared.
					// InitializeShapeFields below is what fills it.
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion

		#region Decorator definition, methods and properties
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		private static global::System.EventHandler decoratorsInitialized;

		/// <summary>
		/// Attach to this event to configure the Decorators collection using
		/// shape fields from sub-shapes. This is necessary for shapes
		/// that subclass other shapes.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// Locking on the type object serialises subscribe and unsubscribe, because
				// combining delegates into the static field is not atomic.
				lock (typeof(UiViewShape))
				{
					decoratorsInitialized += value;
				}
			}
			remove
			{
				lock (typeof(UiViewShape))
				{
					decoratorsInitialized -= value;
				}
			}
		}

		/// <summary>
		/// List of Decorator objects that describe this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					// Built once per class, not per shape. The list is static, so every shape of
					// this class shares it, and a handler attached to DecoratorsInitialized after
					// this first build is never called.
					decorators = base.CreateDecorators();
					// Raise the DecoratorsInitialized event. The event handler will populate the decorators collection using shape fields from sub-shapes.
					// Decorators from sub-shapes that are to be excluded should simply be removed.
					global::System.EventHandler handler = UiViewShape.decoratorsInitialized;
					if (handler != null)
					{
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Finds the Decorator instance with the specified name, if any
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindUiViewShapeDecorator(string decoratorName)
		{
			// Returns null until some shape of this class has read Decorators, because the static
			// list is built lazily on that first read.
			if (decorators == null)
				return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Custom shape methods and properties

		/// <summary>
		/// Called when the shape is created to initialize the shape with
		/// values from the corresponding domain model element
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Host configuration follows base.OnInitialize, so every host is attached to a shape
			// that has finished its base set-up.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
			{
				// If any Decorator instances on this shape require an external host ShapeElement to be set, configure that here.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// Get the default size for this shape
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// The size is in diagram units (inches): 1.5 wide by 1 high.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 1);
			}
		}

		/// <summary>
		/// Method which is used to initialize local resources. Could be used to
		/// initialize shape colors and fonts.
		/// </summary>
		/// <param name="classStyleSet">ClassStyleSet used by this ShapeElement</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base resources are set up first. The overrides below then replace only the
			// outline pen and the background brush.
			base.InitializeResources(classStyleSet);

			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// The width is in inches: 0.02 in is about 1.44 points (0.02 × 72).
			penSettings0.Width = 0.02F;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, penSettings0);

			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The arguments are alpha, red, green and blue. Alpha 255 makes the background fully
			// opaque.
			brushSettings1.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings1);
		}

		/// <summary>
		///  Indicates whether shapes of this class display a background gradient when selected.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return true; }
		}

		/// <summary>
		/// Initializes editable text fields and decorators for this shape
		/// </summary>
		/// <param name="shapeFields">List of ShapeField objects for configuration</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Call the base class to initialize base shape fields
			base.InitializeShapeFields(shapeFields);
			// The name "NameDecorator" is the key InitializeDecorators uses to find this field, so
			// both strings must change together.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// The placeholder text is looked up by this resource key. If the key is renamed
			// without renaming the resource, the placeholder is lost.
			textField0.DefaultText = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("UiViewShapeNameDecoratorDefaultText");
			textField0.DefaultFocusable = true;
			textField0.DefaultAutoSize = true;
			textField0.AnchoringBehavior.MinimumHeightInLines = 1;
			textField0.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// This only hides the field from accessibility clients. It is still drawn and can
			// still be edited.
			textField0.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(textField0);
		}

		/// <summary>
		/// Populates the collection of decorators at runtime.
		/// </summary>
		/// <param name="shapeFields">List of decorators that are configured for us</param>
		/// <param name="decorators">List of ShapeField objects that were configured for us by the base class</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Call the base class to initialize base decorators
			base.InitializeDecorators(shapeFields, decorators);
			// Decorators are built from fields already in the list, so InitializeShapeFields must
			// have added "NameDecorator" before this runs.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField0 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// The name is placed inside the shape at the middle of the left edge, with no offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField0, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerMiddleLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator0);
		}

		/// <summary>
		/// Fixes the bounds of this shape if it fails DSL validation.
		/// </summary>
		/// <param name="fixupState">
		/// <para>The current state of this fixup request.</para>
		/// </param>
		/// <param name="iteration">
		/// <para>Number of times that OnBoundsFixup has been called for this shape</para>
		/// </param>
		/// <param name="createdDuringViewFixup">
		/// <para>true if fixup is being called after this ShapeElement was created by GetRelativeShape; false otherwise.</para>
		/// </param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are realigned only on the first fixup pass. Later passes for the same
			// shape leave them where that pass put them.
			if (iteration == 0)
			{
				// If any decorators of this shape require a custom external host shape, make sure it is properly aligned here.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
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
	#endregion

	#region UIWorkflowLayerShape
	/// <summary>
	/// A shape representation of the UIWorkflowLayer class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("93d27478-d382-4f03-a0a5-cd648fe37232")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.UIWorkflowLayerShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.UIWorkflowLayerShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public abstract class UIWorkflowLayerShapeBase : Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// UIWorkflowLayerShape domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x93d27478, 0xd382, 0x4f03, 0xa0, 0xa5, 0xcd, 0x64, 0x8f, 0xe3, 0x72, 0x32);

		/// <summary>
		/// Initializes a new instance of <see cref="UIWorkflowLayerShapeBase"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected UIWorkflowLayerShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Style set and font set creation

		/// <summary>
		/// These statics belong to the abstract base, so all classes derived from it share one
		/// style set, one field list and one decorator list.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Gets a StyleSet that contains all of the customized resources for this shape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region ShapeField definition, methods and properties

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// List of ShapeField objects that describe this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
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
		#endregion

		#region Decorator definition, methods and properties
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		private static global::System.EventHandler decoratorsInitialized;

		/// <summary>
		/// Attach to this event to configure the Decorators collection using
		/// shape fields from sub-shapes. This is necessary for shapes
		/// that subclass other shapes.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				lock (typeof(UIWorkflowLayerShapeBase))
				{
					decoratorsInitialized += value;
				}
			}
			remove
			{
				lock (typeof(UIWorkflowLayerShapeBase))
				{
					decoratorsInitialized -= value;
				}
			}
		}

		/// <summary>
		/// List of Decorator objects that describe this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					// Raise the DecoratorsInitialized event. The event handler will populate the decorators collection using shape fields from sub-shapes.
					// Decorators from sub-shapes that are to be excluded should simply be removed.
					global::System.EventHandler handler = UIWorkflowLayerShapeBase.decoratorsInitialized;
					if (handler != null)
					{
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Finds the Decorator instance with the specified name, if any
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindUIWorkflowLayerShapeDecorator(string decoratorName)
		{
			if (decorators == null)
				return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Custom shape methods and properties

		/// <summary>
		/// Called when the shape is created to initialize the shape with
		/// values from the corresponding domain model element
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
			{
				// If any Decorator instances on this shape require an external host ShapeElement to be set, configure that here.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// Get the default size for this shape
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// The size is in inches: 6 wide by 1 high, far wider than the other shapes.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(6, 1);
			}
		}

		/// <summary>
		/// Method which is used to initialize local resources. Could be used to
		/// initialize shape colors and fonts.
		/// </summary>
		/// <param name="classStyleSet">ClassStyleSet used by this ShapeElement</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base resources are set up first. Then the outline pen is replaced and a bold
			// font is added alongside the existing ones.
			base.InitializeResources(classStyleSet);

			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// The arguments are alpha, red, green and blue. Alpha 255 makes the outline fully
			// opaque.
			penSettings0.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(148)))), ((int)(((byte)(182)))), ((int)(((byte)(247)))));
			penSettings0.Width = 0.02F;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, penSettings0);

			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			fontSettings1.Style = global::System.Drawing.FontStyle.Bold;
			// The size is in inches: 0.1388889 × 72 ≈ 10 points, which the id "ShapeTextBold10"
			// reflects.
			fontSettings1.Size = 0.1388889F;
			// The id added here is the one the name field selects through DefaultFontId, so both
			// must carry the name "ShapeTextBold10".
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold10"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings1);
		}

		/// <summary>
		///  Indicates whether shapes of this class display a background gradient when selected.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return false; }
		}

		/// <summary>
		/// Overrides the outline shape to use for this shape. If the <see cref="ShapeGeometry"/>
		/// instance has a <see cref="CornerRadiusField"/> or <see cref="CornerRadiusFieldName"/> associated
		/// with it, you can convert the domain property corner radius value to a physical measurement using
		/// the <see cref="CornerRadiusField.ConvertToPhysicalCorner"/> method.
		///
		/// Note that the <see cref="ShapeGeometry"/> for a shape must have a
		/// <see cref="Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId"/> associated with it that
		/// is unique within the surface area of all geometries for this shape in its <see cref="ClassStyleSet"/>.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				// The rounded corners come from the shared library geometry, not from a
				// corner-radius domain property.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}

		/// <summary>
		/// Initializes editable text fields and decorators for this shape
		/// </summary>
		/// <param name="shapeFields">List of ShapeField objects for configuration</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Call the base class to initialize base shape fields
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			textField0.DefaultText = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("UIWorkflowLayerShapeNameDecoratorDefaultText");
			textField0.DefaultFocusable = true;
			textField0.DefaultAutoSize = true;
			textField0.AnchoringBehavior.MinimumHeightInLines = 1;
			textField0.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField0.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// This must name a font the style set holds. InitializeResources adds it under this
			// same id.
			textField0.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold10");
			shapeFields.Add(textField0);
		}

		/// <summary>
		/// Populates the collection of decorators at runtime.
		/// </summary>
		/// <param name="shapeFields">List of decorators that are configured for us</param>
		/// <param name="decorators">List of ShapeField objects that were configured for us by the base class</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Call the base class to initialize base decorators
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField0 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// The name is centred, unlike the left-aligned name on UiViewShape.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField0, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator0);
		}

		/// <summary>
		/// Fixes the bounds of this shape if it fails DSL validation.
		/// </summary>
		/// <param name="fixupState">
		/// <para>The current state of this fixup request.</para>
		/// </param>
		/// <param name="iteration">
		/// <para>Number of times that OnBoundsFixup has been called for this shape</para>
		/// </param>
		/// <param name="createdDuringViewFixup">
		/// <para>true if fixup is being called after this ShapeElement was created by GetRelativeShape; false otherwise.</para>
		/// </param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are realigned only on the first fixup pass. Later passes do not move
			// them again.
			if (iteration == 0)
			{
				// If any decorators of this shape require a custom external host shape, make sure it is properly aligned here.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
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
	#endregion

	#region DotnetAssemblyShape
	/// <summary>
	/// A shape representation of the DotnetAssembly class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("785bee42-52c3-4ef3-9af1-cb6c2675b073")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.DotnetAssemblyShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.DotnetAssemblyShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class DotnetAssemblyShape : Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// DotnetAssemblyShape domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x785bee42, 0x52c3, 0x4ef3, 0x9a, 0xf1, 0xcb, 0x6c, 0x26, 0x75, 0xb0, 0x73);

		/// <summary>
		/// Initializes a new instance of <see cref="DotnetAssemblyShape"/>.
		/// </summary>
		/// <param name="store">Store in which element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DotnetAssemblyShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="DotnetAssemblyShape"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DotnetAssemblyShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Style set and font set creation

		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Gets a StyleSet that contains all of the customized resources for this shape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region ShapeField definition, methods and properties

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// List of ShapeField objects that describe this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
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
		#endregion

		#region Decorator definition, methods and properties
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		private static global::System.EventHandler decoratorsInitialized;

		/// <summary>
		/// Attach to this event to configure the Decorators collection using
		/// shape fields from sub-shapes. This is necessary for shapes
		/// that subclass other shapes.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				lock (typeof(DotnetAssemblyShape))
				{
					decoratorsInitialized += value;
				}
			}
			remove
			{
				lock (typeof(DotnetAssemblyShape))
				{
					decoratorsInitialized -= value;
				}
			}
		}

		/// <summary>
		/// List of Decorator objects that describe this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					// Raise the DecoratorsInitialized event. The event handler will populate the decorators collection using shape fields from sub-shapes.
					// Decorators from sub-shapes that are to be excluded should simply be removed.
					global::System.EventHandler handler = DotnetAssemblyShape.decoratorsInitialized;
					if (handler != null)
					{
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Finds the Decorator instance with the specified name, if any
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindDotnetAssemblyShapeDecorator(string decoratorName)
		{
			if (decorators == null)
				return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Custom shape methods and properties

		/// <summary>
		/// Called when the shape is created to initialize the shape with
		/// values from the corresponding domain model element
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
			{
				// If any Decorator instances on this shape require an external host ShapeElement to be set, configure that here.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// Get the default size for this shape
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// The size is in inches: 2 wide by 0.5 high.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(2, 0.5);
			}
		}

		/// <summary>
		/// Method which is used to initialize local resources. Could be used to
		/// initialize shape colors and fonts.
		/// </summary>
		/// <param name="classStyleSet">ClassStyleSet used by this ShapeElement</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base resources are set up first. Then the pen and brush are replaced and a bold
			// font is added.
			base.InitializeResources(classStyleSet);

			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			penSettings0.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gainsboro);
			// Together with the light grey colour above, this draws a dashed outline.
			penSettings0.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dash;
			// The width is in inches: 0.03 in is about 2.16 points (0.03 × 72), heavier than the
			// outlines of the other two shapes.
			penSettings0.Width = 0.03F;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, penSettings0);

			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The arguments are alpha, red, green and blue. Alpha 255 makes the background fully
			// opaque.
			brushSettings1.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(250)))), ((int)(((byte)(230)))), ((int)(((byte)(177)))));
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings1);

			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings2 = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			fontSettings2.Style = global::System.Drawing.FontStyle.Bold;
			// The size is in inches: 0.11111111 × 72 ≈ 8 points, which the id "ShapeTextBold8"
			// reflects.
			fontSettings2.Size = 0.11111111F;
			// The name field refers to this font by the id "ShapeTextBold8", so a rename must be
			// made in both places.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings2);
		}

		/// <summary>
		///  Indicates whether shapes of this class display a background gradient when selected.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return true; }
		}

		/// <summary>
		/// Indicates the direction in which the background gradient is to be drawn. Only valid when HasBackgroundGradient is true.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				// The colour runs from left to right. This setting only takes effect because
				// HasBackgroundGradient returns true.
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}

		/// <summary>
		/// Initializes editable text fields and decorators for this shape
		/// </summary>
		/// <param name="shapeFields">List of ShapeField objects for configuration</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Call the base class to initialize base shape fields
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// There is no default text, so the name field shows nothing until the element supplies
			// a name.
			textField0.DefaultText = string.Empty;
			textField0.DefaultFocusable = true;
			textField0.DefaultAutoSize = true;
			textField0.AnchoringBehavior.MinimumHeightInLines = 1;
			textField0.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField0.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			textField0.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8");
			shapeFields.Add(textField0);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			// The image is read from the domain model's resources once, when the shared field list
			// is first built. It is not reloaded per shape.
			imageField1.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetObject("DotnetAssemblyShapeIconDecorator1DefaultImage"));
			shapeFields.Add(imageField1);
		}

		/// <summary>
		/// Populates the collection of decorators at runtime.
		/// </summary>
		/// <param name="shapeFields">List of decorators that are configured for us</param>
		/// <param name="decorators">List of ShapeField objects that were configured for us by the base class</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Call the base class to initialize base decorators
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField0 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField0, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.Center, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator0);
			// This lookup depends on "IconDecorator1" matching the ImageField name given in
			// InitializeShapeFields.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField1 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// The icon sits inside the shape at the top centre, with no offset, while the name
			// stays centred.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator1 = new Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField1, Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopCenter, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decorator1);
		}

		/// <summary>
		/// Fixes the bounds of this shape if it fails DSL validation.
		/// </summary>
		/// <param name="fixupState">
		/// <para>The current state of this fixup request.</para>
		/// </param>
		/// <param name="iteration">
		/// <para>Number of times that OnBoundsFixup has been called for this shape</para>
		/// </param>
		/// <param name="createdDuringViewFixup">
		/// <para>true if fixup is being called after this ShapeElement was created by GetRelativeShape; false otherwise.</para>
		/// </param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are realigned only on the first fixup pass. Later passes do not move
			// them again.
			if (iteration == 0)
			{
				// If any decorators of this shape require a custom external host shape, make sure it is properly aligned here.
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}

		/// <summary>
		/// Occurs when a drag-and-drop gesture is completed.
		/// </summary>
		/// <param name="e">The event occurs.</param>
		public override void OnDragDrop(Microsoft.VisualStudio.Modeling.Diagrams.DiagramDragEventArgs e)
		{
			// The base handling runs first, whether or not the dropped data turns out to be text.
			base.OnDragDrop(e);
			// Only text data is handled. A drop in any other format gets nothing beyond the base
			// behaviour.
			if (e.Data.GetDataPresent(global::System.Windows.Forms.DataFormats.Text))
			{
				// When possible, attempt to use the dragged text as a file path
				string kind = (string)e.Data.GetData(global::System.Windows.Forms.DataFormats.Text);
				// The transaction is committed only when the importer reports success. Every other
				// path, including the early return when no helper is registered, leaves the using
				// block uncommitted, so any change made inside it is rolled back.
				using (global::Microsoft.VisualStudio.Modeling.Transaction transaction = this.ModelElement.Store.TransactionManager.BeginTransaction("Import interface"))
				{
					var importer = ServiceLocator.Instance.GetService<IImportInterfaceHelper>();
					// When no import helper is registered the drop is ignored, and the transaction
					// is disposed without a commit.
					if (importer == null)	return;
					// The dropped text is passed on as it is. The file-existence test in
					// OnDragOver only chooses the drag effect and is not repeated here. An element
					// that is not a Layer reaches the importer as null.
					if (importer.ImportOperations(ModelElement as global::ZalbeRia.Candle.SystemModel.Layer, null, kind))
					{
						// Rebuild shape to accommodate the new content
						RebuildShape();
						transaction.Commit();
					}
				}
			}
		}

		/// <summary>
		/// Overridden to indicate that drag-and-drop operations that contain filenames are supported.
		/// </summary>
		/// <param name="e">The event occurs.</param>
		public override void OnDragOver(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramDragEventArgs e)
		{
			// The base handling runs first, so its effect applies unless the file test below
			// replaces it.
			base.OnDragOver(e);
			if (e.Data.GetDataPresent(global::System.Windows.Forms.DataFormats.Text))
			{
				string candidateStr = (string) e.Data.GetData(global::System.Windows.Forms.DataFormats.Text);
				// Link is offered only when the text names a file that exists at the moment of the
				// drag. Otherwise the effect left by the base call stays.
				if (System.IO.File.Exists(candidateStr))	e.Effect = System.Windows.Forms.DragDropEffects.Link;
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
#pragma warning restore 649
