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
	/// Serializer for ExternalServiceContract
	/// </summary>
	public class ExternalServiceContractSerializer : ExternalPublicPortSerializer
	{
		/// <summary>
		/// Cache from XML tag name to a concrete descendant of ExternalServiceContract. It is built
		/// lazily on the first unmatched tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Cache from moniker tag name to a descendant of ExternalServiceContract. Abstract
		/// descendants are included.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, domain class info
		/// <summary>
		/// ExternalServiceContractSerializer Constructor
		/// </summary>
		public ExternalServiceContractSerializer()
			: base()
		{
		}

		/// <summary>
		/// This is the XML tag name used to serialize an instance of ExternalServiceContract.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "externalServiceContract"; }
		}

		/// <summary>
		/// This is the XML tag name used to serialize a monikerized instance of ExternalServiceContract.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "externalServiceContractMoniker"; }
		}

		/// <summary>
		/// This is the name of the XML attribute that stores the moniker of ExternalServiceContract in a serialized monikerized instance.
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

			// Attributes, including those handled by the ExternalPublicPortSerializer chain, are
			// read first. If that fails, the children are not visited.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				Debug.Assert(reader.NodeType == XmlNodeType.Element);
				// The reader moves onto the first child element, or past the end tag if there are
				// no element children.
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
				{
					ReadElements(serializationContext, element, reader);
					// ReadElements has left an element it did not recognise. It is reported and
					// skipped so the loop goes on instead of spinning on the same node.
					if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// This always runs, so the reader ends past this element even after a failure or on an
			// empty element.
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
				// An exact tag match creates an ExternalServiceContract. Otherwise the
				// descendants' tags are searched.
				if (string.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once from the partition's domain data and reused by later
					// calls.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					DomainClassInfo domainClass = null;
					if (derivedClasses.TryGetValue(tagName, out domainClass) && (domainClass != null))
					{
						// If the derived serializer were not an ExternalServiceContractSerializer,
						// the cast would give null and the following call would throw.
						ExternalServiceContractSerializer externalServiceContractSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalServiceContractSerializer;
						instance = externalServiceContractSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			// Null means the tag is unknown to this hierarchy, or that reading has already failed.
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
				// A missing Id produces a new Guid and a warning. The element loads, but any
				// references to it in the file cannot resolve.
				if (xmlTempId == null)
				{
					id = System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A malformed Id throws FormatException, which is reported below, and null is
					// returned.
					id = new System.Guid(xmlTempId);
				}

				return new ExternalServiceContract(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)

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
			// This is reached only after an invalid Id was reported.
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo externalServiceContractDomainClass = domainDataDirectory.GetDomainClass(ExternalServiceContract.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = externalServiceContractDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Type domainClassType = derivedDomainClass.ImplementationClass;
					// Only concrete descendants can be created from an element tag.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add throws if two descendants declare the same XML tag name.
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
				// Moniker tags are dispatched by exact match first, then through the descendants'
				// moniker tags.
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
						ExternalServiceContractSerializer externalServiceContractSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalServiceContractSerializer;
						moniker = externalServiceContractSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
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
			// A null attribute is reported as a missing moniker, not as an invalid Guid.
			string monikerId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			
			if (monikerId == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid id = new System.Guid(monikerId);
				// The Id is normalised to "D" form so the key matches CalculateQualifiedName
				// regardless of braces or hyphens in the file.
				monikerId = id.ToString("D", CultureInfo.CurrentCulture);
				// The key pairs the Id with the relationship class and ExternalServiceContract's
				// class id for later resolution in the store.
				Moniker moniker = new Moniker(new MonikerKey(monikerId, relDomainClassId, ExternalServiceContract.DomainClassId, partition.Store), partition.Store);
				
				// The file location, line and column are recorded so that resolution errors can
				// point to this reference.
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
			DomainClassInfo externalServiceContractDomainClass = domainDataDirectory.GetDomainClass(ExternalServiceContract.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = externalServiceContractDomainClass.AllDescendants;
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
			// Only the Guid in "D" form is written. sourceRolePlayer and relSerializer are only
			// checked for null.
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

			// The namespace is used only for a root element that declares a schema namespace.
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

			// Writing the Id first lets CreateInstance rebuild the element with the same identity
			// when the file is loaded.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
WritePropertiesAsAttributes(serializationContext, element, writer);
			// Children are skipped after an attribute failure, but the end tag is still written to
			// keep the XML well formed.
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
			ExternalServiceContract actualElement = element as ExternalServiceContract;
			// A non-ExternalServiceContract element leaves actualElement null and throws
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
			// The qualifier is always empty because the Guid alone identifies the element.
			return String.Empty;
		}
		#endregion // CalculateQualifiedName Method
	}
}
