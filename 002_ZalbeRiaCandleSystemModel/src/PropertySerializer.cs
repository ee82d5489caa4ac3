namespace ZalbeRia.Candle.SystemModel
{
	#region Serializers

	#region PropertySerializer

	/// <summary>
	/// Serializer for ZalbeRia::Candle::SystemModel::Property.
	/// </summary>
	public class PropertySerializer : TypeMemberSerializer
	{
		#region Constructor and domain properties

		/// <summary>
		/// Lazily built map from XML element name to the concrete domain class of each non-abstract
		/// descendant of Property. It stays null until the first element whose tag is not
		/// "property" is read, and is then reused for every later element.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lazily built map from moniker tag name to descendant domain class. Unlike
		/// derivedClasses, abstract descendants are kept here, because a reference may name any
		/// kind of property.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// PropertySerializer Constructor
		/// </summary>
		public PropertySerializer()
		{
		}

		/// <summary>
		/// XML tag name for nested element.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "property"; }
		}

		/// <summary>
		/// XML tag name for its moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "propertyMoniker"; }
		}

		/// <summary>
		/// XML Moniker attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion

		#region Read methods
		/// <summary>
		/// Reads the serialized element contained by the reader.
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="element">Current model element that is being read.</param>
		/// <param name="reader">A reader positioned on the element to deserialize.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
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

			// Read properties from XML attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Recursively read all nested elements
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// Each pass hands the current child to ReadElements, which consumes the children
				// it recognises. The loop stops once the reader leaves element content or the
				// context has failed.
				while ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
				{
					this.ReadElements(serializationContext, element, reader);
					// If ReadElements returns still positioned on an element, that child was not
					// recognised. It is reported and skipped so the loop moves forward instead of
					// seeing the same node again.
					if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}

			// Ensure that the reader does not stay in an element
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the serialized element's attributes contained by the reader.
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="element">Current model element that is being read.</param>
		/// <param name="reader">The reader.</param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Read base properties from XML attributes
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// A plain 'as' cast. Every attribute below is assigned through instance, so element
			// must be a Property or one of its descendants.
			ZalbeRia.Candle.SystemModel.Property instance = element as ZalbeRia.Candle.SystemModel.Property;

			// nullable
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute keeps the value the element was created with. Only a value
				// that is present and cannot be parsed produces a message, and that value is then
				// ignored rather than failing the read.
				string ser_nullable = reader.GetAttribute("nullable");
				if (ser_nullable != null)
				{
					bool nullable;
					// The value is unescaped before parsing, matching the escaping of attribute
					// text.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(ser_nullable), out nullable))
					{
						instance.Nullable = nullable;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "nullable", typeof(global::System.Boolean), ser_nullable);
					}
				}
			}

			// isPrimaryKey
			if (!serializationContext.Result.Failed)
			{
				// Write leaves out isPrimaryKey when it is "false" and
				// WriteOptionalPropertiesWithDefaultValue is off. When it is absent here, the
				// property keeps its default, which this pairing relies on being false.
				string ser_isPrimaryKey = reader.GetAttribute("isPrimaryKey");
				if (ser_isPrimaryKey != null)
				{
					bool isPrimaryKey;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(ser_isPrimaryKey), out isPrimaryKey))
					{
						instance.IsPrimaryKey = isPrimaryKey;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isPrimaryKey", typeof(global::System.Boolean), ser_isPrimaryKey);
					}
				}
			}

			// customAttributes
			if (!serializationContext.Result.Failed)
			{
				// Write omits this attribute when the value is null or empty. On reading, the
				// absence only leaves the property at its initial value.
				string ser_customAttributes = reader.GetAttribute("customAttributes");
				if (ser_customAttributes != null)
				{
					string customAttributes;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(ser_customAttributes), out customAttributes))
					{
						instance.CustomAttributes = customAttributes;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "customAttributes", typeof(global::System.String), ser_customAttributes);
					}
				}
			}

			// columnName
			if (!serializationContext.Result.Failed)
			{
				string ser_columnName = reader.GetAttribute("columnName");
				if (ser_columnName != null)
				{
					string columnName;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(ser_columnName), out columnName))
					{
						instance.ColumnName = columnName;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "columnName", typeof(global::System.String), ser_columnName);
					}
				}
			}

			// serverType
			if (!serializationContext.Result.Failed)
			{
				string ser_serverType = reader.GetAttribute("serverType");
				if (ser_serverType != null)
				{
					string serverType;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(ser_serverType), out serverType))
					{
						instance.ServerType = serverType;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "serverType", typeof(global::System.String), ser_serverType);
					}
				}
			}

			// isAutoIncrement
			if (!serializationContext.Result.Failed)
			{
				// Write always emits isAutoIncrement, so files written by this serializer carry
				// it. Files lacking it still load with the default.
				string ser_isAutoIncrement = reader.GetAttribute("isAutoIncrement");
				if (ser_isAutoIncrement != null)
				{
					bool isAutoIncrement;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(ser_isAutoIncrement), out isAutoIncrement))
					{
						instance.IsAutoIncrement = isAutoIncrement;
					}
					else
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isAutoIncrement", typeof(global::System.Boolean), ser_isAutoIncrement);
					}
				}
			}
		}

		/// <summary>
		/// If the element name and the namespace match that of the DomainClass then creates an instance of that class, initializes it and returns it.
		/// Returns null  otherwise.
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="reader">A reader positioned on the element to deserialize.</param>
		/// <param name="partition">Current partition.</param>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			global::Microsoft.VisualStudio.Modeling.ModelElement modelElement = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// A tag of exactly "property" creates the base class here. Any other tag is looked
				// up among the derived classes, and null is returned when it matches none.
				if (string.Compare(localName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null)
					{
						// The table is built on first use and kept for the life of this serializer
						// instance. Descendants or serializers registered after that point are not
						// picked up.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// An unknown tag yields null without any message, so the caller can offer the
					// element to other serializers.
					if (derivedClasses.TryGetValue(localName, out domainClass))
					{
						if (domainClass != null)
						{
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = (global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer)serializationContext.Directory.GetSerializer(domainClass.Id);
							// The serializer found for the derived class is cast with 'as' and
							// then used directly. This expects each derived class to be served by
							// a PropertySerializer or a subclass of it.
							PropertySerializer rel_serializer = serializer as PropertySerializer;
							modelElement = rel_serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates the model element instance corresponding the XML element present in serializationContext.XmlReader.
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="reader">A reader positioned on the element to deserialize.</param>
		/// <param name="partition">Current partition.</param>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The Id is taken raw here, while CreateMonikerInstance unescapes its value first.
			string id = reader.GetAttribute("Id");
			try
			{
				global::System.Guid guid;
				if (id == null)
				{
					// A missing Id does not stop loading. A fresh Guid is used and reported, so
					// references to this element from elsewhere in the file cannot resolve to it.
					guid = global::System.Guid.NewGuid();
					global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					// The Guid constructor throws FormatException for text that is not a valid
					// Guid. The catches below turn that into an InvalidPropertyValue message and
					// return null, so the read carries on.
					guid = new global::System.Guid(id);
				}

				// The Id is set through the creation assignment instead of afterwards, because a
				// model element's Id is fixed when it is constructed.
				return new global::ZalbeRia.Candle.SystemModel.Property(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, guid));
			}
			catch (global::System.ArgumentNullException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), id);
			}
			catch (global::System.FormatException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), id);
			}
			catch (global::System.OverflowException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), id);
			}

			return null;
		}

		/// <summary>
		/// Construct derivedClasses
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The comparer matches the CurrentCulture comparison used against XmlTagName in
			// TryCreateInstance.
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(ZalbeRia.Candle.SystemModel.Property.DomainClassId);
			// AllDescendants covers every level below Property, not only direct subclasses.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfos = baseDomainClass.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo curClass in derivedClassInfos)
				{
					global::System.Type implementationClass = curClass.ImplementationClass;
					// Abstract descendants are skipped because no element can be created for them.
					if (!implementationClass.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(curClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Dictionary.Add throws ArgumentException if two descendants share
								// a tag name, which would stop the lookup from being built.
								derivedClasses.Add(xmlTagName, curClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Read Moniker methods

		/// <summary>
		/// If the element name and the namespace match that of the Moniker for the DomainClass then creates an instance of that moniker, initializes it and returns it.
		/// Returns null  otherwise.
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="reader">A reader positioned on the element to deserialize.</param>
		/// <param name="sourceRolePlayer">Source Model element.</param>
		/// <param name="relDomainClassId">DomainRelationship guid reference.</param>
		/// <param name="partition">Current partition.</param>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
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

			global::Microsoft.VisualStudio.Modeling.Moniker modelMoniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// A moniker tag of exactly "propertyMoniker" is handled here. Other tags are
				// resolved through derivedClassMonikers, and null is returned when nothing
				// matches.
				if (string.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					modelMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						// Built once on first use, like derivedClasses.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out domainClass))
					{
						if (domainClass != null)
						{
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = (global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer)serializationContext.Directory.GetSerializer(domainClass.Id);
							PropertySerializer rel_serializer = serializer as PropertySerializer;
							modelMoniker = rel_serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return modelMoniker;
		}

		/// <summary>
		/// Creates the model moniker instance corresponding the XML element present in serializationContext.XmlReader
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="reader">A reader positioned on the element to deserialize.</param>
		/// <param name="sourceRolePlayer">Source Model element.</param>
		/// <param name="relDomainClassId">DomainRelationship guid reference.</param>
		/// <param name="partition">Current partition.</param>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// A missing Id is reported and gives null. Unlike CreateInstance, no substitute Guid
			// is made, since a reference with no target cannot be resolved.
			string monikerId = reader.GetAttribute(this.MonikerAttributeName);
			global::System.Guid guid;
			if (monikerId == null)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			monikerId = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(monikerId);

			try
			{
				guid = new global::System.Guid(monikerId);
				// The parsed Guid is written back in "D" form, for example
				// 0f8fad5b-d9cb-469f-a165-70867728950e, so the key matches the string
				// CalculateQualifiedName produces for the target.
				monikerId = guid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);

				// The key combines the Id text, the relationship and Property's domain class id.
				// The Store resolves it against the elements later, not here.
				global::Microsoft.VisualStudio.Modeling.Moniker propertyMoniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerId, relDomainClassId, global::ZalbeRia.Candle.SystemModel.Property.DomainClassId, partition.Store), partition.Store);
				propertyMoniker.Location = serializationContext.Location;
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					// The line and column are recorded so that an unresolved reference can be
					// reported at its place in the file.
					propertyMoniker.Line = lineInfo.LineNumber;
					propertyMoniker.Column = lineInfo.LinePosition;
				}

				return propertyMoniker;
			}
			catch (global::System.FormatException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerId);
				return null;
			}
			catch (global::System.OverflowException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerId);
				return null;
			}
		}

		/// <summary>
		/// Construct derivedClassMonikers
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(ZalbeRia.Candle.SystemModel.Property.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfos = baseDomainClass.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo curClass in derivedClassInfos)
				{
					// No IsAbstract check here, unlike the element table.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(curClass.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// As with the element table, a duplicate moniker tag makes Add throw.
							derivedClassMonikers.Add(xmlTagName, curClass);
						}
					}
				}
			}
		}
		#endregion

		#region Write methods

		/// <summary>
		/// Writes the given element to the XmlWriter.
		/// The XmlWriter is positioned such that the writer is in a state where it is ready
		/// to accept a new element (i.e. just after writing the EndElement of the parent,
		/// or the start document (if there is no parent).
		/// The serializer should not write the EndElement for element that it is responsable
		/// for, as this will be done by the caller. In addition the serializer should not
		/// write XML directives (such as XmlDeclaration).
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="element">Model element that is being serialized.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">Source Model element.</param>
		/// <param name="relSerializer">Model relationship serializer.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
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

			// The qualified name is the element's Id in "D" form, the same form
			// CreateMonikerInstance normalises to when it reads the value back.
			string monikerQualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, monikerQualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the given element to the XmlWriter.
		/// The XmlWriter is positioned such that the writer is in a state where it is ready
		/// to accept a new element (i.e. just after writing the EndElement of the parent,
		/// or the start document (if there is no parent). 
		/// The serializer should not write the EndElement for element that it is responsable
		/// for, as this will be done by the caller. In addition the serializer should not
		/// write XML directives (such as XmlDeclaration).
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="element">Model element that is being serialized.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="rootElementSettings">Optional, specifying that this element will be the root element, and what options to use when writing the element.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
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
			
			// The schema namespace is applied only when this element is written as the document
			// root with a non-empty target namespace.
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
				// Here we are formatting the string so that it supports format x.x.x.x
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Id is written before the other properties and is never omitted, because
			// CreateInstance needs it to recreate the element with the same identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));

			// Write all properties for this element
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write all owned elements
			if (!serializationContext.Result.Failed)
			{
				// Child elements are written only if writing the attributes did not fail. The
				// element is closed either way, which keeps the XML well formed.
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the properties as attributes defined in the current DomainClass
		/// </summary>
		/// <param name="serializationContext">The context information to use during serialization.</param>
		/// <param name="element">Model element that is being serialized.</param>
		/// <param name="writer">XmlWriter.</param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Serialize to XML all the properties implemented by base properties.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			ZalbeRia.Candle.SystemModel.Property instance = element as ZalbeRia.Candle.SystemModel.Property;
			// nullable
			if (!serializationContext.Result.Failed)
			{
				bool nullable = instance.Nullable;
				// GetString can record a failure in the context, so the result is checked before
				// the attribute is written.
				string ser_nullable = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, nullable);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("nullable", ser_nullable);
				}
			}

			// isPrimaryKey
			if (!serializationContext.Result.Failed)
			{
				bool isPrimaryKey = instance.IsPrimaryKey;
				string ser_isPrimaryKey = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, isPrimaryKey);
				if (!serializationContext.Result.Failed)
				{
					// The comparison is ordinal against the exact text "false". The attribute is
					// skipped only when the value is false and optional defaults are not
					// requested.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
						(string.CompareOrdinal(ser_isPrimaryKey, "false") != 0))
					{
						writer.WriteAttributeString("isPrimaryKey", ser_isPrimaryKey);
					}
				}
			}

			// customAttributes
			if (!serializationContext.Result.Failed)
			{
				string customAttributes = instance.CustomAttributes;
				// Null and empty strings are both left out, so an empty value comes back after a
				// reload as whatever the property starts with.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(customAttributes))
				{
					// The raw string is passed to the writer, which handles escaping of attribute
					// text.
					writer.WriteAttributeString("customAttributes", customAttributes);
				}
			}

			// columnName
			if (!serializationContext.Result.Failed)
			{
				string columnName = instance.ColumnName;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(columnName))
				{
					writer.WriteAttributeString("columnName", columnName);
				}
			}

			// serverType
			if (!serializationContext.Result.Failed)
			{
				string serverType = instance.ServerType;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(serverType))
				{
					writer.WriteAttributeString("serverType", serverType);
				}
			}

			// isAutoIncrement
			if (!serializationContext.Result.Failed)
			{
				bool isAutoIncrement = instance.IsAutoIncrement;
				string ser_isAutoIncrement = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, isAutoIncrement);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("isAutoIncrement", ser_isAutoIncrement);
				}
			}
		}
		#endregion

		#region CalculateQualifiedName/GetMonikerQualifier methods
		/// <summary>
		/// Returns serialized monikar qualifier.
		/// </summary>
		/// <param name="directory">Current xml serializer directory.</param>
		/// <param name="element">Current model element.</param>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			// A plain 'as' cast. The Id read from the result expects element to be a Property or a
			// descendant of it.
			ZalbeRia.Candle.SystemModel.Property instance = element as ZalbeRia.Candle.SystemModel.Property;
			return instance.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns serialized monikar qualifier.
		/// </summary>
		///<param name="directory">Current xml serializer directory.</param>
		/// <param name="element">Current model element.</param>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			// The qualifier is always empty, so references rely on the Id alone.
			return string.Empty;
		}

		#endregion
	}
	#endregion

	#endregion
}
