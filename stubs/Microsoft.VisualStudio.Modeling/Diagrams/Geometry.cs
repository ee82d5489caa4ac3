// Stand-in for the DSL modeling SDK (not served by any registry): geometry values of the diagram layer.
using System;
using System.Globalization;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A point in world units (inches).</summary>
	[Serializable]
	public struct PointD
	{
		public static readonly PointD Empty = new PointD(0, 0);
		private double x, y;

		public PointD(double x, double y) { this.x = x; this.y = y; }

		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }
		public bool IsEmpty { get { return x == 0 && y == 0; } }

		public static bool operator ==(PointD a, PointD b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(PointD a, PointD b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is PointD && (PointD)obj == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", x, y); }
	}

	/// <summary>A size in world units (inches).</summary>
	[Serializable]
	public struct SizeD
	{
		public static readonly SizeD Empty = new SizeD(0, 0);
		private double width, height;

		public SizeD(double width, double height) { this.width = width; this.height = height; }

		public double Width { get { return width; } set { width = value; } }
		public double Height { get { return height; } set { height = value; } }
		public bool IsEmpty { get { return width == 0 && height == 0; } }

		public static bool operator ==(SizeD a, SizeD b) { return a.width == b.width && a.height == b.height; }
		public static bool operator !=(SizeD a, SizeD b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is SizeD && (SizeD)obj == this; }
		public override int GetHashCode() { return width.GetHashCode() ^ (height.GetHashCode() << 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", width, height); }
	}

	/// <summary>A rectangle in world units (inches); serialized as "x, y, width, height".</summary>
	[Serializable]
	public struct RectangleD
	{
		public static readonly RectangleD Empty = new RectangleD(0, 0, 0, 0);
		private double x, y, width, height;

		public RectangleD(double x, double y, double width, double height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public RectangleD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height) { }

		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }
		public double Width { get { return width; } set { width = value; } }
		public double Height { get { return height; } set { height = value; } }
		public double Left { get { return x; } }
		public double Top { get { return y; } }
		public double Right { get { return x + width; } }
		public double Bottom { get { return y + height; } }
		public PointD Location { get { return new PointD(x, y); } set { x = value.X; y = value.Y; } }
		public SizeD Size { get { return new SizeD(width, height); } set { width = value.Width; height = value.Height; } }
		public PointD Center { get { return new PointD(x + width / 2, y + height / 2); } }
		public bool IsEmpty { get { return width == 0 && height == 0 && x == 0 && y == 0; } }

		public bool Contains(PointD p) { return p.X >= x && p.X <= Right && p.Y >= y && p.Y <= Bottom; }
		public void Offset(double dx, double dy) { x += dx; y += dy; }

		public static bool operator ==(RectangleD a, RectangleD b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(RectangleD a, RectangleD b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is RectangleD && (RectangleD)obj == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 1) ^ (width.GetHashCode() << 2) ^ (height.GetHashCode() << 3); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", x, y, width, height);
		}

		/// <summary>Reads the "x, y, width, height" form written by ToString.</summary>
		public static RectangleD Parse(string value)
		{
			string[] parts = value.Split(',');
			if (parts.Length != 4) throw new FormatException(value);
			double[] v = new double[4];
			for (int i = 0; i < 4; i++) v[i] = double.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
			return new RectangleD(v[0], v[1], v[2], v[3]);
		}
	}

	/// <summary>State passed to OnBoundsFixup.</summary>
	public enum BoundsFixupState
	{
		ViewFixup,
		Invalid,
		NeedsFixup
	}
}
