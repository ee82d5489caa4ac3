using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using GraphObject = Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using System.Drawing;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Link shape representing an action
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.ActionLink.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.ActionLink.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("2f920d65-4272-4fc2-b6a9-dfea1789d2a6")]
	public class ActionLink : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class attributes

		/// <summary>
		/// ActionLink domain class id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x2f920d65, 0x4272, 0x4fc2, 0xb6, 0xa9, 0xdf, 0xea, 0x17, 0x89, 0xd2, 0xa6);

		/// <summary>
		/// ActionLink Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the new element</param>
		public ActionLink(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// ActionLink Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the new element</param>
		public ActionLink(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Diagram rule helpers
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Style set shared by all instances of this class
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Built once by whichever instance asks first, then reused for every ActionLink.
				// InitializeResources therefore runs once per class, not per shape, and changes
				// made in it affect all instances.
				if (classStyleSet == null) classStyleSet = this.CreateClassStyleSet();
				return classStyleSet;
			}
		}

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		#endregion
		#region Decorators
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		public static event global::System.EventHandler DecoratorsInitialized;

		/// <summary>
		/// Shape fields shared by all instances of this class
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Created lazily on first access and cached for the class. Later instances never
				// call InitializeShapeFields again.
				if (shapeFields == null) shapeFields = this.CreateShapeFields();
				return shapeFields;
			}
		}

		/// <summary>
		/// Decorators shared by all instances of this class
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorator list is class-wide and built only once. InitializeDecorators runs
				// while it is created, and never again while the field is non-null.
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
					// Raised only on the call that builds the list, with the triggering instance
					// as sender. Handlers attached afterwards never receive it.
					if (DecoratorsInitialized != null) DecoratorsInitialized(this, global::System.EventArgs.Empty);
				}
				return decorators;
			}
		}

		/// <summary>
		/// Searches for a ActionLinkDecorators Decorator by its Name.
		/// </summary>
		/// <param name="decoratorName">The Name of the Decorator to look for</param>
		/// <returns>The requested Decorator or null</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindActionLinkDecorator(string decoratorName)
		{
			// Returns null for any name until some ActionLink has read Decorators, even if the
			// name is valid. "NameDecorator" is the only decorator added here.
			return decorators != null ? FindDecorator(decorators, decoratorName) : null;
		}

		#endregion

		/// <summary>
		/// Called when this ActionLink has been initialized
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			// Reading Decorators here builds the shared list on the first initialized instance.
			// base.OnInitialize runs first, and only decorators that need a host are bound to this
			// shape.
			foreach (Decorator d in this.Decorators)
			{
				if (d.RequiresHost)
				{
					d.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// InitializeResources is called to associate method, font and pen resources to the StyleSet for this ShapeElement.
		/// </summary>
		/// <param name="classStyleSet">This styleSet is used for setting brushes and pens in the diagram.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings mediumPen = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// Widths are in diagram units, and this line is wider than the other connectors: 0.020
			// is a third more than 0.015.
			mediumPen.Width = 0.020F;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, mediumPen);
		}

		/// <summary>
		/// Initialize instance styling data for this class level
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// No decorator is set at the source end and a filled arrow is set at the target end.
			// Passing false sets them without asking for an immediate refresh.
			this.SetDecorators(null, global::Microsoft.VisualStudio.Modeling.Diagrams.LinkDecorator.DecoratorFilledArrow, false);
		}

		/// <summary>
		/// InitializeShapeFields is called to setup custom shapefields in addition to those specified in Dsl.
		/// </summary>
		/// <param name="shapeFields">List of shapefields that this shape has</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
		}

		/// <summary>
		/// Initializes decorator shapes that will be displayed in this class level
		/// </summary>
		/// <param name="shapeFields">List of shapefields that this shape has</param>
		/// <param name="decorators">List of decorators that this shape has</param>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);

		  // Decorator lookups use the name "NameDecorator", so renaming it breaks
		  // FindActionLinkDecorator callers that pass it.
		  TextField ActionLinkNameDecoratorTextField = new TextField("NameDecorator");
                
		        // ResourceManager.GetString returns null when the key is absent, and the label
		        // then starts with no default text.
		        ActionLinkNameDecoratorTextField.DefaultText = CandleDomainModel.SingletonResourceManager.GetString("ActionLinkNameDecoratorDefaultText");
			// Focusable so the user can select the label and edit the name in place.
			ActionLinkNameDecoratorTextField.DefaultFocusable = true;
		        ActionLinkNameDecoratorTextField.DefaultAutoSize = true;
		        // The one-line, one-character minimum keeps an empty label from shrinking to zero
		        // size and becoming impossible to click.
		        ActionLinkNameDecoratorTextField.AnchoringBehavior.MinimumHeightInLines = 1;
		        ActionLinkNameDecoratorTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
		        // Reported as invisible to accessibility clients.
		        ActionLinkNameDecoratorTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// default(ConnectorDecoratorPosition) is the enum's zero value, and PointD.Empty adds
			// no offset from that position.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator ActionLinkNameDecoratorDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(ActionLinkNameDecoratorTextField, default(ConnectorDecoratorPosition), global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
            decorators.Add(ActionLinkNameDecoratorDecorator);
 
		}
	}

	/// <summary>
	/// Link shape representing a reference between two assemblies
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblyLink.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblyLink.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("5fcb64e0-f8b4-426e-8aee-315c43920c2e")]
	public class AssemblyReferencesAssemblyLink : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class attributes

		/// <summary>
		/// AssemblyReferencesAssemblyLink domain class id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x5fcb64e0, 0xf8b4, 0x426e, 0x8a, 0xee, 0x31, 0x5c, 0x43, 0x92, 0x0c, 0x2e);

		/// <summary>
		/// AssemblyReferencesAssemblyLink Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the new element</param>
		public AssemblyReferencesAssemblyLink(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// AssemblyReferencesAssemblyLink Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the new element</param>
		public AssemblyReferencesAssemblyLink(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Diagram rule helpers
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Style set shared by all instances of this class
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Shared by all AssemblyReferencesAssemblyLink shapes and created by the first one
				// to ask, so InitializeResources runs once for the class.
				if (classStyleSet == null) classStyleSet = this.CreateClassStyleSet();
				return classStyleSet;
			}
		}

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		#endregion
		#region Decorators
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		public static event global::System.EventHandler DecoratorsInitialized;

		/// <summary>
		/// Shape fields shared by all instances of this class
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null) shapeFields = this.CreateShapeFields();
				return shapeFields;
			}
		}

		/// <summary>
		/// Decorators shared by all instances of this class
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
					// Fires only when the list is first built, with that instance as sender.
					if (DecoratorsInitialized != null) DecoratorsInitialized(this, global::System.EventArgs.Empty);
				}
				return decorators;
			}
		}

		/// <summary>
		/// Searches for a AssemblyReferencesAssemblyLinkDecorators Decorator by its Name.
		/// </summary>
		/// <param name="decoratorName">The Name of the Decorator to look for</param>
		/// <returns>The requested Decorator or null</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindAssemblyReferencesAssemblyLinkDecorator(string decoratorName)
		{
			// Null until an instance has read Decorators. This class adds no named decorators of
			// its own.
			return decorators != null ? FindDecorator(decorators, decoratorName) : null;
		}

		#endregion

		/// <summary>
		/// InitializeResources is called to associate method, font and pen resources to the StyleSet for this ShapeElement.
		/// </summary>
		/// <param name="classStyleSet">This styleSet is used for setting brushes and pens in the diagram.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings mediumPen = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// Thinner than the ActionLink line (0.015 against 0.020) and dashed, which sets
			// reference links apart from action links.
			mediumPen.Width = 0.015F;
			mediumPen.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dash;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, mediumPen);
		}

		/// <summary>
		/// Initialize instance styling data for this class level
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// No decorator at the source end and an empty arrow at the target end, without an
			// immediate refresh.
			this.SetDecorators(null, global::Microsoft.VisualStudio.Modeling.Diagrams.LinkDecorator.DecoratorEmptyArrow, false);
		}

	}

	/// <summary>
	/// Link shape representing an implementation relationship
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.ImplementationLink.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.ImplementationLink.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("2313e5ea-c3a4-4b29-8ddc-cbfe2d40def0")]
	public abstract class ImplementationLinkBase : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class attributes

		/// <summary>
		/// ImplementationLink domain class id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x2313e5ea, 0xc3a4, 0x4b29, 0x8d, 0xdc, 0xcb, 0xfe, 0x2d, 0x40, 0xde, 0xf0);

		#endregion
		/// <summary>
		/// Every concrete subclass starts from straight routing unless it overrides this property
		/// again.
		/// </summary>
		[System.CLSCompliant(false)]
		protected override GraphObject.VGRoutingStyle DefaultRoutingStyle
		{
			get {return GraphObject.VGRoutingStyle.VGRouteStraight;}
		}

		#region Diagram rule helpers
		/// <summary>
		/// The static fields below are shared by ImplementationLinkBase and every subclass, so
		/// ImplementationLink and any other derived shape share a single style set, field list and
		/// decorator list.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Style set shared by all instances of this class
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// Built once for the whole hierarchy under ImplementationLinkBase, by whichever
				// instance asks first.
				if (classStyleSet == null) classStyleSet = this.CreateClassStyleSet();
				return classStyleSet;
			}
		}

		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		#endregion
		#region Decorators
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		public static event global::System.EventHandler DecoratorsInitialized;

		/// <summary>
		/// Shape fields shared by all instances of this class
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null) shapeFields = this.CreateShapeFields();
				return shapeFields;
			}
		}

		/// <summary>
		/// Decorators shared by all instances of this class
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
					// Raised once per build of the shared list, so subscribers must attach before
					// the first implementation link reads Decorators.
					if (DecoratorsInitialized != null) DecoratorsInitialized(this, global::System.EventArgs.Empty);
				}
				return decorators;
			}
		}

		/// <summary>
		/// Searches for a ImplementationLinkDecorators Decorator by its Name.
		/// </summary>
		/// <param name="decoratorName">The Name of the Decorator to look for</param>
		/// <returns>The requested Decorator or null</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindImplementationLinkDecorator(string decoratorName)
		{
			// Null until some implementation link has read Decorators.
			return decorators != null ? FindDecorator(decorators, decoratorName) : null;
		}

		#endregion

		/// <summary>
		/// InitializeResources is called to associate method, font and pen resources to the StyleSet for this ShapeElement.
		/// </summary>
		/// <param name="classStyleSet">This styleSet is used for setting brushes and pens in the diagram.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			{
				// One PenSettings object feeds both overrides. Color is set before either
				// OverridePen call, so the arrow pen and the line pen are both given RoyalBlue.
				// Width and DashStyle are assigned only after the decorator pen has been
				// overridden.
				global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
				penSettings.Color = global::System.Drawing.Color.FromKnownColor(KnownColor.RoyalBlue);
				classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, penSettings);
				penSettings.Width = 0.015F;
				penSettings.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dash;
				classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSettings);
			}
			// The arrowhead fill matches the RoyalBlue pen colour.
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings0 = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			brushSettings0.Color = global::System.Drawing.Color.FromKnownColor(KnownColor.RoyalBlue);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings0);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			brushSettings1.Color = global::System.Drawing.Color.FromKnownColor(KnownColor.White);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeText, brushSettings1);
		}

		/// <summary>
		/// Initialize instance styling data for this class level
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// No decorator at the source end and a hollow arrow at the target end, without an
			// immediate refresh.
			this.SetDecorators(null, global::Microsoft.VisualStudio.Modeling.Diagrams.LinkDecorator.DecoratorHollowArrow, false);
		}

		/// <summary>
		/// Constructor - protected since this is an abstract class
		/// </summary>
		protected ImplementationLinkBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}
	/// <summary>
	/// An implementation of ImplementationLinkBase.
	/// </summary>
	[CLSCompliant(true)]
	public class ImplementationLink : ImplementationLinkBase
	{
		/// <summary>
		/// ImplementationLink Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the new element</param>
		public ImplementationLink(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values for the new element</param>
		public ImplementationLink(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		[System.CLSCompliant(false)]
		protected override GraphObject.VGRoutingStyle DefaultRoutingStyle
		{
			// This value replaces the straight routing set in ImplementationLinkBase, so every
			// ImplementationLink uses it and VGRouteStraight applies only to other subclasses of the
			// base.
			get {return (GraphObject.VGRoutingStyle)12;}
		}

	}
}
