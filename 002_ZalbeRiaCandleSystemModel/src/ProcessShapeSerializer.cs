namespace ZalbeRia.Candle.SystemModel
{
	#region Namespaces
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using System.Xml.XPath;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Design;
	#endregion
	
	/// <summary>
	/// Provides XML serialization and deserialization support for classes deriving
	/// from ProcessShape.
	/// </summary>
	public class ProcessShapeSerializer : NodeShapeSerializer {	
		// This is the main entry point for XML serialization and
		// deserialization.

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// Initializes a new instance of the ProcessShapeSerializer class.
		/// </summary>
		public ProcessShapeSerializer()
			: base() {
		}

		/// <summary>
		/// Returns the tag name to be used in XML serialization and deserialization
		/// for the primary class providing the serialization.
		/// </summary>
		public override string XmlTagName {
			[DebuggerStepThrough]
			get { return "processShape"; }
		}

		/// <summary>
		/// Returns the tag name to be used in XML serialization and deserialization
		/// for monikers to instances of the primary class providing the serialization.
		/// </summary>
		public override string MonikerTagName {
			[DebuggerStepThrough]
			get { return "processShapeMoniker"; }
		}

		/// <summary>
		/// Returns the name of the XML attribute containing the moniker value for
		/// instances of the primary class being serialized.
		/// </summary>
		public override string MonikerAttributeName {
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Reads all contained properties, elements, and links from XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The model element loaded by consuming the XML.</param>
		/// <param name="reader">The input XML reader to read from.</param>
		/// <exception cref="ArgumentNullException">Any parameter is a null
		/// reference.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read before any child element, and child reading starts only if the
			// attribute step did not mark the result as failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement) {
				SerializationUtilities.SkipToFirstChild(reader);
				// Each pass lets the base class consume the elements it recognizes; anything still
				// positioned on an element afterwards is unknown, so it is reported and skipped to
				// keep the loop advancing.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
					base.ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// This final skip moves the reader past the end of this element, also for an empty
			// element, so the caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Attempts to create a new instance of a top level class being serialized in
		/// the specified partition and initialized with an Id property value from
		/// the specified XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The input XML reader to read from.</param>
		/// <param name="partition">Partition in which to create the new instance.</param>
		/// <returns>Model element created or null if the XML is invalid.</returns>
		/// <exception cref="ArgumentNullException">Any parameter is a null
		/// reference.</exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				// Map tag name to actual class name.
				string tagName = reader.LocalName;
				// An exact tag match creates a ProcessShape directly; any other tag is looked up
				// among the concrete derived classes so a subclass element in the file is created
				// by its own serializer.
				if (string.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0) {
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else {
					// Check if the element corresponds to a derived class.
					if (derivedClasses == null) {
						// The lookup table is built once per serializer instance on first use and
						// then reused, so domain classes added to the directory afterwards are not
						// seen.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					// An unknown tag leaves the result null, which tells the caller this
					// serializer does not handle the element.
					if (derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null) {
						ProcessShapeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ProcessShapeSerializer;
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of the primary class being serialized in
		/// the specified partition and with an Id property value from
		/// the specified XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The input XML reader to read from.</param>
		/// <param name="partition">Partition in which to create the instance.</param>
		/// <returns>Model element created or null if the XML is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			// A missing Id is not an error: a fresh GUID is generated and only a warning-style
			// message is raised, so the shape still loads but any reference to its old identity
			// cannot resolve to it.
			string id = reader.GetAttribute("Id");
			try 
			{
				Guid newGuid;
				if (id == null)
				{
					newGuid = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newGuid);
				}
				else
				{
					// The Guid constructor throws FormatException or OverflowException for
					// malformed text; those are turned into an invalid-value message and the
					// method returns null instead of throwing.
					newGuid = new Guid(id);
				}

				return new ProcessShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, newGuid));
			}
			catch (ArgumentNullException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}

			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ProcessShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null) {
				foreach (DomainClassInfo childClassInfo in allDescendants) {
					Type implClass = childClassInfo.ImplementationClass;
					// Abstract descendants are skipped because no instance of them can be created,
					// while the moniker table keeps them, since a reference tag does not require
					// creating the class.
					if (implClass.IsAbstract) {
						continue;
					}
					DomainClassXmlSerializer childClassXmlSerializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
					if (childClassXmlSerializer != null) {
						string elementName = childClassXmlSerializer.XmlTagName;
						if (!string.IsNullOrEmpty(elementName)) {
							// Dictionary.Add throws ArgumentException if two descendants share a
							// tag name, so every concrete descendant must use a distinct XML tag.
							derivedClasses.Add(elementName, childClassInfo);
						}
					}
				}
			}
		}

		#region Monikers

		#region Read

		/// <summary>
		/// Attempts to create a new moniker in the specified partition for an element of a primary class being serialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The input XML reader to read from.</param>
		/// <param name="sourceRolePlayer">External model element within the context being deserialized.</param>
		/// <param name="relDomainClassId">Id of the relationship containing the moniker being deserialized.</param>
		/// <param name="partition">Partition in which to create the new instance.</param>
		/// <returns>Newly created moniker or null if the XML is invalid.</returns>
		/// <exception cref="ArgumentNullException">Any parameter is a null reference.</exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				// Map tag name to actual class name.
				string tagName = reader.LocalName;
				if (string.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0) {
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else {
					// Check if the element corresponds to a derived class.
					if (derivedClassMonikers == null) {
						// Built lazily like the element table, from moniker tag names of all
						// descendants, abstract ones included.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null) {
						ProcessShapeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ProcessShapeSerializer;
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a new moniker in the specified partition for an element of a 
		/// primary class being serialized and with an Id value from the specified XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The input XML reader to read from.</param>
		/// <param name="sourceRolePlayer">External model element that establishes the context identifying the moniker being deserialized.</param>
		/// <param name="relDomainClassId">Id of the relationship containing the moniker being deserialized.</param>
		/// <param name="partition">Partition in which to create the moniker.</param>
		/// <returns>Newly created moniker or null if the XML is invalid.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			// The attribute is unescaped before any check, so a missing attribute stays null and
			// is reported as a missing moniker rather than as a badly formed GUID; both paths
			// return null and leave the caller to continue.
			string monikerAttribute = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (monikerAttribute == null) {
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			// Any text the Guid constructor accepts is normalized here, so two references to the
			// same shape written in different GUID formats produce the same key text and resolve
			// to one element.
			try {
				// To insure that the form of the string is truly that of a GUID, do a
				// round trip conversion and then generate the string in Guid's
				// canonical form.
				Guid monikerAttributeValue = new Guid(monikerAttribute);
				// The "D" format gives 32 hex digits in groups of 8-4-4-4-12 with hyphens and no
				// braces, which is the same form Write and CalculateQualifiedName emit for the Id,
				// so a written reference matches the written element.
				monikerAttribute = monikerAttributeValue.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the normalized Id with the relationship and the ProcessShape
				// domain class, so the same Id text used under a different relationship yields a
				// different key.
				MonikerKey monikerKey = new MonikerKey(
					monikerAttribute,
					relDomainClassId,
					ProcessShape.DomainClassId,
				partition.Store);
				
				Moniker serializedMoniker = new Moniker(monikerKey, partition.Store);
				// Location, line and column are recorded only so a reference that cannot be
				// resolved later can be reported at its place in the file; readers that lack line
				// information leave line and column unset.
				serializedMoniker.Location = serializationContext.Location;

				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null) {
					serializedMoniker.Line = lineInfo.LineNumber;
					serializedMoniker.Column = lineInfo.LinePosition;
				}
				return serializedMoniker;
			}
			catch (FormatException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribute);
				return null;
			}
			catch (OverflowException) {
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribute);
				return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ProcessShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null) {
				foreach (DomainClassInfo childClassInfo in allDescendants) {
					DomainClassXmlSerializer childClassXmlSerializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
					if (childClassXmlSerializer != null) {
						string elementName = childClassXmlSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(elementName)) {
							// Tag names must be unique across descendants here as well, or
							// building the table throws.
							derivedClassMonikers.Add(elementName, childClassInfo);
						}
					}
				}
			}
		}

		#endregion // Read
		#region Write

		/// <summary>
		/// Writes a moniker for an instance of a primary class being serialized to the
		/// specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">The output XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">External model element within the context being serialized.</param>
		/// <param name="relSerializer">DomainRelationshipXmlSerializer for handling the relationship containing this moniker.</param>
		/// <exception cref="ArgumentNullException">Any parameter is a null reference.</exception>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			// The reference holds only the target's GUID text; the source role player and
			// relationship serializer are checked but not used in the output.
			string monikerValue = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}

		#endregion // Write
		#endregion // Monikers

		/// <summary>
		/// Writes the primary class being serialized to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The model element to write out as XML.</param>
		/// <param name="writer">The output XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Settings to use when serializing an instance at the root level for a single file containining all instances.</param>
		/// <exception cref="ArgumentNullException">Any parameter is a null reference.</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");

			// The namespace is written only for a root-level element with a non-empty target
			// namespace; nested shapes use the enclosing namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) {
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else {
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null) {
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// The Id is always written explicitly, before the other properties, so CreateInstance
			// can restore the same identity and references written by WriteMoniker still resolve
			// after a reload.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once writing properties has failed, but the end tag is
			// still written so the output stays balanced.
			if (!serializationContext.Result.Failed) {
					base.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculates the qualified name of a model element. 
		/// </summary>
		/// <param name="directory">Directory of DomainXmlSerializers.</param>
		/// <param name="element">The model element for which the qualified name is calculated.</param>
		/// <returns>Qualified name of the element.</returns>
		/// <exception cref="ArgumentNullException">Any parameter is a null
		/// reference.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
			if (directory == null) throw new ArgumentNullException("directory");
			if (element == null) throw new ArgumentNullException("element");

			ProcessShape instance = element as ProcessShape;
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The qualifier used for generating monikers for elements being serialized. 
		/// </summary>
		/// <param name="directory">Directory of DomainXmlSerializers.</param>
		/// <param name="element">The model element for which the qualified name is calculated.</param>
		/// <returns>Qualifier string for monikers pointing to the element.</returns>
		/// <exception cref="ArgumentNullException">Any parameter is a null
		/// reference.</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			if (directory == null) throw new ArgumentNullException("directory");
			if (element == null) throw new ArgumentNullException("element");

			// An empty qualifier means monikers to these shapes are not prefixed by any owner, so
			// the GUID alone identifies the target.
			return string.Empty;
		}
	}
}
