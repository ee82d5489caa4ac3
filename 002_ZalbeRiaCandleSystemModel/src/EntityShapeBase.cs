namespace ZalbeRia.Candle.SystemModel
{
	#region Entity shape

	/// <summary>
	/// Shape for element 'Entity'.
	/// </summary>
	[System.CLSCompliant(true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification="Modeling tools do not require a Dispose method.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification="Modeling tools do not require disposable fields.")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("d19ac0e3-392b-40e6-acc9-9faff31b00fc")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.EntityShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.EntityShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public abstract class EntityShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape
	{
		#region Constructor

		/// <summary>
		/// EntityShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd19ac0e3, 0x392b, 0x40e6, 0xac, 0xc9, 0x9f, 0xaf, 0xf3, 0x1b, 0x00, 0xfc);

		/// <summary>
		/// EntityShape Constructor
		/// </summary>
		/// <param name="partition">
		///     Every <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.Shape" /> needs to reside in a partition. Usually the same partition
		///     as its parent. The parent can be found by following the
		///     <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.Shape" /> NestingParent and ParentShape links.
		/// </param>
		/// <param name="propertyAssignments">
		///     Assignments to domain properties to be performed as part of the initialization of this instance.
		/// </param>
		protected EntityShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion // Constructor

		#region Compartment collections

		/// <summary>
		/// This field is static, so one decorator list is shared by every shape of this class and
		/// its subclasses. It is built once, on first access to Decorators.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		/// <summary>
		/// Decorators for the <see cref="EntityShape">EntityShape</see> shape.
		/// This property should never return null.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// The handler is copied to a local before the null check, so a subscriber
					// removed between the check and the call cannot cause a null invocation. The
					// event fires only when the list is first built.
					global::System.EventHandler handler = DecoratorsInitialized;
					if (handler != null)
					{
						handler(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Initializes the decorators array for the <see cref="EntityShape">EntityShape</see> shape.
		/// </summary>
		/// <param name="shapeFields">Shape fields of this shape.  Useful for searching, or adding to, the list of decorators</param>
		/// <param name="decorators">Decorators of this <see cref="EntityShape">EntityShape</see> shape. The decorators are added to the end of this list.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Base decorators are added first and this shape's decorators are appended after them,
			// so base entries keep their positions.
			base.InitializeDecorators(shapeFields, decorators);
			// ExpandCollapseDecorator1
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField entityShapeExpandCollapseDecorator1ChevronButton = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "ExpandCollapseDecorator1");
			// The cast requires the field named "ExpandCollapseDecorator1" to be the
			// ChevronButtonField added in InitializeShapeFields. Each decorator's field name here
			// must match the name used there.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator entityShapeExpandCollapseDecorator1ExpandCollapseDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ExpandCollapseDecorator(this.Store, (global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField)(entityShapeExpandCollapseDecorator1ChevronButton), global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopRight, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(entityShapeExpandCollapseDecorator1ExpandCollapseDecorator);
			// IconDecorator1
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField entityShapeIconDecorator1Image = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "IconDecorator1");
			// The offset is in inches from the inner top-left corner.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator entityShapeIconDecorator1ShapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(entityShapeIconDecorator1Image, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD( 0.01, 0.01));
			decorators.Add(entityShapeIconDecorator1ShapeDecorator);
			// NameDecorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField entityShapeNameDecoratorText = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// Placed 0.21 inch from the left edge, 0.2 inch to the right of the icon's 0.01
			// offset, so the name starts past the icon.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator entityShapeNameDecoratorShapeDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(entityShapeNameDecoratorText, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.21, 0.01));
			decorators.Add(entityShapeNameDecoratorShapeDecorator);
		}
	#endregion

	#region Shape Methods

	/// <summary>
	/// Gets the default size of an <see cref="EntityShape">EntityShape</see> shape.
	/// </summary>
	/// <value>Size in Inches</value>
	public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
	{
		// 1.5 inches wide by 0.3 inch high, enough for the header row. The properties compartment
		// adds to this when expanded.
		get { return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 0.3); }  // Size in Inches
	}

		/// <summary>
		/// Gets the HasBackgroundGradient value associated with this shape.
		/// </summary>
		/// <value><see langword="true"/> if the shape has a background gradient</value>
		public override bool HasBackgroundGradient
		{
			get{ return true; }
		}
		/// <summary>
		/// Gets the ShapeGeometry associated with this shape.
		/// </summary>
		/// <value>The shape geometry for this shape.</value>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get { return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle; }
		}
	#endregion

	/// <summary>
	/// Indicates whether a tooltip window should be displayed for this <see cref="EntityShape">EntityShape</see> and its fields.
	/// </summary>
	public override bool HasToolTip
	{
		get { return true; }
	}

	/// <summary>
	/// Indicates whether a tooltip window should be displayed for the specified shape field.
	/// </summary>
	/// <param name="item">DiagramItem containing either a shape or field for which to retrieve a tool tip.</param>
	/// <returns>The tool tip text to display.</returns>
	public override string GetToolTipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
	{
		// The same resource text is returned for every item, whether it is the shape or one of its
		// fields.
		return global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("EntityShapeTooltip");
	}
	#region Single-compartment header
	/// <summary>
	/// Gets whether the single compartment header is visible for this <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape" />.
	/// </summary>
	/// <value>
	/// <see langword="true"/> if the header is visible for this single compartment
	/// shape; <see langword="false"/> if the header is not visible. If this value is
	/// <see langword="true"/>, then the shape will draw a bold header consisting of the
	/// text for the check box, expand button, icons, and header pen.
	/// </value>
	public override bool IsSingleCompartmentHeaderVisible
	{
		get
		{
			return true;
		}
	}
	#endregion

	#region Multiple Compartment custom code

	/// <summary>
	/// Built once and shared. The resource title is read only on the first call, so later resource
	/// changes are not picked up.
	/// </summary>
	private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;

	/// <summary>
	/// Multi-compartment version of the GetCompartmentDescriptions method. This method defines the shape's
	/// compartments to be the default compartments supplied by the framework code plus a second
	/// element list compartment. The second element list compartment
	/// uses a light gray title color and a title read from the resources.
	/// </summary>
	/// <returns>A <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription">CompartmentDescription</see> array of <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription">ElementListCompartmentDescription</see>
	/// objects to add to a shape.</returns>
	public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
	{
		if (compartmentDescriptions == null)
		{
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseCompartmentDescriptions = base.GetCompartmentDescriptions();
			int baseCompartmentsCount = 0;
			if (baseCompartmentDescriptions != null)
			{
				baseCompartmentsCount = baseCompartmentDescriptions.Length;
			}
			// The base descriptions come first and the Properties compartment goes last, at index
			// baseCompartmentsCount. With a null or empty base result the array has length 1 and
			// Properties sits at index 0. The array's element type is
			// ElementListCompartmentDescription, so CopyTo only succeeds when every base
			// description is of that type.
			compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[1 + baseCompartmentsCount];
			if (baseCompartmentDescriptions != null)
			{
				baseCompartmentDescriptions.CopyTo(compartmentDescriptions, 0);
			}
			string title = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("EntityShapePropertiesTitle");
			// The name "Properties" links this description to the ElementListCompartmentMapping of
			// the same name in GetCompartmentMappings. Both strings must stay identical.
			compartmentDescriptions[baseCompartmentsCount] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription(
				 "Properties",
				 title,
				 global::System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightGray),
				 false,
				 global::System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White),
				 false,
				 null,
				 null,
				 false
			);
		}
		return compartmentDescriptions;
	}

	/// <summary>
	/// The cache is keyed by domain type. It is filled once with the Entity entry and then only
	/// read.
	/// </summary>
	private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;

	/// <summary>
	/// Returns the compartment mappings to use for a given <see cref="Entity"/> in this shape.
	/// If is possible for the intended <see cref="Entity" /> parameter to be null or derived from the
	/// <see cref="Entity"/> shape's associated <see cref="Entity"/>.
	/// </summary>
	/// <param name="melType">The domain model type whose mappings should be accessed.</param>
	/// <returns>An array of <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping">CompartmentMapping</see> objects.
	/// This method action defines the default compartment mapping available during shape construction plus
	/// an additional element list compartment mapping to the original array.</returns>
	/// <exception cref="T:System.ArgumentNullException">If melType is null.</exception>
	protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
	{
		// Checked before the cache is used, so a null melType never reaches TryGetValue or
		// IsAssignableFrom.
		if (melType == null)
		{
			throw new global::System.ArgumentNullException("melType");
		}

		if (compartmentMappings == null)
		{
			// The base mappings are always requested for typeof(Entity), never for melType. The
			// cached entry is therefore the same whichever type caused the cache to be built, and
			// the only key ever added is Entity.
			compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();
			// DO NOT MODIFY THIS. IT HAS TO BE THIS WAY TO PREVENT CORRUPTION
			// OF CLASSIFIER MAPPINGS.
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] basePropertiesMappings = base.GetCompartmentMappings(typeof(Entity));
			int basePropertiesCount = 0;
			if (basePropertiesMappings != null)
			{
				basePropertiesCount = basePropertiesMappings.Length;
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] entityPropertiesMappings = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[1 + basePropertiesCount];
			if (basePropertiesMappings != null)
			{
				basePropertiesMappings.CopyTo(entityPropertiesMappings, 0);
			}
			// Each listed Property is shown by its TypeMember display name. The element list comes
			// from GetElementsFromEntityForProperties.
			entityPropertiesMappings[basePropertiesCount] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping("Properties",
				TypeMember.DisplayNameDomainPropertyId,
				global::ZalbeRia.Candle.SystemModel.Property.DomainClassId,
				new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromEntityForProperties),
				null,
				null,
				null);
			compartmentMappings.Add(typeof(global::ZalbeRia.Candle.SystemModel.Entity), entityPropertiesMappings);
		}

		global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] entityMappings;
		if (compartmentMappings.TryGetValue(melType, out entityMappings))
		{
			return entityMappings;
		}

		// If we couldn't take a shortcut to directly find the model element type, search
		// through all registered model types to find the closest one.
		global::System.Type closestMelType = null;
		// No exact key matched, so this picks the registered type nearest to melType in its
		// inheritance chain. If only Entity is registered, any subclass of Entity gets Entity's
		// mappings. If a subclass were registered too, its entry would win because Entity is
		// assignable from it. An unrelated type gets a new empty array, which is not cached.
		foreach (global::System.Type registeredMelType in compartmentMappings.Keys)
		{
			// Check whether we found a model element type that is equal to or closer to the
			// requested melType.
			if (registeredMelType.IsAssignableFrom(melType))
			{
				// If there is already a closer type in closestMelType, then keep it.
				if (closestMelType == null || closestMelType.IsAssignableFrom(registeredMelType))
				{
					closestMelType = registeredMelType;
				}
			}
		}

		// If we found a type to use as the base for the shape mappings, then return it.
		if (closestMelType != null)
		{
			return compartmentMappings[closestMelType];
		}

		// If the search routine above failed, maybe the element was created but not yet
		// initialized. Since we can't find the model element, perhaps this partial element
		// gets passed in, so just return an empty list of compartment mappings.
		return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[0];
	}

		internal static global::System.Collections.IList GetElementsFromEntityForProperties(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// The direct cast throws InvalidCastException for anything that is not an Entity. The
			// getter is only registered in the mapping keyed by Entity.
			global::ZalbeRia.Candle.SystemModel.Entity entity = (global::ZalbeRia.Candle.SystemModel.Entity)element;
			Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Property> property = entity.Properties;
			// The live LinkedElementCollection is returned, not a copy, so the compartment follows
			// the Entity's Properties relationship.
			return property;
		}

		#endregion

		#region Shape Field List methods
		/// <summary>
		/// Static like the decorators. One field list serves every instance and is built on first
		/// access.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// EntityShape ShapeField list for this <see cref="EntityShape">EntityShape</see> shape.
		/// </summary>
		/// <value>A <see cref="T:System.Collections.Generic.IList`1">IList</see> of <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.ShapeField">ShapeFields</see> in this shape.</value>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}

		/// <summary>
		/// Initializes the ShapeFields array for this <see cref="EntityShape">EntityShape</see> shape.
		/// </summary>
		/// <param name="shapeFields">Field container for this <see cref="EntityShape">EntityShape</see> shape. Each entry added to the array will be created. To omit a shape field from the shape, do not add it to this array.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Base fields come first, and this shape's fields are appended after them.
			base.InitializeShapeFields(shapeFields);
			// ExpandCollapseDecorator1
			global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField entityShapeExpandCollapseDecorator1ChevronButton = new global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapseDecorator1");
			entityShapeExpandCollapseDecorator1ChevronButton.DefaultSelectable = false;
			entityShapeExpandCollapseDecorator1ChevronButton.DefaultFocusable = false;
			shapeFields.Add(entityShapeExpandCollapseDecorator1ChevronButton);
			// IconDecorator1
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField entityShapeIconDecorator1Image = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator1");
			entityShapeIconDecorator1Image.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetObject("EntityShapeIconDecorator1DefaultImage"));
			shapeFields.Add(entityShapeIconDecorator1Image);
			// NameDecorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField entityShapeNameDecoratorText = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// The resource text is the field's default text, used when no other text is supplied.
			entityShapeNameDecoratorText.DefaultText = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("EntityShapeNameDecoratorDefaultText");
			entityShapeNameDecoratorText.DefaultFocusable = true;
			entityShapeNameDecoratorText.DefaultAutoSize = true;
			// With auto-size on, these minimums keep the name field at least one line high and one
			// character wide, even when the name is empty.
			entityShapeNameDecoratorText.AnchoringBehavior.MinimumHeightInLines = 1.000000;
			entityShapeNameDecoratorText.AnchoringBehavior.MinimumWidthInCharacters = 1.000000;
			entityShapeNameDecoratorText.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;
			// This id must match the one passed to AddFont in InitializeResources, or the name
			// field will not use the bold 8-point font.
			entityShapeNameDecoratorText.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold8");
			shapeFields.Add(entityShapeNameDecoratorText);
		}

		#endregion

		#region ClassStyleSet methods
		/// <summary>
		/// A single style set is shared by all instances, so changing it affects every EntityShape.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// EntityShape StyleSet for this shape.
		/// </summary>
		/// <value>StyleSet</value>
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

		/// <summary>
		/// Sets the styles for the <see cref="EntityShape">EntityShape</see> shape.
		/// </summary>
		/// <param name="classStyleSet">StyleSet</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings shapeOutlinePenSetting = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// The outline width is 0.01 inch.
			shapeOutlinePenSetting.Width = 0.01f;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, shapeOutlinePenSetting);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrushSetting = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// The arguments are alpha 255, red 255, green 128, blue 0: opaque orange. Since
			// HasBackgroundGradient is true, this colour is the base of the gradient.
			shapeBackgroundBrushSetting.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrushSetting);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings shapeTextBold8FontSetting = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			shapeTextBold8FontSetting.Style = global::System.Drawing.FontStyle.Bold;
			// 0.11111111 inch is 8/72 inch, which is 8 points and matches the "Bold8" in the font
			// id. The font is registered under ("", "ShapeTextBold8"), the same id the name field
			// asks for, so both ids must change together.
			shapeTextBold8FontSetting.Size = 0.11111111f;
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, shapeTextBold8FontSetting);
		}

		#endregion

		#region Bounds handling methods
		/// <summary>
		/// Called after a Shape's bounds have been set.
		/// </summary>
		/// <param name="fixupState">A fixup state to use when applying fixup</param>
		/// <param name="iteration">The current fixup iteration</param>
		/// <param name="createdDuringViewFixup">Indicates whether this method is being invoked
		/// as a result of view fixup occurring (without a corresponding model change).</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			// The base bounds fixup runs first, so decorator hosts are repositioned against the
			// already-fixed bounds.
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			// Always run these Decorator host methods, because they are not anchored to the
			// host shape.
			if (iteration == 0)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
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
		/// Static handler to be able to subscribe or unsubscribe to the initialization
		/// of the list of decorator elements associated with this shape. This event is raised only
		/// the first time the Decorators property is called.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;

		/// <summary>
		/// A convenience method to search the array of EntityShape decorators for a particular decorator name
		/// </summary>
		/// <param name="decoratorName">Decorator name, as specified in the tooloxBox entry for this decorator</param>
		/// <returns>First <see cref="T:Microsoft.VisualStudio.Modeling.Diagrams.Decorator">Decorator</see> matching this name, or null if not found</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindEntityShapeDecorator(string decoratorName)
		{
			// This reads the static field directly and does not build the list. It returns null
			// until some shape has read Decorators.
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}

		#region Fixup Support

		/// <summary>
		/// Called when the shape is created, either on instantiation of a new shape
		/// or when a shape is loaded from a file.
		/// EntityShapes must return Decorators to host diagram items that need to be decorators. This is done in OnInitialize.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0", Justification="The base method validates this parameter.")]
		public override void OnInitialize()
		{
			// Reading this.Decorators here builds the shared list and raises DecoratorsInitialized
			// if no shape has read it before.
			base.OnInitialize();
			// For each of the decorators, let's see whether any needed to be hosts (and if so, add them to the host list).
			// This enables us to keep the client code out of style code and works correctly for fixup.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					// Only decorators that need a host shape are configured here. The same set is
					// repositioned in OnBoundsFixup.
					decorator.ConfigureHostShape(this);
				}
			}
		}

		#endregion

		}
	#endregion
}
