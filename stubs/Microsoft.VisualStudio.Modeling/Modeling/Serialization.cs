// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: XML serialization support used by the generated serializers (directory, context, result and messages,
// reader/value utilities, serializer base classes whose defaults the generated classes override or call).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling
{
	public enum SerializationMessageKind { Info, Warning, Error }

	public class SerializationMessage
	{
		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column)
		{
			this.Kind = kind;
			this.Message = message;
			this.Location = location;
			this.Line = line;
			this.Column = column;
		}
		public SerializationMessageKind Kind { get; private set; }
		public string Message { get; private set; }
		public string Location { get; private set; }
		public int Line { get; private set; }
		public int Column { get; private set; }
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}): {3}: {4}", this.Location, this.Line, this.Column, this.Kind, this.Message);
		}
	}

	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();
		/// <summary>True once an error was added (or set by a caller).</summary>
		public bool Failed { get; set; }
		public void AddMessage(SerializationMessage message)
		{
			if (message == null) throw new ArgumentNullException("message");
			this.messages.Add(message);
			if (message.Kind == SerializationMessageKind.Error) this.Failed = true;
		}
		public int Count { get { return this.messages.Count; } }
		public IEnumerator<SerializationMessage> GetEnumerator() { return this.messages.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class SerializationException : Exception
	{
		public SerializationException(SerializationResult serializationResult) : base(FirstError(serializationResult)) { this.SerializationResult = serializationResult; }
		public SerializationException(string message) : base(message) { }
		public SerializationResult SerializationResult { get; private set; }
		private static string FirstError(SerializationResult result)
		{
			if (result != null) foreach (SerializationMessage m in result) if (m.Kind == SerializationMessageKind.Error) return m.ToString();
			return "Serialization failed.";
		}
	}

	public class SerializationContext
	{
		private readonly Dictionary<object, object> contextInfo = new Dictionary<object, object>();
		public SerializationContext(DomainXmlSerializerDirectory directory) : this(directory, string.Empty, new SerializationResult()) { }
		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult serializationResult)
		{
			if (directory == null) throw new ArgumentNullException("directory");
			this.Directory = directory;
			this.Location = location ?? string.Empty;
			this.Result = serializationResult ?? new SerializationResult();
		}
		public DomainXmlSerializerDirectory Directory { get; private set; }
		public string Location { get; set; }
		public SerializationResult Result { get; private set; }
		public bool WriteOptionalPropertiesWithDefaultValue { get; set; }
		public IDictionary<object, object> ContextInfo { get { return this.contextInfo; } }
	}

	public class RootElementSettings
	{
		public string SchemaTargetNamespace { get; set; }
		public Version Version { get; set; }
	}

	public interface ISchemaResolver
	{
		IList<string> ResolveSchema(string targetNamespace);
	}

	public static class SerializationUtilities
	{
		private static void ToContent(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement) reader.Read();
		}

		/// <summary>Skips the current element (or end tag) and moves to the next element or end tag.</summary>
		public static void Skip(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (!reader.EOF) reader.Skip();
			ToContent(reader);
		}

		/// <summary>Moves from a start tag to its first child element (or to its end tag).</summary>
		public static void SkipToFirstChild(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (!reader.EOF) reader.Read();
			ToContent(reader);
		}

		/// <summary>Moves over non-element nodes to the next element or end tag.</summary>
		public static void SkipToNextElement(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			ToContent(reader);
		}

		public static string UnescapeXmlString(string value)
		{
			if (string.IsNullOrEmpty(value) || value.IndexOf('&') < 0) return value;
			return value.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
		}

		public static string EscapeXmlString(string value)
		{
			if (string.IsNullOrEmpty(value)) return value;
			return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		public static bool TryGetValue<T>(string input, out T value)
		{
			value = default(T);
			try
			{
				object converted = Convert(input, typeof(T));
				if (converted == null && typeof(T).IsValueType) return false;
				value = (T)converted;
				return true;
			}
			catch (Exception ex)
			{
				if (ex is FormatException || ex is ArgumentException || ex is NotSupportedException || ex is InvalidCastException || ex is OverflowException || ex.InnerException is FormatException)
					return false;
				throw;
			}
		}

		public static T GetValue<T>(string input)
		{
			return (T)Convert(input, typeof(T));
		}

		private static object Convert(string input, Type type)
		{
			if (type == typeof(string)) return input;
			if (input == null) return null;
			if (type.IsEnum) return Enum.Parse(type, input.Trim(), true);
			if (type == typeof(Guid)) return new Guid(input.Trim());
			if (type == typeof(bool)) return bool.Parse(input.Trim());
			if (type == typeof(Version)) return new Version(input.Trim());
			TypeConverter converter = TypeDescriptor.GetConverter(type);
			return converter.ConvertFromInvariantString(input);
		}

		public static bool TryGetValueFromBinaryForm<T>(string input, out T value)
		{
			value = default(T);
			if (string.IsNullOrEmpty(input)) return false;
			try
			{
				using (MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(input)))
				{
					value = (T)new BinaryFormatter().Deserialize(ms);
					return true;
				}
			}
			catch (Exception ex)
			{
				if (ex is FormatException || ex is System.Runtime.Serialization.SerializationException || ex is InvalidCastException) return false;
				throw;
			}
		}

		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			object o = value;
			if (o == null) return string.Empty;
			if (o is string) return (string)o;
			if (o is bool) return ((bool)o) ? "true" : "false";
			if (o is Guid) return ((Guid)o).ToString("D", CultureInfo.InvariantCulture);
			// One name for a defined value (Mono's ToString lists every zero alias of a [Flags] enum too).
			if (o is Enum) return Enum.GetName(o.GetType(), o) ?? o.ToString();
			if (o is Version) return o.ToString();
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
			if (converter != null && converter.CanConvertTo(typeof(string))) return converter.ConvertToInvariantString(o);
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, o);
				return System.Convert.ToBase64String(ms.ToArray());
			}
		}

		/// <summary>The element's name if its class has one, else its id.</summary>
		public static string GetElementName(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			string name = element.GetDomainClass() != null ? DomainClassInfo.GetName(element) : null;
			return string.IsNullOrEmpty(name) ? element.Id.ToString("D", CultureInfo.InvariantCulture) : name;
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, Exception ex)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (ex == null) throw new ArgumentNullException("ex");
			XmlException xml = ex as XmlException;
			serializationContext.Result.AddMessage(new SerializationMessage(kind, ex.Message, serializationContext.Location,
				xml != null ? xml.LineNumber : 0, xml != null ? xml.LinePosition : 0));
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, string message, XmlReader reader)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			IXmlLineInfo info = reader as IXmlLineInfo;
			serializationContext.Result.AddMessage(new SerializationMessage(kind, message, serializationContext.Location,
				info != null ? info.LineNumber : 0, info != null ? info.LinePosition : 0));
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, string message)
		{
			AddMessage(serializationContext, kind, message, null);
		}

		public static void AddMessage(SerializationResult serializationResult, string location, SerializationMessageKind kind, string message, int line, int column)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			serializationResult.AddMessage(new SerializationMessage(kind, message, location, line, column));
		}

		/// <summary>Copies a validation message into a serialization result (errors make the result fail).</summary>
		public static void AddValidationMessage(SerializationResult serializationResult, Validation.ValidationMessage validationMessage)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (validationMessage == null) throw new ArgumentNullException("validationMessage");
			SerializationMessageKind kind = validationMessage.Type == Validation.ViolationType.Error ? SerializationMessageKind.Error
				: validationMessage.Type == Validation.ViolationType.Warning ? SerializationMessageKind.Warning : SerializationMessageKind.Info;
			serializationResult.AddMessage(new SerializationMessage(kind, validationMessage.Description, validationMessage.File, validationMessage.Line, validationMessage.Column));
		}
	}

	public sealed class DomainXmlSerializerDirectoryEntry
	{
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
		{
			this.DomainClassId = domainClassId;
			this.SerializerType = serializerType;
		}
		public Guid DomainClassId { get; private set; }
		public Type SerializerType { get; private set; }
	}

	public abstract class DomainXmlSerializationBehavior
	{
		public abstract ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers { get; }
	}

	/// <summary>Serializers by domain class id, filled from serialization behaviours (exact class ids only).</summary>
	public class DomainXmlSerializerDirectory
	{
		private readonly Dictionary<Guid, DomainClassXmlSerializer> serializers = new Dictionary<Guid, DomainClassXmlSerializer>();

		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			if (behavior == null) throw new ArgumentNullException("behavior");
			ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> entries = behavior.AllSerializers;
			if (entries == null) return;
			foreach (DomainXmlSerializerDirectoryEntry entry in entries)
				this.serializers[entry.DomainClassId] = (DomainClassXmlSerializer)Activator.CreateInstance(entry.SerializerType, true);
		}

		public void AddSerializer(Guid domainClassId, DomainClassXmlSerializer serializer) { this.serializers[domainClassId] = serializer; }

		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer s;
			this.serializers.TryGetValue(domainClassId, out s);
			return s;
		}
	}

	/// <summary>Base of the generated class serializers; the generated classes override nearly all of it.</summary>
	public abstract class DomainClassXmlSerializer
	{
		public virtual string XmlTagName { get { return string.Empty; } }
		public virtual string MonikerTagName { get { return string.Empty; } }
		public virtual string MonikerAttributeName { get { return string.Empty; } }
		public virtual bool SerializesId { get { return false; } }

		public virtual void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string before = reader.LocalName;
					int depth = reader.Depth;
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element && reader.Depth == depth && reader.LocalName == before)
						SerializationUtilities.Skip(reader);
				}
			}
			SerializationUtilities.Skip(reader);
		}

		public void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Write(serializationContext, element, writer, new RootElementSettings());
		}

		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			if (this.SerializesId) writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.InvariantCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			WriteElements(serializationContext, element, writer);
			writer.WriteEndElement();
		}

		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, SerializeReference(serializationContext, sourceRolePlayer, element));
			writer.WriteEndElement();
		}

		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return reader.NodeType == XmlNodeType.Element && reader.LocalName == this.XmlTagName ? CreateInstance(serializationContext, reader, partition) : null;
		}

		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return null;
		}

		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return reader.NodeType == XmlNodeType.Element && reader.LocalName == this.MonikerTagName
				? CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition) : null;
		}

		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return null;
		}

		public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return element.Id.ToString("D", CultureInfo.InvariantCulture);
		}

		public virtual string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) { }
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) { }
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader) { }
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer) { }

		public virtual void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			Read(serializationContext, element, reader);
		}

		public virtual void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Write(serializationContext, element, writer, new RootElementSettings());
		}

		public virtual string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id) ?? this;
			return s.CalculateQualifiedName(serializationContext.Directory, targetElement);
		}

		public virtual Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			return new Moniker(new MonikerKey(monikerString, Guid.Empty, domainClassId, store), store);
		}
	}

	/// <summary>Base of the generated relationship serializers.</summary>
	public abstract class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
		public virtual bool UsesFullForm { get { return false; } }
		public virtual ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return TryCreateInstance(serializationContext, reader, partition) as ElementLink;
		}
	}
}
