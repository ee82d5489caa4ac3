namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	
	/// <summary>
	/// Serializes ExternalComponent.  This specialization adds derived classes, root serialization, and monikers
	/// Custom serializers should be placed in the .Custom assembly.  Serializers can also be overridden manually.
	/// </summary>
	public class ExternalComponentSerializer : CandleElementSerializer
	{
		/// <summary>
		/// Lazily built cache that maps the XML tag of each instantiable derived class to its class
		/// info, so `TryCreateInstance` can recognise derived elements. It is filled once per
		/// serializer instance and compares keys with the current culture.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lazily built cache that maps moniker tag names of derived classes to their class info,
		/// used by `TryCreateMonikerInstance`. Unlike the element table, it also keeps abstract
		/// descendants.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// ExternalComponentSerializer Constructor
		/// </summary>
		public ExternalComponentSerializer()
			: base()
		{
		}
		
		/// <summary>
		/// Get the tag name for this element
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "externalComponent"; }
		}
		
		/// <summary>
		/// Get the moniker tag name for this element
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "externalComponentMoniker"; }
		}
		
		/// <summary>
		/// Get the moniker attribute name for this element
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

        /// <summary>
        /// Reads one `externalComponent` element. Attributes are read first, while the reader is
        /// still on the start tag, because `GetAttribute` only sees the current element. Child
        /// elements are read only after that.
        /// </summary>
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


            this.ReadPropertiesFromAttributes(serializationContext, element, reader);

            // An empty element has no children and no end tag, so moving to the first child is
            // skipped and only the final `Skip` runs.
            if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
            {
                SerializationUtilities.SkipToFirstChild(reader);
                // Each pass lets `ReadElements` consume the children it recognises. Anything still
                // sitting on an element start afterwards is reported and skipped, so the loop
                // always advances and cannot spin on an unknown tag.
                while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                {
                    this.ReadElements(serializationContext, element, reader);
                
                    // Check to see if there are unexpected elements.
                    if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        // An unknown child is a warning-style message, not a hard failure. Reading
                        // continues with the next sibling.
                        CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                        SerializationUtilities.Skip(reader);
                    }           
                }
            }

            // Moves past the end tag, or past the empty element, so the caller's reader sits on
            // the next sibling.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Each attribute is optional. A missing attribute leaves the property at its default. A
        /// value that fails to parse is reported as ignored and does not stop reading the remaining
        /// attributes.
        /// </summary>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
           

            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            // The `as` cast yields null for a non-`ExternalComponent` element, and the property
            // assignments below would then throw.
            ExternalComponent externalComponent = element as ExternalComponent;


            if (!serializationContext.Result.Failed)
            {
                // Version
                string versionAttribute = reader.GetAttribute("version");
                if (versionAttribute != null)
                {
                    VersionInfo version;
                    // Attribute values are unescaped before parsing, mirroring how they were
                    // escaped when written.
                    if (SerializationUtilities.TryGetValue<VersionInfo>(SerializationUtilities.UnescapeXmlString(versionAttribute), out version))
                    {
                        externalComponent.Version = version;
                    }
                    else
                    {
                        // The raw, still-escaped attribute text is what gets reported.
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(VersionInfo), versionAttribute);
                    }
                }
            }

            if (!serializationContext.Result.Failed)
            {
                // ModelMoniker
                string modelMonikerAttribute = reader.GetAttribute("modelMoniker");
                if (modelMonikerAttribute != null)
                {
                    System.Guid modelMoniker;
                    if (SerializationUtilities.TryGetValue<System.Guid>(SerializationUtilities.UnescapeXmlString(modelMonikerAttribute), out modelMoniker))
                    {
                        externalComponent.ModelMoniker = modelMoniker;
                    }
                    else
                    {
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "modelMoniker", typeof(System.Guid), modelMonikerAttribute);
                    }
                }
            }

            if (!serializationContext.Result.Failed)
            {
                // Description
                string descriptionAttribute = reader.GetAttribute("description");
                if (descriptionAttribute != null)
                {
                    string description;
                    if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(descriptionAttribute), out description))
                    {
                        externalComponent.Description = description;
                    }
                    else
                    {
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), descriptionAttribute);
                    }
                }
            }

            if (!serializationContext.Result.Failed)
            {
                // Namespace
                string namespaceAttribute = reader.GetAttribute("namespace");
                if (namespaceAttribute != null)
                {
                    string @namespace;
                    if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(namespaceAttribute), out @namespace))
                    {
                        externalComponent.Namespace = @namespace;
                    }
                    else
                    {
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "namespace", typeof(string), namespaceAttribute);
                    }
                }
            }
        }

        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {


            base.ReadElements(serializationContext, element, reader);
            ExternalComponent externalComponent = element as ExternalComponent;


            // Only attempted while positioned on an element start. Text or an end tag leaves the
            // reader untouched for `Read` to handle.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // Read Children
                ReadChildElements(serializationContext, externalComponent, reader);
            }


        }
        /// <summary>
        /// Recognises only a `ports` child; any other tag is left unconsumed so `Read` reports it
        /// as unexpected. The tag comparison is case-sensitive.
        /// </summary>
        private static void ReadChildElements(SerializationContext serializationContext, ExternalComponent element, XmlReader reader)
        {
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                #region Read <ports>
                // <ports>

                if (String.Compare(reader.LocalName, "ports", StringComparison.CurrentCulture) == 0)
                {
                    // `<ports/>` has no end tag, so a single `Skip` consumes it entirely. Calling
                    // `SkipToFirstChild` here would step past it into the following sibling.
                    if (reader.IsEmptyElement)
                    {
                        SerializationUtilities.Skip(reader);
                    }
                    else
                    {
                        SerializationUtilities.SkipToFirstChild(reader);
                        // Reads port entries until the reader leaves element content, which
                        // happens at the `</ports>` end tag.
                        ReadExternalComponentHasPublicPortsInstances(serializationContext, element, reader);
                        // Consumes the `</ports>` end tag.
                        SerializationUtilities.Skip(reader);
                    }

                }

                #endregion


            }
        }
        /// <summary>
        /// Each child of `ports` is either a port element written in short form or a relationship
        /// element written in long form. The port serializer is tried first, then the relationship
        /// serializer. Anything neither one recognises is skipped silently, with no message.
        /// </summary>
        private static void ReadExternalComponentHasPublicPortsInstances(SerializationContext serializationContext, ExternalComponent element, XmlReader reader)
        {
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // ExternalPublicPort
                DomainClassXmlSerializer portsPortSerializer = serializationContext.Directory.GetSerializer(ExternalPublicPort.DomainClassId);
                ExternalPublicPort port;
                // `TryCreateInstance` returns null when the tag is not a port tag or one of its
                // derived tags. That is how the two forms are told apart.
                if ((port = portsPortSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExternalPublicPort) != null)
                {
                    // Adding to `Ports` creates the `ExternalComponentHasPublicPorts` link. The
                    // port is attached to the component before its own content is read.
                    element.Ports.Add(port);
                    // The serializer is looked up by the created instance's actual class, so a
                    // derived port is read by its own serializer.
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(port.GetDomainClass().Id);
                    serializer.Read(serializationContext, port, reader);
                    // The port serializer has consumed the element, so the next sibling is
                    // examined.
                    continue;
                }

                // ExternalComponentHasPublicPorts
                Type type = typeof(ExternalComponentHasPublicPorts);
                DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(ExternalComponentHasPublicPorts.DomainClassId) as DomainRelationshipXmlSerializer;
                ExternalComponentHasPublicPorts parentDomainRelationship;
                // Long form: the element names the relationship itself, and its content holds the
                // port reference.
                if ((parentDomainRelationship = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExternalComponentHasPublicPorts) != null)
                {
                    // Expecting short form relationship.
                    if (parentDomainRelationship.GetType() == type)
                    {
                        CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ExternalComponentHasPublicPorts));
                    }

                    // The parent role is set here because the long-form element sits inside its
                    // parent and does not restate it. The serializer that reads it then supplies
                    // the port end.
                    DomainRoleInfo.SetRolePlayer(parentDomainRelationship, ExternalComponentHasPublicPorts.ParentDomainRoleId, element);
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(parentDomainRelationship.GetDomainClass().Id);
                    serializer.Read(serializationContext, parentDomainRelationship, reader);
                    continue;
                }

                // Unexpected element.
                SerializationUtilities.Skip(reader);
            }
        }
        #region Element/Shape Serialization
        /// <summary>
        /// Create an instance of a class with this serializer.
        /// This may return an instance of a derived class if the xml tag represents it.  
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="reader">Xml Reader</param>
        /// <param name="partition">Partition that will contain the new element</param>
        /// <returns>ModelElement instance</returns>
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

            // Stays null unless the current tag names this class or a registered derived class. A
            // null result lets the caller try other serializers.
            ModelElement newElement = null;

            // Nothing is created after an earlier failure, or when the reader is not on an element
            // start.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string readerLocalName = reader.LocalName;

                // Same object class, not derived
                if (String.Compare(readerLocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    // create instance of this class
                    newElement = this.CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // construct lookup table
                    if (this.derivedClasses == null)
                    {
                        // Built on first use from the partition's domain data directory, then
                        // reused for every later call on this serializer.
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    // find class information by xml tag name
                    DomainClassInfo domainClassInfo = null;
                    // An unknown tag, or one mapped to null, leaves `newElement` null rather than
                    // raising an error.
                    if (this.derivedClasses.TryGetValue(readerLocalName, out domainClassInfo) && domainClassInfo != null)
                    {
                        // create instance of the derived class
                        ExternalComponentSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ExternalComponentSerializer;
                        // The derived class's own serializer creates the instance. This relies on
                        // that serializer deriving from `ExternalComponentSerializer`, otherwise
                        // the `as` cast yields null.
                        newElement = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }

            return newElement;
        }

        /// <summary>
        /// Create an instance of this class.  Generally don't override this, just allow it to 
        /// be called by the relationship so that it can parent the appropriate customizations.
        /// </summary>
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="reader">Xml Reader</param>
        /// <param name="partition">Partition that will contain the new element</param>
        /// <returns>ModelElement instance</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Read Id and create the instance.
            string id = reader.GetAttribute("Id");
            try
            {
                System.Guid storeInstanceId;
                // With no `Id` attribute, a fresh Guid is issued and reported. References written
                // against an earlier Id cannot match the new one.
                if (id == null)
                {
                    storeInstanceId = System.Guid.NewGuid();
                    CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, storeInstanceId);
                }
                else
                {
                    storeInstanceId = new System.Guid(id);
                }

                // The Id is assigned at construction because a store element's Id cannot be set
                // afterwards.
                return new ExternalComponent(partition, new PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, storeInstanceId));
            }
            catch (ArgumentNullException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
            }
            catch (FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
            }
            catch (OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
            }

            return null;
        }

        /// <summary>
        /// Construct the derived classes lookup table, if it does not exist.
        /// </summary> 
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="domainDataDirectory">Domain data directory</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // only construct one time
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            // Get the metadata
            DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(ExternalComponent.DomainClassId);

            // Add all instantiable derived classes from this class to our dictionary because
            // we need to be able to get from element name to serializer
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClasses = thisClass.AllDescendants;

            if (derivedClasses != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    // Add class if it is instantiable
                    Type implementationClass = derivedClass.ImplementationClass;
                    // Abstract classes cannot be instantiated, so their tags are never entered in
                    // this table.
                    if (!implementationClass.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                        if (serializer != null)
                        {
                            string childTagName = serializer.XmlTagName;
                            // Descendants whose serializer has no tag are left out and can never
                            // be matched by tag name.
                            if (!string.IsNullOrEmpty(childTagName))
                            {
                                // `Dictionary.Add` throws `ArgumentException` if two descendants
                                // share a tag name.
                                this.derivedClasses.Add(childTagName, derivedClass);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Moniker Serialization
        /// <summary>
        /// Create an instance of a class with this serializer.
        /// This may return an instance of a derived class if the xml tag represents it.  
        /// </summary>
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="reader">Xml Reader</param>
        /// <param name="sourceRolePlayer">Source Role player</param>
        /// <param name="relDomainClassId">Relationship class that will use the moniker</param>
        /// <param name="partition">Partition that will contain the new moniker</param>
        /// <returns>Moniker instance</returns>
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

            Moniker newElement = null;

            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string readerLocalName = reader.LocalName;

                // Same object class, not derived
                if (String.Compare(readerLocalName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    // create instance of this class
                    newElement = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // construct lookup table
                    if (this.derivedClassMonikers == null)
                    {
                        // Built on first use and reused afterwards, like the element table.
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    // find class information by xml tag name
                    DomainClassInfo domainClassInfo = null;
                    if (this.derivedClassMonikers.TryGetValue(readerLocalName, out domainClassInfo) && domainClassInfo != null)
                    {
                        // create instance of the derived class
                        ExternalComponentSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ExternalComponentSerializer;
                        newElement = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return newElement;
        }

        /// <summary>
        /// Create an instance of a moniker.  Generally, one should only override CreateMonikerInstance, 
        /// leaving the Moniker Instance creation to automatically create.
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="reader">Xml reader</param>
        /// <param name="sourceRolePlayer">Source Role player</param>
        /// <param name="relDomainClassId">Relationship domain class id</param>
        /// <param name="partition">Partition that will contain the new moniker</param>
        /// <returns>New Moniker instance</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // The moniker attribute is `Id`, the same value that `WriteMoniker` emits from
            // `CalculateQualifiedName`.
            string monikerName = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
            if (monikerName == null)
            {
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

            try
            {
                //Create the guid moniker from the qualified name.
                System.Guid monikerId = new System.Guid(monikerName);
                // The value is normalised to the "D" format so that braced or other Guid spellings
                // produce the same key. For example, "{0f8fad5b-d9cb-469f-a165-70867728950e}"
                // becomes "0f8fad5b-d9cb-469f-a165-70867728950e", which matches the form written
                // for element Ids.
                monikerName = monikerId.ToString("D", CultureInfo.CurrentCulture);

                // The key combines the name, the relationship class, and `ExternalComponent` as
                // the target class. The moniker is resolved later against elements with that Id.
                Moniker elementMoniker = new Moniker(new MonikerKey(monikerName, relDomainClassId, ExternalComponent.DomainClassId, partition.Store), partition.Store);
                elementMoniker.Location = serializationContext.Location;
                // The file location and line/column are kept so a moniker that fails to resolve
                // can be reported at its position in the file. Readers without line info leave
                // these unset.
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if (lineInfo != null)
                {
                    elementMoniker.Line = lineInfo.LineNumber;
                    elementMoniker.Column = lineInfo.LinePosition;
                }

                return elementMoniker;
            }
            catch (FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerName);
                return null;
            }
            catch (OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerName);
                return null;
            }
        }

        /// <summary>
        /// Construct the derived monikers lookup table, if it does not exist.
        /// </summary> 
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="domainDataDirectory">Domain data directory</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // only construct one time
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            // Get the metadata
            DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(ExternalComponent.DomainClassId);

            // Add all instantiable derived classes from this class to our dictionary because
            // we need to be able to get from element name to serializer
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClasses = thisClass.AllDescendants;

            if (derivedClasses != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (serializer != null)
                    {
                        string childTagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(childTagName))
                        {
                            // A duplicate moniker tag among descendants makes `Add` throw
                            // `ArgumentException`.
                            this.derivedClassMonikers.Add(childTagName, derivedClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write a moniker element.  This will call the serializer for the moniker element.
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="element">ModelElement to write</param>
        /// <param name="writer">Xml writer</param>
        /// <param name="sourceRolePlayer">Source Role player</param>
        /// <param name="relSerializer">Relationship serializer</param>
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

            // Get the qualified name for this object against the root.
            string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

            // Write the moniker element
            writer.WriteStartElement(this.MonikerTagName);
            // The qualified name is the element Id in "D" format, which `CreateMonikerInstance`
            // parses back into a Guid.
            writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
            writer.WriteEndElement();

          
        }
        #endregion
        #region Root Element Serialization
        /// <summary>
        /// Write an instance of this class.  Since this is supposed to be a root element, it writes
        /// the xml namespace declaration with a proper schema target namespace, if provided.
        /// </summary>
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="element">ModelElement to write.  Cannot be null.</param>
        /// <param name="writer">Xml Writer</param>
        /// <param name="rootElementSettings">Root element settings (namespaces, version, etc.)</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            // `rootElementSettings` may be null. In that case neither a target namespace nor
            // `dslVersion` is written.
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

            // Write the tag, taking into account a specified target namespace
            if ((rootElementSettings != null) && (!string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)))
            {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }

            // Write the version attribute
            if ((rootElementSettings != null) && (rootElementSettings.Version != null))
            {
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            }

            // Write the element id
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

            // Write properties as attributes
            this.WritePropertiesAsAttributes(serializationContext, element, writer);

            // After a failure, child elements are skipped, but the end tag is still written so the
            // XML stays well-formed.
            if (!serializationContext.Result.Failed)
            {
                // Write nested elements
                this.WriteElements(serializationContext, element, writer);
            }

            // Write the closing tag
            writer.WriteEndElement();
        }
        #endregion
        #region Attribute/Element Serialization
        /// <summary>
        /// `version` and `modelMoniker` are always written. `description` and `namespace` are
        /// omitted when null or empty, so reading such a file leaves those properties at their
        /// defaults.
        /// </summary>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
           

            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            ExternalComponent externalComponent = element as ExternalComponent;

            if (!serializationContext.Result.Failed)
            {
                //Version
                VersionInfo versionInfo = externalComponent.Version;
                string versionAsString = SerializationUtilities.GetString<VersionInfo>(serializationContext, versionInfo);
                // Conversion to a string can record a failure in the context. Only a successful
                // conversion is written.
                if (!serializationContext.Result.Failed)
                {
                    writer.WriteAttributeString("version", versionAsString);
                }
            }

            if (!serializationContext.Result.Failed)
            {
                //ModelMoniker
                System.Guid modelMoniker = externalComponent.ModelMoniker;
                string modelMonikerAsString = SerializationUtilities.GetString<System.Guid>(serializationContext, modelMoniker);
                if (!serializationContext.Result.Failed)
                {
                    writer.WriteAttributeString("modelMoniker", modelMonikerAsString);
                }
            }

            if (!serializationContext.Result.Failed)
            {
                //Description
                string description = externalComponent.Description;
                // An empty description writes no attribute, so empty and null cannot be told apart
                // after a reload.
                if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(description))
                {
                    writer.WriteAttributeString("description", description);
                }
            }

            if (!serializationContext.Result.Failed)
            {
                //Namespace
                string @namespace = externalComponent.Namespace;
                if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(@namespace))
                {
                    writer.WriteAttributeString("namespace", @namespace);
                }
            }
        }
        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
         

            base.WriteElements(serializationContext, element, writer);
            ExternalComponent externalComponent = element as ExternalComponent;
            if (!serializationContext.Result.Failed)
            {
                WriteChildElements(serializationContext, externalComponent, writer);
            }
        }

        /// <summary>
        /// Writes a `ports` element only when at least one link exists, so a component without
        /// ports produces no `ports` tag at all.
        /// </summary>
        private static void WriteChildElements(SerializationContext serializationContext, ExternalComponent element, XmlWriter writer)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<ExternalComponentHasPublicPorts> ports = ExternalComponentHasPublicPorts.GetLinksToPorts(element);
           

            if (!serializationContext.Result.Failed && ports.Count > 0)
            {
                writer.WriteStartElement("ports");
                Type type = typeof(ExternalComponentHasPublicPorts);

                foreach (ExternalComponentHasPublicPorts link in ports)
                {
                    // Stops at the first failure, but the `</ports>` end tag below is still
                    // written.
                    if (serializationContext.Result.Failed)
                    {
                        break;
                    }
                    else if (link.GetType() != type)
                    {
                        // Long form
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
                        serializer.Write(serializationContext, link, writer);
                    }
                    else
                    {
                        // Short form
                        ModelElement linkedElement = link.Port;
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
                        serializer.Write(serializationContext, linkedElement, writer);
                    }
                }

                writer.WriteEndElement();
            }
        }
        #endregion
        #region Qualified Name Calculation
        /// <summary>
        /// Calculate a fully qualified name for an element in the context of a directory. This name is used for cross
        /// model and intramodel lookup between monikers and serialized elements. By default the Id is converted
        /// to a "{Id}" string.  This can be overridden in custom serializers.
        /// </summary> 
        /// <param name="directory">Domain data directory containing the metadata</param>
        /// <param name="element">ModelElement to serialize</param>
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

            // The `as` cast yields null for elements that are not an `ExternalComponent`, and
            // `instance.Id` then throws.
            ExternalComponent instance = element as ExternalComponent;

            // default implementation
            return instance.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Get the moniker qualifier.  This is the name used in the special moniker attribute to provide
        /// intramodel containment support.
        /// </summary>
        /// <param name="directory">Domain data directory containing the metadata</param>
        /// <param name="element">ModelElement to serialize</param>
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


            // string provided by domain specific serializer
            return string.Empty;
        }
        #endregion        
    }
}
