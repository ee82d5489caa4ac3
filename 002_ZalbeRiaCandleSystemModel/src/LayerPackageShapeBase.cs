namespace ZalbeRia.Candle.SystemModel
{
	#region LayerPackageShape class

	/// <summary>
	/// DomainObjectId: Guid("d723b63c-3c50-4074-bc0f-e40069f63531")
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("d723b63c-3c50-4074-bc0f-e40069f63531")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.LayerPackageShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.LayerPackageShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public abstract class LayerPackageShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// LayerPackageShape domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd723b63cU, 0x3c50, 0x4074, 0xbc, 0x0f, 0xe4, 0x00, 0x69, 0xf6, 0x35, 0x31);

		/// <summary>
		/// Initializes a new instance of <see cref="LayerPackageShape"/>.
		/// </summary>
		/// <param name="partition">Partition where instance will be created</param>
		/// <param name="propertyAssignments">New element property assignments</param>
		protected LayerPackageShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}

		#endregion
		/// <summary>
		/// Static, so every LayerPackageShape shares one style set; a change to it shows on all of
		/// them.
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
		/// One field list is built lazily and shared by all shapes of this class.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// ShapeFields for the LayerPackageShape.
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
		/// An event that is raised when decorators for the LayerPackageShape are initialized.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			// Both accessors lock on the type, so handlers added from several threads are all
			// kept.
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
		/// Decorators for the LayerPackageShape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					// Fires once per class, when the first shape builds the list; later
					// subscribers miss it.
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
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindLayerPackageShapeDecorator(string decoratorName)
		{
			// Null until any LayerPackageShape has read Decorators, even if the name would
			// otherwise match.
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Default size of shape: width 7, height 1.5
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// A fresh layer package is 7 wide and 1.5 high, wider and flatter than a binary
				// component at 5 by 4.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(7d, 1.5d);
			}
		}
		/// <summary>
		/// Initialize the resources for LayerPackageShape
		/// </summary>
		/// <param name="classStyleSet">Class style set</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base comes first so the dashed outline and blue fill below override its
			// defaults.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings blue_dashed_penname = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			blue_dashed_penname.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.SteelBlue);
			blue_dashed_penname.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dash;
			blue_dashed_penname.Width = 0.025F;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, blue_dashed_penname);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings lightblue_brushname = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			// Alpha 255 makes the blue fill fully opaque.
			lightblue_brushname.Color = global::System.Drawing.Color.FromArgb(255, 166, 196, 247);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, lightblue_brushname);
		}
		/// <summary>
		/// Does LayerPackageShape have a gradient brush as its background?
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// The ShapeBackground brush set above is painted as a gradient instead of a solid
				// fill.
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
				// Rounded corners set layer packages apart from the plain outline of binary
				// components.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}
	}
	#endregion
}
