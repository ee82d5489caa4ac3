namespace ZalbeRia.VSDM.DependenciesModel
{
  using System;

  using System.Collections.Generic;
  using Microsoft.VisualStudio.Modeling;
  using Microsoft.VisualStudio.Modeling.Design;
  using Microsoft.VisualStudio.Modeling.Diagrams;

  // Shapes go here.

  /// <summary>
  /// ElementShape VSProjectShape.
  /// </summary>
  [Microsoft.VisualStudio.Modeling.DomainObjectId("62576662-8c31-4a40-8052-ee0014c5b331")]
  [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.VSProjectShape.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
  [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.VSProjectShape.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
  [CLSCompliant(true)]
  public abstract partial class VSProjectShapeBase : AbstractInternalElementShape
  {
    #region Constructor, domain class Id

    /// <summary>
    /// VSProjectShape domain class id.
    /// </summary>
    public static readonly System.Guid DomainClassId = new System.Guid(0x62576662, 0x8c31, 0x4a40, 0x80, 0x52, 0xee, 0x00, 0x14, 0xc5, 0xb3, 0x31);

    /// <summary>
    /// Initializes a new instance of <see cref="VSProjectShape"/>.
    /// </summary>
    /// <param name="partition">Partition where the shape should be placed.</param>
    /// <param name="propertyAssignments">List of property assignments.</param>
    protected VSProjectShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
      : base(partition, propertyAssignments)
    {
    }

    #endregion
    #region Style set overrides

    /// <summary>
    /// Gets the class style set of the shape, which defines class-style  pens and brushes used by the shape.
    /// </summary>
    /// <value>Style set of the shape.</value>
    protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
    {
      get
      {
        // Style set is static, so it is built once and shared by every shape of this class.
        if (classStyleSet == null)
        {
          classStyleSet = CreateClassStyleSet();
        }
        return classStyleSet;
      }
    }
    private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
    #endregion
    #region Shape field overrides

    /// <summary>
    /// Gets the shape fields that are defined for this shape.
    /// </summary>
    /// <value>A list of shape fields.</value>
    public override IList<ShapeField> ShapeFields
    {
      get
      {
        if (shapeFields == null)
        {
          // Shape fields are static and shared; they are created on first access and never
          // rebuilt.
          shapeFields = CreateShapeFields();
        }
        return shapeFields;
      }
    }
    private static IList<ShapeField> shapeFields;
    #endregion
    #region Decorator overrides

    private static EventHandler decoratorsInitialized;
    /// <summary>
    /// Occurs when Decorators is initialized. This event is only raised once.
    /// </summary>
    public static event EventHandler DecoratorsInitialized
    {
      add
      {
        decoratorsInitialized += value;
      }
      remove
      {
        decoratorsInitialized -= value;
      }
    }
    /// <summary>
    /// Gets the logical decorators that are defined for this shape.
    /// </summary>
    /// <value>List of logical Decorators.</value>
    public override IList<Decorator> Decorators
    {
      get
      {
        // DecoratorsInitialized is raised only on the first access that builds the shared list, so
        // handlers must subscribe before then.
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
    private static IList<Decorator> decorators;
    /// <summary>
    /// Finds a specific decorator by referring to a static set of Decorators on the shape. Subclasses should have a static accessor that calls this method to obtain a decorator.
    /// </summary>
    /// <param name="decoratorName">Name of the decorator field.</param>
    /// <returns>A decorator instance or <see langword="null" /> if the decorator is not found.</returns>
    public static Decorator FindVSProjectShapeDecorator(string decoratorName)
    {
      // Returns null until Decorators has been read once, since the static list is built lazily.
      if (decorators == null)
      {
        return null;
      }
      return FindDecorator(decorators, decoratorName);
    }

    /// <summary>
    /// Initializes the shape. Layout and Decorators have not been initialized yet.
    /// </summary>
    public override void OnInitialize()
    {
      base.OnInitialize();
      // Reading Decorators here forces the shared list to exist before host shapes are configured.
      foreach (var decorator in Decorators)
      {
        if (decorator.RequiresHost)
        {
          decorator.ConfigureHostShape(this);
        }
      }
    }
    #endregion
    #region Layout overrides

    /// <summary>
    /// The default size of the shape.
    /// </summary>
    /// <value><see cref="SizeD" /> object that describes the default size of the shape.</value>
    public override SizeD DefaultSize
    {
      // Sizes are in diagram units (inches): 1.5 wide by 0.6 high.
      get { return new SizeD(1.5, 0.6); }
    }
    #endregion
    #region Class style set resource initialization

    /// <summary>
    /// Initializes resources for this class's ClassStyleSet.
    /// </summary>
    /// <param name="classStyleSet">StyleSet to populate.</param>
    protected override void InitializeResources(StyleSet classStyleSet)
    {
      base.InitializeResources(classStyleSet);
      PenSettings outlinePenSettings = new PenSettings();
      outlinePenSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(244)))), ((int)(((byte)(162)))), ((int)(((byte)(93)))));
      outlinePenSettings.Width = 0.02F;
      classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePenSettings);
      BrushSettings shapeBackgroundSettings = new BrushSettings();
      shapeBackgroundSettings.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(195)))), ((int)(((byte)(141)))));
      classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, shapeBackgroundSettings);
    }
    #endregion
    #region Gradient overrides

    /// <summary>
    /// Specifies whether the shape has a background gradient. The default is true.
    /// </summary>
    /// <value><see langword="true" /> if shape has background gradient, <see langword="false" /> otherwise.</value>
    public override bool HasBackgroundGradient
    {
      get { return true; }
    }
    #endregion
    #region IConnectionRule overrides

    /// <summary>
    /// Specifies whether the shape has connection points.
    /// </summary>
    /// <value><see langword="true" /> if shape has connection points, <see langword="false" /> otherwise.</value>
    public override bool HasConnectionPoints
    {
      get
      {
        return true;
      }
    }
    /// <summary>
    /// Ensures the shape has connection points.
    /// </summary>
    /// <param name="link">Required connection point are for this link.</param>
    public override void EnsureConnectionPoints(LinkShape link)
    {
      // Points are made only once, from the bounds at that moment: bottom, top, left and right
      // midpoints; they are not moved if the shape is later resized.
      if (this.ConnectionPoints.Count == 0)
      {
        var box = this.AbsoluteBoundingBox;
        CreateConnectionPoint(new PointD(box.Center.X, box.Bottom));
        CreateConnectionPoint(new PointD(box.Center.X, box.Top));
        CreateConnectionPoint(new PointD(box.Left, box.Center.Y));
        CreateConnectionPoint(new PointD(box.Right, box.Center.Y));
      }
    }
    #endregion
    #region HostShape overrides 

    /// <summary>
    /// Initializes shape fields for this class.
    /// </summary>
    /// <param name="shapeFields">Flat list of ShapeFields to initialize.</param>
    protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
    {
      // The field name "NameDecorator" must match the lookup in InitializeDecorators.
      base.InitializeShapeFields(shapeFields);
      TextField field1 = new TextField("NameDecorator");
      field1.DefaultText = global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel.SingletonResourceManager.GetString("VSProjectShapeNameDecoratorDefaultText");
      field1.DefaultFocusable = true;
      field1.DefaultAutoSize = true;
      field1.AnchoringBehavior.MinimumHeightInLines = 1d;
      field1.AnchoringBehavior.MinimumWidthInCharacters = 1d;
      // The name text is hidden from accessibility tools; the tooltip supplies the name instead.
      field1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
      shapeFields.Add(field1);
    }

    /// <summary>
    /// Initializes decorators for this class.
    /// </summary>
    /// <param name="shapeFields">Flat list of shape fields that are defined for this shape.</param>
    /// <param name="decorators">Flat list of Decorators to initialize.</param>
    protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
    {
      base.InitializeDecorators(shapeFields, decorators);
      ShapeField shapeField = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
      Decorator decorator1 = new ShapeDecorator(shapeField, ShapeDecoratorPosition.InnerTopCenter, PointD.Empty);
      decorators.Add(decorator1);
    }

    /// <summary>
    /// Called by the layout engine during its execution. This method is not called if the diagram is in nonautomatic layout mode.
    /// </summary>
    /// <param name="fixupState"><see cref="BoundsFixupState" /> that defines the state of the shape relative to containing shape.</param>
    /// <param name="iteration">How many times ResizeToFit has been called for this shape. You can use this to limit the number of layout iterations being called.</param>
    /// <param name="createdDuringViewFixup">Whether this shape was created during view fixup.</param>
    public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
    {
      base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
      // Host shapes are repositioned only on the first layout pass so later iterations do not keep
      // moving them.
      if (iteration == 0)
      {
        foreach (var decorator in this.Decorators)
        {
          if (decorator.RequiresHost)
          {
            decorator.RepositionHostShape(decorator.GetHostShape(this));
          }
        }
      }
    }
    #endregion
    #region ToolTip overrides

    /// <summary>
    /// Specifies whether the shape has tooltips.
    /// </summary>
    /// <value><see langword="true" /> if shape has tooltips, <see langword="false" /> otherwise.</value>
    public override bool HasToolTip
    {
      get
      {
        return true;
      }
    }
    /// <summary>
    /// Provides text to display as a tooltip for this shape.
    /// </summary>
    /// <param name="item">
    /// The diagram item that's being asked for tooltip text.
    /// If <c>item == HitTestInfo.HitDiagram</c> then the diagram itself
    /// is being asked for tooltip text.
    /// </param>
    public override string GetToolTipText(DiagramItem item)
    {
      return GetVariableTooltipText(item);
    }
    #endregion

    #region Tooltip implementations

    private string GetVariableTooltipText(DiagramItem item)
    {
      // Shapes not bound to a project element show an empty tooltip.
      VSProjectElement modelElement = PresentationViewsSubject.GetSubject(this) as VSProjectElement;
      if (modelElement == null)
      {
        return string.Empty;
      }
      return modelElement.Name;
    }
    #endregion

  }
}
