using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainClass XmlSerializer for DataLayer.
	/// Serializes and deserializes instances of DataLayer.
	/// </summary>
	public class DataLayerSerializer : SoftwareLayerSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor

		/// <summary>
		/// DataLayer XmlSerializer constructor.
		/// </summary>
		public DataLayerSerializer()
		{
		}

		#endregion

		#region Instance properties

		/// <summary>
		/// Storage element collection name for the ModelElement to serialize from.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "modelsLayer";
			}
		}

		/// <summary>
		/// Storage element collection name for the Moniker to serialize from.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "modelsLayerMoniker";
			}
		}

		/// <summary>
		/// Storage attribute for the Moniker to serialize from.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion
		#region Instance methods

		/// <summary>
		/// Deserializes data into an instance of DataLayer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be deserialized into.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		/// <remarks>Do not skip the element, the caller will do that.</remarks>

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

			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// We're in the content of the DataLayer.
				// Skip to the first child element.
				SerializationUtilities.SkipToFirstChild(reader);

				// Each pass hands the reader to ReadElements; if it comes back still on an
				// element, that element matched nothing known, so it is reported and skipped. This
				// keeps the loop moving forward instead of spinning on the same node.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

						// Skip any unexpected properties.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Skip to the end of this element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserializes properties specified as XML attributes into a DataLayer by setting
		/// the appropriate property values.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be deserialized into.</param>
		/// <param name="reader">Reader to deserialize properties from.</param>
		/// <remarks>Do not move/skip the reader itself.</remarks>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			//Read all inherited attributes
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			DataLayer instance = element as DataLayer;
			if (!serializationContext.Result.Failed)
			{
				string restOfXmlName = reader.GetAttribute("xmlNamespace");
				if (restOfXmlName != null)
				{
					string value;
					// Unescape the string
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(restOfXmlName), out value))
					{
						instance.XmlNamespace = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "xmlNamespace", typeof(string), restOfXmlName);
					}
				}
			}
		}
		/// <summary>
		/// Deserializes properties and elements specified as XML compound elements into a DataLayer by
		/// calling type specific serializers and setting the appropriate values.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be deserialized into.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		/// <remarks>Do not skip the reader to the end of the element (the first skip needs to be on the line after the call to ReadPropertiesFromAttributes) and do not skip after the last read. Do not enclose read functions in if (!reader.EOF) checks.</remarks>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			DataLayer instance = element as DataLayer;

			// Deserialize child elements
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, instance, reader);
			}
		}

		/// <summary>
		/// Reads child elements for a DataLayer instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be deserialized into.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		private static void ReadChildElements(SerializationContext serializationContext, DataLayer element, XmlReader reader)
		{
			// An element name that matches neither collection ends this walk and leaves the reader
			// on it. The caller, Read, then reports it as unexpected and skips it.
			bool STOPPARSING = false;
			// Deserialize child elements
			// Walk all child elements of this element.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "packages":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader); // Skip any empty elements
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDataLayerHasPackagesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "referencedExternalComponents":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader); // Skip any empty elements
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDataLayerReferencesExternalComponentInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					default:
						STOPPARSING = true;
						break;
				}
				if (STOPPARSING)
					break;
			}

		}

		/// <summary>
		/// Reads child elements for a DataLayerHasPackages instance.
		/// Collection serialization for element 'packages' with a lower multiplicity of 0
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be deserialized into.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		private static void ReadDataLayerHasPackagesInstances(SerializationContext serializationContext, DataLayer element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(Package.DomainClassId);
				Package newElement = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Package;
				if (newElement != null)
				{
					// Deserialize child model element
					element.Packages.Add(newElement);
					// The serializer is looked up again by the created element's own domain class,
					// so a derived package kind is read by its own serializer rather than by the
					// Package one.
					classSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)newElement.GetDomainClass()).Id);
					classSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					Type instanceType = typeof(DataLayerHasPackages);
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DataLayerHasPackages.DomainClassId);
					DomainRelationshipXmlSerializer relationshipSerializer = serializer as DomainRelationshipXmlSerializer;
					// If the child is not a bare package, it may be a written-out link element.
					// Its target is read from inside it, and the layer end is set here.
					DataLayerHasPackages newLink = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DataLayerHasPackages;
					if (newLink != null)
					{
						// We don't expect this case, since We don't expect a short-form relationship
						// No matter, we'll read in the relationship element fine
						if (newLink.GetType() == instanceType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DataLayerHasPackages));
						}
						// Since there is no separate DataLayerHasPackages serializer, we have
						// to initialize the instance here, before deserializing it.
						DomainRoleInfo.SetRolePlayer(newLink, DataLayerHasPackages.LayerDomainRoleId, element);
						classSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)newLink.GetDomainClass()).Id);
						classSerializer.Read(serializationContext, newLink, reader);
					}
					else
					{
						// Unknown property.
						// We found an element that we don't recognize, skip it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads child elements for a DataLayerReferencesExternalComponent instance.
		/// Collection serialization for element 'referencedExternalComponents' with a lower multiplicity of 0
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be deserialized into.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		private static void ReadDataLayerReferencesExternalComponentInstances(SerializationContext serializationContext, DataLayer element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(DataLayerReferencesExternalComponent.DomainClassId);
				DataLayerReferencesExternalComponent newElement = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DataLayerReferencesExternalComponent;
				if (newElement != null)
				{
					// Since there is no separate DataLayerReferencesExternalComponent serializer, we have
					// to initialize the instance here, before deserializing it.
					DomainRoleInfo.SetRolePlayer(newElement, DataLayerReferencesExternalComponent.DataLayerDomainRoleId, element);					// Deserialize child model element
					classSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)newElement.GetDomainClass()).Id);
					classSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(ExternalComponent.DomainClassId);
					// If the child is not a full link element, it may be a bare moniker for an
					// ExternalComponent. The link is then built directly from that moniker, and
					// resolving it to the real component is left to later moniker fixup.
					Moniker targetMoniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, DataLayerReferencesExternalComponent.DomainClassId, element.Partition);
					if (targetMoniker != null)
					{
						// Links to external components are expected to be written in full form, as
						// WriteChildElements does. A bare moniker is still accepted, but it raises
						// a message.
						CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(DataLayerReferencesExternalComponent));
						newElement = new DataLayerReferencesExternalComponent(element.Partition,
													new RoleAssignment(DataLayerReferencesExternalComponent.DataLayerDomainRoleId, element),
													new RoleAssignment(DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId, targetMoniker));
						// A moniker element has no content, so skipping past it is all that is
						// needed to move the reader to the next sibling.
						SerializationUtilities.Skip(reader); // Skip to go past an empty element
					}
					else
					{
						// Unknown property.
						// We found an element that we don't recognize, skip it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Chameleon implementation of TryCreateInstance.
		/// Instantiates an instance of DataLayer, or one of its subclasses based on the location of reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		/// <param name="partition">Partition where the new instance will be stored on creation.</param>
		/// <returns>New instance of an element.</returns>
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Create instance of the correct class
				string elementName = reader.LocalName;
				// If the name exactly matches this serializer's own tag, a plain DataLayer is
				// created. Any other name is looked up among the tags of concrete derived classes.
				// A name matching neither yields null, which lets callers try other
				// interpretations of the element.
				if (string.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// See if it is a subclass
					if (derivedClasses == null)
					{
						// The table is built lazily on first use and kept on this serializer
						// instance, so the descendants are walked only once.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory); // Construct the lookup table
					}
					DomainClassInfo newType = null;
					if (derivedClasses.TryGetValue(elementName, out newType) && newType != null)
					{
						// The as cast assumes every registered derived class is served by a
						// DataLayerSerializer subclass. If it is not, newSerializer is null and
						// the next line throws.
						DataLayerSerializer newSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)newType).Id) as DataLayerSerializer;
						instance = newSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return instance;
		}
		/// <summary>
		/// Normal implementation of CreateInstance
		/// Instantiates a new instance of DataLayer
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		/// <param name="partition">Partition where the new instance will be stored on creation.</param>
		/// <returns>New instance of DataLayer</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string idRawValue = reader.GetAttribute("Id");
			try
			{
				Guid newIdValue;
				// A missing Id is not fatal: a fresh Guid is made and reported, so the element
				// still loads. However, anything that referred to the old identity will not
				// resolve to it.
				if (idRawValue == null)
				{
					newIdValue = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newIdValue);
				}
				else
				{
					// The Guid constructor accepts the usual textual forms, for example "D" with
					// 36 characters and dashes, or "B" with braces. A malformed value lands in the
					// catches below, and the method returns null after reporting it.
					newIdValue = new Guid(idRawValue);
				}
				return new DataLayer(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, newIdValue)
				);
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idRawValue);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idRawValue);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idRawValue);
			}
			return null;
		}
		/// <summary>
		/// Constructs a lookup table for derived serializer class names.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Duplicate tag names among descendants would make Add throw. Each concrete derived
			// class therefore needs a distinct XmlTagName.
			derivedClasses = new Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DataLayer.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo childClass in descendants)
				{
					Type implClass = childClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from a tag. This differs from the moniker table, where abstract classes are
					// still listed.
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								derivedClasses.Add(tagName, childClass);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Chameleon implementation of TryCreateMonikerInstance.
		/// Instantiates a moniker, or one of its subclasses based on the location of reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		/// <param name="sourceRolePlayer">Role player of the relationship to serialize.</param>
		/// <param name="relDomainClassId">Domain class id of the owning element.</param>
		/// <param name="partition">Partition where the new instance will be stored on creation.</param>
		/// <returns>Moniker instance.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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

			Moniker instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Moniker tags use the same exact-match-then-derived-lookup scheme as
				// TryCreateInstance, but with MonikerTagName and a separate table.
				if (string.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// See if it is a subclass
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo newType = null;
					if (derivedClassMonikers.TryGetValue(elementName, out newType) && newType != null)
					{
						DataLayerSerializer newSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)newType).Id) as DataLayerSerializer;
						instance = newSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Normal implementation of CreateMonikerInstance
		/// Instantiates a new instance of a Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to deserialize properties and elements from.</param>
		/// <param name="sourceRolePlayer">Role player of the relationship to serialize.</param>
		/// <param name="relDomainClassId">Domain class id of the owning element.</param>
		/// <param name="partition">Partition where the new instance will be stored on creation.</param>
		/// <returns>Moniker instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// If the attribute is missing, stringValue is null and a missing-moniker message is
			// reported. This relies on UnescapeXmlString passing null through.
			string stringValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (stringValue == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid idGuidValue = new Guid(stringValue);

				// It is important to represent the GUID in a format that matches
				// the format used by the MonikerKey.  If the formatting is
				// inconsistent, then the Monikers will not be found during
				// deserialization fixup and low-level assertions will occur.
				// These assertions fire:
				// "Moniker CombinedKey index does not contain object."
				// MonikerKey uses "D" returned by Guid.ToString().
				// We need the Monikers to use the same format.
				stringValue = idGuidValue.ToString("D", CultureInfo.CurrentCulture);
				// The key pairs the normalised Id with the relationship and DataLayer class ids. A
				// reference written through one relationship is therefore matched only within that
				// relationship.
				Microsoft.VisualStudio.Modeling.Moniker monikerInstance = new Microsoft.VisualStudio.Modeling.Moniker(
					new MonikerKey(stringValue, relDomainClassId, DataLayer.DomainClassId, partition.Store), partition.Store
				);
				// Location, line and column are recorded so that an unresolved moniker can be
				// reported at its place in the file.
				monikerInstance.Location = serializationContext.Location;

				// Make sure we set the Line and Column
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					monikerInstance.Line = lineInfo.LineNumber;
					monikerInstance.Column = lineInfo.LinePosition;
				}
				return monikerInstance;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), stringValue);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), stringValue);
				return null;
			}
		}
		/// <summary>
		/// Constructs a lookup table for class moniker names.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// All descendants are included here, abstract or not, since a reference may name any
			// subclass by its moniker tag. Duplicate moniker tags would make Add throw.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DataLayer.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo childClass in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							derivedClassMonikers.Add(tagName, childClass);
						}
					}
				}
			}
		}
		/// <summary>
		/// Serializes the instance to a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be deserialized from.</param>
		/// <param name="writer">Writer to serialize to.</param>
		/// <param name="sourceRolePlayer">Role player of the relationship to serialize.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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

			// The written value is the element's Id in "D" form. This matches what
			// CreateMonikerInstance normalises to when reading, so the reference resolves on load.
			string stringValue = CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, stringValue);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Serializes all properties of the instance to the provided XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be serialized.</param>
		/// <param name="writer">XmlWriter to serialize to.</param>
		/// <param name="rootElementSettings">Root element settings passed to the serializer.</param>
		/// <remarks>This function will serialize all properties allowed by the current browse
		/// filters of serializationContext. When this function is called to omit properties (browse filters
		/// set to show only those properties having storage past the root element),
		/// it should only omit properties that are allowed to be omitted. See the documentation
		/// for DomainDataDirectory.CanSerialize on how to determine this. </remarks>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer,
						   RootElementSettings rootElementSettings)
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
			// Write element name using proper element naming control
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The schema namespace is applied only when settings supply a non-empty one;
				// otherwise the element is written without a namespace.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Write out all Type information
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes all properties in the instance as XmlAttributes attached to the current
		/// element in writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be serialized.</param>
		/// <param name="writer">XmlWriter to serialize to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// Serialize all inherited properties
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			DataLayer instance = element as DataLayer;
			if (!serializationContext.Result.Failed)
			{
					string valueAsString = instance.XmlNamespace;
					// An empty or null namespace is omitted, so it reads back as unset rather than
					// as an empty string.
					if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueAsString))
					{
						writer.WriteAttributeString("xmlNamespace", valueAsString);
					}

			}
		}
		/// <summary>
		/// Serializes all child elements in the instance as XmlElementss attached to writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance to be serialized.</param>
		/// <param name="writer">XmlWriter to serialize to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// Serialize all inherited elements
			base.WriteElements(serializationContext, element, writer);

			DataLayer instance = element as DataLayer;
			// Serialize all child elements
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instance, writer);
			}
		}
		/// <summary>
		/// Writes all child elements in the instance as XML elements attached to writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DataLayer instance to be serialized.</param>
		/// <param name="writer">XmlWriter to serialize to.</param>
		private static void WriteChildElements(SerializationContext serializationContext, DataLayer element, System.Xml.XmlWriter writer)
		{
			// 0. Serialize any elements that may have a lower multiplicity of 0
			ReadOnlyCollection<DataLayerHasPackages> containmentRelationshipsPackages = DataLayerHasPackages.GetLinksToPackages(element);
			// The wrapper element is written only when there is at least one link.
			// ReadChildElements treats an absent or empty wrapper the same way, so both read back
			// as no packages.
			if (!serializationContext.Result.Failed && containmentRelationshipsPackages.Count > 0)
			{
				writer.WriteStartElement("packages");
				Type instanceType = typeof(DataLayerHasPackages); // Just for the check
				foreach (DataLayerHasPackages loopInstance in containmentRelationshipsPackages)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// A derived link type is written through its own serializer, in full link
					// form. A plain link is written in short form as just the package element,
					// which is the form ReadDataLayerHasPackagesInstances expects first.
					if (loopInstance.GetType() != instanceType) // This is a derived type's serializer
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)loopInstance.GetDomainClass()).Id);
						derivedSerializer.Write(serializationContext, loopInstance, writer);
					}
					else // Write the full element form
					{
						ModelElement rolePlayerpackages = loopInstance.Package;
						DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)rolePlayerpackages.GetDomainClass()).Id);
						rolePlayerSerializer.Write(serializationContext, rolePlayerpackages, writer);
					}
				}
				writer.WriteEndElement();
			}
			// 0. Serialize any elements that may have a lower multiplicity of 0
			ReadOnlyCollection<DataLayerReferencesExternalComponent> containmentRelationshipsReferencedExternalComponents = DataLayerReferencesExternalComponent.GetLinksToReferencedExternalComponents(element);
			if (!serializationContext.Result.Failed && containmentRelationshipsReferencedExternalComponents.Count > 0)
			{
				writer.WriteStartElement("referencedExternalComponents");
				foreach (DataLayerReferencesExternalComponent loopInstance in containmentRelationshipsReferencedExternalComponents)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Every external-component link is written through its relationship serializer
					// in full form, never as a bare moniker.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)loopInstance.GetDomainClass()).Id);
					derivedSerializer.Write(serializationContext, loopInstance, writer);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Calculates the qualified name for an instance element that is used
		/// to serialize the instance.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializer directory used to
		/// obtain other serializers (if required).</param>
		/// <param name="element">The instance element.</param>
		/// <returns>A string to serialize, or null to object to serialization.</returns>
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
			DataLayer instance = element as DataLayer;
			// The qualified name is the Id alone in "D" form, for example
			// "0f8fad5b-d9cb-469f-a165-70867728950e". Because GetMonikerQualifier returns empty,
			// no further qualifier is added.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets the serializer's component of the moniker that is generated
		/// for a specified element.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializer directory used to
		/// obtain other serializers (if required).</param>
		/// <param name="element">The instance element.</param>
		/// <returns>A string as a component of the moniker for the element.</returns>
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
			return string.Empty;
		}
		#endregion
	}
}
