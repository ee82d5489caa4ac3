using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;
using ZalbeRia.VSDM.DependenciesModel;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Class to serialize/deserialize instances of type AssemblyElement.
	/// </summary>
	[CLSCompliant(false)]
	public class AssemblyElementSerializer : InternalElementSerializer
	{
		#region ClassData

		/// <summary>
		/// Lookup table to find all the derived classes from the base class for serialization by XmlTagName.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table to find all the derived classes from the base class for serialization by MonikerTagName.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion //ClassData
		#region Constructor

		/// <summary>
		/// AssemblyElementSerializer Constructor.
		/// </summary>
		public AssemblyElementSerializer()
		{
		}
		#endregion //Constructor
		#region Virtual Methods

		/// <summary>
		/// Name of the XML element to serialize.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "assembly"; }
		}

		/// <summary>
		/// Name of the XML element that represents a moniker of this type.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "assemblyMoniker"; }
		}

		/// <summary>
		/// The name of the XML attribute that identifies a moniker of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Read an instance of AssemblyElement from XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The ModelElement to fill from Xml.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		[CLSCompliant(false)]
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

			// Read properties as XmlAttributes
			((AssemblyElementSerializer)this).ReadPropertiesFromAttributes(serializationContext, element, reader);

			//If we have a correct instance move reader to first element before calling ReadElements.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Children are only visited when attributes read cleanly; an empty element has no
				// children and the final Skip alone moves past it.
				SerializationUtilities.SkipToFirstChild(reader);

				// Read child elements
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					((AssemblyElementSerializer)this).ReadElements(serializationContext, element, reader);

					// If the read did not advance the reader, report an unexpected element and
					// skip the element
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// ReadElements returned while still on an element, meaning no handler
						// recognized it; reporting and skipping it keeps the loop from spinning on
						// the same node.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			//Always move reader to the next element if possible, in case we did not read anything otherwise.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read properties of instance of AssemblyElement from XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The ModelElement to fill from Xml.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		[CLSCompliant(false)]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			AssemblyElement newElement = element as AssemblyElement;
			string valueToFill;

			if (!serializationContext.Result.Failed)
			{
				string stringValue = reader.GetAttribute("version");
				if (stringValue != null)
				{
					// A value that fails conversion is reported as ignored and the property keeps
					// its current value; reading continues with the next attribute.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(stringValue), out valueToFill))
					{
						newElement.Version = valueToFill;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(System.String), stringValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string stringValue = reader.GetAttribute("strongName");
				if (stringValue != null)
				{
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(stringValue), out valueToFill))
					{
						newElement.StrongName = valueToFill;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "strongName", typeof(System.String), stringValue);
					}
				}
			}
		}

		/// <summary>
		/// Read child elements of an instance of AssemblyElement from XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The ModelElement to fill from Xml.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		[CLSCompliant(false)]
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			AssemblyElement newElement = element as AssemblyElement;

			// Read properties as XmlElements
			if (!serializationContext.Result.Failed)
			{
				ReadPropertiesFromElements(serializationContext, newElement, reader);
			}
		}

		/// <summary>
		/// Read properties for XML Elements.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The parent ModelElement to read child elements from.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		[CLSCompliant(false)]
		private static void ReadPropertiesFromElements(SerializationContext serializationContext, AssemblyElement element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Read properties as elements unless we see some unknown element name.
				switch (reader.LocalName)
				{
					case "initialLocation":
						// An empty <initialLocation/> carries no value, so the property is left as
						// it was rather than set to an empty string.
						if (reader.IsEmptyElement)
							SerializationUtilities.Skip(reader);
						else
						{
							// ReadInnerXml already advances the reader past the end tag; the
							// SkipToNextElement call afterwards moves over whitespace to the next
							// sibling element.
							string stringValue = reader.ReadInnerXml();
							string valueToFill;
							if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(stringValue), out valueToFill))
							{
								element.InitialLocation = valueToFill;
							}
							else
							{
								VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "initialLocation", typeof(System.String), stringValue);
							}
							SerializationUtilities.SkipToNextElement(reader);
						}
						break;
					default:
						// An unknown name ends property reading and hands control back to Read,
						// which decides whether the element is unexpected.
						return;
				}
			}
		}
		#endregion //Virtual Methods
		#region Overridden Methods

		/// <summary>
		/// Try to create an instance of the ModelElement described by the XmlReader
		/// </summary>
		/// <param name="serializationContext">The DomainXmlSerializationContext to collect serialization information.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>ModelElement object for an XmlElement, null if this serializer has no
		/// knowledge of XmlElements of the given type</returns>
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
			ModelElement createdInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (String.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdInstance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The derived-class table is built once per serializer instance on first use
					// and reused for every later tag that is not "assembly".
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// Do a lookup in our LUT to save time!
					DomainClassInfo domainClassInfo = null;
					// A tag that is neither "assembly" nor a known derived tag yields null,
					// telling the caller this serializer does not handle that element.
					if (this.derivedClasses.TryGetValue(tagName, out domainClassInfo))
					{
						if (domainClassInfo != null)
						{
							// Must get serializer for the (sub)class that is serialized with this tagName, NOT in our generic LUT
							AssemblyElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as AssemblyElementSerializer;
							// The cast assumes every serializer registered for a descendant class
							// derives from AssemblyElementSerializer; otherwise serializer is null
							// here.
							createdInstance = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return createdInstance;
		}

		/// <summary>
		/// Create an instance of AssemblyElement.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>Created instnace, or null if an error occurred.</returns>
		[CLSCompliant(false)]
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			try
			{
				Guid guid;
				// Create a new instance of the element
				if (string.IsNullOrEmpty(id))
				{
					// There is no Id attribute so we just create a new Guid.
					// For the record, we consider this an error (because we will fix ids of the elements when loading from the file):
					guid = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					// A malformed id throws FormatException or OverflowException here; both are
					// reported as an invalid "Id" value and the method returns null instead of
					// creating an element.
					guid = new Guid(id);
				}
				// The element takes the Guid read from the file as its own Id, so monikers written
				// elsewhere in the file with that Guid resolve back to this instance.
				return new AssemblyElement(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch (ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			return null;
		}

		/// <summary>
		/// Construct a lookup table of derived classes by Xml tag
		/// </summary>
		/// <param name="serializationContext">The DomainXmlSerializationContext to collect serialization information</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use for type look-up.</param>
		void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tags are matched with the current culture, the same comparison TryCreateInstance
			// uses for its own tag.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo myDomainClassInfo = domainDataDirectory.GetDomainClass(AssemblyElement.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = myDomainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo currentClass in allDescendants)
				{
					Type classType = currentClass.ImplementationClass;
					//Do not add serializers for Abstract Classes
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(currentClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(xmlTagName))
							{
								// Add throws if two non-abstract descendants share one XML tag, so
								// tag names must be unique across the hierarchy.
								this.derivedClasses.Add(xmlTagName, currentClass);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Analyze the XmlReader to get a relationship moniker for an element.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">The model element this element is related to via the relationship.
		/// If the relationship is a parental one this will be the parent.</param>
		/// <param name="relDomainClassId">The id of the relationship that holds us inside of the parent.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>Moniker, or null if an error occurred.</returns>
		[CLSCompliant(false)]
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
			Moniker createdInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (String.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily like derivedClasses, but abstract descendants are kept, since a
					// moniker may refer to any concrete subtype through an abstract one.
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// Do a lookup in our LUT to save time!
					DomainClassInfo domainClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out domainClassInfo))
					{
						if (domainClassInfo != null)
						{
							// Must get serializer for the (sub)class that is serialized with this tagName, NOT in our generic LUT
							AssemblyElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as AssemblyElementSerializer;
							// The subclass serializer builds the moniker so the key carries that
							// subclass's view of the element.
							createdInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return createdInstance;
		}

		/// <summary>
		/// Create a relationship moniker for the element.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">The model element this element is related to via the relationship.
		/// If the relationship is a parental one this will be the parent.</param>
		/// <param name="relDomainClassId">The id of the relationship that holds us inside of the parent.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>Moniker, or null if an error occurred.</returns>
		[CLSCompliant(false)]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Extract attribute.
			string stringValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// A missing or empty Id is reported as a missing moniker and the reference is dropped
			// rather than resolved to a wrong element.
			if (string.IsNullOrEmpty(stringValue))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid guid = new Guid(stringValue);
				// Normalizing to the "D" form makes the moniker key match ids written by
				// CalculateQualifiedName, so "{A1B2...}" and "a1b2..." in the file both resolve to
				// the same element.
				stringValue = guid.ToString("D", CultureInfo.CurrentCulture);
				Moniker createdInstance = new Moniker(new MonikerKey(stringValue, relDomainClassId, AssemblyElement.DomainClassId, partition.Store), partition.Store);
				// Location, line and column are recorded so that an unresolved moniker can be
				// reported at its place in the file.
				createdInstance.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				// Readers that do not track line information leave Line and Column at their
				// defaults.
				if (lineInfo != null)
				{
					createdInstance.Line = lineInfo.LineNumber;
					createdInstance.Column = lineInfo.LinePosition;
				}
				return createdInstance;
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName,
					typeof(Guid), stringValue);
				return null;
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName,
					typeof(Guid), stringValue);
				return null;
			}
		}

		/// <summary>
		/// Construct a lookup table of derived classes by Moniker Xml tag
		/// </summary>
		/// <param name="serializationContext">The DomainXmlSerializationContext to collect serialization information</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use for type look-up.</param>
		void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo myDomainClassInfo = domainDataDirectory.GetDomainClass(AssemblyElement.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = myDomainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo currentClass in allDescendants)
				{
					// classType.IsAbstract will be true for both Abstract classes AND interfaces!
					// Do not add serializers for Abstract Classes, but we can do this at the time we write them out!
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(currentClass.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(xmlTagName))
						{
							// Add throws on a duplicate moniker tag, so moniker tag names must be
							// unique across all descendants, abstract ones included.
							this.derivedClassMonikers.Add(xmlTagName, currentClass);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Write the moniker to XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The element for which the moniker needs to be written.</param>
		/// <param name="sourceRolePlayer">The role played</param>
		/// <param name="writer">The XmlWriter to write the information.</param>
		/// <param name="relSerializer">the instance of a derived DomainRelationshipXmlSerializer class.</param>
		[CLSCompliant(false)]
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
			// The moniker's Id is the element's Guid in "D" form, the same text
			// CreateMonikerInstance produces when reading it back.
			string identifier = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, identifier);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write an instance of AssemblyElement to XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The ModelElement to write from.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		/// <param name="rootElementSettings">RootElementSettings with information about the document target namespace and version.</param>
		[CLSCompliant(false)]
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

			// Write the element start tag.  Set the target namespace if this is a root element.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// If this is a root element then write the version attribute
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			//Always write the instance Id
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Write properties as XML attributes
			((AssemblyElementSerializer)this).WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write child elements unless we encountered an error while writing attributes
			if (!serializationContext.Result.Failed)
			{
				((AssemblyElementSerializer)this).WriteElements(serializationContext, element, writer);
			}

			//Close the element.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write instance properties of AssemblyElement to XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The ModelElement to write from.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		[CLSCompliant(false)]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			AssemblyElement newElement = element as AssemblyElement;
			string valueToWrite;
			if (!serializationContext.Result.Failed)
			{
				valueToWrite = newElement.Version;
				// Null or empty values are skipped, so on reading the property keeps its default
				// rather than becoming an empty string.
				if (!serializationContext.Result.Failed && !String.IsNullOrEmpty(valueToWrite))
				{
					writer.WriteAttributeString("version", valueToWrite);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				valueToWrite = newElement.StrongName;
				if (!serializationContext.Result.Failed && !String.IsNullOrEmpty(valueToWrite))
				{
					writer.WriteAttributeString("strongName", valueToWrite);
				}
			}
		}

		/// <summary>
		/// Write child elements of an instance of AssemblyElement to XML.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">The ModelElement to write from.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		[CLSCompliant(false)]
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			AssemblyElement newElement = element as AssemblyElement;

			// Write properties as XML elements
			if (!serializationContext.Result.Failed)
			{
				AssemblyElementSerializer.WritePropertiesAsElements(serializationContext, newElement, writer);
			}
		}

		/// <summary>
		/// Write properties as child XML elements.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to collect serialization information.</param>
		/// <param name="element">ModelElement to retrieve properties from.</param>
		/// <param name="writer">The XmlWriter to write the properties.</param>
		[CLSCompliant(false)]
		private static void WritePropertiesAsElements(SerializationContext serializationContext, AssemblyElement element, XmlWriter writer)
		{
			string valueToWrite;
			if (!serializationContext.Result.Failed)
			{
				valueToWrite = element.InitialLocation;
				// An empty InitialLocation writes no element at all, matching the read side, which
				// leaves the property untouched when the element is absent.
				if (!serializationContext.Result.Failed && !String.IsNullOrEmpty(valueToWrite))
				{
					writer.WriteElementString("initialLocation", valueToWrite);
				}
			}
		}
		/// <summary>
		/// Calculate the qualified name of the element based on a DomainXmlSerializationDirectory containing the namespaces and known
		/// element names.
		/// </summary>
		/// <remarks>
		/// This information is usually serialized as the Id="TheId" on the root tag of the element being serialized.  Sometimes
		/// is can be used as a qualifier in a moniker.
		/// </remarks>
		/// <param name="directory">The DomainXmlSerializationDirectory containing the name and namespace information.</param>
		/// <param name="element">The ModelElement to be written.</param>
		/// <returns>A string containing the qualified name of the element.</returns>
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
			AssemblyElement instance = element as AssemblyElement;
			// The qualified name is simply the Guid in "D" form, for example
			// "0f8fad5b-d9cb-469f-a165-70867728950e".
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the value that should be used as the qualifier attribute for serializing monikers.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializationDirectory containing the name and namespace information.</param>
		/// <param name="element">The ModelElement to be written.</param>
		/// <returns>The empty string because we do not need a qualifier attribute.</returns>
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

			// The qualifier is not used for an AssemblyElement so just return an empty string.
			return String.Empty;
		}



		#endregion //Overridden Methods
	}//End of class AssemblyElementSerializer

}//End of namespace ZalbeRia.VSDM.DependenciesModel
