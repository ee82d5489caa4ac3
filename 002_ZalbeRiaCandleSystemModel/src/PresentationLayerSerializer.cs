using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer for PresentationLayer instances.
	/// </summary>
	public class PresentationLayerSerializer : LayerSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// Initializes a new instance of PresentationLayerSerializer.
		/// </summary>
		public PresentationLayerSerializer()
			: base()
		{
		}
		#endregion
		#region Serializer Properties
		/// <summary>
		/// Gets the XML tag name to use for element.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "presentationLayer"; } }
		/// <summary>
		/// Gets the XML tag name to use for a monikerized element.
		/// </summary>
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "presentationLayerMoniker"; } }
		/// <summary>
		/// Gets the XML attribute name to use for a moniker.
		/// </summary>
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		#endregion
		#region Read/Write methods
 		#region Read methods
		/// <summary>
		/// Reads an instance of PresentationLayer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">PresentationLayer being read.</param>
		/// <param name="reader">XmlReader to read the serialized data from</param>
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

			// Read properties serialized as XML attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// An empty element has no children to read; for it Skip below alone moves past the
			// start tag.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild( reader );

				while (!serializationContext.Result.Failed &&
					!reader.EOF &&
					reader.NodeType == XmlNodeType.Element)
				{
					// The serializer is responsible for handling all child elements
					// Note: By default, unhandled elements are reported with an
					// error and the XML reader is skipped past it.
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed)
					{
						// ReadElements returns on the first child it does not handle; if the
						// reader still sits on an element that child is unknown, so it is reported
						// and skipped, and the loop continues with the next sibling.
						if (!(reader.EOF || reader.NodeType != XmlNodeType.Element))
						{
							// Unknown element
							// Post a message at the error level and continue with the load.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip it and continue.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Moves the reader past the end tag of this element so the caller resumes at the next
			// sibling.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Identifies whether the current element in an XmlReader for this serializer instance or for a derived serializer instance,
		/// and returns the appropriate serializer for the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read the serialized data from.</param>
		/// <param name="partition">Partition storage.</param>
		/// <returns>Element instance for the element.</returns>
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

			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Figure out the type of the element about to be deserialized
				string localName = reader.LocalName;
				// Firstly, check myself...
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// If the element is not directly something I directly serializer, then check all my derived classes...
					// Initialize derived class lookup map
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					// A tag name not in the table, or mapped to null, leaves newElement null so
					// the caller can try another serializer.
					if (derivedClasses.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						// Derived serializers are expected to derive from
						// PresentationLayerSerializer; the lookup table only holds descendants of
						// PresentationLayer, so the cast relies on their serializers following
						// that rule.
						PresentationLayerSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as PresentationLayerSerializer;
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}
		/// <summary>
		/// Creates an instance of PresentationLayer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read the serialized data from.</param>
		/// <param name="partition">Partition in which the instance is created.</param>
		/// <returns>The new instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idAttr = reader.GetAttribute("Id");
			try
			{
				// A missing Id is not an error: the element gets a fresh Guid so loading can go
				// on, and a MissingId message is posted. A present but malformed Id is reported
				// instead and no element is created.
				Guid id;
				if (idAttr == null)
				{
					id = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// new Guid throws FormatException for text that is not a Guid; the catch
					// blocks below turn that into an InvalidPropertyValue message and a null
					// result rather than aborting the whole load.
					id = new Guid(idAttr);
				}
				return new PresentationLayer(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttr);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttr);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttr);
			}
			// Only reached when the Id could not be parsed; callers must treat null as "element
			// not created" and keep reading.
			return null;

		}
		/// <summary>
		/// Constructs a lookup table of derived classes to be able to quickly determine whether a particular element
		/// is of the expected type
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>( StringComparer.CurrentCulture );
			DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(PresentationLayer.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = parentClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDescendants)
				{
					Type type = derivedDomainClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are left out; the
					// moniker table below keeps them because a reference may name an abstract
					// type.
					if (!type.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Dictionary.Add throws if two descendants share a tag name, so
								// tag names must be unique among concrete descendants.
								derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}
 		#endregion
 		#region Monikers support methods
		/// <summary>
		/// Identifies whether the current element in an XmlReader for this serializer instance or for a derived serializer instance,
		/// and returns the appropriate serializer for the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read the serialized data from.</param>
		/// <param name="sourceRolePlayer">Element playing the source role of the relationship.</param>
		/// <param name="relDomainClassId">Relationship identifier.</param>
		/// <param name="partition">Partition storage.</param>
		/// <returns>Moniker instance for the element.</returns>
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

			Moniker newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Figure out the type of the element about to be deserialized
				string localName = reader.LocalName;
				// Firstly, check myself...
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// If the element is not directly something I serialize, then check all my derived classes...
					// Initialize derived class lookup map
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						PresentationLayerSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as PresentationLayerSerializer;
						newElement = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newElement;
		}
		/// <summary>
		/// Identifies whether the given DomainClassInfo instance represents this serializer's domain class
		/// or any of its derived domain classes, and returns the appropriate serializer for the domain class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read the serialized data from.</param>
		/// <param name="sourceRolePlayer">Element playing the source role of the relationship.</param>
		/// <param name="relDomainClassId">Relationship identifier.</param>
		/// <param name="partition">Partition storage.</param>
		/// <returns>Moniker instance for the element.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// UnescapeXmlString is given the raw attribute, which is null when the Id attribute is
			// absent; that case is reported as a missing moniker rather than a malformed one.
			if (monikerString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName );
				return null;
			}
			try
			{
				// The moniker text is parsed and reformatted as "D" so that the key matches the
				// form Write and CalculateQualifiedName produce; the same Guid written with or
				// without braces or in another case therefore resolves to the same element.
				Guid monikerAsGuid = new System.Guid(monikerString);
				monikerString = monikerAsGuid.ToString("D", CultureInfo.CurrentCulture);
				// The key pairs the normalized Id with the relationship and with
				// PresentationLayer's class id, so a reference is resolved only against
				// PresentationLayer elements through that relationship.
				Moniker returnMoniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, PresentationLayer.DomainClassId, partition.Store), partition.Store);
				returnMoniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader tracks positions, so an
				// unresolved reference can be reported at its place in the file.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					returnMoniker.Line = lineInfo.LineNumber;
					returnMoniker.Column = lineInfo.LinePosition;
				}
				return returnMoniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString );
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString );
				return null;
			}
		}
		/// <summary>
		/// Constructs a lookup table of derived classes to be able to quickly determine whether a particular element
		/// is of the expected type.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>( StringComparer.CurrentCulture );
			DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(PresentationLayer.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = parentClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// As above, two descendants with the same moniker tag would make Add
							// throw.
							derivedClassMonikers.Add(monikerTagName, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion
 		#region Write methods
		/// <summary>
		/// Serializer for the XmlTagName element representing moniker
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="sourceRolePlayer">Element playing the source role of the relationship.</param>
		/// <param name="relSerializer">Relationship serializer instance.</param>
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
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			// A reference is written as an empty element holding only the target's Id, for example
			// presentationLayerMoniker with Id set to the Guid.
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serializes a PresentationLayer instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">PresentationLayer to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized xml.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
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

			// The namespace is written only when this element is the file root and a target
			// namespace is set; nested layers inherit the enclosing namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement( XmlTagName, rootElementSettings.SchemaTargetNamespace );
			else
				writer.WriteStartElement( XmlTagName );
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// The Id is always written in "D" form, for example
			// 3f2504e0-4f89-11d3-9a0c-0305e82c3301, which CreateInstance reads back as the same
			// Guid.
			writer.WriteAttributeString(
				"Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once writing properties has failed, but the end tag is
			// still written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Calculate a qualified Xml name for the specified directory.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element to name.</param>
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

			// The element is assumed to be a PresentationLayer; any other type makes the cast null
			// and the next line throw.
			PresentationLayer instanceOfElement = element as PresentationLayer;
			return instanceOfElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Calculate a qualifier for any monikers to this element.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory</param>
		/// <param name="element">target element</param>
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

			// An empty qualifier means monikers to this element carry only the Guid, which is
			// unique on its own.
			return string.Empty;
		}
 		#endregion
 		#endregion
  	}
}
