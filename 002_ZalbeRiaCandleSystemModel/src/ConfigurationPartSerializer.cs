using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel {
	/// <summary>Serializer for ConfigurationPart.</summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = @"****RULE DEACTIVATION**** -- The rule doesn't make sense for generated code based on user-defined notations. Complexity depends on the complexity of the user-defined notation. -- VCVerified")]
	public class ConfigurationPartSerializer
		: 
		DomainClassXmlSerializer {
		/// <summary>Maintains a mapping from element names to the instance of the DomainClassInfo corresponding to the class whose XmlTagName equals the element name.</summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>Maintains a mapping from moniker names to the instance of the DomainClassInfo corresponding to the class whose MonikerTagName equals the moniker name.</summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#region Constructor
		/// <summary>Initializes a new instance of the <see cref="ConfigurationPartSerializer"/> class for serializing instances of the <see cref="ConfigurationPart" /> class.</summary>
		public ConfigurationPartSerializer() {
		}
		#endregion // Constructor
		/// <summary>Gets the XML tag for this domain class. Called when writing instances.</summary>
		/// <value>Returns an instance of the <see cref="T:System.String"/> type.</value>
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = @"Some serializers intentionally do not support moniker serialization. For such serializers, the XmlTagName returns 'String.Empty', indicating that the serializer does not support this operation. -- VCVerified")]
		public override string XmlTagName {
			[DebuggerStepThrough]
			get {
				return "configurationPart";
			}
		}
		/// <summary>Gets the XML tag for the moniker for this domain class. This is called when writing instances.</summary>
		/// <value>Returns an instance of the <see cref="T:System.String"/> type.</value>
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = @"Some serializers intentionally do not support moniker serialization. For such serializers, the MonikerTagName returns 'String.Empty', indicating that the serializer does not support this operation. -- VCVerified")]
		public override string MonikerTagName {
			[DebuggerStepThrough]
			get {
				return string.Empty;
			}
		}
		/// <summary>Gets the name of the attribute containing the moniker for this element.</summary>
		/// <value>Returns an instance of the <see cref="T:System.String"/> type.</value>
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = @"Some serializers intentionally do not support moniker serialization. For such serializers, the MonikerAttributeName returns 'String.Empty', indicating that the serializer does not support this operation. -- VCVerified")]
		public override string MonikerAttributeName {
			[DebuggerStepThrough]
			get {
				return string.Empty;
			}
		}
		#region DomainClassXmlSerializer Load Related Methods
		/// <summary>Read instance data from reader into this instance.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element instance.</param>
		/// <param name="reader">Reader.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = @"****RULE DEACTIVATION**** -- The rule doesn't make sense for generated code based on user-defined notations. Complexity depends on the complexity of the user-defined notation. -- VCVerified")]
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			if (serializationContext == null) {
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			// Attributes must be read first, while the reader is still on the start tag; once
			// SkipToFirstChild runs, GetAttribute no longer sees this element's attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed) {
				// A self-closing element has no children to read, so the child loop is skipped and
				// only the final Skip runs.
				if (!reader.IsEmptyElement) {
					SerializationUtilities.SkipToFirstChild(reader);
					// ReadElements returns as soon as it meets a tag it does not know. The loop
					// then reports that tag, skips it, and tries again, so one unknown child does
					// not hide the known ones after it.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
							// Unexpected element; call the serialization error handler.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This always runs, even after a failure, so the reader is moved past this element and
			// the caller's loop can go on to the next sibling.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>Reads the properties of the <see cref="ConfigurationPart"/> element from the XML attributes in the input stream associated with <paramref name="reader"/>.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of the <see cref="ConfigurationPart" /> class.</param>
		/// <param name="reader">An <see cref="T:System.Xml.XmlReader"/> instance associated with an input stream.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			ConfigurationPart typedElement = element as ConfigurationPart;
			// Reading 'Name' attribute.
			if (!serializationContext.Result.Failed) {
				string name = reader.GetAttribute("name");
				if (name != null) {
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(name), out value)) {
						typedElement.Name = value;
					}
					else {
						// A value that does not parse is reported and skipped, so the property
						// keeps its prior value and loading goes on.
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), name);
					}
				}
			}
			// Reading 'Enabled' attribute.
			if (!serializationContext.Result.Failed) {
				string enabled = reader.GetAttribute("enabled");
				if (enabled != null) {
					bool value;
					if (SerializationUtilities.TryGetValue<bool>(SerializationUtilities.UnescapeXmlString(enabled), out value)) {
						typedElement.Enabled = value;
					}
					else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "enabled", typeof(bool), enabled);
					}
				}
			}
			// Reading 'Visibility' attribute.
			if (!serializationContext.Result.Failed) {
				string visibility = reader.GetAttribute("visibility");
				if (visibility != null) {
					Visibility value;
					// The text must match a Visibility member name for TryGetValue to succeed; any
					// other text is reported below instead of being stored.
					if (SerializationUtilities.TryGetValue<Visibility>(SerializationUtilities.UnescapeXmlString(visibility), out value)) {
						typedElement.Visibility = value;
					}
					else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "visibility", typeof(Visibility), visibility);
					}
				}
			}
		}
		/// <summary>Reads the elements, if any, in <paramref name="element"/> from the input stream associated with <paramref name="reader"/>.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of the <see cref="ConfigurationPart" /> class.</param>
		/// <param name="reader">An <see cref="T:System.Xml.XmlReader"/> instance associated with an input stream.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			ConfigurationPart typedElement = element as ConfigurationPart;
			if (!serializationContext.Result.Failed) {
				ReadPropertiesFromElements(serializationContext, typedElement, reader);
			}
		}
		/// <summary>Reads the properties of the <see cref="ConfigurationPart"/> element from the XML elements in the input stream associated with <paramref name="reader"/>.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of the <see cref="ConfigurationPart" /> class.</param>
		/// <param name="reader">An <see cref="T:System.Xml.XmlReader"/> instance associated with an input stream.</param>
		private static void ReadPropertiesFromElements(SerializationContext serializationContext, ConfigurationPart element, XmlReader reader) {
			string typedCurrentElement;
			string value;
			
			// The loop ends on the first non-element node, such as the parent's end tag, or on an
			// unknown name, which the default case hands back to Read for reporting.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				switch (typedCurrentElement = reader.LocalName) {
					case "xmlContent":
						if (reader.IsEmptyElement) {
							// An empty <xmlContent/> is skipped without touching the property, so
							// it keeps its current value instead of being set to an empty string.
							SerializationUtilities.Skip(reader);
						}
						else {
							// Reading 'XmlContent' element.
							typedCurrentElement = reader.ReadInnerXml();
							if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(typedCurrentElement), out value)) {
								element.XmlContent = value;
							}
							else {
								// The reader has already moved past xmlContent here, so the
								// position in the report refers to the node after it.
								CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "xmlContent", typeof(string), typedCurrentElement);
							}
							// After ReadInnerXml the reader may rest on whitespace; this moves it
							// to the next element so the loop condition sees the following tag.
							SerializationUtilities.SkipToNextElement(reader);
						}
						break;
					default:
						return;
				}
			}
		}
		/// <summary>Tries to create an instance of the specified type <paramref name="reader"/> is pointing to (or some type derived from it). If unsuccessful, returns null.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader.</param>
		/// <param name="partition">Partition in which the new instance will reside.</param>
		/// <returns>An instance of the type on success. Null on error.</returns>
		[SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = @"xml", Justification = @"'xml' is spelled correctly for generated code. -- VCVerified")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			if (serializationContext == null) {
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			if (partition == null) {
				throw new ArgumentNullException("partition");
			}
			ModelElement instance = null;
			// The reader must rest on an element start; on anything else, or after a failure, null
			// is returned and nothing is created.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				string elementName = reader.LocalName;
				// The exact tag creates a base ConfigurationPart. Any other name is looked up
				// among derived classes, and a name found in neither place yields null.
				if (string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0) {
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else {
					// The table is built once per serializer instance and is not rebuilt, so
					// derived classes registered after the first lookup are not seen.
					if (this.derivedClasses == null) {
						// We delay construct this table until first time it is needed. This enables users to derive new duplicate element classes without worrying about initializing the serializers for the newly derived classes.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					// The cast to ConfigurationPartSerializer is not null-checked. A derived class
					// whose serializer is registered but does not inherit this type would throw
					// here.
					if (this.derivedClasses.TryGetValue(elementName, out derivedClass) && derivedClass != null) {
						ConfigurationPartSerializer typedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ConfigurationPartSerializer;
						// A derived element type whose serializer doesn't support deserialization (say because users didn't create one or the serializer didn't support duplicate element classes) should not accidentally leak into the constructed derived class dictionary. Therefore, we don't need null check for typedSerializer.
						instance = typedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}
		/// <summary>Creates an instance of the domain class. Called prior to loading the instance. Does not run constructors (see FormatterServices.GetUninitializedObject).</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader.</param>
		/// <param name="partition">Partition in which the new instance will reside.</param>
		/// <returns>An instance of the domain class. </returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			// The empty property array leaves every property at its domain default; Read then sets
			// the values that appear in the XML.
			return new ConfigurationPart(partition, new PropertyAssignment[] {});
		}
		/// <summary>Builds the dictionary that maintains a mapping from element names to the instance of the DomainClassInfo corresponding to the class whose XmlTagName equals the element name for all the derived classes of ConfigurationPart.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		[SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = @"xml", Justification = @"'xml' is spelled correctly for generated code. -- VCVerified")]
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			// Tags are compared with the current culture, the same rule TryCreateInstance uses for
			// the base tag.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo configurationPartClass = domainDataDirectory.GetDomainClass(ConfigurationPart.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = configurationPartClass.AllDescendants;
			if (allDerivedClasses != null) {
				foreach (DomainClassInfo derived in allDerivedClasses) {
					Type typeOfDerivedClass = derived.ImplementationClass;
					// Abstract classes are left out because they cannot be instantiated from XML.
					if (!typeOfDerivedClass.IsAbstract) {
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derived.Id);
						if (derivedSerializer != null) { // Just to be safe. If the derived class was loaded successfully, it should have a duplicate serializer.
							string derivedElementName = derivedSerializer.XmlTagName;
							// Serializers that return an empty tag do not take part in element
							// lookup.
							if (!string.IsNullOrEmpty(derivedElementName)) {
								// Add throws if two derived classes report the same tag, so tag
								// names must be unique across descendants.
								this.derivedClasses.Add(derivedElementName, derived);
							}
						}
					}
				}
			}
		}
		/// <summary>Attempts to create a new instance of a more derived type if the xml element being read represents one; reader is looking at the element that represents the element of concern. Also see Serialization Framework Design doc for pitfalls about relationship monikers and their handling.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XML reader pointing at the xml element representing the moniker.</param>
		/// <param name="sourceRolePlayer">Element at the source end of the relationship; this comes into picture in case of custom monikers.</param>
		/// <param name="relDomainClassId">Domain class id of the relationship in question.</param>
		/// <param name="partition">Partition in which the new instance will reside.</param>
		/// <returns>An instance of the type or null.</returns>
		[SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = @"xml", Justification = @"'xml' is spelled correctly for generated code. -- VCVerified")]
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			if (serializationContext == null) {
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null) {
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null) {
				throw new ArgumentNullException("partition");
			}
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				string elementName = reader.LocalName;
				// MonikerTagName is empty here, so only an empty local name could match, and
				// CreateMonikerInstance throws NotSupportedException for this class.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0) {
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else {
					if (this.derivedClassMonikers == null) {
						// We delay construct this table until first time it is needed. This enables users to derive new duplicate element classes without worrying about initializing the serializers for the newly derived classes.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClass) && derivedClass != null) {
						ConfigurationPartSerializer typedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ConfigurationPartSerializer;
						// A derived element type whose serializer doesn't support deserialization (say because users didn't create one or the serializer didn't support duplicate element classes) should not accidentally leak into the constructed derived class dictionary. Therefore, we don't need null check for typedSerializer.
						moniker = typedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>Creates an instance of the underlying domain class in response to a moniker. Called prior to loading the instance.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader.</param>
		/// <param name="sourceRolePlayer">Element playing the source role.</param>
		/// <param name="relDomainClassId">Relationship.</param>
		/// <param name="partition">Partition in which the new instance will reside.</param>
		/// <returns>An instance of the domain class. </returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			// ConfigurationPart is never referenced by moniker, matching the empty MonikerTagName
			// and MonikerAttributeName.
			throw new NotSupportedException();
		}
		/// <summary>Builds the dictionary that maintains a mapping from element names to the instance of the DomainClassInfo corresponding to the class whose XmlTagName equals the element name for all the derived classes of ConfigurationPart.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		[SuppressMessage("Microsoft.Usage", "CA2204:Literals should be spelled correctly", MessageId = @"xml", Justification = @"'xml' is spelled correctly for generated code. -- VCVerified")]
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			// Unlike the element table, abstract classes are kept here, because a moniker only
			// refers to an element and never creates one.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo configurationPartClass = domainDataDirectory.GetDomainClass(ConfigurationPart.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = configurationPartClass.AllDescendants;
			if (allDerivedClasses != null) {
				foreach (DomainClassInfo derived in allDerivedClasses) {
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derived.Id);
					if (derivedSerializer != null) { // Just to be safe.
						string derivedMonikerName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedMonikerName)) {
							this.derivedClassMonikers.Add(derivedMonikerName, derived);
						}
					}
				}
			}
		}
		#endregion // DomainClassXmlSerializer Load Related Methods
		#region DomainClassXmlSerializer Save Related Methods
		/// <summary>Writes the provided instance element as a moniker.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element instance.</param>
		/// <param name="writer">Writer.</param>
		/// <param name="sourceRolePlayer">Model element playing the source role.</param>
		/// <param name="relSerializer">DomainRelationship serializer instance - ignored for Elements serialized as monikers.</param>
		/// <remarks>This is meant for instances of element classes referenced using monikers; use WriteElement method if looking to write an instance that represents an element class.</remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
			// Only an error is recorded and nothing is written, so a relationship that tries to
			// reference this element by moniker fails the save.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ConfigurationPart");
		}
		/// <summary>Write instance data from this instance to the serialization context.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element instance.</param>
		/// <param name="writer">Writer.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = @"****RULE DEACTIVATION**** -- The rule doesn't make sense for generated code based on user-defined notations. Complexity depends on the complexity of the user-defined notation. -- VCVerified")]
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
			if (serializationContext == null) {
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (writer == null) {
				throw new ArgumentNullException("writer");
			}
			// The namespace is used only when settings give a non-empty target namespace;
			// otherwise the element inherits the namespace in scope.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) {
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else {
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null) {
				// ToString(4) writes all four version parts, for example 1.0.0.0. It throws if any
				// part is undefined, so the root version must carry all four.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Attributes must be written before any child element, because XmlWriter cannot add
			// attributes once content has started.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed) {
				WriteElements(serializationContext, element, writer);
			}
			// The end tag is written even after a failure so the output stays well formed.
			writer.WriteEndElement();
		}
		/// <summary>Writes the specified properties of the <see cref="element"/> as attributes into the output stream associated with <paramref name="writer"/>.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of the <see cref="ConfigurationPart" /> class.</param>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter"/> instance associated with an output stream.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			ConfigurationPart typedElement = element as ConfigurationPart;
			if (!serializationContext.Result.Failed) {
				string name = (string)(typedElement.Name);
				// An empty or null name writes no attribute, so on reload Name keeps whatever
				// value the new element already had.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(name)) {
					writer.WriteAttributeString("name", name);
				}
			}
			if (!serializationContext.Result.Failed) {
				bool __enabled = (bool)(typedElement.Enabled);
				string enabled = SerializationUtilities.GetString<bool>(serializationContext, __enabled);
				if (!serializationContext.Result.Failed) {
					// True is taken as the default and left out unless the options ask for
					// defaults. For example, Enabled = false writes enabled="false", while true
					// writes nothing.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(enabled, "true") != 0) {
						writer.WriteAttributeString("enabled", enabled);
					}
				}
			}
			if (!serializationContext.Result.Failed) {
				Visibility __visibility = (Visibility)(typedElement.Visibility);
				string visibility = SerializationUtilities.GetString<Visibility>(serializationContext, __visibility);
				if (!serializationContext.Result.Failed) {
					// The same rule applies to Visibility, with Public as the default that is left
					// out.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(visibility, "Public") != 0) {
						writer.WriteAttributeString("visibility", visibility);
					}
				}
			}
		}
		/// <summary>Writes the specified elements, if any, of the <see cref="element"/> into the output stream associated with <paramref name="writer"/>.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of the <see cref="ConfigurationPart" /> class.</param>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter"/> instance associated with an output stream.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			ConfigurationPart typedElement = element as ConfigurationPart;
			if (!serializationContext.Result.Failed) {
				WritePropertiesAsElements(serializationContext, typedElement, writer);
			}
		}
		/// <summary>Writes the <see cref="ConfigurationPart"/> element into the output stream associated with <paramref name="writer"/>.</summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of the <see cref="ConfigurationPart" /> class.</param>
		/// <param name="writer">An <see cref="T:System.Xml.XmlWriter"/> instance associated with an output stream.</param>
		private static void WritePropertiesAsElements(SerializationContext serializationContext, ConfigurationPart element, XmlWriter writer) {
			if (!serializationContext.Result.Failed) {
				string xmlContent = (string)(element.XmlContent);
				// A null value always writes nothing. An empty value writes nothing unless
				// defaults are requested, in which case it writes an empty element that Read
				// skips.
				if (!serializationContext.Result.Failed && xmlContent != null) {
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(xmlContent, string.Empty) != 0) {
						// WriteElementString escapes the content, and the reader takes it back as
						// text through ReadInnerXml and UnescapeXmlString.
						writer.WriteElementString("xmlContent", xmlContent);
					}
				}
			}
		}
		/// <summary>Calculates the qualified name for this element.</summary>
		/// <param name="directory">Directory of other serializers.</param>
		/// <param name="element">Document element if not specified.</param>
		/// <returns>Element name qualified with namespace names.</returns>
		[SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = @"System.String.Replace(System.String,System.String)", Justification = @"****RULE DEACTIVATION**** -- Don't think I can do anything since the signature is declared that way up the hierarchy. -- CSvN")]
		[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = @"System.String.Replace(System.String,System.String)", Justification = @"String used for internal purposes. -- VCVerified")]
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
			if (directory == null) {
				throw new ArgumentNullException("directory");
			}
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			ConfigurationPart typedElement = element as ConfigurationPart;
			// The qualified name is borrowed from the owning Layer. An element with no Layer gets
			// an empty string, and a non-ConfigurationPart argument throws here.
			ModelElement reference = typedElement.Layer; // Get something we can fix up name with.
			if (reference != null) {
				DomainClassXmlSerializer serializer = directory.GetSerializer(reference.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, reference);
			}
			return string.Empty;
		}
		/// <summary>Calculates the qualified name for the moniker pointing to this element.</summary>
		/// <param name="directory">Directory of other serializers.</param>
		/// <param name="element">Element to be serialized as a moniker.</param>
		/// <returns>Moniker name qualified with namespace names.</returns>
		[SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = @"System.String.Replace(System.String,System.String)", Justification = @"****RULE DEACTIVATION**** -- Don't think I can do anything since the signature is declared that way up the hierarchy. -- CSvN")]
		[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = @"System.String.Replace(System.String,System.String)", Justification = @"String used for internal purposes. -- VCVerified")]
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			if (directory == null) {
				throw new ArgumentNullException("directory");
			}
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			ConfigurationPart typedElement = element as ConfigurationPart;
			// The moniker qualifier follows the same rule and falls back to the Layer's qualifier.
			ModelElement reference = typedElement.Layer; // Get something we can fix up name with.
			if (reference != null) {
				DomainClassXmlSerializer serializer = directory.GetSerializer(reference.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, reference);
			}
			return string.Empty;
		}
		#endregion // DomainClassXmlSerializer Save Related Methods
	}
}
