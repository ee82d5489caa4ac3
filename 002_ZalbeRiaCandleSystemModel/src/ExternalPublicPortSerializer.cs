#pragma warning disable 1591

#region ExternalPublicPort XmlSerializer
namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer class for the ExternalPublicPort domain class.
	/// </summary>
	public class ExternalPublicPortSerializer : global::ZalbeRia.Candle.SystemModel.CandleElementSerializer
	{
		// Cache information about derived classes inside this map.
		System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names to descendant classes. It is separate from derivedClasses because
		/// it also keeps abstract classes.
		/// </summary>
		System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor for ExternalPublicPortSerializer
		/// </summary>
		public ExternalPublicPortSerializer()
			: base()
		{
		}

		/// <summary>
		/// XML tag for class ExternalPublicPort
		/// </summary>
		public override string XmlTagName
		{
			// This tag name is what the derived-class maps and TryCreateInstance compare against,
			// so changing it changes the file format.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "externalPublicPort";  }
		}

		/// <summary>
		/// Moniker tag for class ExternalPublicPort
		/// </summary>
		public override string MonikerTagName
		{
			// The moniker tag must be unique among descendants, or building the moniker map
			// throws.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "externalPublicPortMoniker"; }
		}

		/// <summary>
		/// Moniker attribute name for class ExternalPublicPort
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Reads an instance of the ExternalPublicPort and its properties and relationships from the given XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instance to deserialize into.</param>
		/// <param name="reader">Reader pointing to an XML element corresponding to the ModelElement instance.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// All three arguments are required. The checks run before any reader state changes.
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			// Deserialize all XML attribute properties.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If we could not read all properties exit without processing child elements.
			if (serializationContext.Result.Failed || reader.IsEmptyElement)
			{
				// Skip moves the reader past this element even when it is empty or attribute
				// reading failed, so the caller's loop resumes at the next sibling.
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}
			// Children are read only after attributes, because ReadPropertiesFromAttributes needs
			// the reader still positioned on the start tag.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

			// Read child elements.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				base.ReadElements(serializationContext, element, reader);

				// If there are any elements that were not read, issue a serialization message.
				if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					// An unread child is reported and then skipped. Without the Skip, the reader
					// would stay on the same node and the loop would never advance.
					global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}

			// This consumes the end tag of this element, leaving the reader after it.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads properties defined as XML attributes on the passed in XmlReader for a model element instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement being populated.</param>
		/// <param name="reader">Reader to read value from.</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Base attributes are read first, and a failure there suppresses the reads below.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			global::ZalbeRia.Candle.SystemModel.ExternalPublicPort instance = element as global::ZalbeRia.Candle.SystemModel.ExternalPublicPort;
				// Each attribute is read only while no earlier failure is recorded. An absent
				// attribute leaves the property at its current value.
				if (!serializationContext.Result.Failed)
				{
					string attributeValueString = reader.GetAttribute("componentPortMoniker");
					if (attributeValueString != null)
					{
						Microsoft.VisualStudio.Modeling.DomainPropertyInfo propertyInfo;
						System.Guid value;
						// The value is unescaped before parsing, because the writer emits it
						// through XML attribute escaping.
						if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.Guid>(Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attributeValueString), out value))
						{
							// componentPortMoniker is set through its DomainPropertyInfo rather
							// than a typed property. WritePropertiesAsAttributes reads it back the
							// same way.
							propertyInfo = instance.Partition.DomainDataDirectory.GetDomainProperty(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.ComponentPortMonikerDomainPropertyId);
							propertyInfo.SetValue(instance, value);
						}
						else
						{
							// An unparsable value is logged and ignored. The property keeps its
							// prior value and loading goes on.
							global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "componentPortMoniker", typeof(global::System.Guid), attributeValueString);
						}
					}
				}
				if (!serializationContext.Result.Failed)
				{
					string attributeValueString = reader.GetAttribute("isInGac");
					if (attributeValueString != null)
					{
						bool value;
						if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<bool>(Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(attributeValueString), out value))
						{
							instance.IsInGac = value;
						}
						else
						{
							// Same rule as above: a value that is not a valid Boolean is reported
							// and skipped, and IsInGac is left unchanged.
							global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isInGac", typeof(global::System.Boolean), attributeValueString);
						}
					}
				}
		}

		/// <summary>
		/// Creates and returns an instance of ExternalPublicPort read from the passed in XmlReader.
		/// </summary>
		/// <param name="serializationContext">Current SerializationContext.</param>
		/// <param name="reader">XmlReader to use in creating an instance of ExternalPublicPort.</param>
		/// <param name="partition">Partition to be used in creating the element.</param>
		/// <returns>ModelElement instance or null.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			// Walk up the class hierarchy until the most refined class for the current XML element is found.
			Microsoft.VisualStudio.Modeling.ModelElement retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact tag match creates this class directly. Any other tag name is looked up
				// among descendants so the most derived serializer creates the element.
				if (global::System.String.Compare(localName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The map is built lazily on first use and cached in this serializer instance
					// for later calls.
					if (derivedClasses == null)
					{
						// Construct a map of XML element names to domain classes for easy lookup as we walk up the class hierarchy.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// An unknown tag name yields null, so the caller decides how to treat an
					// element this class does not recognize.
					if (derivedClasses.TryGetValue(localName, out domainClass) && (domainClass != null))
					{
						global::ZalbeRia.Candle.SystemModel.ExternalPublicPortSerializer typedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as global::ZalbeRia.Candle.SystemModel.ExternalPublicPortSerializer;
						retVal = typedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Creates and returns an instance of ExternalPublicPort from the passed in XmlReader.
		/// </summary>
		/// <param name="serializationContext">Current SerializationContext.</param>
		/// <param name="reader">XmlReader to use in creating an instance of ExternalPublicPort.</param>
		/// <param name="partition">Partition to be used in creating the element.</param>
		/// <returns>ModelElement instance or null.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string attributeValueString = reader.GetAttribute("Id");
			System.Guid guidVal;
			try
			{
				// A missing Id does not stop loading. A fresh Guid is made and logged with the
				// message, so any saved reference to the old identity will not resolve to this
				// element.
				if (attributeValueString == null)
				{
					guidVal = System.Guid.NewGuid();
					global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guidVal);
				}
				else
				{
					guidVal = new System.Guid(attributeValueString);
				}
				return new global::ZalbeRia.Candle.SystemModel.ExternalPublicPort(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, guidVal));
			}
			catch (System.ArgumentNullException  )
			{
				// Each parse failure of the Id is reported as an invalid value, and null is
				// returned, so no element is created for this XML element.
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValueString);
			}
			catch (System.FormatException  )
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValueString);
			}
			catch (System.OverflowException  )
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValueString);
			}
			return null;
		}

		/// <summary>
		/// Builds a Dictionary from XML element names to domain classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory for this DomainModel.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Keys use current-culture comparison, matching the String.Compare used for the direct
			// tag check.
			derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// Find all derived classes in this domain model and build a Dictionary
			// that maps the xml element name to a DomainClassInfo. The base class is not a derived class
			// and is not included in this map.
			Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = rootDomainClass.AllDescendants;

			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					System.Type type = derivedDomainClass.ImplementationClass;

					// We can only instantiate a domain class if it is not abstract.
					if (type.IsAbstract)
					{
						continue;
					}

					// Find the serializer for this derived class and get the XML element name corresponding to it.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedSerializer != null)
					{
						string xmlName = derivedSerializer.XmlTagName;

						if (!global::System.String.IsNullOrEmpty(xmlName))
						{
							// Add the XML element name to the domain class entry in the Dictionary.
							derivedClasses.Add(xmlName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads a Moniker from the passed in XmlReader and resolves an existing model element from it
		/// by calling CreateMonikerInstance below to do the actual work.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader pointing the XML element representing the Moniker.</param>
		/// <param name="sourceRolePlayer">Model element that is the source of the relationship.</param>
		/// <param name="relDomainClassId">Relationship Id.</param>
		/// <param name="partition">Partition in which the model is being loaded.</param>
		/// <returns>ModelElement.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			// Walk up the class hierarchy until the most refined class for the current XML element is found.
			Microsoft.VisualStudio.Modeling.Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact moniker-tag match resolves as an ExternalPublicPort. Other tags are
				// looked up among descendants.
				if (global::System.String.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This map is built lazily on first use and cached, separately from the
					// element map, because it keys by moniker tag rather than element tag.
					if (derivedClassMonikers == null)
					{
						// Construct a map of XML element names to domain classes for easy lookup as we walk up the class hierarchy.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out domainClass) && (domainClass != null))
					{
						global::ZalbeRia.Candle.SystemModel.ExternalPublicPortSerializer typedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as global::ZalbeRia.Candle.SystemModel.ExternalPublicPortSerializer;
						retVal = typedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Creates and returns an instance of Moniker from the passed in XmlReader.
		/// </summary>
		/// <param name="serializationContext">Current SerializationContext.</param>
		/// <param name="reader">XmlReader to use in creating an instance of ExternalPublicPort.</param>
		/// <param name="sourceRolePlayer">Model element that is the source of the relationship.</param>
		/// <param name="relDomainClassId">Relationship Id.</param>
		/// <param name="partition">Partition to be used in creating the element.</param>
		/// <returns>ModelElement instance or null.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string attributeValueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// A moniker without an Id attribute is reported and yields null, and the reference is
			// dropped rather than failing the load.
			if (attributeValueString == null)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				System.Guid guidVal = new System.Guid(attributeValueString);
				// Converting to the "D" form makes the moniker key match what
				// CalculateQualifiedName writes. A Guid written with braces, or as 32 digits with
				// no hyphens, resolves to the same key, for example 8-4-4-4-12 hex digits with
				// hyphens, 36 characters.
				attributeValueString = guidVal.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key carries the relationship Id and the ExternalPublicPort class Id, so a
				// target is looked up within this relationship and class, not by Guid alone.
				Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(attributeValueString, relDomainClassId, global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.DomainClassId, partition.Store), partition.Store);
				// The location, line and column are kept on the moniker so an unresolved reference
				// can be reported at its place in the file.
				moniker.Location = serializationContext.Location;

				// Get more location details if they are accessible.
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;
			}
			catch (System.FormatException  )
			{
				// A malformed Guid in a moniker is reported with the raw attribute text, and the
				// method returns null.
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), attributeValueString);
			}
			catch (System.OverflowException  )
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), attributeValueString);
			}

			return null;
		}

		/// <summary>
		/// Builds a Dictionary from XML element names of Monikers to domain classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory for this DomainModel.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element map, this loop has no abstract check. A moniker only names an
			// existing element, so abstract descendants keep their entries here.
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// Find all derived classes in this domain model and build a Dictionary
			// that maps the Moniker XML element name to a DomainClassInfo. The base class is included in this map.
			Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = rootDomainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					// Find the serializer for this derived class and get the XML element name corresponding to it.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedSerializer != null)
					{
						string xmlName = derivedSerializer.MonikerTagName;

						if (!global::System.String.IsNullOrEmpty(xmlName))
						{
							// Add the XML element name to the domain class entry in the Dictionary.
							derivedClassMonikers.Add(xmlName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes an instance of the Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter to serialize into.</param>
		/// <param name="sourceRolePlayer">Model element that is the source of the relationship.</param>
		/// <param name="relSerializer">XmlSerializer for the relationship.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}

			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}

			if (relSerializer == null)
			{
				throw new global::System.ArgumentNullException("relSerializer");
			}

			// The written attribute holds the element Id in "D" form, which CreateMonikerInstance
			// parses and normalizes back to the same key.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an instance of the ExternalPublicPort and its properties and relationships to the given XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter to serialize into.</param>
		/// <param name="rootElementSettings">Root element information to write.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}

			// Write local known properties and properties with no codegen as extended attributes on ExternalPublicPort
			// For known properties, we have to write out the root element information, if provided
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// ToString(4) always writes four components, for example 1.0.0.0. A Version with
				// fewer than four components makes this throw.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is written in "D" form, the same form monikers use, so references written
			// elsewhere resolve to this element on load.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Write child elements
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes properties as XML attributes on the passed in XmlWriter for a model element instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instance to serialize.</param>
		/// <param name="writer">Writer to write value to.</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// Base attributes are written first, and a failure there suppresses the writes below.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			global::ZalbeRia.Candle.SystemModel.ExternalPublicPort instance = element as global::ZalbeRia.Candle.SystemModel.ExternalPublicPort;
				if (!serializationContext.Result.Failed)
				{
					Microsoft.VisualStudio.Modeling.DomainPropertyInfo propertyInfo = instance.Partition.DomainDataDirectory.GetDomainProperty(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort.ComponentPortMonikerDomainPropertyId);
					// The value is read through DomainPropertyInfo, mirroring how
					// ReadPropertiesFromAttributes sets it.
					System.Guid value = (System.Guid)propertyInfo.GetValue(instance);
					string attributeValueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<System.Guid>(serializationContext, value);
					// The attribute is written only if converting the value to a string did not
					// record a failure.
					if (!serializationContext.Result.Failed)
					{
						writer.WriteAttributeString("componentPortMoniker", attributeValueString);
					}
				}
				if (!serializationContext.Result.Failed)
				{
					bool value = instance.IsInGac;
					string attributeValueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<System.Boolean>(serializationContext, value);
					if (!serializationContext.Result.Failed)
					{
						// isInGac is always written when no failure is recorded, even when false,
						// so a reload sets it explicitly.
						writer.WriteAttributeString("isInGac", attributeValueString);
					}
				}
		}

		/// <summary>
		/// Calculates the qualified name of the input model element instance.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement instance.</param>
		/// <returns>QualifiedName that identifies the element.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			global::ZalbeRia.Candle.SystemModel.ExternalPublicPort instance = element as global::ZalbeRia.Candle.SystemModel.ExternalPublicPort;
			// The qualified name is only the Id. This is what WriteMoniker emits and what monikers
			// resolve against.
			return instance.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Get the moniker qualifier string for the ElementRef referenced by this ModelElement.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement instance whose ElementRef is being requested.</param>
		/// <returns>Moniker qualifier for the element ref referenced by the ModelElement.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			// An empty qualifier is returned, since the Id alone identifies an ExternalPublicPort.
			return string.Empty;
		}
	}
	#endregion
}
#pragma warning restore 1591
