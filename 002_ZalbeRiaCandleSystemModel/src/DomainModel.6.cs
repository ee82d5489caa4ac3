using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using Drawing = System.Drawing;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	#region ProcessShape

	/// <summary>
	/// Node shape representing a process.
	/// </summary>
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.ProcessShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.ProcessShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("528a3026-1029-4795-bcf3-084786e4c2b1")]
	[CLSCompliant(true)]
	public class ProcessShape : NodeShape
	{
		/// <summary>
		/// ProcessShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("528a3026-1029-4795-bcf3-084786e4c2b1");

		private static StyleSet classStyleSet;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ProcessShape(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ProcessShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Styles/Resources

		/// <summary>
		/// Returns the <see cref="StyleSet"/> associated with
		/// the <see cref="Process"/> Domain Class.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// The style set is created lazily and shared by all ProcessShape instances, so the
				// MediumAquamarine background set in InitializeResources applies once for the
				// whole type.
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region ShapeFields
		/// <summary>
		/// Returns the initialized list of ShapeFields.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Shape fields are cached per type. This shape adds none of its own, so the cached
				// list holds only what the base creates.
				if (ProcessShape.shapeFields == null)
				{
					ProcessShape.shapeFields = base.CreateShapeFields();
				}
				return ProcessShape.shapeFields;
			}
		}
		#endregion
		#region Decorators
		public static event EventHandler DecoratorsInitialized;
		/// <summary>
		/// Returns the initialized list of Decorators.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// Decorators are built once for all ProcessShape instances. DecoratorsInitialized
				// fires only on that first build, and the sender is the instance that triggered
				// it.
				if (ProcessShape.decorators == null)
				{
					ProcessShape.decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, System.EventArgs.Empty);
					}
				}
				return ProcessShape.decorators;
			}
		}
		/// <summary>
		/// Finds the specified Decorator.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindProcessShapeDecorator(string decoratorName)
		{
			// Null is returned until some ProcessShape has read Decorators and filled the shared
			// cache.
			if (ProcessShape.decorators == null)
			{
				return null;
			}
			return FindDecorator(ProcessShape.decorators, decoratorName);
		}
		#endregion
		#region Initialize Shape settings
		/// <summary>
		/// Gets the default size of the shape, in meters.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// The process node defaults to a 0.7 by 0.7 square.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(.7, .7);
			}
		}
		/// <summary>
		/// Initialize shared brushes, pens, etc.
		/// </summary>
		/// <param name="classStyleSet">A StyleSet containing standard resources that the ProcessShape
		/// class will use.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
            
            global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings natureBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
            natureBrushSettings.Color = Drawing.Color.FromKnownColor(System.Drawing.KnownColor.MediumAquamarine);
            classStyleSet.OverrideBrush(Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, natureBrushSettings);
		}

        /// <summary>
        /// Returns true if this shape has a background gradient painted over its background.
        /// </summary>
        public override bool HasBackgroundGradient
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the gradient mode of this shape's background gradient. Only applies if HasBackgroundGradient returns true.
        /// </summary>
        public override System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
        {
            get
            {
                return System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            }
        }
		#endregion
	}
	#endregion // ProcessShape

	#region ExternalServiceContractShape

	/// <summary>
	/// Port shape representing an external service contract.
	/// </summary>
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.ExternalServiceContractShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.ExternalServiceContractShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("4ced83da-8026-4112-b4fb-26fabde8bd34")]
	[CLSCompliant(true)]
	public abstract class ExternalServiceContractShapeBase : Port
	{
		/// <summary>
		/// ExternalServiceContractShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("4ced83da-8026-4112-b4fb-26fabde8bd34");

		private static StyleSet classStyleSet;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected ExternalServiceContractShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Styles/Resources

		/// <summary>
		/// Returns the <see cref="StyleSet"/> associated with
		/// the <see cref="ExternalServiceContract"/> Domain Class.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// The field is private to the abstract base, so every subclass shares one style
				// set, one list of shape fields and one list of decorators.
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region ShapeFields
		/// <summary>
		/// Returns the initialized list of ShapeFields.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// The list of fields is built only once, on first access, through the most derived
				// override of InitializeShapeFields. ExternalServiceContractShape's replacement of
				// the name field is therefore what the cache holds for the whole hierarchy.
				if (ExternalServiceContractShapeBase.shapeFields == null)
				{
					ExternalServiceContractShapeBase.shapeFields = base.CreateShapeFields();
				}
				return ExternalServiceContractShapeBase.shapeFields;
			}
		}
		#endregion
		#region Decorators
		public static event EventHandler DecoratorsInitialized;
		/// <summary>
		/// Returns the initialized list of Decorators.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorator cache is shared by all subclasses, and DecoratorsInitialized is
				// raised only when it is first filled.
				if (ExternalServiceContractShapeBase.decorators == null)
				{
					ExternalServiceContractShapeBase.decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, System.EventArgs.Empty);
					}
				}
				return ExternalServiceContractShapeBase.decorators;
			}
		}
		/// <summary>
		/// Finds the specified Decorator.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindExternalServiceContractShapeDecorator(string decoratorName)
		{
			// Null is returned until the shared decorator cache has been created by some instance.
			if (ExternalServiceContractShapeBase.decorators == null)
			{
				return null;
			}
			return FindDecorator(ExternalServiceContractShapeBase.decorators, decoratorName);
		}
		#endregion
		#region Initialize Shape settings

		/// <summary>
		/// Initialize is called when a shape is instantiated from the toolbox or otherwise.  This override insures that decorators are placed
		/// correctly when the shape is created but not yet nested within other shapes.
		/// </summary>
		public override void OnInitialize()
		{
			// Call base for general shape initialization
			base.OnInitialize();
			// Configure host locations when shapes are created from toolbox
			foreach (Decorator decorator in this.Decorators)
			{
				// Ports may carry decorators placed outside their bounds. Those need their host
				// shape set up before the port is nested anywhere, otherwise they would appear at
				// the wrong place.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		/// <summary>
		/// Gets the default size of the shape, in meters.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// A port is a small 0.98 by 0.15 strip, so the name decorator auto-sizes beyond it
				// rather than fitting inside it.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(.98, .15);
			}
		}
        /// <summary>
        /// Returns true if this shape has a background gradient painted over its background.
        /// </summary>
        public override bool HasBackgroundGradient
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the gradient mode of this shape's background gradient. Only applies if HasBackgroundGradient returns true.
        /// </summary>
        public override System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
        {
            get
            {
                return System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            }
        }
		/// <summary>
		/// Add any ShapeFields and Decorators that are used to modify the shape.
		/// </summary>
		/// <param name="shapeFields">Collection of ShapeFields used to create Decorators.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField nameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// Assign ResourceName for DefaultText from GetString("ExternalServiceContractShapeNameDecoratorDefaultText")
			nameDecorator.DefaultText = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("ExternalServiceContractShapeNameDecoratorDefaultText");
			nameDecorator.DefaultFocusable = true;
			nameDecorator.DefaultAutoSize = true;
			nameDecorator.AnchoringBehavior.MinimumHeightInLines = 1;
			nameDecorator.AnchoringBehavior.MinimumWidthInCharacters = 1;
			nameDecorator.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(nameDecorator);
		}

		/// <summary>
		/// Create a tooltip for the shape as a whole.
		/// </summary>
		public override bool HasToolTip
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Returns the tooltip text for the shape.
		/// </summary>
		public override string GetToolTipText(DiagramItem item)
		{
			return GetVariableTooltipText(item);
		}
		/// <summary>
		/// The tooltip shows the name of the external service contract.
		/// </summary>
		private string GetVariableTooltipText(DiagramItem item)
		{
			// The cast assumes the shape's element is an ExternalServiceContract. Any other
			// element throws InvalidCastException, and a missing element throws
			// NullReferenceException.
			return ((ExternalServiceContract)item.Shape.ModelElement).Name;
		}
		/// <summary>
		/// Assign where each Decorator is located on the shape.
		/// </summary>
		/// <param name="shapeFields">The collection of ShapeFields used in constructing Decorators.</param>
		/// <param name="decorators">The Decorator collection that will get the newly created Decorators.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// The field is found by name. That lookup only works because the subclass keeps the
			// name "NameDecorator" when it swaps in its replacement field.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField nameDecoratorShapeField = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator nameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(nameDecoratorShapeField, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerBottomLeft, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(nameDecorator);
		}
		/// <summary>
		/// Performs decorator repositioning
		/// </summary>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Hosted decorators are repositioned only in the first fixup iteration, after the base
			// has settled this port's own bounds.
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
	#endregion // ExternalServiceContractShape

	[CLSCompliant(true)]
	public class ExternalServiceContractShape : ExternalServiceContractShapeBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ExternalServiceContractShape(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ExternalServiceContractShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Replaces the name field with a read-only text field.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);

			TextField nameField = null;
			// The field created by the base class is removed by name, so at most one
			// "NameDecorator" stays in the list. If the base stops adding the field, the loop
			// finds nothing and the new field is simply added.
			foreach (ShapeField sf in shapeFields)
			{
				if (sf.Name == "NameDecorator")
				{
					nameField = sf as TextField;
					break;
				}
			}
			if (nameField != null)
			{
				shapeFields.Remove(nameField);
			}
            // The replacement keeps the name "NameDecorator" because InitializeDecorators looks
            // the field up by that name to place it at the inner bottom left.
            nameField = new ReadOnlyTextField("NameDecorator");
			// Assign ResourceName for DefaultText from GetString("ExternalServiceContractShapeNameDecoratorDefaultText")
			nameField.DefaultText = global::ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("ExternalServiceContractShapeNameDecoratorDefaultText");
			// These settings repeat the base field's, so the only difference is the read-only
			// field type. A change to the base settings must be made here too.
			nameField.DefaultFocusable = true;
			nameField.DefaultAutoSize = true;
			nameField.AnchoringBehavior.MinimumHeightInLines = 1;
			nameField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			nameField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(nameField);
		}
	}
}
