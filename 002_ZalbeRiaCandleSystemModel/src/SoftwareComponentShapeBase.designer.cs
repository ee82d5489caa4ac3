#pragma warning disable 1591
#pragma warning disable 1734

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Base class of the shape that displays a software component.
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.SoftwareComponentShape.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.SoftwareComponentShape.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("44aff69a-3830-41ac-8164-f87d6eb725ba")]
	public abstract class SoftwareComponentShapeBase : NodeShape
	{
		#region Static style set
		
		private static StyleSet classStyleSet;
		#region Customize StyleSet
		protected override StyleSet ClassStyleSet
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
		#endregion
		
		#region Factory
		/// <summary>
		/// SoftwareComponentShape domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x44aff69a, 0x3830, 0x41ac, 0x81, 0x64, 0xf8, 0x7d, 0x6e, 0xb7, 0x25, 0xba);
		#endregion // Factory

		#region Listing of fields, relationships, nested shapes, lists, and connectors.
		// The fields, relationships, nested shapes, lists, and connectors owned by this shape.
		// Local Fields: HeaderText
		//
		// Nested child compartments: (none)
		// Nested child lists: (none)
		// Nested child connectors: (none)
		//
		// Label connectors: (none)
		#endregion

		#region ShapeField handling
		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Returns a list of the ShapeFields in this ShapeElement.
		/// </summary>
		public override IList<ShapeField> ShapeFields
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

		#region Decorators handling
		private static IList<Decorator> decorators;

		/// <summary>An event that occurs after the Decorators have been initialized for this Shape</summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// Returns a list of the Decorators in this ShapeElement.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Find a Decorator for this class of ShapeElement.
		/// </summary>
		/// <param name="decoratorName">The name of the Decorator to find (the Name property)</param>
		/// <returns>
		/// The Decorator with name decoratorName, or null if not found.
		/// </returns>
		public static Decorator FindSoftwareComponentShapeDecorator(string decoratorName)
		{
			return decorators == null ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion


		#region OnInitialize
		/// <summary>
		/// Called when this element is initialized.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Configure Decorators that require a host shape
			foreach (Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region Initialization of Layout, Table-of-Contents, Data, and Template Data settings

		/// <summary>
		/// Gets the default size of a SoftwareComponent shape.
		/// </summary>
		public override SizeD DefaultSize
		{
			get
			{
				return new SizeD(7d, 6.00d);
			}
		}

		/// <summary>
		/// Initializes the class-wide style settings for the display of all shape instances in a diagram.
		/// This method does not change display of any instance in particular.
		/// </summary>
		/// <param name="classStyleSet">
		/// Defines the default settings for all fonts, pens, and brushes used in the display of this shape.<br/>
		/// This method should customize the pen, font, and brush settings defined by its base shape.
		/// Do not change any values in classStyleSet that are not related to this shape.
		///</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet); // do not remove this call, the base shape may initialize key display properties

			// Set pen 
			PenSettings outlinePen = new PenSettings();
			outlinePen.Color = System.Drawing.Color.FromArgb(255,231,200,136);
			outlinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			outlinePen.Width = 0.03f;
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePen);

			// Set text color gray.
			BrushSettings brush;
			brush = new BrushSettings();
			brush.Color = Color.FromKnownColor(KnownColor.DarkGray);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeText, brush);
			
			// Set text font - Bold Italic 13
			FontSettings fontSettings = new FontSettings();
			fontSettings.Style = FontStyle.Bold | FontStyle.Italic;
			fontSettings.Size = 13f/72f;
			classStyleSet.AddFont
			    (new StyleSetResourceId(string.Empty, "ShapeTextBold, Italic13"),
			    DiagramFonts.ShapeText,
			    fontSettings);
		}

		/// <summary>
		/// Gets a flag indicating whether this shape has a background gradient.<br />
		/// OVERRIDE to customize this shape.
		/// </summary>
		/// <value>Returns <c>true</c> if this shape has a background gradient, and <c>false</c> if it does not.</value>
		public override bool HasBackgroundGradient
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region Initialize ShapesFields
		/// <summary>
		/// Override this method to customize this part of this shape class for instances of this class.
		/// </summary>
		/// <param name="shapeFields">This parameter is passed to the base classes, you may instead choose to
		/// set shapeFields and have it passed to base classes.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			
			TextField textField;
			
			// *******  HeaderText
			textField= new TextField("HeaderText");
			textField.DefaultText = ZalbeRia.Candle.SystemModel.CandleDomainModel.SingletonResourceManager.GetString("SoftwareComponentShapeHeaderTextDefaultText");
			textField.DefaultFocusable = true;
			textField.DefaultAutoSize = true;
			textField.AnchoringBehavior.MinimumHeightInLines = (double)1;
			textField.AnchoringBehavior.MinimumWidthInCharacters = (double)1;
			textField.DefaultAccessibleState = AccessibleStates.Invisible; 
			textField.DefaultFontId = new StyleSetResourceId(string.Empty, "ShapeTextBold, Italic13");
			shapeFields.Add(textField);
		}

		#endregion

		#region Decorators

		/// <summary>
		/// Override this method to customize this part of this shape class for all instances of this class.<br/>
		/// Only change initialization behavior that is specific to this shape.
		/// </summary>
		/// <param name="shapeFields">The list of ShapeFields for the decorators.</param>
		/// <param name="decorators">The list of decorators to add shapes to.</param>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);

			Decorator decorator;
			ShapeField shapeField;
			
			// *******  ** HeaderText
			shapeField = FindShapeField(shapeFields, "HeaderText");
			decorator = new Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField, ShapeDecoratorPosition.InnerTopCenter, PointD.Empty);
			decorators.Add(decorator);
			
		}
		#endregion

		#region OnBoundsFixup
		/// <summary>
		/// Called to interactively or algorithmically fixup the bounds of
		/// the receiver and/or its nested shapes and connectors.<br />
		/// On the first iteration, the host shapes of the decorators are repositioned.
		/// </summary>
		/// <param name="fixupState"> The fixup state used to determine what fixups have occurred.</param>
		/// <param name="iteration"> The current fixup iteration.</param>
		/// <param name="createdDuringViewFixup"> Whether this element was created during view fixup.</param>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup (fixupState, iteration, createdDuringViewFixup);
			if (iteration == 0 )
			{
				// Reposition Decorators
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

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected SoftwareComponentShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

	}
}

#pragma warning restore 1591
#pragma warning restore 1734
