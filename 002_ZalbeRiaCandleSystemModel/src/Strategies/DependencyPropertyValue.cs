using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using System.Globalization;
using System.ComponentModel;
using TypeConverter=System.ComponentModel.TypeConverter;

namespace ZalbeRia.Candle.SystemModel.Strategies
{
	[TypeConverter(typeof(DependencyPropertyValueConverter))]
	public class DependencyPropertyValue
	{
		/// <summary>
		/// Holds the raw string from deserialization; property stays null until SetValue or the
		/// first GetValue, after which internalValue holds the typed value.
		/// </summary>
		private string valueAsString;
		private object internalValue;
		private IDependencyProperty property;

		public string Value
		{
			get { return valueAsString; }
			set { valueAsString = value; }
		}

		internal void SetValue(IDependencyProperty property, object value)
		{
			this.property = property;
			this.internalValue = value;
		}

		internal T GetValue<T>(IDependencyProperty property)
		{
			// special case: 
			// if property has not been set yet but a value was deseriaized from a string, 
			// we can determine the actual value only when the actual property is known...
			if (this.property == null)
			{
				// convert from string, implies that property is null and valueAsString exists
				internalValue = GetValue<T>(property, valueAsString);
			}

			// store property for future reference
			this.property = property;

			// After the first call the converted value is cached; later Value changes or another
			// property are not reapplied, and a T other than the stored type throws
			// InvalidCastException.
			return (T)internalValue;
		}

		/// <summary>Convert a string against a particular <see cref="IDependencyProperty"/>!</summary>
		/// <param name="input">string value to convert</param>
		public object GetValue<T>(IDependencyProperty property, string input)
		{
			// A null input gives default(T), e.g. 0 for int.
			if (input == null)
				return default(T);

			// type change of null values results in default values of target type
			try
			{
				Type type = property.PropertyType;

				// handle particular types explicitly
				if (type == typeof(int))
				{
					int result;
					// Invariant culture, integer style only: "42" gives 42, while "1,000" fails
					// and ends in default(T).
					if (int.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
						return result;
				}
				else if (type == typeof(string))
				{
					return input;
				}
				else if (type == typeof(bool))
				{
					// The lowercase forms ToString writes hit the switch; anything else goes to
					// bool.TryParse, which also accepts "True".
					switch (input)
					{
					case ("true"):
						return true;
					case ("false"):
						return false;
					default:
						{
							bool result;
							if (bool.TryParse(input, out result))
								return result;
							break;
						}
					}
				}
				else
				{
					// first try using custom type converter
					System.Type converterType = property.TypeConverter;
					// A converter declared on the property wins over the one registered for its
					// type; it must convert both ways, as ToString does, so values round-trip.
					TypeConverter converter = converterType != null ?
						(TypeConverter)Activator.CreateInstance(converterType) :
						TypeDescriptor.GetConverter(property.PropertyType);
					if (converter != null && converter.CanConvertFrom(typeof(string)) && converter.CanConvertTo(typeof(string)))
					{
						return (T)converter.ConvertFromInvariantString(input);
					}

					// if that fails, try deserializing
					{
						T result;
						if (SerializationUtilities.TryGetValueFromBinaryForm<T>(input, out result))
							return result;
					}
				}
			}
			catch
			{
			}

			// fall-back
			return default(T);
		}

		public override string ToString()
		{
			// Until a property is known, the raw string is returned unchanged.
			if (property == null)
			{
				return valueAsString;
			}

			Type type = property.PropertyType;
			if (type == typeof(int))
			{
				return ((int)internalValue).ToString(CultureInfo.InvariantCulture);
			}
			else if (type == typeof(bool))
			{
				return (bool)internalValue ? "true" : "false";
			}
			if (type == typeof(string))
			{
				// CLR nulls are treated as empty string, for usability
				if (internalValue == null)
					return string.Empty;
				return internalValue.ToString();
			}

			if (internalValue == null)
				return null;

			System.Type converterType = property.TypeConverter;
			TypeConverter converter = converterType != null ?
				(TypeConverter)Activator.CreateInstance(converterType) :
				TypeDescriptor.GetConverter(property.PropertyType);

			// first try using custom type converter
			if (converter != null && converter.CanConvertFrom(typeof(string)) && converter.CanConvertTo(typeof(string)))
			{
				return converter.ConvertToInvariantString(internalValue);
			}

			// if that fails, try serializing value
			try
			{
				using (MemoryStream s = new MemoryStream())
				{
					// if the value is an XmlDocument, we need to save using the built-in mechanisms, so that the
					// instantiated XmlDocument can negotiate a descent format that can be deserialized in a decent time.
					if (internalValue is XmlDocument)
					{
						// Disposing the writer flushes it and closes s; ToArray still works on a
						// closed MemoryStream.
						using (var writer = new System.IO.StreamWriter(s, Encoding.UTF8))
						{
							((XmlDocument)internalValue).Save(writer);
						}
					}
					else
					{
						// Otherwise it should be a value that we can serialize and deserialize using a binary formatter.
						new BinaryFormatter().Serialize(s, internalValue);
					}
					return Convert.ToBase64String(s.ToArray());
				}
			}
			catch (SerializationException) { }

			// ...otherwise resort to plain human-readable string
			return internalValue.ToString();
		}
	}
}
