#pragma warning disable 1591
namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// SubModel Reference Link is a directed connector from a <see cref="DependencyModel"/> to a Sub-<see cref="DependencyModel"/>.
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("812d3731-c5ec-41d6-85ae-cfb6ac646839")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.SubModelReferenceLink.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.SubModelReferenceLink.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public class SubModelReferenceLink : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Constructor, domain class Id
		/// <summary>
		/// SubModel Reference Link domain class id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x812d3731,0xc5ec,0x41d6,0x85,0xae,0xcf,0xb6,0xac,0x64,0x68,0x39);
		
		/// <summary>
		/// Initializes a new instance of SubModelReferenceLink.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public SubModelReferenceLink(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of SubModelReferenceLink.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public SubModelReferenceLink(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, propertyAssignments)
		{
		}
		#endregion
			
		#region StyleSet etc.
		/// <summary>
		/// Shared by every instance of this class; built once on first use and then reused for all
		/// links drawn with this shape.
		/// </summary>
		private static Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		/// <summary>
		/// The StyleSet for the class (to support inheritance).
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The check and assignment are not locked, so two threads reading at once could
				// each build a style set; the last one written is the one kept.
				if (classStyleSet == null) {
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		
		private static System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		
		/// <summary>
		/// Gets the list of shape fields for the SubModelReferenceLink class.
		/// </summary>
		public override System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Built lazily on first access and then shared across all instances, so changes
				// made to this list affect every SubModelReferenceLink.
				if (shapeFields == null) {
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion

		#region Decorator list
		private static System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		
		/// <summary>
		/// Event that is raised after the decorator list for this element has been created. Use the event to add or remove decorators
		/// from the Decorators collection of the LinkShape instance
		/// </summary>
		/// <remarks>
		/// It is recommended that you place all your decorator list manipulation code in a handler attached to
		/// this event, not in the constructor for your element. The event allows sharing the list between multiple views, for much
		/// greater efficiency.
		///
		/// You should not manually attach a handler to this event, but should instead override the method <see cref="ShapeElement.DecoratorsCreated"/>.
		/// </remarks>
		/// <example>This example shows how to attach a handler in an override of the DecoratorsCreated method on a
		/// <see cref="ShapeElement" />.
		/// <code>
		/// public class MyShapeElement : BoxShape
		/// {
		///     protected override void DecoratorsCreated()
		///     {
		///        TextDecorator decorator0 = this.TextDecorator0;
		///        if (decorator0 != null)
		///            decorator0.TextDraw += new TextDrawEventHandler(this.HandleDecorator0TextDraw);
		///
		///        base.DecoratorsCreated();
		///     }
		/// }
		/// </code>
		/// </example>
		/// <seealso cref="ShapeElement.DecoratorsCreated"/>
		public static event System.EventHandler DecoratorsInitialized;
		
		/// <summary>
		/// Gets the list of decorators for this element.
		/// </summary>
		public override System.Collections.Generic.IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorator list is created once for the whole class, and
				// DecoratorsInitialized fires only on that first creation; handlers attached
				// afterwards never see it.
				if (decorators == null) {
					decorators = CreateDecorators();
					if (DecoratorsInitialized != null) {
						// The sender passed is whichever instance happened to trigger creation,
						// not a particular owner of the shared list.
						DecoratorsInitialized(this, System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		
		/// <summary>
		/// Find a particular decorator with given name.
		/// </summary>
		/// <param name="decoratorName">Name of decorator to be located.</param>
		public static Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindSubModelReferenceLinkDecorator(string decoratorName)
		{
			// Returns null until some instance has read Decorators, because the shared list does
			// not exist before that.
			return (decorators != null) ? FindDecorator(decorators, decoratorName) : null;
		}
		#endregion

		#region Customize appearance
		/// <summary>
		/// Overridden from ShapeElement, generated from PenColor.
		/// </summary>
		protected override void InitializeResources(Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base defaults must be set first so the pen override below replaces the
			// connection line pen rather than being overwritten by it.
			base.InitializeResources(classStyleSet);
			Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSetting;
			 penSetting = new Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			 // Width is in diagram units (inches), so 0.02 gives a thin line; it applies to every
			 // link of this class through the shared style set.
			 penSetting.Width = 0.02f;
			 classStyleSet.OverridePen(Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLine, penSetting);
		}
		/// <summary>
		/// Overridden from ShapeElement, generated from DecoratorFromTarget, HeadDecoratorSlot, TailDecoratorSlot and ToDecoratorSlot.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// A null source decorator means no end mark at the source; the empty arrow marks the
			// target, the sub-model, and false leaves the decorators unswapped.
			SetDecorators(null, Microsoft.VisualStudio.Modeling.Diagrams.LinkDecorator.DecoratorEmptyArrow, false);
		}
		#endregion
	}
}
