/*
 * Provides the abstract base for a Visual Studio DSL diagram: it decides which shape or connector
 * each listed domain element gets, hooks connectors to their end shapes, binds shape decorators to
 * domain properties, and turns the mouse into a connect action when a matching toolbox item is
 * selected. A new child starts in CreateChildShape; when it is a connector, OnChildConfiguring
 * calls GetSourceAndTargetForConnector, which uses GetTargetShapeForClassUsesOperationLink and
 * GetEndShapesForConnector to find both ends. The style set and shape field list are static, so
 * every instance shares them once the first one builds them. Compartment item events are only
 * received after SubscribeCompartmentItemsEvents is called, and Dispose removes them together with
 * the connect actions created on mouse entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	#region Extensions
	#region ComponentModelDiagram
	/// <summary>
	/// The Guid in DomainObjectId and DomainClassId below are the same value, written once as a
	/// string and once as its parts, so the two have to be changed together.
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("4aaab11a-70bc-416d-a87f-01da4a8d8817")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.ComponentModelDiagram.DisplayName", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.ComponentModelDiagram.Description", typeof(CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	public abstract class ComponentModelDiagramBase : Diagram
	{
		public static readonly Guid DomainClassId = new Guid(0x4aaab11a, 0x70bc, 0x416d, 0xa8, 0x7f, 0x01, 0xda, 0x4a, 0x8d, 0x88, 0x17);

		/// <summary>
		/// A single static array, handed out by TargetToolboxItemFilterAttributes, that sets
		/// "Candle.1.0" as a Require filter for toolbox items on this diagram.
		/// </summary>
		private static ToolboxItemFilterAttribute[] toolboxFilters = new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute("Candle.1.0", ToolboxItemFilterType.Require) };

		/// <summary>
		/// Static and created lazily, so the first instance that reads ClassStyleSet builds it and
		/// every later diagram of this class or a subclass reuses that same object.
		/// </summary>
		private static StyleSet classStyleSet;
		/// <summary>
		/// Shared across instances like classStyleSet; filled once by the first read of ShapeFields
		/// and never rebuilt afterwards.
		/// </summary>
		private static IList<ShapeField> shapeFields;
		/// <summary>
		/// Makes SubscribeCompartmentItemsEvents do nothing on a second call and tells
		/// UnsubscribeCompartmentItemsEvents whether any handlers are there to remove.
		/// </summary>
		private bool subscribedCompartmentItemsEvents;
		/// <summary>
		/// OnViewMouseEnter creates these four connect actions the first time their toolbox filter
		/// is seen, keeps one of each kind per diagram, and Dispose disposes each of them.
		/// </summary>
		private ReferenceConnectAction referenceConnectAction;
		private AssociationConnectAction associationConnectAction;
		private GeneralizationConnectAction generalizationConnectAction;
		private ActionConnectAction actionConnectAction;

		/// <summary>
		/// Protected because the class is abstract; a concrete diagram passes its partition and
		/// initial property values straight to Diagram.
		/// </summary>
		protected ComponentModelDiagramBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		protected override StyleSet ClassStyleSet
		{
			get
			{
				// Uses a plain null check with no lock, so the value is built on first access and
				// kept.
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}

		public override IList<ShapeField> ShapeFields
		{
			get
			{
				// Built by the framework's CreateShapeFields on the first read; later reads get
				// the cached list.
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}

		/// <summary>
		/// Returns the shared static array rather than building a new one on each call.
		/// </summary>
		public override ICollection TargetToolboxItemFilterAttributes
		{
			get { return toolboxFilters; }
		}

		/// <summary>
		/// With true, the framework picks positions for new child shapes itself instead of leaving
		/// that to this class.
		/// </summary>
		public override bool ShouldAutoPlaceChildShapes
		{
			get { return true; }
		}

		public override bool SupportsPorts
		{
			get { return true; }
		}

		/// <summary>
		/// Only the reference action has a public accessor; it stays null until the mouse first
		/// enters with a "Reference.1.0" item selected, and becomes null again after Dispose.
		/// </summary>
		public ReferenceConnectAction ReferenceConnectAction
		{
			get { return referenceConnectAction; }
		}

		/// <summary>
		/// Does nothing if handlers are already attached or the diagram has no Store yet; in that
		/// second case the flag stays false, so a later call can still subscribe.
		/// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			if (!subscribedCompartmentItemsEvents && this.Store != null)
			{
				subscribedCompartmentItemsEvents = true;
				// These events come from the store's directory with no domain class given, so they
				// fire for changes anywhere in the store and not just for this diagram's elements;
				// sorting out which changes matter is left to the rule methods.
				this.Store.EventManagerDirectory.ElementAdded.Add(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				this.Store.EventManagerDirectory.ElementDeleted.Add(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				this.Store.EventManagerDirectory.ElementPropertyChanged.Add(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				this.Store.EventManagerDirectory.RolePlayerChanged.Add(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				this.Store.EventManagerDirectory.RolePlayerOrderChanged.Add(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
			}
		}

		/// <summary>
		/// New delegate instances are passed to Remove; delegates that share the same target and
		/// method compare equal, so they match the ones added during subscription.
		/// </summary>
		public void UnsubscribeCompartmentItemsEvents()
		{
			if (subscribedCompartmentItemsEvents)
			{
				this.Store.EventManagerDirectory.ElementAdded.Remove(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				this.Store.EventManagerDirectory.ElementDeleted.Remove(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				this.Store.EventManagerDirectory.ElementPropertyChanged.Remove(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				this.Store.EventManagerDirectory.RolePlayerChanged.Remove(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				this.Store.EventManagerDirectory.RolePlayerOrderChanged.Remove(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
				// Cleared only after all five removals, which lets a later Subscribe attach a
				// fresh set.
				subscribedCompartmentItemsEvents = false;
			}
		}

		/// <summary>
		/// Each of the five handlers passes its event args on to the static method of the matching
		/// compartment item rule with true as the second argument; how that flag is used is up to
		/// those rules.
		/// </summary>
		private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
		{
			CompartmentItemAddRule.ElementAdded(e, true);
		}

		private void CompartmentItemDeleted(object sender, ElementDeletedEventArgs e)
		{
			CompartmentItemDeleteRule.ElementDeleted(e, true);
		}

		private void CompartmentItemPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
		{
			CompartmentItemChangeRule.ElementPropertyChanged(e, true);
		}

		private void CompartmentItemRolePlayerChanged(object sender, RolePlayerChangedEventArgs e)
		{
			CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, true);
		}

		private void CompartmentItemRolePlayerOrderChanged(object sender, RolePlayerOrderChangedEventArgs e)
		{
			CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, true);
		}

		/// <summary>
		/// Every element is offered a shape, and CreateChildShape decides which kind, falling back
		/// to the base for types it does not list.
		/// </summary>
		protected override bool ShouldAddShapeForElement(Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return true;
		}

		/// <summary>
		/// Children that are not BinaryLinkShape go to the base unchanged, but connectors are
		/// handled here and the base is not called for them.
		/// </summary>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			BinaryLinkShape connector = child as BinaryLinkShape;
			if (connector == null)
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
				return;
			}

			NodeShape sourceShape;
			NodeShape targetShape;
			GetSourceAndTargetForConnector(connector, out sourceShape, out targetShape);
			// One or both ends can still be null here when no shape for a role player sits on this
			// diagram; Connect is given them exactly as found.
			connector.Connect(sourceShape, targetShape);
		}

		/// <summary>
		/// Internal so other types in the assembly can work out a connector's ends the same way.
		/// Both outs begin as null and are filled by the special case first and the generic lookup
		/// second.
		/// </summary>
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			sourceShape = null;
			targetShape = null;

			// ClassUsesOperationLink is the only connector type that gets its own target rule;
			// every other connector uses only the generic lookup.
			if (connector is ClassUsesOperationLink)
			{
				targetShape = GetTargetShapeForClassUsesOperationLink((ClassUsesOperationLink)connector);
			}

			// Only the target end of a ClassUsesOperationLink is fixed ahead of time, from its
			// ToShape while that still shows the link's target. The source, and any end still null,
			// falls back to the presentation shapes of the link's role players. A ToShape of null,
			// or one left on an old target, gets the same fallback.
			if (sourceShape == null || targetShape == null)
			{
				// Always a two-element array, index 0 for the source and index 1 for the target;
				// either entry may be null.
				NodeShape[] endShapes = GetEndShapesForConnector(connector);
				if (sourceShape == null)
				{
					// Only the ends still missing are taken from the lookup, so a target found
					// above is kept.
					sourceShape = endShapes[0];
				}
				if (targetShape == null)
				{
					targetShape = endShapes[1];
				}
			}
		}

		/// <summary>
		/// Ends are found only when the connector's model element is an ElementLink that links
		/// exactly two elements; otherwise both entries come back null.
		/// </summary>
		private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
		{
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape sourceShape = null;
			NodeShape targetShape = null;

			if (link != null)
			{
				ReadOnlyCollection<Microsoft.VisualStudio.Modeling.ModelElement> linkedElements = link.LinkedElements;
				if (linkedElements.Count == 2)
				{
					Diagram currentDiagram = this.Diagram;

					// The first NodeShape on this diagram wins. For example, when the source
					// element is shown on two diagrams, the shape whose Diagram equals
					// currentDiagram is chosen and the other one is skipped.
					foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(linkedElements[0]))
					{
						NodeShape shape = presentation as NodeShape;
						if (shape != null && shape.Diagram == currentDiagram)
						{
							sourceShape = shape;
							break;
						}
					}

					// Same search for the second linked element, which becomes the target end.
					foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(linkedElements[1]))
					{
						NodeShape shape = presentation as NodeShape;
						if (shape != null && shape.Diagram == currentDiagram)
						{
							targetShape = shape;
							break;
						}
					}
				}
			}

			return new NodeShape[] { sourceShape, targetShape };
		}

		/// <summary>
		/// Source role players for every connector come from the base mapping, since no connector
		/// here overrides it.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement GetSourceRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			return base.GetSourceRolePlayerForLinkMappedByConnector(connector);
		}

		/// <summary>
		/// When a ClassUsesOperationLink is rerouted, the new target role player is read from the
		/// shape it now ends on, not from the base mapping; other connectors use the base.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement GetTargetRolePlayerForLinkMappedByConnector(BinaryLinkShape connector)
		{
			ClassUsesOperationLink classUsesOperationLink = connector as ClassUsesOperationLink;
			if (classUsesOperationLink != null)
			{
				return GetTargetRolePlayerForLinkMappedByClassUsesOperationLink(classUsesOperationLink);
			}
			return base.GetTargetRolePlayerForLinkMappedByConnector(connector);
		}

		/// <summary>
		/// Type tests are done in order and the first that matches returns, because an is test also
		/// matches derived types; if one listed type derives from another, whichever test comes
		/// first decides the shape.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement CreateChildShape(Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (element is PresentationLayer)
			{
				// Node shapes are given their DefaultSize before they are returned.
				PresentationLayerShape newShape = new PresentationLayerShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is DataAccessLayer)
			{
				DataAccessLayerShape newShape = new DataAccessLayerShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is UIWorkflowLayer)
			{
				UIWorkflowLayerShape newShape = new UIWorkflowLayerShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is BusinessLayer)
			{
				BusinessLayerShape newShape = new BusinessLayerShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is DataLayer)
			{
				DataLayerShape newShape = new DataLayerShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is Entity)
			{
				EntityShape newShape = new EntityShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is Process)
			{
				ProcessShape newShape = new ProcessShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is Enumeration)
			{
				EnumTypeShape newShape = new EnumTypeShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is InterfaceLayer)
			{
				InterfaceLayerShape newShape = new InterfaceLayerShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is SoftwareComponent)
			{
				SoftwareComponentShape newShape = new SoftwareComponentShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is DotNetAssembly)
			{
				DotnetAssemblyShape newShape = new DotnetAssemblyShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is Scenario)
			{
				ScenarioShape newShape = new ScenarioShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is ServiceContract)
			{
				ServiceContractShape newShape = new ServiceContractShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is BinaryComponent)
			{
				BinaryComponentShape newShape = new BinaryComponentShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is ExternalServiceContract)
			{
				ExternalServiceContractShape newShape = new ExternalServiceContractShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is ClassImplementation)
			{
				ClassImplementationShape newShape = new ClassImplementationShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is Package)
			{
				PackageShape newShape = new PackageShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is UIView)
			{
				UiViewShape newShape = new UiViewShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is ExternalPublicPort)
			{
				ExternalPublicPortShape newShape = new ExternalPublicPortShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is ExternalComponent)
			{
				ExternalComponentShape newShape = new ExternalComponentShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			if (element is LayerPackage)
			{
				LayerPackageShape newShape = new LayerPackageShape(this.Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			// From here on the tests cover links, and the connectors created for them are returned
			// without any size being set.
			if (element is Association)
			{
				AssociationLink newShape = new AssociationLink(this.Partition);
				return newShape;
			}
			if (element is Action)
			{
				ActionLink newShape = new ActionLink(this.Partition);
				return newShape;
			}
			if (element is AssemblyReferencesAssemblies)
			{
				AssemblyReferencesAssemblyLink newShape = new AssemblyReferencesAssemblyLink(this.Partition);
				return newShape;
			}
			if (element is Implementation)
			{
				ImplementationLink newShape = new ImplementationLink(this.Partition);
				return newShape;
			}
			if (element is ExternalServiceReference)
			{
				ExternalServiceReferenceLink newShape = new ExternalServiceReferenceLink(this.Partition);
				return newShape;
			}
			if (element is ScenarioUsesContracts)
			{
				ScenarioUsesContractsLink newShape = new ScenarioUsesContractsLink(this.Partition);
				return newShape;
			}
			if (element is ClassUsesOperations)
			{
				ClassUsesOperationLink newShape = new ClassUsesOperationLink(this.Partition);
				return newShape;
			}
			if (element is DataLayerReferencesExternalComponent)
			{
				DataLayerReferencesExternalComponentLink newShape = new DataLayerReferencesExternalComponentLink(this.Partition);
				return newShape;
			}
			// EntityHasSubClasses links are drawn with GeneralizationLink, the same kind the
			// generalization connect action works with.
			if (element is EntityHasSubClasses)
			{
				GeneralizationLink newShape = new GeneralizationLink(this.Partition);
				return newShape;
			}
			// Element types not listed above get whatever the base diagram creates for them.
			return base.CreateChildShape(element);
		}

		/// <summary>
		/// The base fields are set up first; after that each shape class's static
		/// DecoratorsInitialized event gets a decorator map handler that binds decorators to domain
		/// properties.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// These events are static on the shape classes, so the handlers affect shapes of those
			// classes wherever they appear, not just on this diagram.
			DataAccessLayerShapeBase.DecoratorsInitialized += new EventHandler(DataAccessLayerShapeDecoratorMap.OnDecoratorsInitialized);
			PresentationLayerShapeBase.DecoratorsInitialized += new EventHandler(PresentationLayerShapeDecoratorMap.OnDecoratorsInitialized);
			DataLayerShape.DecoratorsInitialized += new EventHandler(DataLayerShapeDecoratorMap.OnDecoratorsInitialized);
			PackageShape.DecoratorsInitialized += new EventHandler(PackageShapeDecoratorMap.OnDecoratorsInitialized);
			EnumTypeShape.DecoratorsInitialized += new EventHandler(EnumTypeShapeDecoratorMap.OnDecoratorsInitialized);
			EntityShapeBase.DecoratorsInitialized += new EventHandler(EntityShapeDecoratorMap.OnDecoratorsInitialized);
			ExternalPublicPortShapeBase.DecoratorsInitialized += new EventHandler(ExternalPublicPortShapeDecoratorMap.OnDecoratorsInitialized);
			BusinessLayerShapeBase.DecoratorsInitialized += new EventHandler(BusinessLayerShapeDecoratorMap.OnDecoratorsInitialized);
			UiViewShape.DecoratorsInitialized += new EventHandler(UiViewShapeDecoratorMap.OnDecoratorsInitialized);
			ScenarioShape.DecoratorsInitialized += new EventHandler(ScenarioShapeDecoratorMap.OnDecoratorsInitialized);
			// Thumbnail scenario shapes reuse the scenario map, so both bind NameDecorator to
			// Name.
			ScenarioThumbnailShape.DecoratorsInitialized += new EventHandler(ScenarioThumbnailShapeDecoratorMap.OnDecoratorsInitialized);
			UIWorkflowLayerShapeBase.DecoratorsInitialized += new EventHandler(UIWorkflowLayerShapeDecoratorMap.OnDecoratorsInitialized);
			DotnetAssemblyShape.DecoratorsInitialized += new EventHandler(DotnetAssemblyShapeDecoratorMap.OnDecoratorsInitialized);
			SoftwareComponentShapeBase.DecoratorsInitialized += new EventHandler(SoftwareComponentShapeDecoratorMap.OnDecoratorsInitialized);
			InterfaceLayerShapeBase.DecoratorsInitialized += new EventHandler(InterfaceLayerShapeDecoratorMap.OnDecoratorsInitialized);
			ServiceContractShape.DecoratorsInitialized += new EventHandler(ServiceContractShapeDecoratorMap.OnDecoratorsInitialized);
			ClassImplementationShape.DecoratorsInitialized += new EventHandler(ClassImplementationShapeDecoratorMap.OnDecoratorsInitialized);
			ExternalServiceContractShapeBase.DecoratorsInitialized += new EventHandler(ExternalServiceContractShapeDecoratorMap.OnDecoratorsInitialized);
			ExternalComponentShapeBase.DecoratorsInitialized += new EventHandler(ExternalComponentShapeDecoratorMap.OnDecoratorsInitialized);
			AssociationLinkBase.DecoratorsInitialized += new EventHandler(AssociationLinkDecoratorMap.OnDecoratorsInitialized);
			ActionLink.DecoratorsInitialized += new EventHandler(ActionLinkDecoratorMap.OnDecoratorsInitialized);
		}

		/// <summary>
		/// Chooses a connect action from the filter strings of the selected toolbox item, testing
		/// Reference, Association, Generalization and Action in that order so the first match wins.
		/// A null pointArgs throws; with no active view nothing changes.
		/// </summary>
		public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null) throw new ArgumentNullException("pointArgs");

			DiagramView activeView = this.ActiveDiagramView;
			if (activeView == null)
			{
				return;
			}

			MouseAction action = null;
			if (activeView.SelectedToolboxItemSupportsFilterString("Reference.1.0"))
			{
				if (referenceConnectAction == null)
				{
					referenceConnectAction = new ReferenceConnectAction(this);
					// The deactivation handler is attached only when the action is created, so
					// coming back to the diagram later does not attach it again.
					referenceConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
				}
				action = referenceConnectAction;
			}
			else if (activeView.SelectedToolboxItemSupportsFilterString("Association.1.0"))
			{
				if (associationConnectAction == null)
				{
					associationConnectAction = new AssociationConnectAction(this);
					associationConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
				}
				action = associationConnectAction;
			}
			else if (activeView.SelectedToolboxItemSupportsFilterString("Generalization.1.0"))
			{
				if (generalizationConnectAction == null)
				{
					generalizationConnectAction = new GeneralizationConnectAction(this);
					generalizationConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
				}
				action = generalizationConnectAction;
			}
			else if (activeView.SelectedToolboxItemSupportsFilterString("Action.1.0"))
			{
				if (actionConnectAction == null)
				{
					actionConnectAction = new ActionConnectAction(this);
					actionConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
				}
				action = actionConnectAction;
			}
			else
			{
				// When no connect filter matches, the null action clears any connect action left
				// active from an earlier tool.
				action = null;
			}

			// The client view is only assigned when the action differs, so an action that is
			// already active is not set a second time on each mouse entry.
			if (pointArgs.DiagramClientView.ActiveMouseAction != action)
			{
				pointArgs.DiagramClientView.ActiveMouseAction = action;
			}
		}

		/// <summary>
		/// All four connect actions share this handler; when one ends, it tells the toolbox the
		/// selected item has been used.
		/// </summary>
		private void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			DiagramView activeView = this.ActiveDiagramView;
			if (activeView != null && activeView.Toolbox != null)
			{
				activeView.Toolbox.SelectedToolboxItemUsed();
			}
		}

		/// <summary>
		/// The actions are disposed and set to null so a second Dispose skips them, then
		/// compartment events are removed; the finally block makes sure base.Dispose still runs
		/// even if one of these steps throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (referenceConnectAction != null)
					{
						referenceConnectAction.Dispose();
						referenceConnectAction = null;
					}
					if (associationConnectAction != null)
					{
						associationConnectAction.Dispose();
						associationConnectAction = null;
					}
					if (generalizationConnectAction != null)
					{
						generalizationConnectAction.Dispose();
						generalizationConnectAction = null;
					}
					if (actionConnectAction != null)
					{
						actionConnectAction.Dispose();
						actionConnectAction = null;
					}
					UnsubscribeCompartmentItemsEvents();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// A CanceledByUser exception returns false without reaching the base; any other exception
		/// gets the base's answer.
		/// </summary>
		public override bool UnhandledException(Exception ex)
		{
			if (ex is CanceledByUser)
			{
				return false;
			}
			return base.UnhandledException(ex);
		}

		/// <summary>
		/// Cancellations are also not reported, so a user cancelling does not show up as an error.
		/// </summary>
		public override bool ShouldReportException(Exception ex)
		{
			if (ex is CanceledByUser)
			{
				return false;
			}
			return base.ShouldReportException(ex);
		}

		/// <summary>
		/// ToShape is returned only when its subject still equals the TargetService of the link's
		/// ClassUsesOperations element. For example, if the link now targets service B while
		/// ToShape still shows A, null is returned and the caller falls back to the role player's
		/// shape.
		/// </summary>
		private NodeShape GetTargetShapeForClassUsesOperationLink(ClassUsesOperationLink link)
		{
			// The cast assumes the connector's model element is ClassUsesOperations, which holds
			// for links built by CreateChildShape.
			if (link != null && link.ToShape != null && link.ToShape.Subject == ((ClassUsesOperations)link.ModelElement).TargetService)
			{
				return link.ToShape;
			}
			return null;
		}

		/// <summary>
		/// Unlike the shape lookup above, this does not compare with TargetService: whatever
		/// ToShape shows is returned as the target role player, or null when there is no ToShape.
		/// </summary>
		private Microsoft.VisualStudio.Modeling.ModelElement GetTargetRolePlayerForLinkMappedByClassUsesOperationLink(ClassUsesOperationLink link)
		{
			if (link != null)
			{
				ShapeElement toShape = link.ToShape;
				if (toShape != null)
				{
					return toShape.Subject;
				}
			}
			return null;
		}

		/// <summary>
		/// Looks up the decorator by name on the sending shape and binds its displayed value to
		/// NamedElement.Name in that shape's store. The sender has to be a ShapeElement for the
		/// cast to succeed.
		/// </summary>
		private static void AssociateNameDecorator(object sender, string decoratorName)
		{
			ShapeElement shape = (ShapeElement)sender;
			AssociatedPropertyInfo propertyInfo = new AssociatedPropertyInfo(NamedElement.NameDomainPropertyId);
			ShapeElement.FindDecorator(shape.Decorators, decoratorName).AssociateValueWith(shape.Store, propertyInfo);
		}

		/// <summary>
		/// Each nested map is a static handler for one shape class's DecoratorsInitialized event;
		/// most of them just bind their name decorator, and the ones further down also bind
		/// visibility or extra values.
		/// </summary>
		internal static class DataAccessLayerShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class PresentationLayerShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class DataLayerShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class PackageShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class EnumTypeShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class EntityShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class ExternalPublicPortShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class BusinessLayerShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class UiViewShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class ScenarioShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class ScenarioThumbnailShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ScenarioShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
			}
		}

		internal static class UIWorkflowLayerShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class DotnetAssemblyShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				// Besides the name, the assembly shape has an icon decorator whose visibility
				// depends on the Visibility property.
				AssociateNameDecorator(sender, "NameDecorator");

				AssociatedPropertyInfo visibilityInfo = new AssociatedPropertyInfo(DotNetAssembly.VisibilityDomainPropertyId);
				// Because "Public" is the only filtering value, IconDecorator1 is visible only
				// while Visibility is Public.
				visibilityInfo.FilteringValues.Add("Public");
				ShapeElement.FindDecorator(shape.Decorators, "IconDecorator1").AssociateVisibilityWith(shape.Store, visibilityInfo);
			}
		}

		internal static class SoftwareComponentShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				// Software component shapes show their name in HeaderText instead of
				// NameDecorator.
				AssociateNameDecorator(sender, "HeaderText");
			}
		}

		internal static class InterfaceLayerShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class ServiceContractShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				// Service contract shapes show their name in TextDecorator1.
				AssociateNameDecorator(sender, "TextDecorator1");
			}
		}

		internal static class ClassImplementationShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				// Class implementation shapes also show their name in TextDecorator1.
				AssociateNameDecorator(sender, "TextDecorator1");
			}
		}

		internal static class ExternalServiceContractShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				AssociateNameDecorator(sender, "NameDecorator");
			}
		}

		internal static class ExternalComponentShapeDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;

				AssociatedPropertyInfo isLastVersionInfo = new AssociatedPropertyInfo(ExternalComponent.IsLastVersionDomainPropertyId);
				// With "False" as the filtering value, IsLastVersionDecorator is visible only when
				// the component is not the last version.
				isLastVersionInfo.FilteringValues.Add("False");
				ShapeElement.FindDecorator(shape.Decorators, "IsLastVersionDecorator").AssociateVisibilityWith(shape.Store, isLastVersionInfo);

				AssociateNameDecorator(sender, "NameDecorator");

				AssociatedPropertyInfo versionInfo = new AssociatedPropertyInfo(ExternalComponent.VersionDomainPropertyId);
				// VersionDecorator displays the Version property as text, alongside the name bound
				// just above.
				ShapeElement.FindDecorator(shape.Decorators, "VersionDecorator").AssociateValueWith(shape.Store, versionInfo);
			}
		}

		internal static class AssociationLinkDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;

				// One propertyInfo variable is reused to bind the four text decorators to the
				// source and target role names and multiplicities, one property per decorator.
				AssociatedPropertyInfo propertyInfo = new AssociatedPropertyInfo(Association.SourceRoleNameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "SourceDecorator").AssociateValueWith(shape.Store, propertyInfo);

				propertyInfo = new AssociatedPropertyInfo(Association.TargetRoleNameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "TargetDecorator").AssociateValueWith(shape.Store, propertyInfo);

				propertyInfo = new AssociatedPropertyInfo(Association.SourceMultiplicityDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "SourceMultiplicityDecorator").AssociateValueWith(shape.Store, propertyInfo);

				propertyInfo = new AssociatedPropertyInfo(Association.TargetMultiplicityDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "TargetMultiplicityDecorator").AssociateValueWith(shape.Store, propertyInfo);
			}
		}

		internal static class ActionLinkDecoratorMap
		{
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				// Action links take their label from Action's own Name property id, not from
				// NamedElement's, so they do not use AssociateNameDecorator.
				AssociatedPropertyInfo propertyInfo = new AssociatedPropertyInfo(Action.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "NameDecorator").AssociateValueWith(shape.Store, propertyInfo);
			}
		}
	}
	#endregion // ComponentModelDiagram
	#endregion // Extensions
	
} // namespace ZalbeRia.Candle.SystemModel
