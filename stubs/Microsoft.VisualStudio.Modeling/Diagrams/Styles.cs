// Stand-in for the DSL modeling SDK (not served by any registry): style sets keep the pens, brushes and fonts a shape
// asks for; nothing is drawn here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Identifies a pen, brush or font of a style set.</summary>
	public sealed class StyleSetResourceId
	{
		public StyleSetResourceId(string resourceNamespace, string name)
		{
			Namespace = resourceNamespace ?? string.Empty;
			Name = name;
		}
		public string Namespace { get; private set; }
		public string Name { get; private set; }
		public override bool Equals(object obj)
		{
			StyleSetResourceId other = obj as StyleSetResourceId;
			return other != null && other.Namespace == Namespace && other.Name == Name;
		}
		public override int GetHashCode() { return (Namespace + "/" + Name).GetHashCode(); }
		public override string ToString() { return Namespace.Length == 0 ? Name : Namespace + "." + Name; }
	}

	public class PenSettings
	{
		public PenSettings() { Width = 0.01f; Color = Color.Black; DashStyle = DashStyle.Solid; }
		public Color Color { get; set; }
		public float Width { get; set; }
		public DashStyle DashStyle { get; set; }
	}

	public class BrushSettings
	{
		public BrushSettings() { Color = Color.White; }
		public Color Color { get; set; }
	}

	public class FontSettings
	{
		public FontSettings() { Size = 8f / 72f; Style = FontStyle.Regular; FaceName = "Tahoma"; }
		public string FaceName { get; set; }
		/// <summary>Size in inches.</summary>
		public float Size { get; set; }
		public FontStyle Style { get; set; }
	}

	/// <summary>The pens, brushes and fonts of a shape class (or of one shape).</summary>
	public class StyleSet
	{
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, FontSettings> fonts = new Dictionary<StyleSetResourceId, FontSettings>();

		public StyleSet() { }

		public StyleSet(StyleSet parent)
		{
			if (parent == null) return;
			foreach (var p in parent.pens) pens[p.Key] = p.Value;
			foreach (var b in parent.brushes) brushes[b.Key] = b.Value;
			foreach (var f in parent.fonts) fonts[f.Key] = f.Value;
		}

		/// <summary>
		/// The baseId argument is ignored in this stub, so the pen, brush or font holds only the
		/// given settings; in the DSL SDK the new resource is based on the one named by baseId.
		/// </summary>
		public void AddPen(StyleSetResourceId id, StyleSetResourceId baseId, PenSettings settings) { pens[id] = settings; }
		public void OverridePen(StyleSetResourceId id, PenSettings settings) { pens[id] = settings; }
		public void AddBrush(StyleSetResourceId id, StyleSetResourceId baseId, BrushSettings settings) { brushes[id] = settings; }
		public void OverrideBrush(StyleSetResourceId id, BrushSettings settings) { brushes[id] = settings; }
		public void AddFont(StyleSetResourceId id, StyleSetResourceId baseId, FontSettings settings) { fonts[id] = settings; }
		public void OverrideFont(StyleSetResourceId id, FontSettings settings) { fonts[id] = settings; }

		public PenSettings GetPenSettings(StyleSetResourceId id) { PenSettings s; return pens.TryGetValue(id, out s) ? s : null; }
		public BrushSettings GetBrushSettings(StyleSetResourceId id) { BrushSettings s; return brushes.TryGetValue(id, out s) ? s : null; }
		public FontSettings GetFontSettings(StyleSetResourceId id) { FontSettings s; return fonts.TryGetValue(id, out s) ? s : null; }
	}

	public static class DiagramPens
	{
		public static readonly StyleSetResourceId ShapeOutline = new StyleSetResourceId(string.Empty, "ShapeOutline");
		public static readonly StyleSetResourceId ConnectionLine = new StyleSetResourceId(string.Empty, "ConnectionLine");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
	}

	public static class DiagramBrushes
	{
		public static readonly StyleSetResourceId ShapeBackground = new StyleSetResourceId(string.Empty, "ShapeBackground");
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
		public static readonly StyleSetResourceId DiagramBackground = new StyleSetResourceId(string.Empty, "DiagramBackground");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
	}

	public static class DiagramFonts
	{
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
	}

	public static class ImageHelper
	{
		/// <summary>The image a resource object holds: an Image as is, an Icon as a bitmap, anything else null.</summary>
		public static Image GetImage(object imageObject)
		{
			Image image = imageObject as Image;
			if (image != null) return image;
			Icon icon = imageObject as Icon;
			return icon != null ? icon.ToBitmap() : null;
		}
	}

	/// <summary>The outline of a shape.</summary>
	public class ShapeGeometry
	{
		protected ShapeGeometry() { }
		internal ShapeGeometry(string name) { Name = name; }
		public string Name { get; private set; }
	}

	public static class ShapeGeometries
	{
		/// <summary>
		/// Each geometry here holds only a name and computes no outline, unlike the DSL SDK, whose
		/// geometries work out a shape's outline.
		/// </summary>
		public static readonly ShapeGeometry Rectangle = new ShapeGeometry("Rectangle");
		public static readonly ShapeGeometry RoundedRectangle = new ShapeGeometry("RoundedRectangle");
		public static readonly ShapeGeometry Ellipse = new ShapeGeometry("Ellipse");
		public static readonly ShapeGeometry Circle = new ShapeGeometry("Circle");
	}
}
