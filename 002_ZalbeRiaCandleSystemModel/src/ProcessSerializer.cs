using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer for Process
	/// </summary>
	public class ProcessSerializer : ClassImplementationSerializer
	{
		/// <summary>
		/// Cache from XML tag name to a concrete descendant of Process. It is built lazily on the
		/// first unmatched tag and keyed with current-culture string comparison.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Cache from moniker tag name to a descendant of Process. Unlike derivedClasses, abstract
		/// descendants are kept here, because a reference can name any subtype.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, domain class info
		/// <summary>
		/// ProcessSerializer Constructor
		/// </summary>
		public ProcessSerializer()
			: base()
		{
		}

		/// <summary>
		/// This is the XML tag name used to serialize an instance of Process.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "process"; }
		}

		/// <summary>
		/// This is the XML tag name used to serialize a monikerized instance of Process.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "processMoniker"; }
		}

		/// <summary>
		/// This is the name of the XML attribute that stores the moniker of Process in a serialized monikerized instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion // Constructor, domain class info

		#region ReadXml Method
		/// <summary>
		/// Core method used to read information stored in XML format. Should not be called directly.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">ModelElement corresponding to serialized data</param>
		/// <param name="reader">XmlReader containing XML element corresponding to this.DomainClassId</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Attributes are read before any child element. If reading them fails, the children
			// are not visited, but the reader is still advanced past the element below.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				Debug.Assert(reader.NodeType == XmlNodeType.Element);
				// The reader is now on the first child element, or past the end tag when only text
				// or whitespace follows.
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
				{
					// ReadElements consumes every child it recognises. Any element still under the
					// reader afterwards was not recognised.
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						// The unknown element is reported and skipped so the loop can go on.
						// Without the skip the loop would see the same element forever.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// This always runs, even when reading failed or the element was empty. The caller can
			// then rely on the reader being past this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Checks if the element corresponds to this serializer or it's derived element serializers and creates the instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader containing XML element corresponding to this element serializer</param>
		/// <param name="partition">Partition used to create new element</param>
		/// <returns>ModelElement corresponding to serialized data if successful</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tagName = reader.LocalName;
				// An exact tag match creates a Process itself. Any other tag is tried against the
				// serializers of the derived classes.
				if (string.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on first use from the partition's domain data. Later
					// calls reuse it, even if they pass a different partition.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					DomainClassInfo domainClass = null;
					if (derivedClasses.TryGetValue(tagName, out domainClass) && (domainClass != null))
					{
						// The derived serializer is expected to be a ProcessSerializer. If the
						// directory held another type, the cast would yield null and the next call
						// would throw NullReferenceException.
						ProcessSerializer processSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ProcessSerializer;
						instance = processSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			// Null means the tag belongs neither to Process nor to any registered descendant, or
			// that reading has already failed.
			return instance;
		}

		/// <summary>
		/// Creates new instance of this element from well formed xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader containing XML element corresponding to this element serializer</param>
		/// <param name="partition">Partition used to create new element</param>
		/// <returns>ModelElement corresponding to serialized data if successful</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			string xmlTempId;

			xmlTempId = reader.GetAttribute("Id");
			try
			{
				// A missing Id is not fatal. A fresh Guid is made and reported, so the element
				// still loads, though references to its old identity cannot resolve.
				if (xmlTempId == null)
				{
					id = System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Any form the Guid constructor accepts is taken, for example "{...}" or plain
					// 32 hex digits. A malformed value ends in FormatException, which is caught
					// below.
					id = new System.Guid(xmlTempId);
				}

				return new Process(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)

);

			}
			catch (ArgumentNullException)
			{

				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), xmlTempId);
			}
			catch (FormatException)
			{

				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), xmlTempId);
			}
			catch (OverflowException)
			{

				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), xmlTempId);
			}
			// This is reached only after an invalid Id was reported. No element is created, and
			// the caller gets null.
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo processDomainClass = domainDataDirectory.GetDomainClass(Process.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = processDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Type domainClassType = derivedDomainClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their element tags are never
					// entered here.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add throws if two descendants share an XML tag name, so tag
								// names must be unique across the hierarchy.
								derivedClasses.Add(xmlTagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}
		#endregion // ReadXml Method
		
		#region TryCreateMonikerInstance Method
		/// <summary>
		/// Creates new instance of the moniker for this element from well formed xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader containing XML element corresponding to this moniker serializer</param>
		/// <param name="sourceRolePlayer">Source of the parent relationship</param>
		/// <param name="relDomainClassId">ID of the parent relationship</param>
		/// <param name="partition">Partition used to create new element</param>
		/// <returns>Moniker corresponding to serialized data if successful</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tagName = reader.LocalName;
				// Moniker tags are matched the same way as element tags: first this class's own
				// moniker tag, then those of its descendants.
				if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(tagName, out domainClass) && (domainClass != null))
					{
						ProcessSerializer processSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ProcessSerializer;
						moniker = processSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates new instance of the moniker for this element from well formed xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader containing XML element corresponding to this moniker serializer</param>
		/// <param name="sourceRolePlayer">Source of the parent relationship</param>
		/// <param name="relDomainClassId">ID of the parent relationship</param>
		/// <param name="partition">Partition used to create new element</param>
		/// <returns>Moniker instance</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute gives null here, which is reported as a missing moniker rather
			// than as an invalid value.
			string monikerId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			
			if (monikerId == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid id = new System.Guid(monikerId);
				// The Id is normalised to the "D" form, for example
				// 00000000-0000-0000-0000-000000000000 with hyphens and no braces. It then matches
				// the key written by CalculateQualifiedName whichever Guid form appeared in the
				// file.
				monikerId = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the Id, the relationship class and Process's class id. It is
				// resolved later against elements in the store.
				Moniker moniker = new Moniker(new MonikerKey(monikerId, relDomainClassId, Process.DomainClassId, partition.Store), partition.Store);
				
				// The file location and the line and column are kept so that an unresolved
				// reference can be reported at its place in the file.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{

				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerId);
			}
			catch (OverflowException)
			{

				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerId);
			}
			return null;
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo processDomainClass = domainDataDirectory.GetDomainClass(Process.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = processDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Add throws on a duplicate moniker tag among descendants.
							derivedClassMonikers.Add(monikerTagName, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion // TryCreateMonikerInstance Method

		#region Write Method
		/// <summary>
		/// Writes moniker as a reference to well formed xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element the moniker refers</param>
		/// <param name="writer">XmlWriter associated with the root element settings, all xml should be written based on well formed xml writing rules</param>
		/// <param name="sourceRolePlayer">Source element for the parent relationship instance of which owns this element</param>
		/// <param name="relSerializer">Xml serializer for the parent relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}
			// The reference holds only the element's Guid in "D" form. sourceRolePlayer and
			// relSerializer are checked for null but are not otherwise used.
			string monikerId = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, monikerId);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the element as an xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to be written as xml</param>
		/// <param name="writer">XmlWriter, should be written based on well formed xml writing rules</param>
		/// <param name="rootElementSettings">Root xml element setting, element info for the root element that needs to be written, non-null if the element is a root element</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// The schema namespace is written only for a root element that has one. Nested
			// elements inherit the namespace.
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(/*fieldCount*/4));
			}

			// The Id is written before the other attributes so that CreateInstance can restore the
			// same identity on load.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped if writing the attributes failed. The end tag is still
			// written so the output stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		#endregion // Write Method

		#region CalculateQualifiedName Method
		/// <summary>
		/// Calculates and returns the qualified name for this element type and element instance.
		/// </summary>
		/// <param name="directory">Xml serializer directory, directory contains information and reference for all serializer for the domain model</param>
		/// <param name="element">ModelElement corresponding to serialized data</param>
		/// <returns>Qualified name for the element. Null if the serialized element should not be referred using moniker</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Process actualElement = element as Process;
			// The element must be a Process. Any other type leaves actualElement null and throws
			// NullReferenceException.
			return actualElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Provides an image for the CalculateQualifiedName - version for the strict dependency context
		/// </summary>
		/// <param name="directory">Xml serializer directory, directory contains information and reference for all serializer for the domain model</param>
		/// <param name="element">ModelElement corresponding to serialized data</param>
		/// <returns>Qualified name for the element. Null if the serialized element should not be referred using moniker</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The qualifier is always empty, because monikers for Process are plain Guids that
			// need no further scoping.
			return String.Empty;
		}
		#endregion // CalculateQualifiedName Method
	}
}
