namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.Schema;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Diagram Serializer base class for Diagram ‘DependenciesModelDiagram’.
	/// </summary>
	public abstract class DependenciesModelDiagramSerializerBase : DiagramSerializer
	{
		#region Fields

		/// <summary>
		/// Look-up table of derived classes, keyed by their xml tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Look-up table of derived classes, keyed by their moniker tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DependenciesModelDiagramSerializerBase"/> class.
		/// </summary>
		protected DependenciesModelDiagramSerializerBase()
		{
		}

		#endregion Constructor

		#region ModelElementSerializer Members

		/// <summary>
		/// Gets the tag name for this type of element.
		/// </summary>
		public override string XmlTagName
		{
			get
			{
				// This tag is both the name of the root XML element written by Write and the name
				// TryCreateInstance matches to create this diagram itself rather than a derived
				// class.
				return "dependenciesModelDiagram";
			}
		}

		/// <summary>
		/// Gets the tag name for the element's moniker.
		/// </summary>
		public override string MonikerTagName
		{
			get
			{
				// An empty moniker tag means a reference to this diagram never appears in the file
				// as a moniker. Reader element names are never empty, so TryCreateMonikerInstance
				// always falls through to the derived-class lookup.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets an attribute name to identify the element of this type in combination with an identifier from the moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Reads the specified element from the serialization stream.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="element">An element to load the information into.</param>
		/// <param name="reader">The reader to read information from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameters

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

			#endregion Check parameters

			// Attributes must be read while the reader is still on the start tag. Once it moves to
			// the first child, the diagram's attributes are no longer available.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// A self-closing element has no children and no end tag, so child reading is skipped
			// for it.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				// Each pass lets ReadElements consume the children it recognises. The loop stops
				// at the end tag, at end of file or on failure.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					// Anything still sitting on an element here was not consumed by ReadElements.
					// It is reported and skipped, because without the skip the loop would see the
					// same element forever.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Report that the tag isn't recognized.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Moves past this element's end tag, or past the self-closing tag, so the caller's
			// reader is left on whatever follows the diagram.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the properties of the element from the xml serialization reader.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="element">An element to load properties into.</param>
		/// <param name="reader">The reader to read information from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Call base class.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			DependenciesModelDiagram modelDiagram = element as DependenciesModelDiagram;
			Debug.Assert(modelDiagram != null);

			if (serializationContext.Result.Failed == false)
			{
				// A missing attribute leaves AutoLayout at the value the new diagram already has.
				string autoLayout = reader.GetAttribute("autoLayout");

				if (autoLayout != null)
				{
					bool propertyValue;

					// The value is unescaped before parsing. An unparsable value is reported and
					// ignored, and the current AutoLayout is kept.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(autoLayout), out propertyValue))
					{
						modelDiagram.AutoLayout = propertyValue;
					}
					else
					{
						// Report that we've found an invalid value for this property.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "autoLayout", typeof(System.Boolean), autoLayout);
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a new element from data at the current reader.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="reader">The reader to create a new element from.</param>
		/// <param name="partition">The partition in which the new element will be placed.</param>
		/// <returns>An instance of newly created element or null if element cannot be created.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameters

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

			#endregion Check parameters

			ModelElement retVal = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;

				// See if this serializer can serialize this type.
				if (string.Compare(name, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily the first time a foreign tag is met. It is then
					// kept for the life of this serializer instance and not rebuilt for later
					// partitions.
					if (derivedClasses == null)
				    {
				        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				    }

					DomainClassInfo derivedClass = null;

					// An unknown tag leaves the result null, which tells the caller this
					// serializer cannot create the element.
					if (derivedClasses.TryGetValue(name, out derivedClass) && derivedClass != null)
					{
						DependenciesModelDiagramSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependenciesModelDiagramSerializerBase;
						retVal = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Creates new instance of the element.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="reader">The reader to create a new element from.</param>
		/// <param name="partition">The partition in which the new element will be placed.</param>
		/// <returns>An instance of newly created element or null if element cannot be created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The diagram is created with no property values. Its attributes and children are
			// filled in afterwards by Read.
			return new DependenciesModelDiagram(partition, new PropertyAssignment[]
				{
				});
		}

        #region Derived classes' look-up table

        /// <summary>
        /// Creates a look-up table of derived classes of '<see cref="DependenciesModelDiagramBase.DomainClassId"/>'.
        /// </summary>
        /// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
        /// <param name="domainDataDirectory">Domain Data Directory to get derived class descriptors from.</param>        
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // This uses the same culture-sensitive comparison as the tag check in
            // TryCreateInstance, so a lookup here matches exactly when that check would.
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DependenciesModelDiagramBase.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassCollection = domainClassInfo.AllDescendants;

            if (derivedClassCollection != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClassCollection)
                {
                    Type implementationClass = derivedClass.ImplementationClass;

                    // Skip, if this item is abstract.
                    if (implementationClass.IsAbstract)
                        continue;

                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

                    if (serializer != null)
                    {
                        string xmlTagName = serializer.XmlTagName;

                        // Descendants without a tag name cannot appear in the file, so they are
                        // not added. Dictionary.Add throws if two descendants report the same tag.
                        if (!string.IsNullOrEmpty(xmlTagName))
                        {
                            derivedClasses.Add(xmlTagName, derivedClass);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Tries to create an instance of a moniker. If it's successful, it initializes the object from the reader.
        /// </summary>
        /// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
        /// <param name="reader">The reader to create the new object from.</param>
        /// <param name="sourceRolePlayer">Source role player of the new moniker.</param>
        /// <param name="relDomainClassId">Relationship domain class identifier of the new moniker.</param>
        /// <param name="partition">Partition to put the moniker into.</param>
        /// <returns>New instance of a moniker initialized from the serialized data or null if an instance cannot be created.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check parameters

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

			#endregion Check parameters

			Moniker retVal = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				
				// See if this serializer can serialize this type.
				if (string.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
				    {
				        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				    }

					DomainClassInfo derivedClass = null;

					if (derivedClassMonikers.TryGetValue(name, out derivedClass) && derivedClass != null)
					{
						DependenciesModelDiagramSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependenciesModelDiagramSerializerBase;
						retVal = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Creates an instance of a moniker that serializer supports. The instance is filled with data from serialization reader. 
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="reader">The reader to load the element from.</param>
		/// <param name="sourceRolePlayer">Source role player of the new moniker.</param>
		/// <param name="relDomainClassId">Relationship domain class identifier of the new moniker.</param>
		/// <param name="partition">Partition to put the moniker into.</param>
		/// <returns>New moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            // The diagram has no moniker form, so this is reached only if a derived serializer in
            // the moniker table does not override it.
            throw new NotSupportedException();
		}

        #region Derived classes' moniker look-up table

        /// <summary>
        /// Creates a look-up table of derived classes monikers of '<see cref="DependenciesModelDiagramBase.DomainClassId"/>'.
        /// </summary>
        /// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
        /// <param name="domainDataDirectory">Domain Data Directory to get derived class descriptors from.</param>        
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Unlike the element table, abstract descendants are not filtered out here. Only an
            // empty moniker tag excludes an entry.
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DependenciesModelDiagramBase.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassCollection = domainClassInfo.AllDescendants;

            if (derivedClassCollection != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClassCollection)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

                    if (serializer != null)
                    {
                        string monikerTagName = serializer.MonikerTagName;

                        if (!string.IsNullOrEmpty(monikerTagName))
                        {
                            // Add throws ArgumentException if two descendants share a moniker tag
                            // name.
                            derivedClassMonikers.Add(monikerTagName, derivedClass);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Writes the relationship only using a moniker.
        /// </summary>
        /// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
        /// <param name="element">A relationship to serialize.</param>
        /// <param name="writer">The writer to write information into.</param>
        /// <param name="sourceRolePlayer">Source role player of the serialized relationship.</param>
        /// <param name="relSerializer">The serializer of the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Report an error about impossibility to serialize this type using a moniker only.	
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DependenciesModelDiagram");
		}

		/// <summary>
		/// Writes the element into the serialization stream.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="element">An element to serialize.</param>
		/// <param name="writer">The writer to write information into.</param>
		/// <param name="rootElementSettings">
		/// Additional information about the serialized element (that helps correctly deserialize it later) to write into the root xml tag. 
		/// Can be null if the element is not a root element (that is no moniker is ever created to the element).
		/// </param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check parameters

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

			#endregion Check parameters
                                
            // The namespace is only available on the root call. Nested writes pass null settings
            // and get an unqualified element.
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
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            }
                                		
			// XmlWriter allows attributes only before any child content, so properties must be
			// written before WriteElements.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Children are skipped after a failure, but the end tag is still written so the open
			// element is closed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the element properties as xml attributes.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="element">An element to serialize.</param>
		/// <param name="writer">The writer to write information into.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Serialize base class attributes.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			DependenciesModelDiagram modelDiagram = element as DependenciesModelDiagram;
			Debug.Assert(modelDiagram != null);

			// Serialize attribute AutoLayout.
			if (!serializationContext.Result.Failed)
			{
				bool autoLayout = modelDiagram.AutoLayout;
				string serializedAutoLayout = SerializationUtilities.GetString(serializationContext, autoLayout);

				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("autoLayout", serializedAutoLayout);
				}
			}
		}

		/// <summary>
		/// Calculates the unique qualified name that is used as a moniker qualifier.
		/// </summary>
		/// <param name="directory">The directory contains serializers for all elements in the file and their children.</param>
		/// <param name="element">An element to calculate qualified name for.</param>
		/// <returns>
		/// Qualified name of the element or empty string if the serializer doesn't support element monikerization.
		/// </returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameters

			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			#endregion Check parameters

			DependenciesModelDiagram modelDiagram = element as DependenciesModelDiagram;
			Debug.Assert(modelDiagram != null);

			// Delegate call to the serializer for the element's embedding relationship.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(modelDiagram);

			// A diagram with no embedding parent yields an empty name, which the documented
			// contract treats as not monikerizable.
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);

				return embeddingSerializer.CalculateQualifiedName(directory, embeddingElement);
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets a moniker qualifier for the element.
		/// </summary>
		/// <param name="directory">The directory contains serializers for all elements in the file and their children.</param>
		/// <param name="element">An element to get the qualifier for.</param>
		/// <returns>Element's moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameters

			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			#endregion Check parameters

			DependenciesModelDiagram modelDiagram = element as DependenciesModelDiagram;
			Debug.Assert(modelDiagram != null);

			// Delegate call to the serializer for the element's embedding relationship.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(modelDiagram);

			// An empty qualifier is returned when there is no embedding parent, the same as in
			// CalculateQualifiedName.
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);

				return embeddingSerializer.GetMonikerQualifier(directory, embeddingElement);
			}

			return string.Empty;
		}

		/// <summary>
		/// Reads the root DomainModel element from the serialization stream.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="element">An element to load the information into.</param>
		/// <param name="reader">The reader to read information from.</param>
		/// <param name="schemaResolver">Resolves schema.</param>
		public override void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			#region Check parameters

			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			#endregion Check parameters

			// Check version.
			CheckVersion(serializationContext, reader);

		    // A failure recorded by the version check stops the whole load, and no element content
		    // is read.
		    if (!serializationContext.Result.Failed)
		    {
				if (schemaResolver != null)
				{
					string namespaceUri = reader.NamespaceURI;

					// A root element without a namespace cannot be matched to a schema and is read
					// without validation.
					if (!string.IsNullOrEmpty(namespaceUri))
					{
						IList<string> schemaList = schemaResolver.ResolveSchema(namespaceUri);

						if (schemaList != null && schemaList.Count > 0)
						{
							// With several candidates, only the first is used. The others are
							// reported but ignored.
							if (schemaList.Count > 1)
							{
								// Report if found more than one schema.
								VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, namespaceUri, schemaList[0]);
							}
							// Prepare schema set.
							XmlSchemaSet xmlSchemaSet = new XmlSchemaSet(reader.NameTable);
							xmlSchemaSet.Add(namespaceUri, schemaList[0]);

							// Prepare settings for validating xml reader.
							XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
							// Auto conformance lets the validating reader wrap a reader that is
							// already positioned on an element rather than at the document start.
							xmlReaderSettings.ConformanceLevel = ConformanceLevel.Auto;
							xmlReaderSettings.ValidationType = ValidationType.Schema;
							xmlReaderSettings.Schemas = xmlSchemaSet;
								
							VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback handler = new VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback(serializationContext);
							// Validation problems are reported to the context through the handler
							// instead of being thrown as exceptions.
							xmlReaderSettings.ValidationEventHandler += new ValidationEventHandler(handler.Handler);

							// Create a validating xml reader for root model file only.
							using (XmlReader validatingReader = XmlReader.Create(reader, xmlReaderSettings))
							{
								// The handler gets the validating reader only after it exists, so
								// errors report positions from the reader actually being advanced.
								handler.Reader = validatingReader;

								// Read the file.
								this.Read(serializationContext, element, validatingReader);
							}

							// Returning here stops the unvalidated Read below from consuming the
							// same element a second time.
							return;
						}
						else
						{
							// Report if schema is not found.
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, namespaceUri);
						}
					}
				}

				// Read the file.
				this.Read(serializationContext, element, reader);
			}
		}

		/// <summary>
		/// Check serialized model version against current (de)serializer version.
		/// Writes a warning if model version is different than serializer version.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="reader">The reader to read information from.</param>
		protected virtual void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			// This must stay equal to the version written in WriteRootElement, or every saved file
			// will be reported as a mismatch on load.
			Version currentVersion = new Version(ModelConstants.ModelVersion);
						
			// A file without dslVersion is accepted silently, with no version check.
			string dslVersion = reader.GetAttribute("dslVersion");
			if (dslVersion != null)
			{
				try
				{
					// Version equality compares all parts, and unspecified parts are -1. So "1.0"
					// parses to 1.0 with build and revision -1, and is reported as differing from
					// 1.0.0.0.
					Version version = new Version(dslVersion);
                    // A mismatch is only reported to the context. Loading then continues unless
                    // that report marks the result as failed.
                    if (version != currentVersion)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, currentVersion, version);
					}
				}
				catch (ArgumentException)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), dslVersion);
				}
				catch (FormatException)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), dslVersion);
				}
				catch (OverflowException)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), dslVersion);
				}
			}
		}

		/// <summary>
		/// Writes the root DomainModel element to the serialization stream.
		/// </summary>
		/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
		/// <param name="element">An element to serialize.</param>
		/// <param name="writer">The writer to write information into.</param>
		public override void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			#region Check parameters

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

			#endregion Check parameters

            RootElementSettings settings = new RootElementSettings();
            // Only the root gets a version attribute. Nested Write calls receive null settings and
            // write none.
            settings.Version = new Version(ModelConstants.ModelVersion);
            this.Write(serializationContext, element, writer, settings);
		}
		#endregion ModelElementSerializer Members

		#region Schema validation callback

		/// <summary>
		/// Reports schema validation errors found while reading the root model file.
		/// </summary>
		private sealed class VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback
		{
			/// <summary>
			/// The context that receives the validation errors.
			/// </summary>
			private SerializationContext serializationContext;

			/// <summary>
			/// The validating reader the errors come from.
			/// </summary>
			private XmlReader reader;

			/// <summary>
			/// Initializes a new instance of the <see cref="VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback"/> class.
			/// </summary>
			/// <param name="serializationContext">A context to report errors and holds some information for serializers.</param>
			internal VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				this.serializationContext = serializationContext;
			}

			/// <summary>
			/// Sets the validating reader.
			/// </summary>
			internal XmlReader Reader
			{
				set
				{
					this.reader = value;
				}
			}

			/// <summary>
			/// Handles a schema validation event.
			/// </summary>
			/// <param name="sender">The sender of the event.</param>
			/// <param name="e">The validation event arguments.</param>
			internal void Handler(object sender, ValidationEventArgs e)
			{
				// A validation event raised before the context was set is dropped rather than
				// reported.
				if (this.serializationContext != null)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.SchemaValidationError(this.serializationContext, this.reader, e.Message);
				}
			}
		}

		#endregion Schema validation callback
	}
}
