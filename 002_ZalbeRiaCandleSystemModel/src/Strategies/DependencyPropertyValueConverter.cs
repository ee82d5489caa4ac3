/*
 * Lets a property grid or serializer turn text into a DependencyPropertyValue and back: an
 * incoming string becomes the Value of a new DependencyPropertyValue, an outgoing value becomes
 * its ToString() text, and every other type is left to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ZalbeRia.Candle.SystemModel.Strategies
{
	/// <summary>
	/// Converts a <see cref="DependencyPropertyValue"/> to and from its string form.
	/// </summary>
	public class DependencyPropertyValueConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s != null)
			{
				DependencyPropertyValue result = new DependencyPropertyValue();
				result.Value = s;
				return result;
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// A null value converts to null rather than an empty string; otherwise the text is
				// whatever the value's ToString() returns.
				return value == null ? null : value.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
