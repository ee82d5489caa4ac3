/*
 * Reads and writes ExternalComponentShape elements as XML for the Visual Studio modeling store,
 * both as full elements and as moniker tags that refer to an element by its Guid. On read,
 * TryCreateInstance picks the class from the element's tag. For other tags it uses a lazily built
 * table of derived domain classes and hands creation to the matching derived serializer, after
 * which Read consumes the attributes and child elements. Monikers follow the same pattern with
 * their own table. Write emits the Id as a "D"-form Guid, and CreateMonikerInstance reformats
 * incoming Guids to that form so written and read keys match. ExternalComponentShapeSerializer
 * adds only a public constructor over the abstract base.
 */
#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	#region ExternalComponentShapeSerializerBase

    /// <summary>
    /// Serializer for ExternalComponentShape.
    /// </summary>
    public abstract class ExternalComponentShapeSerializerBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShapeSerializer
	{
        #region Constructor, domain class properties
        /// <summary>
        /// Initializes a new instance of <see cref="ExternalComponentShapeSerializerBase"/>.
        /// </summary>
        protected ExternalComponentShapeSerializerBase()
		{
		}

        /// <summary>
        /// Returns 'externalComponentShape'.
        /// </summary>
        public override string XmlTagName
		{
			// DebuggerStepThrough keeps the debugger from stopping inside this constant getter.
			// Write emits this tag and TryCreateInstance compares against it, so changing it means
			// previously saved files no longer read.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "externalComponentShape"; }
		}

        /// <summary>
        /// Returns '<see cref="XmlTagName"/>Moniker'.
        /// </summary>
        public override string MonikerTagName
		{
			// Moniker references use this tag, and TryCreateMonikerInstance matches it exactly
			// while WriteMoniker emits it, so both sides must stay in step.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "externalComponentShapeMoniker"; }
		}

        /// <summary>
        /// Returns 'Id'.
        /// </summary>
        public override string MonikerAttributeName
		{
			// This attribute holds the referenced element's Guid inside a moniker tag;
			// CreateMonikerInstance reads it and WriteMoniker writes it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}
        #endregion

        #region Read
        /// <summary>
        /// Deserializes an instance of <see cref="ExternalComponentShape"/>.
        /// </summary>
        /// <param name="serializationContext">Current serialization context.</param>
        /// <param name="element"><see cref="ExternalComponentShape"/> instance to accommodate the property values being read.</param>
        /// <param name="reader">Xml reader.</param>
        public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// All three arguments are required, and the checks run before the reader is moved, so
			// a bad call leaves the reader where it was.
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			if (element == null) throw new global::System.ArgumentNullException("element");
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			// Attributes are read first, while the reader still sits on the start tag; once it
			// moves into child content they are no longer available from the reader.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// An empty element such as a self-closed externalComponentShape tag has no children,
			// so the child loop is skipped and only the final Skip runs.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// The loop ends when a failure has been recorded, the input ends, or the reader
				// reaches a non-element node such as the closing tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					// ReadElements consumes the children it recognizes. If the reader is still on
					// an element afterwards, that element was not understood, so it is reported
					// and skipped whole. The loop then continues with the next sibling instead of
					// stopping on the same node again.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
			// Moves the reader past this element, either its end tag or the empty element itself,
			// so the caller resumes at the next sibling.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

        /// <summary>
        /// Cache of concrete derived classes keyed by their XML tag. It stays null until the first
        /// tag that does not match this class's own tag, then it is filled once and reused for the
        /// life of this serializer instance.
        /// </summary>
        global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

        /// <summary>
        /// Helper method to deserialize an instance of <see cref="ExternalComponentShape"/> or any other concrete derived class.
        /// </summary>
        public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.ModelElement newElement = null;
			// Returns null without touching the reader if a failure was already recorded, the
			// input is exhausted, or the reader is not on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				// An exact, culture-sensitive match with this class's own tag creates the element
				// here; any other name is treated as a possible derived class.
				if (string.Compare(nodeName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily, so the scan of the domain data directory happens
					// only when a non-matching tag is first seen.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag that is not in the table leaves newElement null, which tells the
					// caller this serializer does not handle the element.
					if (derivedClasses.TryGetValue(nodeName, out derivedClass) && derivedClass != null)
					{
						// Creation is handed to the derived class's own serializer so the instance
						// gets the derived type; the reader is not advanced here.
						var serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::ZalbeRia.Candle.SystemModel.ExternalComponentShapeSerializerBase;
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

        /// <summary>
        /// Creates an instance of the real <see cref="ExternalComponentShape"/> class.
        /// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The element's Guid comes from the Id attribute, so the recreated element keeps the
			// identity it was saved with.
			string idString = reader.GetAttribute("Id");
			try
			{
				global::System.Guid id;
				// A missing Id does not stop loading. A fresh Guid is generated, the gap is
				// reported, and the element is still created, though no saved moniker can refer to
				// it.
				if (idString == null)
				{
					id = global::System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new global::System.Guid(idString);
				}
				// The Id is passed as a property assignment at construction, so the element is
				// created in the given partition with that Id rather than a generated one.
				return new global::ZalbeRia.Candle.SystemModel.ExternalComponentShape(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (global::System.ArgumentNullException)
			{
				// Each parse failure reports the attribute name, target type and raw text. Control
				// then falls through to return null, so no element is created.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idString);
			}
			catch (global::System.FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idString);
			}
			catch (global::System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idString);
			}
			return null;
		}

        /// <summary>
        /// Builds the lookup of concrete derived classes by their XML tag names.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Uses the same culture-sensitive comparison as the direct tag check in
			// TryCreateInstance, so a name that would match there matches here too.
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.ExternalComponentShapeBase.DomainClassId);
			var descendants = thisClass.AllDescendants;
			if (descendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
				{
					// Abstract descendants are left out of this table because no instance of them
					// can be created.
					if (!descendant.ImplementationClass.IsAbstract)
					{
						var serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Descendants with no serializer or an empty tag are not listed. If
							// two descendants report the same tag, Add throws ArgumentException.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}
        #endregion

        #region TryCreateMonikerInstance
        /// <summary>
        /// Moniker counterpart of derivedClasses, keyed by moniker tag name. It is likewise built
        /// on first need and then reused.
        /// </summary>
        global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Helper method to deserialize a moniker for an instance of <see cref="ExternalComponentShape"/>.
        /// </summary>
        public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			// Same guard and dispatch as TryCreateInstance, except that it matches moniker tags
			// and passes the relationship id and source role player through unchanged.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				if (string.Compare(nodeName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(nodeName, out derivedClass) && derivedClass != null)
					{
						var serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::ZalbeRia.Candle.SystemModel.ExternalComponentShapeSerializerBase;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

        /// <summary>
        /// Creates a moniker for an instance of the real <see cref="ExternalComponentShape"/> class.
        /// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string serialized = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
		
			// A null attribute value is reported as a missing moniker and yields no moniker.
			if (serialized == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				global::System.Guid guid = new global::System.Guid(serialized);
				// Reformatting to "D" normalizes the key. For example, a Guid written in braces or
				// without hyphens parses to the same value and becomes the hyphenated, brace-free
				// form that Write and CalculateQualifiedName produce.
				serialized = guid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the Guid text, the relationship's domain class id and this
				// shape's domain class id, and the moniker belongs to the partition's store.
				var result = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(serialized, relDomainClassId, global::ZalbeRia.Candle.SystemModel.ExternalComponentShapeBase.DomainClassId, partition.Store), partition.Store);
				// Location is always copied onto the moniker. Line and column are set only when
				// the reader exposes IXmlLineInfo; otherwise they stay unset.
				result.Location = serializationContext.Location;
				var xmlLineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					result.Line = xmlLineInfo.LineNumber;
					result.Column = xmlLineInfo.LinePosition;
				}
				return result;

			}
			catch (global::System.FormatException)
			{
				// Unparseable Guid text is reported with the unescaped value and null is returned;
				// the reader is not moved here.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), serialized);
				return null;
			}
			catch (global::System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), serialized);
				return null;
			}
		}

        /// <summary>
        /// Builds the lookup of derived classes by their moniker tag names.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are not filtered out here. As there,
			// a duplicate moniker tag makes Add throw.
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.ExternalComponentShapeBase.DomainClassId);
			var descendants = thisClass.AllDescendants;
			if (descendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
				{
					var serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
        #endregion

        #region Write
        /// <summary>
        /// Serializes an instance of <see cref="ExternalComponentShape"/> or any other concrete derived class.
        /// </summary>
        public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			if (element == null) throw new global::System.ArgumentNullException("element");
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			// The namespace is used only when the settings supply a non-empty one; otherwise the
			// element is written without a namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);
			// dslVersion is written only when a version is given, with all four components, for
			// example 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			var id = element.Id;
			// The Id goes out in "D" form, the same text CreateInstance parses and
			// CreateMonikerInstance normalizes to, which keeps saved elements and their monikers
			// consistent.
			writer.WriteAttributeString("Id", id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			// XmlWriter cannot add attributes once an element's content has started, so property
			// attributes must be written before WriteElements.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped after a recorded failure, but the end tag is still
			// written so the output stays well formed.
			if (!serializationContext.Result.Failed)
				WriteElements(serializationContext, element, writer);
			writer.WriteEndElement();
		}

        /// <summary>
        /// Serializes the moniker for an instance of <see cref="ExternalComponentShape"/> or any other concrete derived class.
        /// </summary>
        public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			if (element == null) throw new global::System.ArgumentNullException("element");
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null) throw new global::System.ArgumentNullException("relSerializer");
			// The moniker text is this element's Guid. sourceRolePlayer and relSerializer are
			// required but not otherwise used here.
			string serialized = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, serialized);
			writer.WriteEndElement();
		}

        /// <summary>
        /// Generate the <see cref="ExternalComponentShape"/> instance identifier based on its position in the hierarchy.
        /// </summary>
        public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			if (element == null) throw new global::System.ArgumentNullException("element");
			var typedElement = element as global::ZalbeRia.Candle.SystemModel.ExternalComponentShape;
			// The qualified name is just the Guid in "D" form with no path from parent elements,
			// matching what CreateMonikerInstance builds from the attribute.
			return typedElement.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}

        /// <summary>
        /// Generates a qualifier (relative XPath) for the <see cref="ExternalComponentShape"/> instance.
        /// </summary>
        public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			if (element == null) throw new global::System.ArgumentNullException("element");
			// Since the qualified name is already the bare Guid, no relative qualifier is added
			// and the empty string is returned.
			return global::System.String.Empty;
		}
        #endregion
	}

	#endregion

	#region ExternalComponentShapeSerializer

    /// <summary>
    /// Serializer for ExternalComponentShape.
    /// </summary>
    public class ExternalComponentShapeSerializer : ExternalComponentShapeSerializerBase
	{
        /// <summary>
        /// Initializes a new instance of <see cref="ExternalComponentShapeSerializer"/>.
        /// </summary>
        public ExternalComponentShapeSerializer()
		{
		}
	}

	#endregion
}
