using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;
using ZalbeRia.VSDM.DependenciesModel;
namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	///  ExternalComponentShapeBase is part of the Visualization and Modeling SDK DSL Tools,
	/// and contains all coded generation functionality.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("f8a282e8-2f6e-46d9-807a-13707831162c")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public abstract class ExternalComponentShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ExternalComponentShape domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xf8a282e8, 0x2f6e, 0x46d9, 0x80, 0x7a, 0x13, 0x70, 0x78, 0x31, 0x16, 0x2c);

		/// <summary>
		/// ExternalComponentShape Constructor
		/// </summary>
		/// <param name="partition">Partition for new element</param>
		/// <param name="propertyAssignments">Any property assignments to make on construction.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Diagram items are disposed by the view that contains them.")]
		protected ExternalComponentShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Styles, Shape Fields, Decorators


		///<summary>
		/// StyleSet cache for ExternalComponentShape
		///</summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		///<summary>
		///Get style set that contains the default styles, pens, and brushes to be used for this instance.
		///</summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The caching is done in case we use style overrides on the instance level.

				global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet localClassStyleSet = classStyleSet;
				// Two threads can both see null and both build a style set; the last assignment
				// wins, and each caller still gets a complete set, so the race only costs a
				// duplicate build.
				if (localClassStyleSet == null)
				{
					// Construct the style set.
					localClassStyleSet = this.CreateClassStyleSet();
					// Cache for future use.
					classStyleSet = localClassStyleSet;
				}
				return localClassStyleSet;
			}
		}


		// Field to store shape field info.
		private static global::System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// Get the shape fields for this ExternalComponentShape.
		/// </summary>
		public override IList<Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Caching is done here in case we use style overrides on the instance level.

				global::System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> localShapeFields = shapeFields;
				// Same benign race as the style set: a duplicate list may be built, but a reader
				// never sees a partially filled one because the cache is set only after
				// construction.
				if (localShapeFields == null)
				{
					// Construct the shape fields.
					localShapeFields = base.CreateShapeFields();
					// Cache for future use.
					shapeFields = localShapeFields;
				}
				return localShapeFields;
			}
		}

		// Field to store decorator info.
		private static global::System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		/// <summary>
		/// Get decorator info for this ExternalComponentShape.
		/// </summary>
		public override IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> localDecorators = decorators;

				if (localDecorators == null)
				{
					// Decorators are built from base.CreateDecorators, which goes through the
					// ShapeFields cache, so the name and decorator lists refer to the same static
					// ShapeField instances for every ExternalComponentShape.
					localDecorators = base.CreateDecorators();
					decorators = localDecorators;

					// The event fires only on the first call that finds the cache empty, so a
					// handler subscribed after that point never sees it; subscribe before any
					// shape of this type reads Decorators.
					if (decoratorsInitialized != null)
					{
						// The sender is whichever shape instance happened to build the cache
						// first, not a shape the handler can rely on owning; treat it only as a
						// signal that the shared list now exists.
						decoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return localDecorators;
			}
		}


		/// <summary>
		/// Static, so handlers are kept for the lifetime of the AppDomain unless removed, and one
		/// subscription covers all shapes of this type.
		/// </summary>
		private static EventHandler decoratorsInitialized;

		/// <summary>
		/// This event is raised when the shape field decorators are initialized.
		/// </summary>
		public static event EventHandler DecoratorsInitialized
		{
			// Synchronized on a static event accessor locks on the type, keeping concurrent add
			// and remove from losing a handler during the delegate combine.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				decoratorsInitialized += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				decoratorsInitialized -= value;
			}
		}



		/// <summary>
		/// Find the decorator with the specified name.
		/// <param name="decoratorName">The name of the decorator to find.</param>
		/// </summary>
		public static Decorator FindExternalComponentShapeDecorator(string decoratorName)
		{
			// Returns null until some instance has read Decorators, so calling this before any
			// shape exists yields null rather than building the list.
			if (decorators == null)
			{
				return null;
			}

			return FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Shape / Decorator Initialization

		/// <summary>
		/// When the shape is initialized, configure the decorators that are hosted on other shapes.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			// Reading Decorators here may be what fills the shared cache and raises
			// DecoratorsInitialized.
			foreach (Decorator decorator in this.Decorators)
			{
				// Configure any decorators that are hosted on other shapes, e.g. on this shape's connectors.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		#endregion

		#region Default Properties
		/// <summary>
		/// Get the default size for this shape when placed on a design surface.
		/// </summary>
		public override SizeD DefaultSize
		{
			// Width 1.500 by height 0.400 in diagram units leaves room for the name line plus the
			// version line offset 0.150 below it.
			get { return new SizeD(1.500, 0.400); }
		}

		#endregion Default Properties
		#region Styles and Custom Resources

		/// <summary>
		/// Initializes the default style set.  Any default styles, pens, brushes, or colors are stored in the provided StyleSet.
		/// All aspects of colors, fonts, and pens can be changed on a per-instance basis via the ClassStyleSetOverrides.
		/// Before deriving the initialized values, the derived class' InitilaizeResources() is called to allow custom colors,
		/// styles, pens, and brushes to be defined.
		/// </summary>
		/// <param name="classStyleSet">The style set for the type.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			// Base resources are set first so the pen and brush overrides below replace the
			// defaults rather than being overwritten by them.
			base.InitializeResources(classStyleSet);

			// Set the default outline Pen
			PenSettings outlinePenSettings = new PenSettings();
			// Width is in diagram units (inches), so 0.020 gives a thin outline independent of
			// zoom.
			outlinePenSettings.Width = 0.020F;
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePenSettings);

			// Set the default shape background color through overriding the DiagramBrushes.ShapeBackground brush.
			BrushSettings backgroundBrushSettings = new BrushSettings();
			backgroundBrushSettings.Color = Color.FromKnownColor(KnownColor.LightSteelBlue);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, backgroundBrushSettings);
		}

		/// <summary>
		/// A gradient effect can be applied to the shape fill that transitions its color from the standard shape background
		/// to another color.  If this value is true, that effect is applied and the BackgroundGradientColor, BackgroundGradientAngle,
		/// and BackgroundGradientStyle properties of this shape are respected.  If this value is false, those properties
		/// are not respected and the shape fill is a solid color.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			// True makes the gradient properties take effect; with the horizontal mode below the
			// fill fades from left to right starting at LightSteelBlue.
			get { return true; }
		}

		/// <summary>
		/// Angle Style specified for the gradient.  Only relevant when HasBackgroundGradient is set to true.
		/// Valid values are: Horizontal, Vertical, ForwardDiagonal, and BackwardDiagonal
		/// </summary>
		public override LinearGradientMode BackgroundGradientMode
		{
			get { return LinearGradientMode.Horizontal; }
		}

		/// <summary>
		/// Shape Outline
		/// </summary>
		public override ShapeGeometry ShapeGeometry
		{
			get { return ShapeGeometries.RoundedRectangle; }
		}
		#endregion

		#region Custom Shape and Decorator Methods

		/// <summary>
		/// Add Shape Fields
		/// </summary>
		/// <param name="shapeFields">Shape Field List</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			// Base fields come first; the order added here is the order decorators are looked up,
			// not their drawn position, which the decorator offsets set.
			base.InitializeShapeFields(shapeFields);

			TextField nameDecoratorShapeField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			nameDecoratorShapeField.DefaultText = global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("ExternalComponentShapeNameDecoratorDefaultText");
			nameDecoratorShapeField.DefaultFocusable = true;
			nameDecoratorShapeField.DefaultAutoSize = true;
			nameDecoratorShapeField.AnchoringBehavior.MinimumHeightInLines = 1;
			nameDecoratorShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// Marked invisible to accessibility so screen readers take the shape's own name rather
			// than reading each text field separately.
			nameDecoratorShapeField.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;

			shapeFields.Add(nameDecoratorShapeField);

			ChevronButtonField expandCollapseDecoratorShapeField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapseDecorator");
			// Not selectable or focusable so clicking the chevron toggles expansion without taking
			// selection away from the shape.
			expandCollapseDecoratorShapeField.DefaultSelectable = false;
			expandCollapseDecoratorShapeField.DefaultFocusable = false;

			shapeFields.Add(expandCollapseDecoratorShapeField);

			TextField versionDecoratorShapeField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("VersionDecorator");
			versionDecoratorShapeField.DefaultText = global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("ExternalComponentShapeVersionDecoratorDefaultText");
			versionDecoratorShapeField.DefaultFocusable = true;
			versionDecoratorShapeField.DefaultAutoSize = true;
			versionDecoratorShapeField.AnchoringBehavior.MinimumHeightInLines = 1;
			versionDecoratorShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// Same accessibility rule as the name field.
			versionDecoratorShapeField.DefaultAccessibleState = System.Windows.Forms.AccessibleStates.Invisible;

			shapeFields.Add(versionDecoratorShapeField);

			ImageField warningDecoratorShapeField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("WarningDecorator");
			warningDecoratorShapeField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetObject("ExternalComponentShapeWarningDecoratorDefaultImage"));

			shapeFields.Add(warningDecoratorShapeField);

			ImageField iconDecoratorShapeField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("IconDecorator");
			iconDecoratorShapeField.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetObject("ExternalComponentShapeIconDecoratorDefaultImage"));

			shapeFields.Add(iconDecoratorShapeField);
		}
		/// <summary>
		/// Instantiates shape field decorators and add them to the decorator list.
		/// </summary>
		/// <param name="shapeFields">List of current shape fields.</param>
		/// <param name="decorators">List of current decorators</param>
		protected override void InitializeDecorators(IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);

			// FindShapeField matches by the names given in InitializeShapeFields, so renaming a
			// field there without renaming it here hands a null field to the decorator.
			ShapeField nameDecoratorShapeField = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			Decorator nameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(nameDecoratorShapeField, ShapeDecoratorPosition.InnerTopCenter, PointD.Empty);
			decorators.Add(nameDecorator);

			ShapeField expandCollapseDecoratorShapeField = ShapeElement.FindShapeField(shapeFields, "ExpandCollapseDecorator");
			// The cast requires the ExpandCollapseDecorator field to be a ToggleButtonField; the
			// ChevronButtonField created in InitializeShapeFields satisfies this, and changing
			// that field type would throw InvalidCastException here.
			Decorator expandCollapseDecorator = new ExpandCollapseDecorator(this.Store, (ToggleButtonField)expandCollapseDecoratorShapeField, ShapeDecoratorPosition.InnerTopRight, PointD.Empty);
			decorators.Add(expandCollapseDecorator);

			ShapeField versionDecoratorShapeField = ShapeElement.FindShapeField(shapeFields, "VersionDecorator");
			// Same anchor as the name decorator, pushed 0.150 down so the version sits beneath the
			// name inside the 0.400-high default box.
			Decorator versionDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(versionDecoratorShapeField, ShapeDecoratorPosition.InnerTopCenter, new PointD(0.000, 0.150));
			decorators.Add(versionDecorator);

			ShapeField warningDecoratorShapeField = ShapeElement.FindShapeField(shapeFields, "WarningDecorator");
			// Shifted 0.200 left from the top-right corner so the warning image sits beside the
			// expand/collapse chevron instead of on top of it.
			Decorator warningDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(warningDecoratorShapeField, ShapeDecoratorPosition.InnerTopRight, new PointD(-0.200, 0.000));
			decorators.Add(warningDecorator);

			ShapeField iconDecoratorShapeField = ShapeElement.FindShapeField(shapeFields, "IconDecorator");
			Decorator iconDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(iconDecoratorShapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
			decorators.Add(iconDecorator);
		}

		/// <summary>
		/// A method that is called in response to a model change.
		/// Functionality defined in this method will be executed when the shape is fixed up.
		/// Such functionality should adjust the bounds of the shape and its child shapes.
		/// The fixup state specifies the purpose of the bounds fixup. It can, for instance,
		/// fix the location of the created, loaded or moved shape. In such cases add-in code
		/// should calculate the most appropriate position for the shape and fix its bounds accordingly.
		/// The method is called in its basic implementation from the parent shapes.
		/// </summary>
		/// <param name="fixupState">Specifies the purpose of the bounds fixup. See BoundsFixupState for more details.</param>
		/// <param name="iteration">The iteration number starting with 0.</param>
		/// <param name="createdDuringViewFixup">Specifies if this shape was created during view fixup.</param>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			// Host shapes are repositioned once per fixup pass; later iterations would repeat the
			// same move.
			if (iteration == 0)
			{
				foreach (Decorator decorator in this.Decorators)
				{
					// If the decorator is hosted on other shapes, e.g. hosted on this shape's connectors.
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion Custom Shape / Decorator Methods

		#region Tooltips

		/// <summary>
		/// Override to enable hovering tooltips on this shape.
		/// </summary>
		public override bool HasToolTip
		{
			get { return true; }
		}

		/// <summary>
		/// Get the text that may be presented to the user as a tooltip.
		/// </summary>
		public override string GetToolTipText(DiagramItem item)
		{
			return GetVariableTooltipText(item);
		}

		/// <summary>
		/// Get the text that may be presented to the user as a tooltip for the variable.
		/// </summary>
		private string GetVariableTooltipText(DiagramItem item)
		{
			// The subject may be missing or of another type while the shape is being created or
			// deleted, so the tooltip falls back to empty text rather than throwing.
			ExternalComponent subject = this.Subject as ExternalComponent;

			if (subject == null)
			{
				return string.Empty;
			}
			return subject.Name;
		}

		#endregion Tooltips
	}
}
