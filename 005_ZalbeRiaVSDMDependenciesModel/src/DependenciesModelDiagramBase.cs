/*
 * Defines the abstract base for the dependencies diagram, built on the Visual Studio modeling
 * Diagrams library. It turns domain elements into node shapes or connectors, binds shape
 * decorators to domain properties, stores one AutoLayout domain property through a value handler,
 * and swaps in a reference connect mouse action while a matching toolbox item is selected. When
 * shapes are created, the framework asks ShouldAddShapeForElement, builds each shape in
 * CreateChildShape, then OnChildConfiguring wires each connector to the node shapes found for its
 * link's two ends on this diagram. The style set, shape field list and toolbox filter array are
 * static, so every diagram of this class shares them. Decorator bindings are attached by
 * InitializeShapeFields as handlers on the shape classes' static DecoratorsInitialized events.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

	#region DependenciesModelDiagram class

	/// <summary>
	/// DependenciesModelDiagram domain class.
	/// </summary>
	[DomainObjectId("7de85129-3c3d-4498-bf3c-374e3df81a12")]
	[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependenciesModelDiagram.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependenciesModelDiagram.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public abstract class DependenciesModelDiagramBase : Diagram
	{
		#region Constructor, domain class Id

		/// <summary>
		/// DependenciesModelDiagram domain class Id.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="long", Justification="Generated code.")]
		public static readonly Guid DomainClassId = new Guid(0x7de85129, 0x3c3d, 0x4498, 0xbf, 0x3c, 0x37, 0x4e, 0x3d, 0xf8, 0x1a, 0x12);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected DependenciesModelDiagramBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region Factory methods

		#endregion

		#region Properties

		/// <summary>
		/// Static, so one style set serves every diagram of this class; it stays null until
		/// ClassStyleSet is first read.
		/// </summary>
		private static StyleSet classStyleSet;

		/// <summary>
		/// Returns the default Style associated with this DiagramClass.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// Built only on the first read; every later read returns the same instance from
				// any diagram of this class.
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}

				return classStyleSet;
			}
		}

		/// <summary>
		/// Static registry of shape fields, shared by all diagrams of this class and filled lazily
		/// by ShapeFields.
		/// </summary>
		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// This property is required for any DiagramClass. Its purpose is to be the registry for all the ShapeField classes in the Diagram.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// Created once; later reads from any instance reuse this list, so whatever
					// CreateShapeFields registers applies class-wide.
					shapeFields = this.CreateShapeFields();
				}

				return shapeFields;
			}
		}

		/// <summary>
		/// One filter with type Require, so this diagram is tied to toolbox items carrying the
		/// "VisualStudioDependenciesManager.1.0" filter string.
		/// </summary>
		private static ToolboxItemFilterAttribute[] toolboxFilters = new ToolboxItemFilterAttribute[]{new System.ComponentModel.ToolboxItemFilterAttribute("VisualStudioDependenciesManager.1.0", System.ComponentModel.ToolboxItemFilterType.Require)};

		/// <summary>
		/// Returns the collection of toolbox filters associated with this Diagram.
		/// </summary>
		/// <remarks>This property is only used by testing code.</remarks>
		public override ICollection TargetToolboxItemFilterAttributes
		{
			// Returns the shared static array itself; it is a fixed-length array, so callers
			// cannot add filters through it.
			get { return toolboxFilters; }
		}

		#endregion

		#region StyleSet overrides

		/// <summary>
		/// Initializes all the resources defined in the Domain Specific Language.
		/// All resources must be defined out here as part of the ClassStyleSet.
		/// </summary>
		/// <param name="classStyleSet">StyleSet for this diagram.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			// The base runs first so the background override below replaces its default brush
			// instead of being replaced by it.
			base.InitializeResources(classStyleSet);
			BrushSettings brush1 = new BrushSettings();
			// Fully opaque (alpha 255) with red 153, green 194 and blue 255, a light blue.
			brush1.Color = Color.FromArgb(255, 153, 194, 255);
			// Only the diagram background brush is overridden; all other brushes keep the settings
			// the base put in the style set.
			classStyleSet.OverrideBrush(DiagramBrushes.DiagramBackground, brush1);
		}

		/// <summary>
		/// Returns true as the DependenciesModelDiagram diagram supports AutoPlaceChildShapes.
		/// </summary>
		public override bool ShouldAutoPlaceChildShapes { get { return true; } }

		#endregion

		#region Message Filters
		/// <summary>
		/// Overridden so that child shapes are created for all elements.
		/// </summary>
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
			// Returning true for every element means no element is filtered out here; whether a
			// shape appears then depends on CreateChildShape having a mapping for it.
			return true;
		}

		/// <summary>
		/// Overridden to handle link connections that might contain nulls 
		/// </summary>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			// Connectors are connected explicitly from the link's ends; any other child goes
			// through the base configuration instead.
			BinaryLinkShape childConnector = child as BinaryLinkShape;
			if(childConnector != null)
			{
				// Note: this is not completely bulletproof.  This call assumes that we
				// just need to get source and targets out of the ModelElement, ignoring
				// the possibility of implicit elements.
				NodeShape source;
				NodeShape target;
				// Both ends come from looking up the node shapes of the link's two model elements
				// on this diagram; either can be null when an end has no node shape here.
				this.GetSourceAndTargetForConnector(childConnector, out source, out target);
				// The shapes are passed as found, so a null end from the lookup reaches Connect
				// unchanged.
				childConnector.Connect(source, target);
			}
			else
			{
				// Node shapes and anything that is not a BinaryLinkShape keep the base
				// configuration behaviour.
				base.OnChildConfiguring(child, createdDuringViewFixup);
			}
		}

		/// <summary>
		/// Determines if a shape will be displayed as implicit. 
		/// </summary>
		/// <param name="connector">The shape in question.</param>
		/// <returns>False if SingleReferenceLink else default</returns>
		public override bool IsConnectorMappedToLink(BinaryLinkShape connector)
		{
			if(connector == null)
			{
				// A null connector is rejected before its type is read below.
				throw new ArgumentNullException("connector");
			}

			// The exact type is compared, so a class derived from SingleReferenceLink does not
			// match and falls through to the base answer.
			if (connector.GetType() == typeof(SingleReferenceLink))
			{
				return false;
			}

			return base.IsConnectorMappedToLink(connector);
		}
		#endregion

		#region Extended Class File (DependenciesModelDiagram.cs)

		/// <summary>
		/// Both outputs start null, so both tests below pass and the results are always the two
		/// entries from GetEndShapesForConnector: index 0 as source and index 1 as target.
		/// </summary>
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			sourceShape = null;
			targetShape = null;
			if (sourceShape == null || targetShape == null)
			{
				NodeShape[] endShapes = this.GetEndShapesForConnector(connector);
				if (sourceShape == null)
				{
					sourceShape = endShapes[0];
				}
				if (targetShape == null)
				{
					targetShape = endShapes[1];
				}
			}
		}

		/// <summary>
		/// Always returns a new two-element array, never null; each entry is null when no suitable
		/// node shape was found for that end.
		/// </summary>
		private NodeShape[] GetEndShapesForConnector(global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape connector)
		{
			// A connector whose model element is not an ElementLink leaves both ends null.
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape source = null;
			NodeShape target = null;
			if (link != null)
			{
				ReadOnlyCollection<ModelElement> linkedElements = link.LinkedElements;
				// Only links with exactly two linked elements are resolved; any other count
				// returns two nulls.
				if (linkedElements.Count == 2)
				{
					// Used to keep only shapes on this diagram, so the same element shown on
					// another diagram is not picked as an end.
					global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram localDiagram = this.Diagram;

					LinkedElementCollection<PresentationElement> presentationElements1 = PresentationViewsSubject.GetPresentation(linkedElements[0]);
					// The first NodeShape on this diagram wins and the loop stops; further
					// presentations of the same element are ignored.
					foreach (PresentationElement p in presentationElements1)
					{
						NodeShape node = p as NodeShape;
						if (node != null)
						{
							if (node.Diagram == localDiagram)
							{
								source = node;
								break;
							}
						}
					}
					// Same search for the second linked element, which becomes the target end.
					LinkedElementCollection<PresentationElement> presentationElements2 = PresentationViewsSubject.GetPresentation(linkedElements[1]);
					foreach (PresentationElement p in presentationElements2)
					{
						NodeShape node = p as NodeShape;
						if (node != null)
						{
							if (node.Diagram == localDiagram)
							{
								target = node;
								break;
							}
						}
					}
				}
			}
			// For example, a link whose first element has no node shape on this diagram yields {
			// null, targetShape }.
			return new NodeShape[] { source, target };
		}

		#endregion

		#region Shape maps

		/// <summary>
		/// Creates the shape or connector that represents the given element.
		/// </summary>
		protected override ShapeElement CreateChildShape(ModelElement element)
		{
			// Tests run in order and the first matching is wins, so if any of these element types
			// derives from another, the more derived type must be tested before its base.
			if (element is VSWebSiteElement)
			{
				VSWebSiteElementShape shape = new VSWebSiteElementShape(this.Partition);
				if (shape != null)
				{
					// The new shape starts at its class's DefaultSize; new never yields null, so
					// this check always passes.
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is SubModel)
			{
				SubModelShape shape = new SubModelShape(this.Partition);
				if (shape != null)
				{
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is AssemblyElement)
			{
				AssemblyElementShape shape = new AssemblyElementShape(this.Partition);
				if (shape != null)
				{
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is ArtifactElement)
			{
				ArtifactShape shape = new ArtifactShape(this.Partition);
				if (shape != null)
				{
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is ExternalComponent)
			{
				ExternalComponentShape shape = new ExternalComponentShape(this.Partition);
				if (shape != null)
				{
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is VSProjectElement)
			{
				VSProjectShape shape = new VSProjectShape(this.Partition);
				if (shape != null)
				{
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is ExternalComponentPort)
			{
				ExternalComponentPortShape shape = new ExternalComponentPortShape(this.Partition);
				if (shape != null)
				{
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is Installer)
			{
				InstallerShape shape = new InstallerShape(this.Partition);
				if (shape != null)
				{
					shape.Size = shape.DefaultSize;
				}
				return shape;
			}
			else if (element is Reference)
			{
				// Connectors get no size here; they are placed when OnChildConfiguring connects
				// them to their end shapes.
				ReferenceLink connector = new ReferenceLink(this.Partition);

				return connector;
			}
			else if (element is SubModelReference)
			{
				SubModelReferenceLink connector = new SubModelReferenceLink(this.Partition);

				return connector;
			}
			// Elements matching none of the types above fall to the base, which decides whether
			// any shape is made.
			return base.CreateChildShape(element);
		}
		#endregion

		#region InitializeShapeFields

		/// <summary>
		/// Called once per diagram class to register the Decorator Map Types with the shapes.
		/// </summary>
		/// <param name="shapeFields">List of shape field descriptors to initialize.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			// The handlers below go onto static events of the shape classes, so each runs for
			// every instance of that shape class whose decorators are initialized.
			base.InitializeShapeFields(shapeFields);

			// Some subscriptions use a ...Base class and others the concrete shape class; the
			// handler fires for whichever class declares the event.
			VSProjectShapeBase.DecoratorsInitialized += new EventHandler(VSProjectShapeDecoratorMap.OnDecoratorsInitialized);
			VSWebSiteElementShape.DecoratorsInitialized += new EventHandler(VSWebSiteElementShapeDecoratorMap.OnDecoratorsInitialized);
			AssemblyElementShapeBase.DecoratorsInitialized += new EventHandler(AssemblyElementShapeDecoratorMap.OnDecoratorsInitialized);
			InstallerShape.DecoratorsInitialized += new EventHandler(InstallerShapeDecoratorMap.OnDecoratorsInitialized);
			ExternalComponentPortShape.DecoratorsInitialized += new EventHandler(ExternalComponentPortShapeDecoratorMap.OnDecoratorsInitialized);
			ExternalComponentShapeBase.DecoratorsInitialized += new EventHandler(ExternalComponentShapeDecoratorMap.OnDecoratorsInitialized);
			SubModelShape.DecoratorsInitialized += new EventHandler(SubModelShapeDecoratorMap.OnDecoratorsInitialized);
			ArtifactShapeBase.DecoratorsInitialized += new EventHandler(ArtifactShapeDecoratorMap.OnDecoratorsInitialized);
		}

		internal static class VSProjectShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				// The sender is cast directly, so the event must be raised with the shape itself
				// as sender; anything else throws InvalidCastException.
				ShapeElement element = (ShapeElement)sender;
				AssociatedPropertyInfo info;
				info = new AssociatedPropertyInfo(Element.DisplayNameDomainPropertyId);
				// Finds the decorator by the exact name "NameDecorator" and binds its text to the
				// element's DisplayName domain property.
				ShapeElement.FindDecorator(element.Decorators, "NameDecorator").AssociateValueWith(element.Store, info);
			}
		}
		internal static class VSWebSiteElementShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				// Web site shapes reuse the project mapping, so they bind only the name decorator.
				VSProjectShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
			}
		}
		internal static class AssemblyElementShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement element = (ShapeElement)sender;
				AssociatedPropertyInfo info;
				info = new AssociatedPropertyInfo(Element.DisplayNameDomainPropertyId);
				ShapeElement.FindDecorator(element.Decorators, "NameDecorator").AssociateValueWith(element.Store, info);
				// A second decorator, named "VersionDecorator", shows the assembly's Version
				// property next to the name.
				info = new AssociatedPropertyInfo(AssemblyElement.VersionDomainPropertyId);
				ShapeElement.FindDecorator(element.Decorators, "VersionDecorator").AssociateValueWith(element.Store, info);
			}
		}
		internal static class InstallerShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement element = (ShapeElement)sender;
				AssociatedPropertyInfo info;
				info = new AssociatedPropertyInfo(Element.DisplayNameDomainPropertyId);
				ShapeElement.FindDecorator(element.Decorators, "NameDecorator").AssociateValueWith(element.Store, info);
			}
		}
		internal static class ExternalComponentPortShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement element = (ShapeElement)sender;
				AssociatedPropertyInfo info;
				info = new AssociatedPropertyInfo(Element.DisplayNameDomainPropertyId);
				ShapeElement.FindDecorator(element.Decorators, "NameDecorator").AssociateValueWith(element.Store, info);
			}
		}
		internal static class ExternalComponentShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement element = (ShapeElement)sender;
				AssociatedPropertyInfo info;
				info = new AssociatedPropertyInfo(Element.DisplayNameDomainPropertyId);
				ShapeElement.FindDecorator(element.Decorators, "NameDecorator").AssociateValueWith(element.Store, info);
				info = new AssociatedPropertyInfo(ExternalComponentBase.VersionDomainPropertyId);
				ShapeElement.FindDecorator(element.Decorators, "VersionDecorator").AssociateValueWith(element.Store, info);
				// Visibility, not text, is bound here: with "False" as the filtering value, the
				// warning decorator is shown when IsLastVersion is false.
				info = new AssociatedPropertyInfo(ExternalComponentBase.IsLastVersionDomainPropertyId);
				info.FilteringValues.Add("False");
				ShapeElement.FindDecorator(element.Decorators, "WarningDecorator").AssociateVisibilityWith(element.Store, info);
			}
		}
		internal static class SubModelShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				// Sub-model shapes reuse the external component mapping, so they need decorators
				// named NameDecorator, VersionDecorator and WarningDecorator bound to the same
				// properties.
				ExternalComponentShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
			}
		}
		internal static class ArtifactShapeDecoratorMap
		{
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement element = (ShapeElement)sender;
				AssociatedPropertyInfo info;
				info = new AssociatedPropertyInfo(Element.DisplayNameDomainPropertyId);
				ShapeElement.FindDecorator(element.Decorators, "NameDecorator").AssociateValueWith(element.Store, info);
			}
		}
		#endregion

		#region DependenciesModelDiagram domain properties

		#region AutoLayout domain property

		/// <summary>
		/// AutoLayout domain property Id.
		/// </summary>
		public static readonly Guid AutoLayoutDomainPropertyId = new Guid(0x5700e80, 0xcaed, 0x4638, 0x95, 0x3d, 0x70, 0xaa, 0x1e, 0x1b, 0x8c, 0xc8);

		/// <summary>
		/// Gets or sets the value of AutoLayout domain property.
		/// </summary>
		[DomainObjectId("05700e80-caed-4638-953d-70aa1e1b8cc8")]
		[DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.DependenciesModelDiagram/AutoLayout.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.VSDM.DependenciesModel.DependenciesModelDiagram/AutoLayout.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Browsable(false)]
		public bool AutoLayout
		{
			[DebuggerStepThrough]
			get
			{
				// Reads the backing field directly, while the setter goes through the handler so
				// change notifications are raised.
				return autoLayoutPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Routed through the shared handler so the store sees ValueChanging and
				// ValueChanged around the write.
				AutoLayoutPropertyHandler.Instance.SetValue(this, value);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="end", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="autoLayoutPropertyStorage", Justification="Generated code.")]
		internal sealed class AutoLayoutPropertyHandler : DomainPropertyValueHandler<DependenciesModelDiagramBase, bool>
		{
			/// <summary>
			/// A private constructor leaves Instance as the only handler object.
			/// </summary>
			private AutoLayoutPropertyHandler()
			{
			}
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return AutoLayoutDomainPropertyId; }
			}

			/// <summary>
			/// Singleton shared by every diagram; it holds no per-element state, since values live
			/// in each element's field.
			/// </summary>
			public static readonly AutoLayoutPropertyHandler Instance = new AutoLayoutPropertyHandler();

			public sealed override bool GetValue(DependenciesModelDiagramBase element)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				return element.autoLayoutPropertyStorage;
			}

			public sealed override void SetValue(DependenciesModelDiagramBase element, bool newValue)
			{
				if(element == null)
				{
					throw new ArgumentNullException("element");
				}
				// Equal values skip both notifications and the write; for example, setting true
				// when the field is already true raises nothing.
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// ValueChanging fires before the field is written and ValueChanged after, so
					// listeners see the old value first and the new value afterwards.
					ValueChanging(element, oldValue, newValue);
					element.autoLayoutPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion

		#region Property storage

		/// <summary>
		/// Backing field for AutoLayout; it starts false until set through the handler.
		/// </summary>
		private bool autoLayoutPropertyStorage;
		#endregion

		#endregion

		#region Custom connect actions

		// Do not remove this ReferenceConnectAction. It is used when custom cursor is used for reference connect action.
		private ReferenceConnectAction referenceConnectAction;

		/// <summary>
		/// Handle the mouse enter event on diagram surface
		/// </summary>
		/// <param name="pointArgs">DiagramPointEventArgs</param>
		public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null)
			{
				// A null argument is rejected before the view's mouse action is touched.
				throw new ArgumentNullException("pointArgs");
			}
			// Without an active view, the current mouse action is left unchanged.
			DiagramView view = ActiveDiagramView;
			if (view != null)
			{
				MouseAction actionToActivate = null;
				// The custom connect action is used only when the selected toolbox item carries
				// the "Reference.1.0" filter string.
				if (view.SelectedToolboxItemSupportsFilterString(@"Reference.1.0"))
				{
					// Created once and cached; the deactivation handler is attached only at
					// creation, so repeated mouse entries add no duplicate subscriptions.
					if (referenceConnectAction == null)
					{
						referenceConnectAction = new ReferenceConnectAction(this);
						referenceConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
					}
					actionToActivate = referenceConnectAction;
				}
				else { actionToActivate = null; }
				// Assigns only on change, so re-entering with the same tool does not reset an
				// action already in progress; a null value clears the custom action.
				if (pointArgs.DiagramClientView.ActiveMouseAction != actionToActivate)
				{
					pointArgs.DiagramClientView.ActiveMouseAction = actionToActivate;
				}
			}
		}

		/// <summary>
		/// Runs when the reference connect action ends and tells the toolbox the selected item was
		/// used.
		/// </summary>
		private void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			// Refresh the toolbox if we used the toolbox item
			DiagramView view = ActiveDiagramView;
			if (view != null && view.Toolbox != null)
			{
				view.Toolbox.SelectedToolboxItemUsed();
			}
		}

		/// <summary>
		/// Standard Dispose pattern.
		/// Clean up any remaining resources the next time execution is on the UI thread.
		/// </summary>
		/// <param name="disposing">If disposing equals true, managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			// try/finally makes sure the base Dispose runs even if disposing the cached action
			// throws.
			try
			{
				// dispose any mouseaction that we cached
				if (disposing && this.referenceConnectAction != null)
				{
					// Disposed only when disposing is true; the field is cleared so a later
					// OnViewMouseEnter would build a fresh action.
					this.referenceConnectAction.Dispose();
					this.referenceConnectAction = null;
				}
			}
			finally
			{
				base.Dispose(disposing); // delegate to base class
			}
		}
		#endregion
	}
	#endregion
}
