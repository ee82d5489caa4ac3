namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Resources;
	using System.Xml;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Utility class to provide serialization messages of the VisualStudioDependenciesManager serialization behavior.
	/// Each message is added to the serialization result with the location, line and column it was found at;
	/// the texts come from the domain model resources.
	/// </summary>
	public static class VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// The resource manager holding the message texts (the domain model's).
		/// </summary>
		public static ResourceManager ResourceManager
		{
			[DebuggerStepThrough]
			get { return VisualStudioDependenciesManagerDomainModel.SingletonResourceManager; }
		}

		#region Base methods
		/// <summary>
		/// Adds a message at the position of the reader (when it tracks positions) to the context's result.
		/// </summary>
		private static void AddMessage(DslModeling::SerializationContext serializationContext, XmlReader reader, DslModeling::SerializationMessageKind kind, string message)
		{
			int line = 0;
			int column = 0;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				line = lineInfo.LineNumber;
				column = lineInfo.LinePosition;
			}
			AddMessage(serializationContext.Result, serializationContext.Location, kind, message, line, column);
		}

		/// <summary>
		/// Adds a message with its location, line and column to a serialization result.
		/// </summary>
		private static void AddMessage(DslModeling::SerializationResult serializationResult, string location, DslModeling::SerializationMessageKind kind, string message, int line, int column)
		{
			serializationResult.AddMessage(new DslModeling::SerializationMessage(kind, message, location, line, column));
		}

		/// <summary>
		/// Formats the resource text of the given key.
		/// </summary>
		private static string Format(string key, params object[] args)
		{
			return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString(key, CultureInfo.CurrentUICulture), args);
		}
		#endregion

		#region Messages
		/// <summary>
		/// Warning: several schemas are found for the namespace; the first one is used.
		/// </summary>
		public static void AmbiguousSchema(DslModeling::SerializationContext serializationContext, XmlReader reader, string xsdNamespace, string fileName)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, Format("AmbiguousSchema", xsdNamespace, fileName));
		}

		/// <summary>
		/// Info: no schema is found for the namespace, so the file is read without schema validation.
		/// </summary>
		public static void NoSchema(DslModeling::SerializationContext serializationContext, XmlReader reader, string xsdNamespace)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Info, Format("NoSchema", xsdNamespace));
		}

		/// <summary>
		/// Error: the file does not conform to its schema.
		/// </summary>
		public static void SchemaValidationError(DslModeling::SerializationContext serializationContext, XmlReader reader, string message)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Error, Format("SchemaValidationError", message));
		}

		/// <summary>
		/// Warning: an XML element is not expected at this place and is skipped.
		/// </summary>
		public static void UnexpectedXmlElement(DslModeling::SerializationContext serializationContext, XmlReader reader)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, Format("UnexpectedXmlElement", reader.Name));
		}

		/// <summary>
		/// Warning: a property value cannot be read and is ignored.
		/// </summary>
		public static void IgnoredPropertyValue(DslModeling::SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, Format("IgnoredPropertyValue", value, propertyName, propertyType.Name));
		}

		/// <summary>
		/// Error: a value (an Id, a moniker or the version) is invalid.
		/// </summary>
		public static void InvalidPropertyValue(DslModeling::SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Error, Format("InvalidPropertyValue", value, propertyName, propertyType.Name));
		}

		/// <summary>
		/// Warning: an element has no Id; a new one is given to it.
		/// </summary>
		public static void MissingId(DslModeling::SerializationContext serializationContext, XmlReader reader, Guid newId)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, Format("MissingId", reader.Name, newId.ToString("D", CultureInfo.CurrentCulture)));
		}

		/// <summary>
		/// Error: a moniker element has no value in its moniker attribute.
		/// </summary>
		public static void MissingMoniker(DslModeling::SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Error, Format("MissingMoniker", reader.Name, monikerAttributeName));
		}

		/// <summary>
		/// Error: a moniker cannot be resolved to an element.
		/// </summary>
		public static void UnresolvedMoniker(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			AddMessage(serializationResult, moniker.Location, DslModeling::SerializationMessageKind.Error, Format("UnresolvedMoniker", moniker.MonikerName), moniker.Line, moniker.Column);
		}

		/// <summary>
		/// Warning: a moniker resolves to a link that was already read; the duplicate is dropped.
		/// </summary>
		public static void MonikerResolvedToDuplicateLink(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			AddMessage(serializationResult, moniker.Location, DslModeling::SerializationMessageKind.Warning, Format("MonikerResolvedToDuplicateLink", moniker.MonikerName), moniker.Line, moniker.Column);
		}

		/// <summary>
		/// Error: an element of this class cannot be referenced by a moniker.
		/// </summary>
		public static void CannotMonikerizeElement(DslModeling::SerializationContext serializationContext, string elementType)
		{
			AddMessage(serializationContext.Result, serializationContext.Location, DslModeling::SerializationMessageKind.Error, Format("CannotMonikerizeElement", elementType), 0, 0);
		}

		/// <summary>
		/// Error: two elements have the same moniker.
		/// </summary>
		public static void AmbiguousMoniker(DslModeling::SerializationContext serializationContext, string moniker, DslModeling::ModelElement element1, DslModeling::ModelElement element2)
		{
			AddMessage(serializationContext.Result, serializationContext.Location, DslModeling::SerializationMessageKind.Error, Format("AmbiguousMoniker", moniker, element1.Id, element2.Id), 0, 0);
		}

		/// <summary>
		/// Warning: a relationship has lost one of its role players and is skipped.
		/// </summary>
		public static void DanglingRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, string relationshipType)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, Format("DanglingRelationship", relationshipType));
		}

		/// <summary>
		/// Warning: a relationship written in full form is expected in short form (a moniker).
		/// </summary>
		public static void ExpectingShortFormRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, Format("ExpectingShortFormRelationship", relationshipType.Name));
		}

		/// <summary>
		/// Warning: a relationship written in short form is expected in full form.
		/// </summary>
		public static void ExpectingFullFormRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, Format("ExpectingFullFormRelationship", relationshipType.Name));
		}

		/// <summary>
		/// Error: the file is of another version than the tool's; the loader upgrades it and reads it again.
		/// </summary>
		public static void VersionMismatch(DslModeling::SerializationContext serializationContext, XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Error, Format("VersionMismatch", actualVersion, expectedVersion));
		}
		#endregion
	}

	/// <summary>
	/// Custom serialization behavior for resolving Monikers.
	/// </summary>
	public class VisualStudioDependenciesManagerSerializationBehaviorMonikerResolver : DslModeling::SimpleMonikerResolver
	{
		// Directory is used to get ClassXmlSerializers that can give us more information
		// about moniker resolution.
		private DslModeling::DomainXmlSerializerDirectory directory;

		/// <summary>
		/// Constructor
		/// </summary>
		public VisualStudioDependenciesManagerSerializationBehaviorMonikerResolver(DslModeling::Store store, DslModeling::DomainXmlSerializerDirectory directory)
			: base(store)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			this.directory = directory;
		}

		#region Overrides of SimpleMonikerResolver

		/// <summary>
		/// A class can be monikerized when its serializer writes monikers.
		/// </summary>
		protected override bool CanBeMonikerized(DslModeling::DomainClassInfo domainClassInfo)
		{
			if (this.IsDisposed || directory == null || domainClassInfo == null)
			{
				return false;
			}
			DslModeling::DomainClassXmlSerializer serializer = directory.GetSerializer(domainClassInfo.Id);
			return (serializer != null && !string.IsNullOrEmpty(serializer.MonikerTagName));
		}

		/// <summary>
		/// Calculate the qualified name of an element with the serializer of its class.
		/// </summary>
		protected override string CalculateQualifiedName(DslModeling::ModelElement modelElement)
		{
			if (this.IsDisposed || directory == null || modelElement == null)
			{
				return String.Empty;
			}
			string qualifiedName = string.Empty;
			DslModeling::DomainClassXmlSerializer serializer = directory.GetSerializer(modelElement.GetDomainClass().Id);
			if (serializer != null)
			{
				qualifiedName = serializer.CalculateQualifiedName(directory, modelElement);
			}
			return qualifiedName;
		}

		/// <summary>
		/// On an unresolved moniker
		/// </summary>
		protected override void OnUnresolvedMoniker(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			if (serializationResult != null)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}

		/// <summary>
		/// On a moniker resolving that resolves to the same link instance that has already been imported.
		/// </summary>
		protected override void OnMonikerResolvedToDuplicateLink(DslModeling::SerializationResult serializationResult, DslModeling::Moniker moniker)
		{
			if (serializationResult != null)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}
			base.OnMonikerResolvedToDuplicateLink(serializationResult, moniker);
		}

		/// <summary>
		/// On a ambiguous moniker
		/// </summary>
		protected override void OnAmbiguousMoniker(DslModeling::SerializationContext context, string moniker, DslModeling::ModelElement element1, DslModeling::ModelElement element2)
		{
			if (context != null)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}
			base.OnAmbiguousMoniker(context, moniker, element1, element2);
		}

		/// <summary>
		/// The message text for an unresolved moniker exception
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			[DebuggerStepThrough]
			get { return VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument"); }
		}

		#endregion
	}
}
