// Stand-in for the DSL modeling SDK (not served by any registry): views, selection, hit tests, mouse and connect
// actions. Visual Studio drives them from its designer; here they only keep state, and a connect action can be run
// from code (Connect) with the shapes a user would have picked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A shape (or a field of it) as an item of a view.</summary>
	public class DiagramItem
	{
		public DiagramItem(ShapeElement shape) { Shape = shape; }
		public DiagramItem(PresentationElement shape) : this(shape as ShapeElement) { }
		public DiagramItem(ShapeElement shape, ShapeField field) { Shape = shape; Field = field; }

		public ShapeElement Shape { get; private set; }
		public ShapeField Field { get; private set; }

		public override bool Equals(object obj)
		{
			DiagramItem other = obj as DiagramItem;
			return other != null && other.Shape == Shape && other.Field == Field;
		}
		public override int GetHashCode() { return Shape == null ? 0 : Shape.GetHashCode(); }
	}

	/// <summary>The selected items of a view.</summary>
	public class SelectedShapesCollection : IEnumerable
	{
		private readonly List<DiagramItem> items = new List<DiagramItem>();

		public int Count { get { return items.Count; } }
		public DiagramItem PrimaryItem { get { return items.Count > 0 ? items[0] : null; } }
		public void Add(DiagramItem item) { if (item != null && !items.Contains(item)) items.Add(item); }
		public void Remove(DiagramItem item) { items.Remove(item); }
		public bool Contains(DiagramItem item) { return items.Contains(item); }
		public void Clear() { items.Clear(); }
		public void Set(DiagramItem item) { items.Clear(); Add(item); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>The drawing surface of a view: its selection and active mouse action.</summary>
	public class DiagramClientView
	{
		private readonly DiagramView view;
		private MouseAction activeMouseAction;

		public DiagramClientView(DiagramView view) { this.view = view; }

		public DiagramView DiagramView { get { return view; } }
		public Diagram Diagram { get { return view.Diagram; } }
		public SelectedShapesCollection Selection { get { return view.Selection; } }

		public MouseAction ActiveMouseAction
		{
			get { return activeMouseAction; }
			set
			{
				if (activeMouseAction == value) return;
				MouseAction old = activeMouseAction;
				activeMouseAction = value;
				if (old != null) old.Deactivate(this);
			}
		}
	}

	/// <summary>A view of a diagram: selection, client view, and the toolbox of the host.</summary>
	public class DiagramView
	{
		private readonly SelectedShapesCollection selection = new SelectedShapesCollection();
		private readonly DiagramClientView clientView;
		private Diagram diagram;

		public DiagramView() { clientView = new DiagramClientView(this); }

		public Diagram Diagram
		{
			get { return diagram; }
			set
			{
				if (diagram != null && diagram.ActiveDiagramView == this) diagram.ActiveDiagramView = null;
				diagram = value;
				selection.Clear();
				if (diagram != null) diagram.ActiveDiagramView = this;
			}
		}

		public DiagramClientView DiagramClientView { get { return clientView; } }
		public SelectedShapesCollection Selection { get { return selection; } }

		/// <summary>The toolbox service of the host, if any.</summary>
		public IToolboxService Toolbox { get; set; }

		/// <summary>True when the toolbox item selected in the host carries that filter string.</summary>
		public bool SelectedToolboxItemSupportsFilterString(string filterString)
		{
			ToolboxItem item = Toolbox != null ? Toolbox.GetSelectedToolboxItem() : null;
			if (item == null || item.Filter == null) return false;
			foreach (object o in item.Filter)
			{
				ToolboxItemFilterAttribute filter = o as ToolboxItemFilterAttribute;
				if (filter != null && filter.FilterString == filterString) return true;
			}
			return false;
		}
	}

	/// <summary>What a hit test found.</summary>
	public class DiagramHitTestInfo
	{
		public DiagramHitTestInfo(DiagramClientView view) { DiagramClientView = view; }
		public DiagramClientView DiagramClientView { get; private set; }
		public DiagramItem HitDiagramItem { get; set; }
	}

	public class DiagramEventArgs : EventArgs
	{
		public DiagramEventArgs(DiagramClientView view) { DiagramClientView = view; }
		public DiagramClientView DiagramClientView { get; private set; }
	}

	public class DiagramItemEventArgs : DiagramEventArgs
	{
		public DiagramItemEventArgs(DiagramClientView view, DiagramItem item) : base(view) { DiagramItem = item; }
		public DiagramItem DiagramItem { get; private set; }
	}

	public class DiagramPointEventArgs : DiagramItemEventArgs
	{
		public DiagramPointEventArgs(DiagramClientView view, DiagramItem item, PointD mousePosition) : base(view, item) { MousePosition = mousePosition; }
		public PointD MousePosition { get; private set; }
	}

	/// <summary>A drag over or drop on a shape: the dragged data and the effect chosen.</summary>
	public class DiagramDragEventArgs : DiagramPointEventArgs
	{
		public DiagramDragEventArgs(DiagramClientView view, DiagramItem item, PointD mousePosition, IDataObject data)
			: base(view, item, mousePosition) { Data = data; }
		public IDataObject Data { get; private set; }
		public DragDropEffects Effect { get; set; }
	}

	/// <summary>Feedback drawn while connecting; nothing here.</summary>
	public class PaintFeedbackArgs : EventArgs
	{
	}

	/// <summary>A mode of the mouse on a view (select, connect...).</summary>
	public abstract class MouseAction : IDisposable
	{
		public delegate void MouseActionDeactivatedEventHandler(object sender, DiagramEventArgs e);

		protected MouseAction(Diagram diagram) { Diagram = diagram; }

		public Diagram Diagram { get; private set; }

		public event MouseActionDeactivatedEventHandler MouseActionDeactivated;

		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			return currentCursor;
		}

		internal void Deactivate(DiagramClientView view)
		{
			OnMouseActionDeactivated(new DiagramEventArgs(view));
		}

		protected virtual void OnMouseActionDeactivated(DiagramEventArgs e)
		{
			MouseActionDeactivatedEventHandler handler = MouseActionDeactivated;
			if (handler != null) handler(this, e);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>Connects two shapes with the first connection type that accepts them.</summary>
	public class ConnectAction : MouseAction
	{
		public ConnectAction(Diagram diagram, bool autoActivate) : base(diagram) { }

		/// <summary>The shape the connection starts from, while connecting.</summary>
		public ShapeElement MouseDownHitShape { get; protected set; }

		protected virtual ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return new ConnectionType[0];
		}

		/// <summary>What the user does with the mouse: creates the connection in a transaction; false when no type accepts.</summary>
		public bool Connect(ShapeElement source, ShapeElement target)
		{
			MouseDownHitShape = source;
			try
			{
				foreach (ConnectionType type in GetConnectionTypes(source, target))
				{
					string warning = string.Empty;
					if (type.IsValidSourceAndTarget(source, target) && type.CanCreateConnection(source, target, ref warning))
					{
						using (Transaction t = Diagram.Store.TransactionManager.BeginTransaction("Connect"))
						{
							type.CreateConnection(source, target, new PaintFeedbackArgs());
							t.Commit();
						}
						return true;
					}
				}
				return false;
			}
			finally
			{
				MouseDownHitShape = null;
			}
		}
	}

	/// <summary>A kind of connection a connect action can create.</summary>
	public abstract class ConnectionType
	{
		protected ConnectionType() { }

		public virtual bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return true;
		}

		public virtual bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
		{
			return true;
		}

		public virtual void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
		{
		}
	}

	/// <summary>A compartment (list) of a compartment shape.</summary>
	public abstract class CompartmentDescription
	{
		protected CompartmentDescription(string name, string title)
		{
			Name = name; Title = title;
		}
		public string Name { get; private set; }
		public string Title { get; private set; }
	}

	public class ElementListCompartmentDescription : CompartmentDescription
	{
		public ElementListCompartmentDescription(string name, string title, System.Drawing.Color titleFillColor, bool allowCustomTitleFillColor,
			System.Drawing.Color compartmentFillColor, bool allowCustomCompartmentFillColor, FontSettings titleFontSettings,
			FontSettings itemFontSettings, bool isDefaultCollapsed)
			: base(name, title)
		{
			TitleFillColor = titleFillColor;
			CompartmentFillColor = compartmentFillColor;
			IsDefaultCollapsed = isDefaultCollapsed;
		}
		public System.Drawing.Color TitleFillColor { get; private set; }
		public System.Drawing.Color CompartmentFillColor { get; private set; }
		public bool IsDefaultCollapsed { get; private set; }
	}

	/// <summary>Gets the elements listed in a compartment, from the element shown by the shape.</summary>
	public delegate IList ElementListGetter(ModelElement element);

	public abstract class CompartmentMapping
	{
		protected CompartmentMapping(string compartmentId) { CompartmentId = compartmentId; }
		public string CompartmentId { get; private set; }
	}

	/// <summary>Which elements a compartment lists and which property names them.</summary>
	public class ElementListCompartmentMapping : CompartmentMapping
	{
		private readonly ElementListGetter getter;

		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid domainClassId, ElementListGetter elementListGetter,
			Delegate sortComparison, Delegate filterCallback, Delegate stringGetter)
			: base(compartmentId)
		{
			DisplayPropertyId = displayPropertyId;
			DomainClassId = domainClassId;
			getter = elementListGetter;
		}

		public Guid DisplayPropertyId { get; private set; }
		public Guid DomainClassId { get; private set; }

		/// <summary>The elements listed for that element.</summary>
		public IList GetElements(ModelElement element) { return getter != null ? getter(element) : new object[0]; }
	}
}
