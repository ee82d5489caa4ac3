namespace ZalbeRia.Candle.SystemModel
{
	#region BinaryComponentShape class

	/// <summary>
	/// DomainObjectId: Guid("2a3a91d3-695a-4a09-9398-f0a534c2693e")
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2a3a91d3-695a-4a09-9398-f0a534c2693e")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.BinaryComponentShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.BinaryComponentShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public abstract class BinaryComponentShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// BinaryComponentShape domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x2a3a91d3U, 0x695a, 0x4a09, 0x93, 0x98, 0xf0, 0xa5, 0x34, 0xc2, 0x69, 0x3e);

		/// <summary>
		/// Initializes a new instance of <see cref="BinaryComponentShape"/>.
		/// </summary>
		/// <param name="partition">Partition where instance will be created</param>
		/// <param name="propertyAssignments">New element property assignments</param>
		protected BinaryComponentShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}

		#endregion
		/// <summary>
		/// Static, so one style set is shared by every BinaryComponentShape and built only once;
		/// the pen and brush set in InitializeResources apply to all of them.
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
					// Built by whichever shape reads this property first; every later shape reuses
					// that same set.
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}

		/// <summary>
		/// Static like the style set: one field list serves every shape of this class.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// ShapeFields for the BinaryComponentShape.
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

		/// <summary>
		/// Static, so a subscriber hears about the decorator build for the whole class, not about
		/// each shape.
		/// </summary>
		private static global::System.EventHandler decoratorsInitializedHandler;

		/// <summary>
		/// An event that is raised when decorators for the BinaryComponentShape are initialized.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			// Synchronized on a static accessor locks on the type, so subscribing and
			// unsubscribing from different threads cannot lose a handler.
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
		/// Decorators for the BinaryComponentShape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators ==      null)
				{
					decorators = base.CreateDecorators();
					// Raised only on the call that builds the list, with the triggering shape as
					// sender; a handler added after that never receives it.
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
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindBinaryComponentShapeDecorator(string decoratorName)
		{
			// Returns null until some shape of this class has read Decorators, because only that
			// getter fills the static list.
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		/// <summary>
		/// Default size of shape: width 5, height 4
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(5d, 4d);
			}
		}
		/// <summary>
		/// Initialize the resources for BinaryComponentShape
		/// </summary>
		/// <param name="classStyleSet">Class style set</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base runs first so the pen and brush below replace its defaults rather than
			// being replaced by them.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings dottedpenname = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			dottedpenname.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dot;
			dottedpenname.Width = 0.025F;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, dottedpenname);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings lightyellowbrushname = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			lightyellowbrushname.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.WhiteSmoke);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, lightyellowbrushname);
		}
		/// <summary>
		/// Does BinaryComponentShape have a gradient brush as its background?
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// A solid fill. This class keeps the outline shape of NodeShape, because it does
				// not override ShapeGeometry.
				return false;
			}
		}
	}
	#endregion
}
