//------------------------------------------------------------------------------
// Messages of the Candle serializers: each adds one message (with the reader's line and column
// where there is a reader) to the serialization result; errors mark the result failed.
//------------------------------------------------------------------------------
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Globalization;
	using System.Xml;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Utility class to provide serialization messages.
	/// </summary>
	public static class CandleSerializationBehaviorSerializationMessages
	{
		/// <summary>Resources of the messages read by name (those of the domain model).</summary>
		public static global::System.Resources.ResourceManager ResourceManager
		{
			// Returns the domain model's shared resource manager; the messages in this class use
			// literal format strings instead of it.
			get { return CandleDomainModel.SingletonResourceManager; }
		}

		/// <summary>
		/// Formats with the current culture and files the message at the context's location. The
		/// line and column come from the reader when it implements IXmlLineInfo, otherwise both are
		/// 0.
		/// </summary>
		private static void Add(DslModeling::SerializationContext serializationContext, XmlReader reader, DslModeling::SerializationMessageKind kind, string format, params object[] args)
		{
			string message = string.Format(CultureInfo.CurrentCulture, format, args);
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			DslModeling::SerializationUtilities.AddMessage(serializationContext.Result, serializationContext.Location, kind, message,
				lineInfo != null ? lineInfo.LineNumber : 0, lineInfo != null ? lineInfo.LinePosition : 0);
		}

		/// <summary>
		/// Used for problems found after reading, when no reader is at hand. The moniker keeps the
		/// location, line and column where it was read, and its name fills the {0} slot. The
		/// message is always an error.
		/// </summary>
		private static void Add(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker, string format)
		{
			string message = string.Format(CultureInfo.CurrentCulture, format, moniker.MonikerName);
			DslModeling::SerializationUtilities.AddMessage(serializationResult, moniker.Location, DslModeling::SerializationMessageKind.Error, message, moniker.Line, moniker.Column);
		}

		/// <summary>
		/// A warning naming the tag of the reader's current node.
		/// </summary>
		public static void UnexpectedXmlElement(DslModeling::SerializationContext serializationContext, XmlReader reader)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "Unexpected XML element <{0}> is ignored.", reader.Name);
		}

		/// <summary>
		/// A warning that carries the Guid made up for an element without an Id attribute; ReadId
		/// in the shape serializers calls it just before returning that Guid.
		/// </summary>
		public static void MissingId(DslModeling::SerializationContext serializationContext, XmlReader reader, Guid newId)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "Element <{0}> has no Id; the new Id {1} is used.", reader.Name, newId);
		}

		/// <summary>
		/// An error when a reference lacks the attribute naming its target; CreateIdMoniker then
		/// returns no moniker.
		/// </summary>
		public static void MissingMoniker(DslModeling::SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Error, "Moniker element <{0}> has no {1} attribute.", reader.Name, monikerAttributeName);
		}

		/// <summary>
		/// An error for text that does not parse as the property's type. Only the type's short Name
		/// appears, so a malformed Id is reported as not a valid Guid.
		/// </summary>
		public static void InvalidPropertyValue(DslModeling::SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Error, "Value '{0}' of {1} in <{2}> is not a valid {3}.", value, propertyName, reader.Name, propertyType.Name);
		}

		/// <summary>
		/// The same text as InvalidPropertyValue plus "is ignored", but given as a warning instead
		/// of an error.
		/// </summary>
		public static void IgnoredPropertyValue(DslModeling::SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "Value '{0}' of {1} in <{2}> is not a valid {3} and is ignored.", value, propertyName, reader.Name, propertyType.Name);
		}

		/// <summary>
		/// A warning naming the relationship whose instance has no target.
		/// </summary>
		public static void DanglingRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, string relationshipName)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "Instance of relationship {0} in <{1}> has no target and is ignored.", relationshipName, reader.Name);
		}

		/// <summary>
		/// An error naming the relationship type and the tag actually found; it pairs with
		/// ExpectingShortFormRelationship, which reports the opposite form.
		/// </summary>
		public static void ExpectingFullFormRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Error, "Relationship {0} must be written in full form; <{1}> found.", relationshipType.Name, reader.Name);
		}

		public static void ExpectingShortFormRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Error, "Relationship {0} must be written in short form; <{1}> found.", relationshipType.Name, reader.Name);
		}

		/// <summary>
		/// There is no reader here, so the message goes to the context with no line or column;
		/// elementName is put into the text as given.
		/// </summary>
		public static void CannotMonikerizeElement(DslModeling::SerializationContext serializationContext, string elementName)
		{
			DslModeling::SerializationUtilities.AddMessage(serializationContext, DslModeling::SerializationMessageKind.Error,
				string.Format(CultureInfo.CurrentCulture, "Cannot write a reference to an element of {0}: it has no name.", elementName));
		}

		/// <summary>
		/// An informational message only: without a schema the file is read without validation.
		/// </summary>
		public static void NoSchema(DslModeling::SerializationContext serializationContext, XmlReader reader, string targetNamespace)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Info, "No schema found for namespace '{0}'; the file is not validated.", targetNamespace);
		}

		/// <summary>
		/// Informational: several schemas match the namespace, and schemaLocation names the one
		/// used.
		/// </summary>
		public static void AmbiguousSchema(DslModeling::SerializationContext serializationContext, XmlReader reader, string targetNamespace, string schemaLocation)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Info, "Several schemas found for namespace '{0}'; '{1}' is used.", targetNamespace, schemaLocation);
		}

		/// <summary>
		/// Passes the validator's own text on as a warning.
		/// </summary>
		public static void SchemaValidationError(DslModeling::SerializationContext serializationContext, XmlReader reader, string message)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "Schema validation: {0}", message);
		}

		/// <summary>
		/// The format puts actualVersion ({1}) first and expectedVersion ({0}) second. Example:
		/// expected 1.0 and actual 2.0 read "The file has version 2.0; version 1.0 is expected."
		/// </summary>
		public static void VersionMismatch(DslModeling::SerializationContext serializationContext, XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			Add(serializationContext, reader, DslModeling::SerializationMessageKind.Error, "The file has version {1}; version {0} is expected.", expectedVersion, actualVersion);
		}

		/// <summary>
		/// An error placed at the moniker's own file position, through the moniker overload of Add.
		/// </summary>
		public static void UnresolvedMoniker(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			Add(serializationResult, moniker, "Moniker '{0}' cannot be resolved.");
		}

		/// <summary>
		/// Like UnresolvedMoniker, but for a reference that leads to a link that already exists.
		/// </summary>
		public static void MonikerResolvedToDuplicateLink(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			Add(serializationResult, moniker, "Moniker '{0}' resolves to a link that already exists.");
		}

		/// <summary>
		/// Names the two elements by their Ids, which tells them apart even when their names are
		/// the same.
		/// </summary>
		public static void AmbiguousMoniker(DslModeling::SerializationContext serializationContext, string moniker, DslModeling::ModelElement element1, DslModeling::ModelElement element2)
		{
			DslModeling::SerializationUtilities.AddMessage(serializationContext, DslModeling::SerializationMessageKind.Error,
				string.Format(CultureInfo.CurrentCulture, "Moniker '{0}' names two elements ({1} and {2}).", moniker, element1.Id, element2.Id));
		}
	}
}
