using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// The SubModelShape shape in VisualStudioDependenciesManagerDomainModel DSL custom assembly.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("cc89c50e-c103-402a-a9d8-096a529d3242")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.SubModelShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.SubModelShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class SubModelShape : ExternalComponentShape
	{
		/// <summary>
		/// The style set is static and shared by every SubModelShape, so it is built once on first
		/// use.
		/// </summary>
		private static Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		/// <summary>
		/// Gets the style set for the SubModelShape shape.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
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
		/// Called when initializing the class style set for this shape
		/// </summary>
		/// <param name="classStyleSet">The class style set for this shape</param>
		protected override void InitializeResources(Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings boundsPenSettings = new PenSettings();
			boundsPenSettings.Color = Color.FromKnownColor(KnownColor.Silver);
			// The outline is a thin silver pen 0.02 wide over a plum background, which
			// distinguishes sub-models from other external component shapes.
			boundsPenSettings.Width = .02f;
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, boundsPenSettings);
			BrushSettings backgroundBrushSettings = new BrushSettings();
			backgroundBrushSettings.Color = Color.FromKnownColor(KnownColor.Plum);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, backgroundBrushSettings);
		}

		/// <summary>
		/// Indicates whether or not the shape has a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Gets shape field definitions for this shape.
		/// </summary>
		public override IList<ShapeField> ShapeFields { get { if (shapeFields == null) shapeFields = base.CreateShapeFields(); return shapeFields; } }
		/// <summary>
		/// The shape field list is static and created lazily by the base class, so all instances
		/// share one list.
		/// </summary>
		private static IList<ShapeField> shapeFields;
		#region Decorator Initialization
		private static IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Occurs when the Decorators property is initialized.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets the set of decorators for this shape.
		/// </summary>
		public override IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// Decorators are built once for the class; DecoratorsInitialized fires only on
				// that first build, so a handler attached later never sees it.
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					EventHandler eh = DecoratorsInitialized;
					if (eh != null)
					{
						eh(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Finds a specific SubModelShape decorator
		/// </summary>
		/// <param name="decoratorName">The name of the decorator to find</param>
		public static Decorator FindSubModelShapeDecorator(string decoratorName)
		{
			// This returns null until some instance has read Decorators, because the list is
			// created lazily.
			if (decorators == null)
			{
				return null;
			}
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion
		
		/// <summary>
		/// Initializes a new instance of SubModelShape.
		/// </summary>
		/// <param name="store">Store where new element is to be created. May not be null.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>
		/// Calling this constructor will cause OnInitialize to be called.
		/// Depending on the arguments, implicit default and constructor rules may also be applied. 
		/// These happen before OnInitialize is called.
		/// </remarks>
		public SubModelShape(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{		
		}
		
		/// <summary>
		/// Initializes a new instance of SubModelShape.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created. May not be null.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		/// <remarks>
		/// Calling this constructor will cause OnInitialize to be called.
		/// Depending on the arguments, implicit default and constructor rules may also be applied. 
		/// These happen before OnInitialize is called.
		/// </remarks>
		public SubModelShape(Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{		
		}

		/// <summary>
		/// SubModelShape domain class Id.
		/// </summary>
		public new static readonly System.Guid DomainClassId = new System.Guid(0xcc89c50e, (ushort)49411, (ushort)16426, (byte)0xA9, (byte)0xD8, (byte)0x9, (byte)0x6A, (byte)0x52, (byte)0x9D, (byte)0x32, (byte)0x42);
	}
}
