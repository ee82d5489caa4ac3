// Stand-in for the DSL modeling SDK (not served by any registry): document views and the selection they hold. In
// Visual Studio the view draws the diagram; here it only keeps the diagram and what is selected in it.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>A view on a modeling document; keeps its selection.</summary>
	public abstract class ModelingDocView
	{
		private readonly ModelingDocData docData;
		private readonly IServiceProvider serviceProvider;
		private ICollection selection = new object[0];

		protected ModelingDocView(ModelingDocData docData, IServiceProvider serviceProvider)
		{
			this.docData = docData;
			this.serviceProvider = serviceProvider;
		}

		public ModelingDocData DocData { get { return docData; } }
		public IServiceProvider ServiceProvider { get { return serviceProvider; } }

		public virtual ICollection GetSelectedComponents()
		{
			return selection;
		}

		public virtual void SetSelectedComponents(ICollection components)
		{
			selection = components ?? new object[0];
		}

		public int SelectionCount { get { return GetSelectedComponents().Count; } }

		public object PrimarySelection
		{
			get
			{
				foreach (object o in GetSelectedComponents()) return o;
				return null;
			}
		}

		/// <summary>Creates the view's content (the diagram for a diagram view).</summary>
		protected virtual bool LoadView()
		{
			return true;
		}

		/// <summary>Host entry: loads the view once its document is loaded.</summary>
		public bool Initialize()
		{
			return LoadView();
		}
	}

	/// <summary>A view showing a diagram: the selection is the selected shapes, or the diagram when none is.</summary>
	public abstract class DiagramDocView : ModelingDocView
	{
		private readonly DiagramView designer = new DiagramView();

		protected DiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		public Diagram Diagram
		{
			get { return designer.Diagram; }
			set { designer.Diagram = value; }
		}

		public DiagramView CurrentDesigner { get { return designer; } }

		public override ICollection GetSelectedComponents()
		{
			List<object> selected = new List<object>();
			foreach (DiagramItem item in designer.Selection)
			{
				selected.Add(item.Shape);
			}
			if (selected.Count == 0 && Diagram != null)
			{
				selected.Add(Diagram);
			}
			return selected;
		}

		public override void SetSelectedComponents(ICollection components)
		{
			designer.Selection.Clear();
			if (components == null) return;
			foreach (object o in components)
			{
				ShapeElement shape = o as ShapeElement;
				if (shape != null && !(shape is Diagram)) designer.Selection.Add(new DiagramItem(shape));
			}
		}

		/// <summary>Shows the wait cursor in Visual Studio; nothing to do here.</summary>
		public void BeginLongOperation()
		{
		}
	}
}
