namespace ZalbeRia.Candle.SystemModel
{
	#region InterfaceLayerShape class

	/// <summary>
	/// DomainObjectId: Guid("2face4f4-6230-4bd8-94a2-869ba5d0b6fe")
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2face4f4-6230-4bd8-94a2-869ba5d0b6fe")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.InterfaceLayerShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.InterfaceLayerShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public abstract class InterfaceLayerShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// InterfaceLayerShape domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x2face4f4U, 0x6230, 0x4bd8, 0x94, 0xa2, 0x86, 0x9b, 0xa5, 0xd0, 0xb6, 0xfe);

		/// <summary>
		/// Initializes a new instance of <see cref="InterfaceLayerShape"/>.
		/// </summary>
		/// <param name="partition">Partition where instance will be created</param>
		/// <param name="propertyAssignments">New element property assignments</param>
		protected InterfaceLayerShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}

		#endregion
		/// <summary>
		/// Static and lazily built, so all InterfaceLayerShape instances share one style set,
		/// including the bold font added in InitializeResources.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Return the StyleSet for this shape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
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
		/// Shared by all shapes of this class; InitializeShapeFields adds NameDecorator to it once.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// ShapeFields for the InterfaceLayerShape.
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

		private static global::System.EventHandler decoratorsInitializedHandler;

		/// <summary>
		/// An event that is raised when decorators for the InterfaceLayerShape are initialized.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			// Locks on the type, so subscribe and unsubscribe from different threads do not
			// overwrite each other.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				decoratorsInitializedHandler += value;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				decoratorsInitializedHandler -= value;
			}
		}

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Decorators for the InterfaceLayerShape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					// Raised once for the class, by the shape whose call builds the list; handlers
					// added later never see it.
					if (decoratorsInitializedHandler != null)
					{
						decoratorsInitializedHandler(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Search for a decorator for this shape with the given name.
		/// </summary>
		/// <param name="decoratorName"></param>
		/// <returns>Decorator if found; null otherwise</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindInterfaceLayerShapeDecorator(string decoratorName)
		{
			// Null until some InterfaceLayerShape has read Decorators; OnInitialize does that
			// read.
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Hooks up the RequiresHost decorators to their host shape.
		/// </summary>
		public override void OnInitialize()
		{
			// Reading this.Decorators below builds the static list on first use, so the first
			// shape initialized may raise DecoratorsInitialized.
			base.OnInitialize();
			// Configure any decorators that require a host shape.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator d in this.Decorators)
			{
				// Only decorators that ask for a host get one; the rest are drawn directly on this
				// shape.
				if (d.RequiresHost)
				{
					d.ConfigureHostShape(this);
				}
			}
		}
		/// <summary>
		/// Default size of shape: width 7, height 1
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// Same width as a layer package, 7, but only 1 high.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(7d, 1d);
			}
		}
		/// <summary>
		/// Initialize the resources for InterfaceLayerShape
		/// </summary>
		/// <param name="classStyleSet">Class style set</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings bluepenname = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// Alpha 255, so the outline color is opaque.
			bluepenname.Color = global::System.Drawing.Color.FromArgb(255, 177, 189, 224);
			bluepenname.Width = 0.02F;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, bluepenname);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings grayname = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			grayname.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Silver);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, grayname);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings boldname = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			boldname.Style = global::System.Drawing.FontStyle.Bold;
			// 0.1388889 equals 10 / 72, matching the 10 in the font id ShapeTextBold10.
			boldname.Size = 0.1388889F;
			// This id must stay equal to the DefaultFontId set on NameDecorator; the font builds
			// on ShapeText, with bold style and the size above.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, boldname);
		}
		/// <summary>
		/// Does InterfaceLayerShape have a gradient brush as its background?
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Gets the ShapeGeometry that determines the appearance of shapes of this type.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}
		/// <summary>
		/// Create a fixed set of shape fields to display the properties of this diagram element.
		/// </summary>
		/// <param name="shapeFields">ShapeFields for InterfaceLayerShapeBase</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// The base fields are added first, so NameDecorator comes after them in the list.
			base.InitializeShapeFields(shapeFields);
			// Create field NameDecorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField NameDecoratorField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator")
				{
					// The text shown before a name is set comes from the domain model resources
					// under this key, which must exist there.
					DefaultText = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("InterfaceLayerShapeNameDecoratorDefaultText"),
					DefaultFocusable = true,
					DefaultAutoSize = true,
				};
			// At least one line high and one character wide, so the autosized field keeps a
			// minimum size when its text is empty.
			NameDecoratorField.AnchoringBehavior.MinimumHeightInLines = 1D;
			NameDecoratorField.AnchoringBehavior.MinimumWidthInCharacters = 1D;
			// Accessibility tools are told to treat this field as invisible.
			NameDecoratorField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Uses the bold font registered in InitializeResources under the same id.
			NameDecoratorField.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10");
			shapeFields.Add(NameDecoratorField);
		}
		/// <summary>
		/// Create decorators for the InterfaceLayerShape, and add them to the given list.
		/// </summary>
		/// <param name="shapeFields">ShapeFields for InterfaceLayerShapeBase</param>
		/// <param name="decorators">Decorator list</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// Decorator NameDecorator
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField NameDecoratorShapeField = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// PointD.Empty puts the name exactly at the inner top left corner, with no offset.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator NameDecoratorDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(NameDecoratorShapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(NameDecoratorDecorator);
		}
		/// <summary>
		/// Repositions the host shapes of decorators that require a host.
		/// </summary>
		/// <param name="fixupState">BoundsFixupState</param>
		/// <param name="iteration">Iteration</param>
		/// <param name="createdDuringViewFixup">Was created during view fixup</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Only the first fixup pass moves host shapes; later passes do the base work alone.
			switch (iteration)
			{
				case (0):
					foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator d in this.Decorators)
					{
						if (d.RequiresHost)
						{
							// Each host is moved to fit this shape's current bounds, so hosted
							// decorators follow the shape when it is moved or resized.
							d.RepositionHostShape(d.GetHostShape(this));
						}
					}
					break;
			}
		}
	}
	#endregion
}
