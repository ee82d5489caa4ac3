using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Provides XML serialization behavior for the ReferenceLink domain class.
	/// </summary>
	public class ReferenceLinkSerializer : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// A dictionary containing derived classes of the ReferenceLink class, keyed by XmlTagName.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// A dictionary containing derived classes of the ReferenceLink class, keyed by MonikerTagName.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Serialize the ReferenceLink domain class.
		/// </summary>
		public ReferenceLinkSerializer() : base()
		{
		}

		/// <summary>
		/// Gets the XmlTagName to use when serializing instances of the ReferenceLink domain class.
		/// </summary>
		/// <value>A string containing the XmlTagName.</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "referenceLink"; }
		}

		/// <summary>
		/// Gets the tag name used to serialize references to instances of the ReferenceLink domain class.
		/// </summary>
		/// <value>The MonikerTagName, which is always an empty string for diagram shapes.</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the name of the attribute whose value identifies an instance of the containing element when it is referred 
		/// to in other places in the DSL document.
		/// </summary>
		/// <value>The MonikerAttributeName, which is an empty string for the ReferenceLink domain class.</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		#region Serialization

		/// <summary>
		/// Deserialize an instance of the domain class.
		/// </summary>
		/// <param name="serializationContext">The serialization context used to serialize the instance.</param>
		/// <param name="element">The instance of the domain class to serialize.</param>
		/// <param name="reader">The XML reader used to read the XML serialization data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once attribute reading has failed, child elements are not read, but the final Skip
			// below still runs.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Each pass hands the current child to ReadElements; the loop stops on a
					// failed result, end of input, or an end tag, so a closing tag never reaches
					// ReadElements.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);
						// If ReadElements left the reader on an element it did not consume, that
						// child is unknown here: it is reported and skipped, so the loop moves on
						// rather than spinning on the same node.
						if (!serializationContext.Result.Failed && !(reader.EOF) && reader.NodeType == XmlNodeType.Element)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// If the tag name, schema identifier and URI identify an instance of the type associated with current instance
		/// then return an empty proxy ModelElement (it will not be initialized until the Read method is called), otherwise return null.
		/// This method is used to resolve inheritance hierarchies.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XML reader to read data from.</param>
		/// <param name="partition">The partition into which to instantiate the element.</param>
		/// <returns>A ModelElement instance that is a new, empty proxy for an instance of the type associated with this
		/// serializer, or null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");
			ModelElement element = null;
			// Null is returned when the reader is not on an element or the context has already
			// failed, which lets the caller try other serializers.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact, culture-sensitive match on the own tag creates this class directly;
				// any other tag is looked up among derived classes.
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built lazily on first miss and then kept for the life of
					// this serializer, so classes registered later are not seen.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					DomainClassInfo derivedClass = null;
					// A tag that matches neither this class nor a derived one yields null, not an
					// error.
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The derived serializer is assumed to derive from this serializer; if the
						// directory returns another type, the cast gives null and the next call
						// throws.
						ReferenceLinkSerializer referenceLinkSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ReferenceLinkSerializer;
						element = referenceLinkSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an empty instance of the type associated with the current serializer.
		/// This is used by the TryCreateInstance method that determines whether the current serializer or a derived
		/// serializer will be used to read the XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XML reader that will be used, it may be required to determine the correct type to create.</param>
		/// <param name="partition">The partition to use.</param>
		/// <returns>A ModelElement instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new ReferenceLink(partition);
		}

		/// <summary>
		/// Construct a dictionary containing derived classes of the ReferenceLink type, keyed by XmlTagName.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The directory containing meta-data about the domain models.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys compare with the same culture rules as the direct tag check in
			// TryCreateInstance, so both paths match tags alike.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			// Enumerate through all directly and indirectly derived classes of the domain class associated with the current serializer.
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ReferenceLink.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesInfo = domainClass.AllDescendants;
			if (derivedClassesInfo != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesInfo)
				{
					// Skip abstract classes
					Type type = derivedClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from XML.
					if (type.IsAbstract)
						continue;
					// Get the serializer for the current class, and use it to determine the XmlTagName that would be used
					// for elements of that type.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string xmlTagName = derivedSerializer.XmlTagName;
						// Dictionary.Add throws if two derived classes share a tag name;
						// serializers with no tag are skipped.
						if (!String.IsNullOrEmpty(xmlTagName))
							derivedClasses.Add(xmlTagName, derivedClass);
					}
				}
			}
		}

		/// <summary>
		/// If the tag name, schema identifier and URI identify an instance of the type associated with current instance
		/// then return an empty proxy Moniker (it will not be initialized until the overload of Read method is called
		/// that takes source rolePlayer, relationship domain class id and monikerTable is called), otherwise return null.
		/// This is for use with unique identifiers that can only be initialized once, such as Guid-based ID and
		/// existing element references which are typically stored in handles.
		/// This method is used to resolve inheritance hierarchies.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader to read data from.</param>
		/// <param name="sourceRolePlayer">The ModelElement that is the role player of the source role of the relationship.</param>
		/// <param name="relDomainClassId">DomainClass id of the model element to be deserialized.</param>
		/// <param name="partition">The partition to load the ModelElement into.</param>
		/// <returns>A Moniker instance that is a new, empty proxy for an instance of the type associated with this
		/// serializer, or null if the element identified in the reader is not the current type.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty here and an element always has a local name, so this
				// branch does not match in practice; lookup goes to derived classes.
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						ReferenceLinkSerializer referenceLinkSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ReferenceLinkSerializer;
						moniker = referenceLinkSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates an empty moniker instance of the type associated with the current serializer.
		/// This is used by the TryCreateMonikerInstance method that determines whether the current serializer or a derived
		/// serializer will be used to read the XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader that will be used, it may be required to determine the correct type to create.</param>
		/// <param name="sourceRolePlayer">The ModelElement that is the role player of the source role of the relationship.</param>
		/// <param name="relDomainClassId">DomainClass id of the model element to be deserialized.</param>
		/// <param name="partition">The partition to use.</param>
		/// <returns>A Moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Links of this kind cannot be referred to by moniker, so creating one is refused
			// outright.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct a dictionary containing derived classes of the ReferenceLink type, keyed by MonikerTagName.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The directory containing meta-data about the domain models.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the XmlTagName table, abstract classes are not filtered out here.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			// Enumerate through all directly and indirectly derived classes of the domain class associated with the current serializer.
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ReferenceLink.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesInfo = domainClass.AllDescendants;
			if (derivedClassesInfo != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesInfo)
				{
					// Get the serializer for the current class, and use it to determine the MonikerTagName that would be used
					// for moniker elements of that type.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(monikerTagName))
							derivedClassMonikers.Add(monikerTagName, derivedClass);
					}
				}
			}
		}

		/// <summary>
		/// Serializes a model element monikerized.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">The XmlWriter to write data to.</param>
		/// <param name="sourceRolePlayer">Role player of the instance.</param>
		/// <param name="relSerializer">Serializer for the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written; instead an error is recorded in the context, because these links
			// have no moniker.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ReferenceLink");
		}

		/// <summary>
		/// Serialize an instance of the domain class.
		/// </summary>
		/// <param name="serializationContext">The serialization context to serialize to, including the serialization result.</param>
		/// <param name="element">The element to serialize the information from.</param>
		/// <param name="writer">The XML writer to output the XML serialization data using.</param>
		/// <param name="rootElementSettings">The settings that apply to root element of a file, such as schema attributes, and file version.  If null, this
		/// is not a root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");
			// The namespace is written only for a root element with a target namespace; nested
			// links inherit their parent's.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// The version is written with four components, for example 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped after an attribute failure, but the end tag is still
			// written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculates the root qualified name used for namespaces for top-level elements owned by model element. This method will be called
		/// from diagram serialization when it needs to determine the namespace of a shape.
		/// </summary>
		/// <param name="directory">The DirectiveProcessorDomainXmlSerializerDirectory.</param>
		/// <param name="element">The ModelElement containing the desired qualified name.</param>
		/// <returns>A string containing the calculated root namespace.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			// A non-link argument gives a null link here; the result then depends on
			// FindEmbeddingElement.
			ReferenceLink link = element as ReferenceLink;
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(link);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingElementSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return embeddingElementSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			else
			{
				// An unembedded link has no qualified name, so the empty string stands for none.
				return String.Empty;
			}
		}

		/// <summary>
		/// Calculate the root qualifier for moniker serialization.
		/// </summary>
		/// <param name="directory">The DirectiveProcessorDomainXmlSerializerDirectory.</param>
		/// <param name="element">Element for which the moniker is being serialized.</param>
		/// <returns>The moniker qualifier of the embedding element, or an empty string if there is none.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> or <paramref name="directory"/> is null.</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			ReferenceLink link = element as ReferenceLink;
			// The qualifier is taken from the embedding element, the same way as the qualified
			// name.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(link);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingElementSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return embeddingElementSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				return String.Empty;
			}
		}

		#endregion
	}
}
