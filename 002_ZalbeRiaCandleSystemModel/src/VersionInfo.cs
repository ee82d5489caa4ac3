/*
 * Holds a four-part version and maps it to and from "major.minor.build.revision" text, which
 * VersionInfoConverter uses in both directions. Parsing goes through System.Version, and
 * comparison, equality and hashing all work on the formatted string, so instances with equal parts
 * are equal and hash alike.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Version of a model, a component or an assembly ("1.0.0.0"); read and written as a string
	/// through its type converter.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(VersionInfoConverter))]
	public class VersionInfo : IComparable<VersionInfo>
	{
		public VersionInfo() : this(1, 0, 0, 0) { }

		public VersionInfo(int major, int minor, int build, int revision)
		{
			Major = major; Minor = minor; Build = build; Revision = revision;
		}

		public VersionInfo(string version)
		{
			Version v = new Version(version);
			Major = v.Major; Minor = v.Minor; Build = Math.Max(v.Build, 0); Revision = Math.Max(v.Revision, 0);
		}

		public int Major { get; set; }
		public int Minor { get; set; }
		public int Build { get; set; }
		public int Revision { get; set; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
		}

		public int CompareTo(VersionInfo other)
		{
			return other == null ? 1 : new Version(ToString()).CompareTo(new Version(other.ToString()));
		}

		public override bool Equals(object obj)
		{
			VersionInfo other = obj as VersionInfo;
			return other != null && CompareTo(other) == 0;
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}
	}

	/// <summary>String form of a <see cref="VersionInfo"/>.</summary>
	public class VersionInfoConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			return s != null ? new VersionInfo(s) : base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A null value skips the string path and goes to the base converter.
			return destinationType == typeof(string) && value != null ? value.ToString() : base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
