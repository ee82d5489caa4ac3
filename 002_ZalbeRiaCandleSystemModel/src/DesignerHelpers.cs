//------------------------------------------------------------------------------
// Small helpers the shapes and the diagram of the Candle designer call: shape sizing and
// arranging, opening generated code, drops on packages, the server explorer import (a Visual
// Studio host feature), the interface import service and the user's cancellation.
//------------------------------------------------------------------------------
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Thrown when the user cancels an action; the diagram neither handles nor reports it.
	/// </summary>
	[Serializable]
	public class CanceledByUser : Exception
	{
		public CanceledByUser()
			: base("Canceled by user")
		{
		}
	}

	/// <summary>
	/// Service (found through <see cref="ServiceLocator"/>) that imports operations from a dropped file into a layer.
	/// </summary>
	public interface IImportInterfaceHelper
	{
		/// <summary>Imports the operations of the file into the layer (or the given type); true when something was imported.</summary>
		bool ImportOperations(Layer layer, TypeWithOperations target, string fileName);
	}

	/// <summary>
	/// Sizes and arranges shapes.
	/// </summary>
	public static class ShapeHelper
	{
		/// <summary>Grows the shape so that its nested shapes fit in it, with a small margin.</summary>
		public static void ResizeToContent(NodeShape shape)
		{
			if (shape == null)
			{
				return;
			}
			RectangleD bounds = shape.AbsoluteBounds;
			double right = bounds.Right;
			double bottom = bounds.Bottom;
			foreach (ShapeElement child in shape.NestedChildShapes)
			{
				NodeShape node = child as NodeShape;
				if (node != null)
				{
					right = Math.Max(right, node.AbsoluteBounds.Right + 0.1);
					bottom = Math.Max(bottom, node.AbsoluteBounds.Bottom + 0.1);
				}
			}
			if (right > bounds.Right || bottom > bounds.Bottom)
			{
				shape.AbsoluteBounds = new RectangleD(bounds.X, bounds.Y, right - bounds.X, bottom - bounds.Y);
			}
		}

		/// <summary>
		/// Lays the shapes out in rows of <paramref name="columns"/> (0: one row) from
		/// <paramref name="offset"/> inside the parent, starting at row <paramref name="firstRow"/>,
		/// then resizes the parent to its content.
		/// </summary>
		public static void ArrangeChildShapes(NodeShape parent, IList<ShapeElement> shapes, int firstRow, int columns, PointD offset, double horizontalSpacing, double verticalSpacing)
		{
			if (parent == null || shapes == null)
			{
				return;
			}
			double x = parent.AbsoluteBounds.X + offset.X;
			double y = parent.AbsoluteBounds.Y + offset.Y;
			double rowHeight = 0;
			int column = 0;
			for (int row = 0; row < firstRow; row++)
			{
				y += verticalSpacing;
			}
			foreach (ShapeElement shape in shapes)
			{
				NodeShape node = shape as NodeShape;
				if (node == null)
				{
					continue;
				}
				if (columns > 0 && column == columns)
				{
					column = 0;
					x = parent.AbsoluteBounds.X + offset.X;
					y += rowHeight + verticalSpacing;
					rowHeight = 0;
				}
				RectangleD bounds = node.AbsoluteBounds;
				node.AbsoluteBounds = new RectangleD(x, y, bounds.Width, bounds.Height);
				x += bounds.Width + horizontalSpacing;
				rowHeight = Math.Max(rowHeight, bounds.Height);
				column++;
			}
			ResizeToContent(parent);
		}
	}

	/// <summary>
	/// Opens the code generated for a model element.
	/// </summary>
	public class Mapper
	{
		private static readonly Mapper instance = new Mapper();

		public static Mapper Instance
		{
			get { return instance; }
		}

		/// <summary>Opens the file of the element's code through the shell; nothing when no file is known.</summary>
		public void ShowCode(Guid id, string name, string fileName)
		{
			IShellHelper shellHelper = ServiceLocator.Instance.ShellHelper;
			if (shellHelper != null && !string.IsNullOrEmpty(fileName))
			{
				shellHelper.Navigate(fileName);
			}
		}
	}

	/// <summary>
	/// Drops on a package shape other than the server explorer's.
	/// </summary>
	public static class DragDropHelper
	{
		/// <summary>True when the drop was handled here; no other format is known, so the shape's own handling runs.</summary>
		public static bool OnDragDropOnPackage(PackageShape shape, DiagramDragEventArgs e)
		{
			return false;
		}

		/// <summary>True when the drag is handled here (see <see cref="OnDragDropOnPackage"/>).</summary>
		public static bool OnDragOverPackage(PackageShape shape, DiagramDragEventArgs e)
		{
			return false;
		}
	}

	/// <summary>
	/// Import of the tables and stored procedures dragged from Visual Studio's server explorer.
	/// The data source references are read by Visual Studio's data services, which only the host
	/// has: here nothing is recognised and nothing is imported.
	/// </summary>
	public static class ServerExplorerHelper
	{
		/// <summary>Clipboard format of the server explorer's data source references.</summary>
		public const string DataSourceReferenceFormat = "CF_DSREF";

		public static bool ContainsTable(IDataObject data)
		{
			return false;
		}

		public static bool ContainsStoredProcedures(IDataObject data)
		{
			return false;
		}

		public static bool ImportTables(Package package, IServiceProvider serviceProvider, IDataObject data)
		{
			return false;
		}

		public static bool ImportStoredProcedures(Package package, IServiceProvider serviceProvider, IDataObject data)
		{
			return false;
		}
	}
}
