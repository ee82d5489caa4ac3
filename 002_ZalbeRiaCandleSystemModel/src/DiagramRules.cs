//------------------------------------------------------------------------------
// The diagram rules of the Candle designer that CandleDomainModel (GetGeneratedDomainModelTypes,
// Enable/DisableDiagramRules) and ComponentModelDiagramBase (compartment item events) name:
// shapes are added for new elements and links, decorators and compartments are redrawn when
// what they show changes, connectors follow their links' role players.
//------------------------------------------------------------------------------
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Adds the shape of a new element under the shape of the element that embeds it, and the
	/// connector of a new link on the diagram of its ends (the shape map of ComponentModelDiagramBase.CreateChildShape).
	/// </summary>
	[RuleOn(typeof(SoftwareComponent), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(BinaryComponent), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ExternalComponent), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ExternalPublicPort), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(AbstractLayer), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(LayerPackage), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Package), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Entity), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Enumeration), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassImplementation), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ServiceContract), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Scenario), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(UIView), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Association), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Action), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(AssemblyReferencesAssemblies), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Implementation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ExternalServiceReference), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ScenarioUsesContracts), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassUsesOperations), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(DataLayerReferencesExternalComponent), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(EntityHasSubClasses), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed partial class FixUpDiagram : AddRule
	{
		// Runs at top-level commit for each element and link type listed above. It finds the
		// element whose shape should hold the new shape or connector, then hands both to
		// Diagram.FixUpDiagram.
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			ModelElement childElement = e.ModelElement;
			// An element added and then deleted in the same transaction is still reported at
			// commit; returning here makes no shape for it.
			if (childElement.IsDeleted)
			{
				return;
			}
			// Example: a new Entity gets the element that embeds it. A new Association gets its
			// first end, but only if both ends already have shapes.
			ModelElement parentElement = childElement is ElementLink
				? GetParentForRelationship((ElementLink)childElement)
				: DomainClassInfo.FindEmbeddingElement(childElement);
			// Null means the element has no embedding element, or the link's ends lack shapes;
			// then no shape or connector is added.
			if (parentElement != null)
			{
				Diagram.FixUpDiagram(parentElement, childElement);
			}
		}

		/// <summary>The first end of the link that has a shape; the connector goes on that shape's diagram.</summary>
		private static ModelElement GetParentForRelationship(ElementLink elementLink)
		{
			ReadOnlyCollection<ModelElement> ends = elementLink.LinkedElements;
			// A link needs exactly two ends, and both must be shown. Example: if ends[0] and
			// ends[1] both have shapes, the result is ends[0]; if either has none, the result is
			// null.
			if (ends.Count != 2 || PresentationViewsSubject.GetPresentation(ends[1]).Count == 0)
			{
				return null;
			}
			return PresentationViewsSubject.GetPresentation(ends[0]).Count > 0 ? ends[0] : null;
		}
	}

	/// <summary>
	/// Redraws the shapes of an element whose displayed property changed (their decorators show it).
	/// </summary>
	[RuleOn(typeof(NamedElement), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class DecoratorPropertyChanged : ChangeRule
	{
		/// <summary>
		/// Fires for a change to any property of any NamedElement subtype, not just its name, so
		/// every shape of the element is redrawn.
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			if (e.ModelElement.IsDeleted)
			{
				return;
			}
			foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(e.ModelElement))
			{
				ShapeElement shape = presentation as ShapeElement;
				if (shape != null)
				{
					// Repainting makes the decorators read the element's current property values.
					shape.Invalidate();
				}
			}
		}
	}

	/// <summary>
	/// Moves the connector of a link to the shapes of its new role players; deletes it when they have none.
	/// </summary>
	[RuleOn(typeof(Association), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Action), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(AssemblyReferencesAssemblies), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Implementation), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ExternalServiceReference), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ScenarioUsesContracts), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassUsesOperations), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(DataLayerReferencesExternalComponent), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(EntityHasSubClasses), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule
	{
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// A link can be shown by several connectors, and each is re-fitted on its own.
			foreach (PresentationViewsSubject link in PresentationViewsSubject.GetLinksToPresentation(e.ElementLink))
			{
				BinaryLinkShape connector = link.Presentation as BinaryLinkShape;
				// Presentations that are not binary connectors, or that lie on a diagram that is
				// not a ComponentModelDiagramBase, are left alone.
				ComponentModelDiagramBase diagram = connector != null ? connector.Diagram as ComponentModelDiagramBase : null;
				if (diagram == null)
				{
					continue;
				}
				NodeShape newSource = null;
				NodeShape newTarget = null;
				// With no new role player, newSource and newTarget stay null and the connector is
				// deleted just below.
				if (e.NewRolePlayer != null)
				{
					diagram.GetSourceAndTargetForConnector(connector, out newSource, out newTarget);
				}
				// A connector with an end that has no shape cannot be drawn, so it is removed. The
				// loop continues because the deleted connector must not be touched further.
				if (newSource == null || newTarget == null)
				{
					connector.Delete();
					continue;
				}
				// Only an end that actually changed is assigned.
				if (!object.Equals(newSource, connector.FromShape))
				{
					connector.FromShape = newSource;
				}
				if (!object.Equals(newTarget, connector.ToShape))
				{
					connector.ToShape = newTarget;
				}
			}
		}
	}

	/// <summary>
	/// Redraws the compartment shapes of the element that owns a compartment item (properties of
	/// entities, operations of classes and contracts, values of enumerations); shared by the
	/// compartment rules below and by ComponentModelDiagramBase's store events.
	/// </summary>
	internal static class CompartmentItemRefresh
	{
		/// <summary>
		/// Finds the element that owns a compartment item. For a link, that is its first role
		/// player; for an element, it is the element that embeds it. Example: a changed Property
		/// leads to the Entity that embeds it, whose compartment shapes are then redrawn.
		/// </summary>
		internal static void Refresh(ModelElement item)
		{
			// A deleted item has no owner to look up, so nothing is redrawn.
			if (item == null || item.IsDeleted)
			{
				return;
			}
			ElementLink link = item as ElementLink;
			RefreshOwner(link != null ? (link.LinkedElements.Count > 0 ? link.LinkedElements[0] : null) : DomainClassInfo.FindEmbeddingElement(item));
		}

		/// <summary>
		/// Only CompartmentShape presentations are redrawn; other shapes of the owner are left as
		/// they are.
		/// </summary>
		internal static void RefreshOwner(ModelElement owner)
		{
			if (owner == null || owner.IsDeleted)
			{
				return;
			}
			foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(owner))
			{
				CompartmentShape shape = presentation as CompartmentShape;
				if (shape != null)
				{
					shape.Invalidate(true);
				}
			}
		}
	}

	/// <summary>
	/// The three embedding links whose targets are listed in compartments: entity properties,
	/// operations and enumeration values.
	/// </summary>
	[RuleOn(typeof(EntityHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(TypeWithOperationsHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EnumHasValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemAddRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			ElementAdded(e, false);
		}

		/// <summary>
		/// Static, so it can be called without a rule instance. The added link's first role player
		/// is the owner whose compartments are redrawn.
		/// </summary>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			CompartmentItemRefresh.Refresh(e.ModelElement);
		}
	}

	[RuleOn(typeof(EntityHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(TypeWithOperationsHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EnumHasValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ElementDeleted(e, false);
		}

		/// <summary>
		/// Static, like the other compartment overloads, so it can be called without a rule
		/// instance.
		/// </summary>
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// The link is gone; its owner end still is.
			ElementLink link = e.ModelElement as ElementLink;
			// Refresh cannot be used here, because it returns at once for a deleted item, so the
			// owner is read from the link directly.
			if (link != null && link.LinkedElements.Count > 0)
			{
				CompartmentItemRefresh.RefreshOwner(link.LinkedElements[0]);
			}
		}
	}

	/// <summary>
	/// These rules fire on the compartment items themselves, not on their links, so that renaming
	/// or retyping an item also redraws its list.
	/// </summary>
	[RuleOn(typeof(Property), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(Operation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EnumValue), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ElementPropertyChanged(e, false);
		}

		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// Example: renaming an Operation makes Refresh find its embedding class or contract,
			// and that element's compartment shapes are invalidated.
			CompartmentItemRefresh.Refresh(e.ModelElement);
		}
	}

	[RuleOn(typeof(EntityHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(TypeWithOperationsHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EnumHasValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			RolePlayerChanged(e, false);
		}

		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// Refresh reads the link's first role player after the change, so the owner the item
			// now belongs to is redrawn.
			CompartmentItemRefresh.Refresh(e.ElementLink);
		}
	}

	[RuleOn(typeof(EntityHasProperties), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(TypeWithOperationsHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(EnumHasValues), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// <summary>
		/// Fires when items are reordered within their owner, so the compartment shows the new
		/// order.
		/// </summary>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			RolePlayerPositionChanged(e, false);
		}

		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// SourceElement is the element whose ordered list of links changed, which here is the
			// owner of the items.
			CompartmentItemRefresh.RefreshOwner(e.SourceElement);
		}
	}
}
