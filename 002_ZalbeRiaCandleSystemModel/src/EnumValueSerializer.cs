#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer 'EnumValueSerializer' can read and write model instances.
	/// </summary>
	public class EnumValueSerializer : TypeMemberSerializer
	{
		/// <summary>
		/// Lookup table of derived domain classes indexed by their serialized tag name.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived domain classes indexed by their moniker tag name.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor.
		/// </summary>
		public EnumValueSerializer()
		{
		}

		/// <summary>
		/// XML tag name of the element.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "enumValue"; }
		}

		/// <summary>
		/// XML tag name of the moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "enumValueMoniker"; }
		}

		/// <summary>
		/// Name of the attribute that holds the moniker value.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Reads all properties and nested elements of an element from the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to read into.</param>
		/// <param name="reader">Reader positioned on the element's start tag.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (element == null) throw new System.ArgumentNullException("element");
			if (reader == null) throw new System.ArgumentNullException("reader");

			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// An empty element such as <enumValue/> has no children, so nested reading is skipped
			// and only the attributes apply.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// The loop stops on the first failure, at end of file or at a non-element node,
				// which in practice is the element's end tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					// If ReadElements left the reader on an element, nothing consumed it; without
					// the skip below this loop would never advance.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Elements that no reader recognizes are reported and skipped.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}

			// Skip moves the reader past the element's end tag even after a failure, so the caller
			// always resumes at the next sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the properties serialized as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to read into.</param>
		/// <param name="reader">Reader positioned on the element's start tag.</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base attributes are read first; a failure there stops both reads below.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// The cast gives null for any other element type; the assignments below assume an
			// EnumValue was passed.
			EnumValue elementTyped = element as EnumValue;
			if (!serializationContext.Result.Failed)
			{
				string attribValue = reader.GetAttribute("value");
				// A missing attribute leaves the property as it is; only a present attribute that
				// cannot be parsed is reported.
				if (attribValue != null)
				{
					int valueOfValue;
					// The text is unescaped before parsing, so "42" sets Value to 42, while "4x2"
					// or a number beyond the int range is reported and ignored.
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<int>(Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attribValue), out valueOfValue))
					{
						elementTyped.Value = valueOfValue;
					}
					else
					{
						// An unparsable value is reported, not thrown, and reading goes on with
						// the next attribute.
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "value", typeof(int), attribValue);
					}
				}
			}
			// hasValue is read apart from value, so a file may hold a number while saying no value
			// is set.
			if (!serializationContext.Result.Failed)
			{
				string attribHasValue = reader.GetAttribute("hasValue");
				if (attribHasValue != null)
				{
					bool valueOfHasValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<bool>(Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attribHasValue), out valueOfHasValue))
					{
						elementTyped.HasValue = valueOfHasValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "hasValue", typeof(bool), attribHasValue);
					}
				}
			}
		}

		/// <summary>
		/// Tries to create an element from a file reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader associated with the file.</param>
		/// <param name="partition">The partition that will contain the created element.</param>
		/// <returns>Element to be created during deserialization, or null to create the default instance. If this method calls MarkAsFailed on the SerializationContext, an instance that is returned is discarded.</returns>
		/// <remarks>
		/// This method is invoked by the Read method.
		/// </remarks>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (reader == null) throw new System.ArgumentNullException("reader");
			if (partition == null) throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.ModelElement result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// A tag exactly equal to "enumValue" builds an EnumValue; other tags may still
				// belong to a derived class.
				if (string.Compare(localName, XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					result = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check if derived classes can be instantiated by this serializer.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					// An unknown tag leaves the result null, so this serializer does not claim the
					// element.
					if (derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The cast assumes every derived serializer is an EnumValueSerializer; any
						// other kind gives null here.
						EnumValueSerializer concreteSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as EnumValueSerializer;
						result = concreteSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Creates an instance of the element for which the serializer is registered.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader associated with the file.</param>
		/// <param name="partition">The partition that will contain the created element.</param>
		/// <returns>A model element instance or null.</returns>
		/// <remarks>This method is used by subclasses to create an instance of the XML element.</remarks>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The raw Id is read without unescaping, unlike the moniker Id below.
			string id = reader.GetAttribute("Id");
			try
			{
				System.Guid newId;
				// An element with no Id still loads, with a fresh Guid, and the substitution is
				// reported so the change can be seen.
				if (id == null)
				{
					newId = System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
				}
				else
				{
					// Text that is not a Guid throws FormatException, which is caught below and
					// reported as an invalid Id.
					newId = new System.Guid(id);
				}
				return new EnumValue(partition,
					new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, newId));
			}
			catch (System.ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			catch (System.FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			catch (System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			// Null here means the Id was invalid and the failure has already been reported.
			return null;
		}

		/// <summary>
		/// Constructs a lookup table to identify derived domain classes from serialized tag name.
		/// The domainDirectory parameter represents a closure over schema ZalbeRia.Candle.SystemModel.Dsl. It contains domain objets from this schema as well all its dependent schemas.
		/// </summary>
		/// <param name="domainDirectory">Schema directory containing domain classes and serializers from all the dependent schemas.</param>
		/// <remarks>This method can be updated to handle custom strategy for identifying serializers for derived domain classes.</remarks>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDirectory)
		{
			// The comparer is CurrentCulture to match the compare in Read.
			derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// AllDescendants lists every subclass at any depth, not only direct children.
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDirectory.GetDomainClass(EnumValue.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo candidateDomainClassInfo in derivedDomainClasses)
				{
					System.Type implementationClass = candidateDomainClassInfo.ImplementationClass;
					// Abstract descendants are left out of the element table because no instance
					// of them can be created; the moniker table below keeps them, since a
					// reference may name any descendant.
					if (!implementationClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer candidateSerializer = serializationContext.Directory.GetSerializer(candidateDomainClassInfo.Id);
						// Descendants with no registered serializer, or with an empty tag name,
						// cannot be read from a tag and are left out.
						if (candidateSerializer != null)
						{
							string candidateSerializerName = candidateSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(candidateSerializerName))
							{
								// Add throws if two descendant serializers report the same tag
								// name, so every derived tag must be unique.
								derivedClasses.Add(candidateSerializerName, candidateDomainClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a moniker from a file reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader associated with the file.</param>
		/// <param name="sourceRolePlayer">The source role player for the moniker.</param>
		/// <param name="relDomainClassId">The relationship ID of the incoming relationship.</param>
		/// <param name="partition">The partition that will contain the created moniker.</param>
		/// <returns>Moniker to be created during deserialization, or null if the serializer could not create a moniker. If this method calls MarkAsFailed on the SerializationContext, an instance that is returned is discarded.</returns>
		/// <remarks>
		/// This method is invoked by the ReadMoniker method.
		/// </remarks>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (reader == null) throw new System.ArgumentNullException("reader");
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			if (partition == null) throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// A moniker tag exactly equal to "enumValueMoniker" refers to an EnumValue; other
				// tags are looked up among derived classes.
				if (string.Compare(localName, MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check if derived classes can be instantiated by this serializer.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					// An unknown moniker tag gives null, so the reference is not claimed here.
					if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
					{
						EnumValueSerializer concreteSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as EnumValueSerializer;
						result = concreteSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Creates an instance of the moniker for which the serializer is registered.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader associated with the file.</param>
		/// <param name="sourceRolePlayer">The source role player for the moniker.</param>
		/// <param name="relDomainClassId">The relationship ID of the incoming relationship.</param>
		/// <param name="partition">The partition that will contain the created moniker.</param>
		/// <returns>A moniker instance or null.</returns>
		/// <remarks>This method is used by subclasses to create an instance of the moniker.</remarks>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Unescaping comes before the null check; a missing Id attribute is reported as a
			// missing moniker, and nothing is created.
			string id = Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (id == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Parsing then formatting with "D" normalises the key, so braced, upper-case or
				// dash-free forms of the same Guid all resolve to the same element.
				System.Guid newId = new System.Guid(id);
				id = newId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(
					new Microsoft.VisualStudio.Modeling.MonikerKey(id, relDomainClassId, EnumValue.DomainClassId, partition.Store), partition.Store);
				// Location and line information let a reference that cannot be resolved be
				// reported at its place in the file.
				moniker.Location = serializationContext.Location;
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (System.FormatException)
			{
				// An invalid Guid is reported with the unescaped text and gives null instead of
				// throwing.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), id);
				return null;
			}
			catch (System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), id);
				return null;
			}
		}

		/// <summary>
		/// Constructs a lookup table to identify derived domain classes from serialized tag name.
		/// The domainDirectory parameter represents a closure over schema ZalbeRia.Candle.SystemModel.Dsl. It contains domain objets from this schema as well all its dependent schemas.
		/// </summary>
		/// <param name="domainDirectory">Schema directory containing domain classes and serializers from all the dependent schemas.</param>
		/// <remarks>This method can be updated to handle custom strategy for identifying serializers for derived domain classes.</remarks>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDirectory)
		{
			// The comparer is CurrentCulture to match the compare in Read.
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDirectory.GetDomainClass(EnumValue.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo candidateDomainClassInfo in derivedDomainClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer candidateSerializer = serializationContext.Directory.GetSerializer(candidateDomainClassInfo.Id);
					if (candidateSerializer != null)
					{
						string candidateSerializerName = candidateSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(candidateSerializerName))
						{
							derivedClassMonikers.Add(candidateSerializerName, candidateDomainClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes an instance of a <see cref="Microsoft.VisualStudio.Modeling.Moniker"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to write.</param>
		/// <param name="writer"><see cref="System.Xml.XmlWriter"/> to write to.</param>
		/// <param name="sourceRolePlayer">The source role player for the moniker.</param>
		/// <param name="relSerializer">The XML serializer for the given domain relationship.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (element == null) throw new System.ArgumentNullException("element");
			if (writer == null) throw new System.ArgumentNullException("writer");
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null) throw new System.ArgumentNullException("relSerializer");

			// The written Id comes from CalculateQualifiedName, which produces the same "D" Guid
			// form that CreateMonikerInstance normalises to when reading.
			string monikerQualifier = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, monikerQualifier);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an XML element (and its property attributes, if any) representing an instance of an element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> to write.</param>
		/// <param name="writer"><see cref="System.Xml.XmlWriter"/> to write to.</param>
		/// <param name="rootElementSettings">Optional context information on the top-level serialization call for which Write was invoked.
		/// This element is present when Write is invoked to write an instance of this serializer as root element in file.
		/// Parts of implementation can depend in contents of fields RootElementSettings.SchemaNamespace and RootElementSettings.Version.
		/// The field RootElementSettings.Version is populated with the value of the Location property of the Diagram element in the same mdel file.
		/// This value reflects the DSL version in which the diagram was last saved in an older model file.
		/// Parts of serializer implementation that do not depend on schema namespace and version should avoid using rootElementSettings and generate identical XML independent of rootElementSettings value.</param>
		/// When rootElementSettings is present and is used by the implementation, the method is reentrant as it can be invoked mutiple times on the same instance of serializer with different value for rootElementSettings.
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (element == null) throw new System.ArgumentNullException("element");
			if (writer == null) throw new System.ArgumentNullException("writer");

			// The namespace and dslVersion are written only when this element is the root of the
			// file.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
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
			// Id is always written first, in "D" form, for example
			// "0f8fad5b-d9cb-469f-a165-70867728950e", which CreateInstance reads back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// If writing the attributes failed, child elements are not written, but the end tag
			// still is, so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Called when custom properties need to be written. Any custom code should be called before calling the base method.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement being serialized.</param>
		/// <param name="writer">XmlWriter to write the custom properties.</param>
		/// <remarks>Subclasses can call the method to serialize custom properties.</remarks>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			EnumValue elementTyped = element as EnumValue;
			if (!serializationContext.Result.Failed)
			{
				// Value is always written, including 0, so a saved number is never lost.
				int propValue = elementTyped.Value;
				{
					string attrValue = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, propValue);
					if (!serializationContext.Result.Failed)
					{
						writer.WriteAttributeString("value", attrValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool propValue = elementTyped.HasValue;
				{
					string attrValue = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, propValue);
					// hasValue is left out when it is false unless the context asks for defaults,
					// which matches reading, where a missing attribute changes nothing.
					if (!serializationContext.Result.Failed && (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(attrValue, "false") != 0))
					{
						writer.WriteAttributeString("hasValue", attrValue);
					}
				}
			}
		}

		/// <summary>
		/// Provides the name that the specified element should use when serializing cross-references to it.
		/// </summary>
		/// <param name="directory">XML serializer directory.</param>
		/// <param name="element">Model element that should be uniquely identified.</param>
		/// <returns>A unique identifier for the given element.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) throw new System.ArgumentNullException("directory");
			if (element == null) throw new System.ArgumentNullException("element");
			// The cast gives null for any other element type, so only EnumValue elements are
			// expected.
			EnumValue elementTyped = element as EnumValue;
			return elementTyped.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Provides a qualifier string to use when serializing a cross-reference to the element.
		/// </summary>
		/// <param name="directory">XML serializer directory.</param>
		/// <param name="element">The model element for which to provide a qualifier string.</param>
		/// <returns>A model element name qualifier string (if any) that should be prepended to the model qualified element name of the element on which moniker will be applied.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) throw new System.ArgumentNullException("directory");
			if (element == null) throw new System.ArgumentNullException("element");
			// No qualifier is used because the Guid alone identifies the element across the file.
			return string.Empty;
		}
	}
}
#pragma warning restore 1591
