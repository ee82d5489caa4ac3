#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 618
#pragma warning disable 1587
#pragma warning disable 1570

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace ZalbeRia.VSDM.DependenciesModel
{
	// ClassShape 'ExternalComponentPortShape'
	#region ExternalComponentPortShape
	/// <summary>
	/// Inherit from this class if you need to customize ExternalComponentPortShape.
	/// </summary>
	[DomainObjectId("12540c7e-e9c3-4322-bec1-72ab9bbe145d")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPortShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPortShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class ExternalComponentPortShape : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		
		#region Constructor, domain properties
		/// <summary>
		/// ExternalComponentPortShape domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x12540c7e, 0xe9c3, 0x4322, 0xbe, 0xc1, 0x72, 0xab, 0x9b, 0xbe, 0x14, 0x5d);
		/// <summary>
		/// Initializes a new instance of <see cref="ExternalComponentPortShape"/>.
		/// Instance will be partitioned and initialized as a root instance in the new partition.
		/// </summary>
		/// <param name="store">Store where the instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be set
		/// after the instance is created but before the default constructor is called.</param>
		public ExternalComponentPortShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ExternalComponentPortShape"/>.
		/// Instance will be created in the specified partition and initialized as a root element of the model.
		/// This can still be used when creating an instance outside a transaction
		/// (e.g. for deserializing or undo/redo), but for standard
		/// creation the regular constructor with the same signature is preferred.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be set
		/// after the instance is created but before the default constructor is called.</param>
		public ExternalComponentPortShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Shape identification
		/// <summary>
		/// Shared by every ExternalComponentPortShape instance; built once on first access, so
		/// style changes made later in InitializeResources do not reach shapes already drawn in
		/// this domain.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Gets the class style set for the ExternalComponentPortShape.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Lazy creation has no lock; two threads reaching this at once may each build a
				// style set, and the last one assigned wins.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region Shape fields
		/// <summary>
		/// Static, so all instances share one field list; InitializeShapeFields runs once per
		/// class, not per shape.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields ;
		#pragma warning disable 108

		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		#pragma warning restore 108
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Decorators
		/// <summary>
		/// Returns null until some instance has read Decorators, because the static list is only
		/// built by that getter.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindExternalComponentPortShapeDecorator(string decoratorName)
		{
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}

		/// <summary>
		/// Static and shared like shapeFields; decorators added here apply to every
		/// ExternalComponentPortShape.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators ;
		/// <summary>
		/// Raised once, when the first instance builds the shared list; handlers subscribed after
		/// that never see it.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
			
			#pragma warning disable 108

		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		#pragma warning restore 108
		{
			get
			{
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
					// Raised only on the call that built the list, so subscribers can adjust
					// decorators once before they are reused.
					if (DecoratorsInitialized != null)
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
				}
                return decorators;
			}
		}

		/// <summary>
		/// Configures the host shape of every decorator that requires one.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			// Host shapes must be configured after base initialization, since Decorators may be
			// built during this first access.
			foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator currentDecorator in this.Decorators)
			{
				if(currentDecorator.RequiresHost == true)
				{
					currentDecorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region Default size
		/// <summary>
		/// Gets the default size.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// In diagram units: a thin bar 1.5 wide and 0.2 high, matching a port that only
				// resizes horizontally.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 0.2);
			}
		}
		#endregion
		#region Custom initialization

		/// <summary>
		/// Overridden to set the outline pen of the shape.
		/// </summary>
		/// <remarks>If this method is overridden, it is necessary to translate any instance of DiagramPens.ShapeOutline
		/// pen into either a shape-specific outline pen or the
		/// more general DiagramPens.ShapeOutline pen.</remarks>
		/// <param name="classStyleSet">ExternalComponentPortShape style set.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			
			#region Class pen resources
			Microsoft.VisualStudio.Modeling.Diagrams.PenSettings shapeOutlinePenSettings1 = new Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			shapeOutlinePenSettings1.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White);
			// A very thin white outline, so the port edge blends into a light background rather
			// than drawing a visible border.
			shapeOutlinePenSettings1.Width = 0.005f;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, shapeOutlinePenSettings1);
			#endregion
		}
		
		/// <summary>
		/// Gets a value indicating whether or not the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Define characteristics of shape text field, as given by value returned from ShapeFields property.
		/// </summary>
		/// <param name="shapeFields">List of fields to be initialized.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			
			#region NameDecorator shape field initialization
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField nameDecoratorTextField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			// Resource lookup returns null when the key is missing, leaving the field with no
			// default text.
			nameDecoratorTextField1.DefaultText = VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("ExternalComponentPortShapeNameDecoratorDefaultText");
			nameDecoratorTextField1.DefaultFocusable = true;
			nameDecoratorTextField1.DefaultAutoSize = true;
			nameDecoratorTextField1.AnchoringBehavior.MinimumHeightInLines = 1;
			nameDecoratorTextField1.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// Marked invisible to accessibility clients; the name is still exposed through the
			// tooltip.
			nameDecoratorTextField1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(nameDecoratorTextField1);
			#endregion
			#region Shape field resources
			#endregion
		}
		#endregion
		#region Custom decorator support
		/// <summary>
		/// Populate a DecoratorsList with Decorator domain classes.
		/// </summary>
		/// <param name="shapeFields">List of fields currently instantiated for this shape, given by ShapeFields.</param>
		/// <param name="decorators">List of decorators to be initialized.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			
			#region NameDecorator decorator initialization
			// Relies on InitializeShapeFields having added a field named "NameDecorator"; renaming
			// it there breaks this lookup.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField nameDecoratorTextField2 = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator nameDecoratorShapeDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(nameDecoratorTextField2, ShapeDecoratorPosition.InnerMiddleLeft, Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(nameDecoratorShapeDecorator1);
			#endregion
			#region Decorator resources
			#endregion
		}

		/// <summary>
		/// Repositions the decorators hosted on other shapes.
		/// </summary>
		/// <param name="fixupState">Reason that fixup is being done.</param>
		/// <param name="iteration">Iteration number, used if fixup occurs as a loop.</param>
		/// <param name="createdDuringViewFixup">Flag set if fixup is being done for Add LinkShape ....</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			// Base fixup runs first so the shape bounds are final before hosted decorators are
			// repositioned against them.
			base.OnBoundsFixup (fixupState, iteration, createdDuringViewFixup);
			
			//repositions the decorators that are hosted on other shapes
			if(iteration == 0)
			{
				// Restricted to the first iteration so repeated fixup passes do not keep moving
				// host shapes.
				foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator currentDecorator in this.Decorators)
				{
					if(currentDecorator.RequiresHost == true)
					{
						currentDecorator.RepositionHostShape(currentDecorator.GetHostShape(this));
					}
				}
			}		
		}
		#endregion
		#region Tool tip support
		/// <summary>
		/// Overridden to enable tooltips on ExternalComponentPortShape.
		/// </summary>
		public override bool HasToolTip
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Gets the text for the tooltip for this element, which can depend on the item being pointed to by the cursor.
		/// </summary>
		/// <param name="item">Diagram item being pointed to (may be a diagram element or a decorator).</param>
		/// <returns>Tooltip text.</returns>
		public override string GetToolTipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			return GetVariableTooltipText(item);
		}
		
		/// <summary>
		/// Generate tooltip text based on a property of the print shape semantic element.
		/// </summary>
		/// <param name="item">Specific diagram item the mouse was over (ignored).</param>
		/// <returns>Text string to be used as tooltip, empty if element is not set.</returns>
		private string GetVariableTooltipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			// Subject can be null or of another type while the shape is being created or deleted;
			// both give an empty tooltip.
			ExternalComponentPort externalComponentPort = this.Subject as ExternalComponentPort;

			return (externalComponentPort == null) ? String.Empty : externalComponentPort.Name;			
		}
		#endregion
		#region Port behavior
		/// <summary>
		/// The port cannot be moved.
		/// </summary>
		public override bool CanMove
		{
			get
			{
				// Ports stay where their owner placed them; dragging is refused.
				return false;
			}
		}

		/// <summary>
		/// No grid is used for the port.
		/// </summary>
		public override double GridSize
		{
			get
			{
				// Zero disables snapping so the port can sit at any offset along its owner.
				return 0;
			}
		}

		/// <summary>
		/// Only the left and right sides of the port can be resized.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape.NodeSides ResizableSides
		{
			get
			{
				// Only width changes; height stays at the default 0.2.
				return NodeSides.Left | NodeSides.Right;
			}
		}

		public override bool HasShadow
		{
			get
			{
				return false;
			}
		}

		public override bool HasHighlighting
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Not selectable, so clicks fall through to the owning shape.
		/// </summary>
		public override bool CanSelect
		{
			get
			{
				return false;
			}
		}

		public override bool HasConnectionPoints
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Creates connection points at the middle of the left and right sides.
		/// </summary>
		/// <param name="link">Link being connected.</param>
		public override void EnsureConnectionPoints(global::Microsoft.VisualStudio.Modeling.Diagrams.LinkShape link)
		{
			// Both points share the vertical centre; with bounds from x=2 to x=3.5 and y=1 to
			// y=1.2, points are (2, 1.1) and (3.5, 1.1).
			double centerY = this.AbsoluteBoundingBox.Center.Y;
			// Called every time a link asks for points, using current bounds, so moving the owner
			// moves the points with it.
			this.CreateConnectionPoint(new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(this.AbsoluteBoundingBox.Left, centerY));
			this.CreateConnectionPoint(new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(this.AbsoluteBoundingBox.Right, centerY));
		}
		#endregion
	}
	#endregion

	// CustomShape 'ArtifactShape'
	#region ArtifactShape
	/// <summary>
	/// ArtifactShape DiagramPlacement class.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("a78c2d79-3599-4b3a-ba95-c3e915b13bbd")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ArtifactShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ArtifactShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public abstract class ArtifactShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain properties
		/// <summary>
		/// ArtifactShape domain class id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xa78c2d79, 0x3599, 0x4b3a, 0xba, 0x95, 0xc3, 0xe9, 0x15, 0xb1, 0x3b, 0xbd);

		/// <summary>
		/// Protected and abstract: instances are created through ArtifactShape, which supplies the
		/// public constructors.
		/// </summary>
		protected ArtifactShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Shape identification
		/// <summary>
		/// Static per class, separate from the port's style set; shared by all ArtifactShape
		/// instances.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Gets the class style set for the ArtifactShape.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					// Built once on first access; later overrides in InitializeResources affect
					// only a newly built set.
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region Shape fields
		/// <summary>
		/// Shared field list for all artifact shapes; ArtifactShape changes to it apply to every
		/// instance.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields ;
		#pragma warning disable 108

		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		#pragma warning restore 108
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Decorators
		/// <summary>
		/// Returns null until any artifact instance has read Decorators.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindArtifactShapeDecorator(string decoratorName)
		{
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators ;
		public static event global::System.EventHandler DecoratorsInitialized;
			
			#pragma warning disable 108

		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		#pragma warning restore 108
		{
			get
			{
				if (decorators == null)
				{
					// Runs InitializeDecorators, including the ArtifactShape override that
					// reconfigures the text field.
					decorators = this.CreateDecorators();
					if (DecoratorsInitialized != null)
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
				}
                return decorators;
			}
		}

		/// <summary>
		/// Configures the host shape of every decorator that requires one.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator currentDecorator in this.Decorators)
			{
				if(currentDecorator.RequiresHost == true)
				{
					currentDecorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region Default size
		/// <summary>
		/// Gets the default size.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// 1.5 wide by 0.7 high, leaving room for the multi-line name anchored inside the
				// ellipse.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 0.7);
			}
		}
		#endregion
		#region Custom initialization

		/// <summary>
		/// Overridden to set the outline pen and background brush of the shape.
		/// </summary>
		/// <remarks>If this method is overridden, it is necessary to translate any instance of DiagramPens.ShapeOutline
		/// pen into either a shape-specific outline pen or the
		/// more general DiagramPens.ShapeOutline pen.</remarks>
		/// <param name="classStyleSet">ArtifactShape style set.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			
			#region Class pen resources
			Microsoft.VisualStudio.Modeling.Diagrams.PenSettings shapeOutlinePenSettings2 = new Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			shapeOutlinePenSettings2.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.DarkGray);
			// Wider than the port outline (0.02 against 0.005) so the ellipse border is visible on
			// the background.
			shapeOutlinePenSettings2.Width = 0.02f;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, shapeOutlinePenSettings2);
			#endregion
			#region Class brush resources
			Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings shapeBackgroundBrushSettings1 = new Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			shapeBackgroundBrushSettings1.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.NavajoWhite);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, shapeBackgroundBrushSettings1);
			#endregion
		}
		
		/// <summary>
		/// Shape geometry for shape given by ShapeGeometries_Enum value.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				// The outline is drawn as an ellipse; text anchors still use the rectangular
				// bounding box.
				return ShapeGeometries.Ellipse;
			}
		}
		
		/// <summary>
		/// Define characteristics of shape text field, as given by value returned from ShapeFields property.
		/// </summary>
		/// <param name="shapeFields">List of fields to be initialized.</param>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			
			#region NameDecorator shape field initialization
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField nameDecoratorTextField2 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("NameDecorator");
			nameDecoratorTextField2.DefaultText = VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("ArtifactShapeNameDecoratorDefaultText");
			nameDecoratorTextField2.DefaultFocusable = true;
			nameDecoratorTextField2.DefaultAutoSize = true;
			nameDecoratorTextField2.AnchoringBehavior.MinimumHeightInLines = 1;
			nameDecoratorTextField2.AnchoringBehavior.MinimumWidthInCharacters = 1;
			nameDecoratorTextField2.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(nameDecoratorTextField2);
			#endregion
			#region Shape field resources
			#endregion
		}
		#endregion
		#region Custom decorator support
		/// <summary>
		/// Populate a DecoratorsList with Decorator domain classes.
		/// </summary>
		/// <param name="shapeFields">List of fields currently instantiated for this shape, given by ShapeFields.</param>
		/// <param name="decorators">List of decorators to be initialized.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			
			#region NameDecorator decorator initialization
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField nameDecoratorTextField3 = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			// Placed at the inner bottom centre; ArtifactShape later replaces this with explicit
			// anchors on the same field.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator nameDecoratorShapeDecorator2 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(nameDecoratorTextField3, ShapeDecoratorPosition.InnerBottomCenter, Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(nameDecoratorShapeDecorator2);
			#endregion
			#region Decorator resources
			#endregion
		}

		/// <summary>
		/// Repositions the decorators hosted on other shapes.
		/// </summary>
		/// <param name="fixupState">Reason that fixup is being done.</param>
		/// <param name="iteration">Iteration number, used if fixup occurs as a loop.</param>
		/// <param name="createdDuringViewFixup">Flag set if fixup is being done for Add LinkShape ....</param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup (fixupState, iteration, createdDuringViewFixup);
			
			//repositions the decorators that are hosted on other shapes
			if(iteration == 0)
			{
				foreach(global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator currentDecorator in this.Decorators)
				{
					if(currentDecorator.RequiresHost == true)
					{
						// Only on the first fixup pass, to avoid moving host shapes on every loop.
						currentDecorator.RepositionHostShape(currentDecorator.GetHostShape(this));
					}
				}
			}		
		}
		#endregion
	}
	#endregion

	// CustomShape 'ArtifactShape'
	#region ArtifactShape
	/// <summary>
	/// Inherit from this class if you need to customize ArtifactShape.
	/// </summary>
	[CLSCompliant(true)]
	public class ArtifactShape : ArtifactShapeBase
	{
		
		#region Constructor, domain properties
		/// <summary>
		/// Initializes a new instance of <see cref="ArtifactShape"/>.
		/// Instance will be partitioned and initialized as a root instance in the new partition.
		/// </summary>
		/// <param name="store">Store where the instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be set
		/// after the instance is created but before the default constructor is called.</param>
		public ArtifactShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ArtifactShape"/>.
		/// Instance will be created in the specified partition and initialized as a root element of the model.
		/// This can still be used when creating an instance outside a transaction
		/// (e.g. for deserializing or undo/redo), but for standard
		/// creation the regular constructor with the same signature is preferred.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to be set
		/// after the instance is created but before the default constructor is called.</param>
		public ArtifactShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Custom decorator support
		/// <summary>
		/// Populate a DecoratorsList with Decorator domain classes.
		/// </summary>
		/// <param name="shapeFields">List of fields currently instantiated for this shape, given by ShapeFields.</param>
		/// <param name="decorators">List of decorators to be initialized.</param>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// Base must run first: it adds the NameDecorator decorator and the field it wraps must
			// already exist.
			base.InitializeDecorators(shapeFields, decorators);

			#region Class characteristics
			// Direct cast: throws if the field is missing or is not a TextField, so the name in
			// InitializeShapeFields must match.
			TextField textField = (TextField)ShapeElement.FindShapeField(shapeFields, "NameDecorator");
			textField.DefaultMultipleLine = true;

            // Size comes from the anchors below, so auto-size is turned off to stop the text
            // resizing itself.
            textField.DefaultAutoSize = false;
            textField.DefaultSelectable = false;
            textField.DefaultFocusable = false;
            // Clears the minimum width and height set earlier so only these four anchors govern
            // the layout.
            textField.AnchoringBehavior.Clear();
            textField.AnchoringBehavior.SetLeftAnchor(AnchoringBehavior.Edge.Left, 0.01);
            textField.AnchoringBehavior.SetRightAnchor(AnchoringBehavior.Edge.Right, 0.01);
            textField.AnchoringBehavior.SetTopAnchor(AnchoringBehavior.Edge.Top, 0.01);
            // Bottom margin is 0.2 against 0.01 on the other sides; on a 0.7-high shape the text
            // area is about 0.49 high.
            textField.AnchoringBehavior.SetBottomAnchor(AnchoringBehavior.Edge.Bottom,0.2);
			#endregion
		}

		/// <summary>
		/// Generate tooltip text based on a property of the print shape semantic element.
		/// </summary>
		/// <param name="item">Specific diagram item the mouse was over (ignored).</param>
		/// <returns>Text string to be used as tooltip, empty if element is not set.</returns>
		private string GetVariableTooltipText(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramItem item)
		{
			// Null or a different subject yields an empty tooltip rather than an exception.
			ArtifactElement artifactElement = this.Subject as ArtifactElement;

			return (artifactElement == null) ? String.Empty : artifactElement.DisplayName;			
		}
		#endregion
		
		/// <summary>
		/// Repeats the false value, since the base class does not override HasShadow.
		/// </summary>
		public override bool HasShadow
		{
			get { return false; }
		}
	}
	#endregion
	
	#region CustomValidation
	#endregion

	#region TypeDescriptionProviders
	[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "ElementTypeDescriptionProvider doesn't own any resources and doesn't implement IDisposable")]
	
	internal class VSProjectElementBaseTypeDescriptionProvider : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public VSProjectElementBaseTypeDescriptionProvider()
		{
		}

		/// <summary>
		/// Create an element type descriptor filter at the root of a filter chain
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new global::ZalbeRia.VSDM.DependenciesModel.VSProjectElementBaseTypeDescriptor(parent, element);
		}
	}

   	/// <summary>
   	/// Adds the owning DependencyModel's Version to the property grid of VSProjectElement
   	/// instances.
   	/// </summary>
   	public class VSProjectElementBaseTypeDescriptor : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent type descriptor.</param>
		/// <param name="selectedElement">The element being described. May not be null.</param>
		public VSProjectElementBaseTypeDescriptor(ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection baseCollection = base.GetProperties(attributes);
			// Other element kinds pass through with only the base properties.
			VSProjectElement element = this.ModelElement as VSProjectElement;
			if (element != null)
			{
				DependencyModel dependencyModelElement;
				DomainPropertyInfo versionDomainProperty;
				
				// Look up the search elements.
				dependencyModelElement = FindPropertyElement1(element);
				// Add a custom descriptor for the DependencyModel.Version property if we have a target to search
				if (dependencyModelElement != null)
				{
					Attribute[] versionAttributes;
						
					// Descriptor is bound to the DependencyModel, not the project element, so the
					// grid shows and reads the model's value.
					versionDomainProperty = element.Store.DomainDataDirectory.FindDomainProperty(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelBase.VersionDomainPropertyId);
					versionAttributes = GetDomainPropertyAttributes(versionDomainProperty);
					baseCollection.Add(new DependencyModelBaseVersionPropertyDescriptor1(
						this, 
						dependencyModelElement,
						versionDomainProperty,
						versionAttributes));
				}
			}
			return baseCollection;
		}
		
		#region Custom PropertyDescriptor class DependencyModelBaseVersionPropertyDescriptor1
		/// <summary>
		/// Custom <see cref="ElementPropertyDescriptor"/> for DependencyModel.Version
		/// </summary>
		private class DependencyModelBaseVersionPropertyDescriptor1 : ElementPropertyDescriptor
		{
			public DependencyModelBaseVersionPropertyDescriptor1(ElementTypeDescriptor owner, global::Microsoft.VisualStudio.Modeling.ModelElement modelElement, DomainPropertyInfo domainProperty, Attribute[] attributes)
				: base(owner, modelElement, domainProperty, attributes)
			{
			}

			/// <summary>
			/// Shown for information only; the version cannot be edited from a project element.
			/// </summary>
			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}
		}
		#endregion
		#region Static search target find methods
		
		#region Find target 'FindPropertyElement1'
		/// <summary>
		/// Accepts InternalElement, so VSProjectElement must derive from it for the call above to
		/// compile.
		/// </summary>
		private static global::ZalbeRia.VSDM.DependenciesModel.DependencyModel FindPropertyElement1(global::ZalbeRia.VSDM.DependenciesModel.InternalElement root)
		{
			global::ZalbeRia.VSDM.DependenciesModel.DependencyModel result = root.DependencyModel;
			return result;
		}
		#endregion
		#endregion
	}
	
	[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "ElementTypeDescriptionProvider doesn't own any resources and doesn't implement IDisposable")]
	internal class ReferenceTypeDescriptionProvider : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ReferenceTypeDescriptionProvider()
		{
		}

		/// <summary>
		/// Create an element type descriptor filter at the root of a filter chain
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return new global::ZalbeRia.VSDM.DependenciesModel.ReferenceTypeDescriptor(parent, element);
		}
	}

   	/// <summary>
   	/// Adds the referenced Element's DisplayName to the property grid of a Reference.
   	/// </summary>
   	public class ReferenceTypeDescriptor : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent type descriptor.</param>
		/// <param name="selectedElement">The element being described. May not be null.</param>
		public ReferenceTypeDescriptor(ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection baseCollection = base.GetProperties(attributes);
			global::ZalbeRia.VSDM.DependenciesModel.Reference element = this.ModelElement as global::ZalbeRia.VSDM.DependenciesModel.Reference;
			if (element != null)
			{
				DomainPropertyInfo displayNameDomainProperty;
				Element dMElement;
				
				// Look up the search elements.
				dMElement = FindPropertyElement1(element);
				// Add a custom descriptor for the Element.DisplayName property if we have a target to search
				if (dMElement != null)
				{
					Attribute[] displayNameAttributes;
						
					// Bound to the target element, so the shown name is the target's, not the
					// reference's.
					displayNameDomainProperty = element.Store.DomainDataDirectory.FindDomainProperty(global::ZalbeRia.VSDM.DependenciesModel.Element.DisplayNameDomainPropertyId);
					displayNameAttributes = GetDomainPropertyAttributes(displayNameDomainProperty);
					baseCollection.Add(new ElementDisplayNamePropertyDescriptor1(
						this, 
						dMElement,
						displayNameDomainProperty,
						displayNameAttributes));
				}
			}
			return baseCollection;
		}
		
		#region Custom PropertyDescriptor class ElementDisplayNamePropertyDescriptor1
		/// <summary>
		/// Custom <see cref="ElementPropertyDescriptor"/> for Element.DisplayName
		/// </summary>
		private class ElementDisplayNamePropertyDescriptor1 : ElementPropertyDescriptor
		{
			public ElementDisplayNamePropertyDescriptor1(ElementTypeDescriptor owner, global::Microsoft.VisualStudio.Modeling.ModelElement modelElement, DomainPropertyInfo domainProperty, Attribute[] attributes)
				: base(owner, modelElement, domainProperty, attributes)
			{
				// Runs after the base constructor, so it changes the caller's array in place and
				// any Browsable(false) is forced to true.
				for (int i = 0; i < attributes.Length; i++)
				{
					if ((attributes[i]) is BrowsableAttribute)
						attributes[i] = new BrowsableAttribute(true);
				}
			}
		}
		#endregion
		#region Static search target find methods
		
		#region Find target 'FindPropertyElement1'
		private static global::ZalbeRia.VSDM.DependenciesModel.Element FindPropertyElement1(global::ZalbeRia.VSDM.DependenciesModel.Reference root)
		{
			global::ZalbeRia.VSDM.DependenciesModel.Element result = root.ReferenceTarget;
			return result;
		}
		#endregion
		#endregion
	}
	#endregion

}
#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 618
#pragma warning restore 1587
#pragma warning restore 1570
