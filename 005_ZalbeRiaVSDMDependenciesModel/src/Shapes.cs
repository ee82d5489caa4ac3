namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	#region AbstractInternalElementShape

	/// <summary>
	/// ElementShape AbstractInternalElementShape: the base of the shapes that present internal elements
	/// (projects, web sites and assemblies).
	/// </summary>
	[DomainObjectId("03e1360c-7b4d-4ddb-a714-f011880e0188")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.AbstractInternalElementShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.AbstractInternalElementShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract partial class AbstractInternalElementShape : NodeShape
	{
		/// <summary>
		/// AbstractInternalElementShape domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x03e1360c, 0x7b4d, 0x4ddb, 0xa7, 0x14, 0xf0, 0x11, 0x88, 0x0e, 0x01, 0x88);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected AbstractInternalElementShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}
	#endregion

	#region AssemblyElementShapeBase

	/// <summary>
	/// ElementShape AssemblyElementShape.
	/// </summary>
	[DomainObjectId("f9a8fcbe-4a11-4461-b3b4-7f6486ccbf97")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElementShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElementShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract partial class AssemblyElementShapeBase : AbstractInternalElementShape
	{
		/// <summary>
		/// AssemblyElementShape domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0xf9a8fcbe, 0x4a11, 0x4461, 0xb3, 0xb4, 0x7f, 0x64, 0x86, 0xcc, 0xbf, 0x97);

		/// <summary>
		/// Constructor.
		/// </summary>
		protected AssemblyElementShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#region Style set, shape fields and decorators
		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;
		private static EventHandler decoratorsInitialized;

		/// <summary>
		/// Gets the class style set of the shape.
		/// </summary>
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

		/// <summary>
		/// Gets the shape fields that are defined for this shape.
		/// </summary>
		public override IList<ShapeField> ShapeFields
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
		/// Occurs when Decorators is initialized. This event is only raised once.
		/// </summary>
		public static event EventHandler DecoratorsInitialized
		{
			add { decoratorsInitialized += value; }
			remove { decoratorsInitialized -= value; }
		}

		/// <summary>
		/// Gets the logical decorators that are defined for this shape.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (decoratorsInitialized != null)
					{
						decoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Finds a decorator of this shape class by name.
		/// </summary>
		public static Decorator FindAssemblyElementShapeDecorator(string decoratorName)
		{
			if (decorators == null)
			{
				return null;
			}
			return FindDecorator(decorators, decoratorName);
		}

		/// <summary>
		/// The default size of the shape.
		/// </summary>
		public override SizeD DefaultSize
		{
			get { return new SizeD(1.5, 0.6); }
		}

		/// <summary>
		/// Initializes resources for this class's ClassStyleSet.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings outlinePenSettings = new PenSettings();
			outlinePenSettings.Color = global::System.Drawing.Color.FromArgb(255, 113, 111, 110);
			outlinePenSettings.Width = 0.02F;
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePenSettings);
			BrushSettings shapeBackgroundSettings = new BrushSettings();
			shapeBackgroundSettings.Color = global::System.Drawing.Color.FromArgb(255, 216, 228, 248);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, shapeBackgroundSettings);
		}

		/// <summary>
		/// Initializes shape fields for this class: the name and the version of the assembly.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			TextField field1 = new TextField("NameDecorator");
			field1.DefaultText = global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("AssemblyElementShapeNameDecoratorDefaultText");
			field1.DefaultFocusable = true;
			field1.DefaultAutoSize = true;
			field1.AnchoringBehavior.MinimumHeightInLines = 1d;
			field1.AnchoringBehavior.MinimumWidthInCharacters = 1d;
			field1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(field1);
			TextField field2 = new TextField("VersionDecorator");
			field2.DefaultText = global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("AssemblyElementShapeVersionDecoratorDefaultText");
			field2.DefaultFocusable = true;
			field2.DefaultAutoSize = true;
			field2.AnchoringBehavior.MinimumHeightInLines = 1d;
			field2.AnchoringBehavior.MinimumWidthInCharacters = 1d;
			field2.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(field2);
		}

		/// <summary>
		/// Initializes decorators for this class.
		/// </summary>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			decorators.Add(new ShapeDecorator(ShapeElement.FindShapeField(shapeFields, "NameDecorator"), ShapeDecoratorPosition.InnerTopCenter, PointD.Empty));
			decorators.Add(new ShapeDecorator(ShapeElement.FindShapeField(shapeFields, "VersionDecorator"), ShapeDecoratorPosition.InnerBottomCenter, PointD.Empty));
		}
		#endregion

		#region ToolTip
		/// <summary>
		/// The shape shows the assembly name and version as tooltip.
		/// </summary>
		public override bool HasToolTip
		{
			get { return true; }
		}

		/// <summary>
		/// Provides text to display as a tooltip for this shape.
		/// </summary>
		public override string GetToolTipText(DiagramItem item)
		{
			AssemblyElement modelElement = PresentationViewsSubject.GetSubject(this) as AssemblyElement;
			if (modelElement == null)
			{
				return string.Empty;
			}
			return modelElement.Name + " " + modelElement.Version;
		}
		#endregion
	}
	#endregion

	#region ReferenceLinkBase / ReferenceLink

	/// <summary>
	/// DomainClass ReferenceLink: the connector that presents a <see cref="Reference"/>.
	/// </summary>
	[DomainObjectId("9b729cb5-2175-48cf-8245-c1db91e988a8")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ReferenceLink.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ReferenceLink.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract partial class ReferenceLinkBase : BinaryLinkShape
	{
		/// <summary>
		/// ReferenceLink domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x9b729cb5, 0x2175, 0x48cf, 0x82, 0x45, 0xc1, 0xdb, 0x91, 0xe9, 0x88, 0xa8);

		/// <summary>
		/// Constructor.
		/// </summary>
		protected ReferenceLinkBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;

		/// <summary>
		/// The StyleSet for the class (to support inheritance).
		/// </summary>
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

		/// <summary>
		/// Gets the list of shape fields for the ReferenceLink class.
		/// </summary>
		public override IList<ShapeField> ShapeFields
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
		/// Event raised once, after the decorator list for this class has been created.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// Gets the list of decorators for this element.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Thin connection line.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings penSetting = new PenSettings();
			penSetting.Width = 0.01f;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSetting);
		}

		/// <summary>
		/// A filled arrow marks the referenced element.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			SetDecorators(null, LinkDecorator.DecoratorFilledArrow, false);
		}
	}

	/// <summary>
	/// DomainClass ReferenceLink.
	/// </summary>
	[CLSCompliant(true)]
	public partial class ReferenceLink : ReferenceLinkBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ReferenceLink(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ReferenceLink(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}
	#endregion

	#region SingleReferenceLink

	/// <summary>
	/// DomainClass SingleReferenceLink: a connector with no element link behind it, drawn from a referencing
	/// shape to a collapsed external component (one for all the references to its ports).
	/// </summary>
	[DomainObjectId("66a7aad2-ee3b-44ea-ab17-0dcb9e3d2ede")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.SingleReferenceLink.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.SingleReferenceLink.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public partial class SingleReferenceLink : BinaryLinkShape
	{
		/// <summary>
		/// SingleReferenceLink domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x66a7aad2, 0xee3b, 0x44ea, 0xab, 0x17, 0x0d, 0xcb, 0x9e, 0x3d, 0x2e, 0xde);

		/// <summary>
		/// Constructor.
		/// </summary>
		public SingleReferenceLink(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public SingleReferenceLink(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// The StyleSet for the class (to support inheritance).
		/// </summary>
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

		/// <summary>
		/// Gets the list of shape fields for the SingleReferenceLink class.
		/// </summary>
		public override IList<ShapeField> ShapeFields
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
		/// Dashed connection line.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings penSetting = new PenSettings();
			penSetting.Width = 0.01f;
			penSetting.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dash;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, penSetting);
		}

		/// <summary>
		/// A filled arrow marks the referenced component.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			SetDecorators(null, LinkDecorator.DecoratorFilledArrow, false);
		}
	}
	#endregion
}
