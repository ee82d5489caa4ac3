// Stand-in for the DSL modeling SDK (not served by any registry): shape fields and decorators keep their settings only;
// the designer that would draw them is Visual Studio's.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A named part of a shape (text, image, button).</summary>
	public abstract class ShapeField
	{
		private readonly AnchoringBehavior anchoringBehavior = new AnchoringBehavior();

		protected ShapeField(string fieldName)
		{
			Name = fieldName;
			DefaultVisibility = true;
			DefaultSelectable = true;
			DefaultFocusable = false;
		}

		public string Name { get; private set; }
		public bool DefaultFocusable { get; set; }
		public bool DefaultSelectable { get; set; }
		public bool DefaultVisibility { get; set; }
		public AccessibleStates DefaultAccessibleState { get; set; }
		public AnchoringBehavior AnchoringBehavior { get { return anchoringBehavior; } }
	}

	/// <summary>How a field or a child shape is pinned to the edges of its parent.</summary>
	public class AnchoringBehavior
	{
		public enum Edge { Left, Top, Right, Bottom }

		/// <summary>One anchor: the edge of this item, the target (null for the parent) and its edge, and the offset.</summary>
		public sealed class Anchor
		{
			internal Anchor(Edge edge, ShapeElement target, Edge targetEdge, double offset)
			{
				SourceEdge = edge; Target = target; TargetEdge = targetEdge; Offset = offset;
			}
			public Edge SourceEdge { get; private set; }
			public ShapeElement Target { get; private set; }
			public Edge TargetEdge { get; private set; }
			public double Offset { get; private set; }
		}

		private readonly Dictionary<Edge, Anchor> anchors = new Dictionary<Edge, Anchor>();

		public double MinimumWidthInCharacters { get; set; }
		public double MinimumHeightInLines { get; set; }
		public IDictionary<Edge, Anchor> Anchors { get { return anchors; } }

		public void Clear() { anchors.Clear(); }
		public void SetTopAnchor(Edge edge, double offset) { Set(Edge.Top, null, edge, offset); }
		public void SetTopAnchor(ShapeElement target, Edge edge, double offset) { Set(Edge.Top, target, edge, offset); }
		public void SetBottomAnchor(Edge edge, double offset) { Set(Edge.Bottom, null, edge, offset); }
		public void SetBottomAnchor(ShapeElement target, Edge edge, double offset) { Set(Edge.Bottom, target, edge, offset); }
		public void SetLeftAnchor(Edge edge, double offset) { Set(Edge.Left, null, edge, offset); }
		public void SetLeftAnchor(ShapeElement target, Edge edge, double offset) { Set(Edge.Left, target, edge, offset); }
		public void SetRightAnchor(Edge edge, double offset) { Set(Edge.Right, null, edge, offset); }
		public void SetRightAnchor(ShapeElement target, Edge edge, double offset) { Set(Edge.Right, target, edge, offset); }

		private void Set(Edge source, ShapeElement target, Edge targetEdge, double offset)
		{
			anchors[source] = new Anchor(source, target, targetEdge, offset);
		}
	}

	public class TextField : ShapeField
	{
		public TextField(string fieldName) : base(fieldName) { DefaultText = string.Empty; }
		public string DefaultText { get; set; }
		public bool DefaultAutoSize { get; set; }
		public bool DefaultMultipleLine { get; set; }
		public StyleSetResourceId DefaultFontId { get; set; }
	}

	public class ImageField : ShapeField
	{
		public ImageField(string fieldName) : base(fieldName) { }
		public ImageField(string fieldName, Image defaultImage) : base(fieldName) { DefaultImage = defaultImage; }
		public Image DefaultImage { get; set; }
	}

	public class ToggleButtonField : ShapeField
	{
		public ToggleButtonField(string fieldName) : base(fieldName) { }
	}

	/// <summary>The expand/collapse chevron of a shape.</summary>
	public class ChevronButtonField : ToggleButtonField
	{
		public ChevronButtonField(string fieldName) : base(fieldName) { }
	}

	public enum ShapeDecoratorPosition
	{
		InnerTopLeft, InnerTopCenter, InnerTopRight,
		InnerMiddleLeft, InnerMiddleRight,
		InnerBottomLeft, InnerBottomCenter, InnerBottomRight,
		Center, OuterTopCenter
	}

	public enum ConnectorDecoratorPosition
	{
		SourceTop, SourceBottom, CenterTop, CenterBottom, TargetTop, TargetBottom
	}

	/// <summary>Names the domain property a decorator shows, or whose values make it visible.</summary>
	public class AssociatedPropertyInfo
	{
		private readonly List<string> filteringValues = new List<string>();

		public AssociatedPropertyInfo(Guid propertyId) { PropertyId = propertyId; }

		public Guid PropertyId { get; private set; }
		/// <summary>Property values (as strings) for which a visibility-associated decorator is shown.</summary>
		public IList<string> FilteringValues { get { return filteringValues; } }
	}

	/// <summary>Places a shape field on a shape or connector.</summary>
	public abstract class Decorator
	{
		protected Decorator(ShapeField field, PointD offset)
		{
			Field = field;
			Offset = offset;
		}

		public ShapeField Field { get; private set; }
		public PointD Offset { get; private set; }
		public AssociatedPropertyInfo ValuePropertyInfo { get; private set; }
		public AssociatedPropertyInfo VisibilityPropertyInfo { get; private set; }

		/// <summary>True for decorators drawn by a hosted child shape (outside decorators); none here.</summary>
		public virtual bool RequiresHost { get { return false; } }
		public virtual void ConfigureHostShape(ShapeElement parentShape) { }
		public virtual ShapeElement GetHostShape(ShapeElement parentShape) { return null; }
		public virtual void RepositionHostShape(ShapeElement hostShape) { }

		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo) { ValuePropertyInfo = propertyInfo; }
		public void AssociateVisibilityWith(Store store, AssociatedPropertyInfo propertyInfo) { VisibilityPropertyInfo = propertyInfo; }
	}

	public class ShapeDecorator : Decorator
	{
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset) : base(field, offset) { Position = position; }
		public ShapeDecoratorPosition Position { get; private set; }
	}

	public class ConnectorDecorator : Decorator
	{
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset) : base(field, offset) { Position = position; }
		public ConnectorDecoratorPosition Position { get; private set; }
	}

	/// <summary>The decorator of a chevron: toggles the expanded state of its shape.</summary>
	public class ExpandCollapseDecorator : ShapeDecorator
	{
		public ExpandCollapseDecorator(Store store, ToggleButtonField field, ShapeDecoratorPosition position, PointD offset)
			: base(field, position, offset) { }
	}

	/// <summary>The end decoration of a link (arrow heads).</summary>
	public class LinkDecorator
	{
		private LinkDecorator(string name) { Name = name; }
		public string Name { get; private set; }
		public static readonly LinkDecorator DecoratorFilledArrow = new LinkDecorator("FilledArrow");
		public static readonly LinkDecorator DecoratorEmptyArrow = new LinkDecorator("EmptyArrow");
		public static readonly LinkDecorator DecoratorHollowArrow = new LinkDecorator("HollowArrow");
		public override string ToString() { return Name; }
	}
}
