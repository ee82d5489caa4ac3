namespace ZalbeRia.Candle.SystemModel
{
	#region BusinessLayerShapeSerializerBase
	/// <summary>
	/// Serializer BusinessLayerShapeSerializerBase for DomainClass BusinessLayerShape.
	/// </summary>
	public abstract class BusinessLayerShapeSerializerBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShapeSerializer
	{
		/// <summary>
		/// Lookup table from xml tag name to derived domain classes.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table from moniker tag name to derived domain classes.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#region Constructor

		/// <summary>
		/// Standard serializer constructor.
		/// </summary>
		protected BusinessLayerShapeSerializerBase()
		{
		}
		#endregion
		#region XmlTagName

		/// <summary>
		/// Gets the xml tag name.
		/// </summary>
		/// <value>Type is string.</value>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "businessLayerShape";
			}
		}
		#endregion
		#region MonikerTagName

		/// <summary>
		/// Gets the moniker tag name.
		/// </summary>
		/// <value>Type is string.</value>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "businessLayerShapeMoniker";
			}
		}
		#endregion
		#region MonikerAttribute

		/// <summary>
		/// Gets the moniker attribute name.
		/// </summary>
		/// <value>Type is string.</value>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}
		#endregion
		#region Read methods

		#region Read

		/// <summary>
		/// BusinessLayerShape Read implementation.
		/// </summary>
		/// <param name="serializationContext">The serialization context to read from.</param>
		/// <param name="element">The BusinessLayerShape instance to initialize with the XML.</param>
		/// <param name="reader">
		/// The Xml reader positioned at the root element representing the element being deserialized.
		/// Note that the Xml reader is positioned at the same depth as the start tag for <i>businessLayerShape</i>
		/// upon entry to this method, and must be returned to the same depth before returning.
		/// </param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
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

			// Read the properties from any attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child elements are read only when attribute reading succeeded and the element has
			// content; an empty element goes straight to the final Skip.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// Loops while the reader sits on an element; text or an end tag ends the loop,
				// leaving the end tag for the Skip below.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					// Read child elements
					this.ReadElements(serializationContext, element, reader);

					// If ReadElements left the reader on an element, nothing consumed it; it is
					// reported and skipped so the loop always advances instead of spinning on the
					// same node.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						// There was a child element that wasn't consumed by the elements we implement,
						// and wasn't consumed by the elements implemented by the base.					
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

						// Skip over the unexpected element
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						continue;
					}
				}
			}

			// Consume the last End Tag or Skip an empty element
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		#endregion
		#region TryCreateContainedInstance

		/// <summary>
		/// Create and initialize a contained BusinessLayerShape instance from an XML element.
		/// </summary>
		/// <remarks>
		/// This property is semi-virtual, i.e. derived serializers exactly overriding it to return
		/// an exact tag name, or any well-known base tag name of the code generated domain class,
		/// or exactly the tag name of this serializer will get it.
		/// </remarks>
		/// <param name="serializationContext">The serialization context to read from.</param>
		/// <param name="reader">
		/// The Xml reader positioned at the node representing the element being created.
		/// Note that the Xml reader is positioned at any arbitrary node.
		/// The reader must remain positioned at the same node upon return from this call.
		/// </param>
		/// <param name="partition">The partition where the element should be created.</param>
		/// <returns>The BusinessLayerShape instance created from the XML.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::System.Xml.XmlReader reader,
			Microsoft.VisualStudio.Modeling.Partition partition)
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
			
			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::System.String typeName = reader.LocalName;
				// Tag names are compared with the current culture rather than ordinally, matching
				// the comparer used by the derived-class lookup table.
				if (global::System.String.Compare(typeName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Try to locate a serializer for a derived type name.
					if (this.derivedClasses == null)
					{
						// Initialize the derived class name lookup table once.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag that is neither this class's name nor a known derived name leaves
					// element null, so the caller decides how to treat an unrecognised element.
					if (this.derivedClasses.TryGetValue(typeName, out derivedClass) && derivedClass != null)
					{
						// The derived serializer is assumed to derive from this base; if the
						// directory returned another serializer type the cast would give null and
						// the next call would throw.
						BusinessLayerShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as BusinessLayerShapeSerializerBase;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;		
		}

		/// <summary>
		/// Create and initialize a BusinessLayerShape instance from an XML element.
		/// </summary>
		/// <param name="serializationContext">The serialization context to read from.</param>
		/// <param name="reader">
		/// The Xml reader positioned at the root element representing the element being created.
		/// Note that the Xml reader is positioned at the same depth as the start tag for <i>businessLayerShape</i>
		/// upon entry to this method, and must be returned to the same depth before returning.
		/// </param>
		/// <param name="partition">The partition where the new element should be created.</param>
		/// <returns>The BusinessLayerShape instance created from the XML.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.String idPropertyAttribute = reader.GetAttribute("Id");
			try
			{
				global::System.Guid idPropertyId;
				if (idPropertyAttribute == null)
				{
					// A shape without an Id still loads: it gets a fresh Guid and a warning, so
					// any moniker elsewhere that pointed to the old identity will no longer
					// resolve to it.
					idPropertyId = global::System.Guid.NewGuid();
#pragma warning disable 162
						// Issue warning message for missing property.
						CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idPropertyId);
#pragma warning restore 162
				}
				else
				{
					// Any Guid text form the Guid constructor accepts is taken here; bad text
					// raises FormatException or OverflowException, which are reported below and
					// make this method return null.
					idPropertyId = new global::System.Guid(idPropertyAttribute);
				}
				return new global::ZalbeRia.Candle.SystemModel.BusinessLayerShape(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idPropertyId));
			}
			catch (global::System.ArgumentNullException)
			{
				// The value can't be null.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idPropertyAttribute);
			}
			catch (global::System.FormatException)
			{
				// A Guid was expected.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idPropertyAttribute);
			}
			catch (global::System.OverflowException)
			{
				// An overflow occurred.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idPropertyAttribute);
			}
			// Reached only after an invalid Id was reported; callers see null and no shape is
			// created.
			return null;
		}

		/// <summary>
		/// Initialize the domain class derivation lookup table for finding element instances that derive from BusinessLayerShape.
		/// </summary>
		/// <param name="serializationContext">The serialization context being used to read the store.</param>
		/// <param name="domainDataDirectory">The domain data for the model element.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Built lazily on first use and then kept for the life of this serializer, so shape
			// kinds registered later are not picked up.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.BusinessLayerShape.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = classInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)
				{
					global::System.Type derivedType = derivedClass.ImplementationClass;
					// Abstract descendants are skipped because no instance of them can be created
					// from a tag.
					if (!derivedType.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							global::System.String xmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add throws if two concrete descendants share a tag name, so
								// derived tag names must be unique under the current-culture
								// comparison.
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}			
		#endregion
		#region TryCreateMonikerInstance	
		/// <summary>
		/// Create and initialize a BusinessLayerShapeMoniker instance from an XML element.
		/// </summary>
		/// <remarks>
		/// This property is semi-virtual, i.e. derived serializers exactly overriding it to return
		/// an exact tag name, or any well-known base tag name of the code generated domain class,
		/// or exactly the tag name of this serializer will get it.
		/// </remarks>
		/// <param name="serializationContext">The serialization context to read from.</param>
		/// <param name="reader">
		/// The Xml reader positioned at the node representing the element being created.
		/// Note that the Xml reader is positioned at any arbitrary node.
		/// The reader must remain positioned at the same node upon return from this call.
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The ModelElement instance which performs sourceRolePlayer on the create BusinessLayerShapeMoniker instance.
		/// </param>
		/// <param name="relDomainClassId">The relationship performed by sourceRolePlayer in the optional relationship containing the BusinessLayerShapeMoniker.</param>		
		/// <param name="partition">The partition where the instance should be created.</param>
		/// <returns>The BusinessLayerShapeMoniker instance created from the XML.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance
		(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, 
			global::System.Xml.XmlReader reader,
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			global::System.Guid relDomainClassId,
			Microsoft.VisualStudio.Modeling.Partition partition
		)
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
			global::Microsoft.VisualStudio.Modeling.Moniker element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::System.String typeName = reader.LocalName;
				if (global::System.String.Compare(typeName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Try to locate a serializer for a derived type name.
					if (this.derivedClassMonikers == null)
					{
						// Initialize the derived class moniker name lookup table once.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(typeName, out derivedClass) && derivedClass != null)
					{
						BusinessLayerShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as BusinessLayerShapeSerializerBase;
						element = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return element;
		}
		
		/// <summary>
		/// Create and initialize a BusinessLayerShapeMoniker instance from an XML element.
		/// </summary>
		/// <param name="serializationContext">The serialization context to read from.</param>
		/// <param name="reader">
		/// The Xml reader positioned at the node representing the element being created.
		/// Note that the Xml reader is positioned at any arbitrary node.
		/// The reader must remain positioned at the same node upon return from this call.
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The ModelElement instance which performs sourceRolePlayer on the create BusinessLayerShapeMoniker instance.
		/// </param>
		/// <param name="relDomainClassId">The relationship performed by sourceRolePlayer in the optional relationship containing the BusinessLayerShapeMoniker.</param>		
		/// <param name="partition">The partition where the instance should be created.</param>
		/// <returns>The BusinessLayerShapeMoniker instance created from the XML.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance
		(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::System.Xml.XmlReader reader,
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			global::System.Guid relDomainClassId,
			Microsoft.VisualStudio.Modeling.Partition partition
		)
		{
            // The attribute is unescaped before parsing; a missing attribute is reported and
            // yields null rather than a moniker, and the caller must tolerate a null return.
            global::System.String idAttribute = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
            if (idAttribute ==  null)
            {
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }
			
			try
			{
            	global::System.Guid id = new global::System.Guid(idAttribute);
					// Normalizing to the form used internally, in order to improve match odds.
					idAttribute = id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		
				// The moniker is only a key to be resolved later against the store; no element is
				// looked up here, so a dangling Id is not detected by this method.
				global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(idAttribute, relDomainClassId, global::ZalbeRia.Candle.SystemModel.BusinessLayerShape.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader carries line information, so
				// resolution errors can point back into the file; other readers leave them unset.
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
            catch (global::System.FormatException)
            {
                // A Guid was expected.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), idAttribute);
				return null;
            }
            catch (global::System.OverflowException)
            {
                // An overflow occurred.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), idAttribute);
				return null;
            }
		}				
		/// <summary>
		/// Initialize the domain class moniker derivation lookup table for finding element instances that derive from BusinessLayerShape.
		/// </summary>
		/// <param name="serializationContext">The serialization context being used to read the store.</param>
		/// <param name="domainDataDirectory">The domain data for the model element.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are included here, since a moniker
			// only names an element and creates none.
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.BusinessLayerShape.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = classInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						global::System.String xmlMonikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlMonikerTagName))
						{
							// As above, duplicate moniker tag names among descendants make Add
							// throw.
							this.derivedClassMonikers.Add(xmlMonikerTagName, derivedClass);
						}
					}
				}
			}
		}			
		#endregion		

		#endregion
		#region Write methods

		#region WriteMoniker

		/// <summary>
		/// Write a BusinessLayerShapeMoniker instance to an XML file.
		/// </summary>
		/// <param name="serializationContext">The context to use for the write operation.</param>
		/// <param name="element">The BusinessLayerShapeMoniker instance being written.</param>
		/// <param name="writer">The Xml writer.</param>
		/// <param name="sourceRolePlayer">
		/// The ModelElement instance which performs sourceRolePlayer controlling this serializer.
		/// </param>
		/// <param name="relSerializer">
		/// The optional DomainRelationship XML Serializer performing the Write, or <see langword="null"/>.
		/// </param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlWriter writer,
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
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
			
			// The attribute value comes from CalculateQualifiedName, so it is the "D" form Guid
			// that CreateMonikerInstance normalises to when reading.
			global::System.String xmlQualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, xmlQualifiedName);
			writer.WriteEndElement();
		}
		#endregion

		#region Write

		/// <summary>
		/// Write a BusinessLayerShape instance to an XML file.
		/// </summary>
		/// <param name="serializationContext">The context to use for the write operation.</param>
		/// <param name="element">The BusinessLayerShape instance being written.</param>
		/// <param name="writer">The Xml writer, positioned at a location where custom XML-serialization data may be written.</param>
		/// <param name="rootElementSettings"> Optional settings for writing the root element, such as version information and a namespace, or null.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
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
			// The namespace is applied only when settings supply a non-empty one; otherwise the
			// element is written without a namespace.
			if (rootElementSettings != null && !global::System.String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version is written with all four components, for example 1.0.0.0.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write the properties as attributes
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);			
			// Child elements are skipped once writing attributes has failed, but the end element
			// is still written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				// Write the properties as child elements
				this.WriteElements(serializationContext, element, writer);			
			}		
			writer.WriteEndElement();
		}				
		#endregion
		#region CalculateQualifiedName	
		/// <summary>
		/// Calculate the XmlQualifiedName for a BusinessLayerShape instance.
		/// </summary>
		/// <param name="directory">The Xml serializer directory for this store.</param>
		/// <param name="element">The BusinessLayerShapeMoniker instance being written.</param>
		/// <returns>The element's XmlQualifiedName.</returns>
		public override global::System.String CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			global::ZalbeRia.Candle.SystemModel.BusinessLayerShape businessLayerShape = element as global::ZalbeRia.Candle.SystemModel.BusinessLayerShape;
			// The element is cast without a check; a non-BusinessLayerShape argument makes the
			// cast give null and this line throw.
			return businessLayerShape.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);	
		}		
		/// <summary>
		/// Calculate the XmlQualifier for a BusinessLayerShape monikerized instance. The qualifier is
		/// an Xml string that identifies elements in a specific element context. For example, at the
		/// root level, an element requires an empty qualifier. A root element for a serializer is
		/// one that has a null relationship serializer and a null source role player. A non-root
		/// element would have the prefix string of the fully qualified path to the element relative
		/// to the root. For elements that may be monikerized through more than one relationship,
		/// each relationship requires a unique qualifier.
		/// </summary>
		/// <param name="directory">The Xml serializer directory for this store.</param>
		/// <param name="element">The BusinessLayerShape instance being written.</param>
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
			// Shapes are treated as root-level for monikers, so the qualifier is always empty and
			// the Guid alone identifies the shape.
			return string.Empty; // Root Element
		}
		#endregion
		#endregion
	}
	#endregion
	#region BusinessLayerShapeSerializer
		/// <summary>
		/// Serializer BusinessLayerShapeSerializer for DomainClass BusinessLayerShape.
		/// </summary>
		public class BusinessLayerShapeSerializer : global::ZalbeRia.Candle.SystemModel.BusinessLayerShapeSerializerBase
		{
		public BusinessLayerShapeSerializer() 
            : base()
			{
			}
		}
	#endregion
}
