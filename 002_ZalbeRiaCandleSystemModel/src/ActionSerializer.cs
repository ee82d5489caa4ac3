namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Validation;
	using System.Xml.XPath;

	/// <summary>
	/// Deserializer for Action.
	/// </summary>
	public class ActionSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// Deserializer for Action.
		/// </summary>
		public ActionSerializer()
			: base()
		{
		}
		#endregion

		#region Serialization methods

        /// <summary>
        /// Gets the name of the tag for this class.
        /// </summary>
        /// <value>XML tag used for this class.</value>
        public override string XmlTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get { return "action"; }
        }

        /// <summary>
        /// Gets the name of the moniker tag for this class.
        /// </summary>
        /// <value>XML tag name used for monikers.</value>
        public override string MonikerTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get { return "actionMoniker"; }
        }

        /// <summary>
        /// Gets the name of the XML attribute of the moniker element that
        /// specifies the moniker string.
        /// </summary>
        /// <value>XML attribute used in monikers.</value>
        public override string MonikerAttributeName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get { return "Id"; }
        }

        /// <summary>
        /// Reads a Action from an XML stream.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the context of <paramref name="element"/>.</param>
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

            // Attributes are read while the reader is still on the start tag; after
            // SkipToFirstChild they are no longer reachable.
            ReadPropertiesFromAttributes(serializationContext, element, reader);

            if (!serializationContext.Result.Failed)
            {
                if (!reader.IsEmptyElement)
                {
                    SerializationUtilities.SkipToFirstChild(reader);
                    ReadTargetRolePlayer(serializationContext, element, reader);

                    // After ReadTargetRolePlayer the reader sits on the element after the view
                    // moniker, so only the optional dependencyProperties block and any unknown
                    // elements remain; each pass reads one known block and then skips one
                    // unexpected sibling, so a stray element cannot stall the loop.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        ReadElements(serializationContext, element, reader);
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    // A self-closing action element carries no target moniker, so the link has a
                    // source but no target view.
                    CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Action");
                }
            }

            // Always runs, even after a failure or an empty element, so the reader leaves this
            // action element and the caller's loop sees the next sibling.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Read the target role for the relationship.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the target role of the relationship attribute of <paramref name="element"/>.</param>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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

            Moniker monikerInstance = null;

            DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(UIView.DomainClassId);
	        // Elements that are not view monikers are reported and skipped until one resolves; the
	        // first resolved moniker ends the loop, so only one target is ever taken.
	        while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // The source view is passed as the source role player, and the moniker is keyed by
                // the Action relationship class rather than by the view class.
                monikerInstance = roleSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Action)element).ViewSource, Action.DomainClassId, element.Partition);

                if (monikerInstance != null)
                {
                    ElementLink link = element as ElementLink;
                    // Only a moniker is stored here; the real target view is bound later when
                    // monikers are resolved, so the target may still be missing after reading.
                    DomainRoleInfo.SetRolePlayerMoniker(link, Action.ViewTargetDomainRoleId, monikerInstance);
		            // Moves past the moniker element before leaving, so Read resumes at the next
		            // child element.
		            SerializationUtilities.Skip(reader);
                    break;
                }

                CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                SerializationUtilities.Skip(reader);
            }

            // Also reached when the loop ends on EOF or an end tag with nothing matched, so a
            // missing target is reported as a dangling relationship.
            if (monikerInstance == null)
            {
                CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Action");
            }
        }

        /// <summary>
        /// Read properties from attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the attributes of <paramref name="element"/>.</param>
        protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Action instance = element as Action;

	        // Read in name as an xml attribute named name of type string
            if (!serializationContext.Result.Failed)
            {
                string value = reader.GetAttribute("name");
                if (value != null)
                {
                    // Each attribute is unescaped before conversion; a value that cannot be
                    // converted is reported and ignored, and the property keeps its default.
                    string tValue; if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tValue))
	                {
						instance.Name = tValue;
	                }
	                else
	                {
		                CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), value);
	                }
                }
            }
	        // Read in roles as an xml attribute named roles of type string
            if (!serializationContext.Result.Failed)
            {
                string value = reader.GetAttribute("roles");
                if (value != null)
                {
                    string tValue; if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tValue))
	                {
						instance.Roles = tValue;
	                }
	                else
	                {
		                CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "roles", typeof(string), value);
	                }
                }
            }
	        // Read in description as an xml attribute named description of type string
            if (!serializationContext.Result.Failed)
            {
                string value = reader.GetAttribute("description");
                if (value != null)
                {
                    string tValue; if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tValue))
	                {
						instance.Description = tValue;
	                }
	                else
	                {
		                CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), value);
	                }
                }
            }
        }
		
        /// <summary>
        /// Recursively read child XML elements.
        /// This is responsible for reading elements in custom XML serialization, other
        /// than the root element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the content of <paramref name="element"/>.</param>
        /// <remarks>
        /// This method is called after ReadAttributesFromXml, so it can check
        /// if any of attributes were ignored.
        /// </remarks>
        protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Action instance = element as Action;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                ReadChildElements(serializationContext, instance, reader);
            }
        }

        /// <summary>
        /// Recursively read child XML elements.
        /// This is responsible for reading elements in custom XML serialization, other
        /// than the root element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the content of <paramref name="element"/>.</param>
        /// <remarks>
        /// This method is called after ReadAttributesFromXml, so it can check
        /// if any of attributes were ignored.
        /// </remarks>
        private static void ReadChildElements(SerializationContext serializationContext, Action element, XmlReader reader)
        {
            // Only a child named dependencyProperties is consumed; any other name leaves the
            // reader where it is, and Read then reports and skips it as unexpected.
            if (!serializationContext.Result.Failed && !reader.EOF &&
                reader.NodeType == XmlNodeType.Element && string.Compare(reader.LocalName, "dependencyProperties", StringComparison.CurrentCulture) == 0)
            {
                // An empty dependencyProperties element has no children, so it is skipped without
                // descending into it.
                if (reader.IsEmptyElement)
                {
					SerializationUtilities.Skip(reader);
                    return;
                }
                SerializationUtilities.SkipToFirstChild(reader);

                ReadActionHasDependencyPropertiesInstances(serializationContext, element, reader);
					// Skips the closing part of dependencyProperties after its children are read,
					// so the reader moves on to the next sibling of the block.
					SerializationUtilities.Skip(reader);
            }
        }

		
	private static void ReadActionHasDependencyPropertiesInstances(SerializationContext serializationContext, Action element, XmlReader reader)
        {
            // Each child is either the short form, a bare DependencyProperty added through the
            // DependencyProperties collection, or the long form, a full
            // ActionHasDependencyProperties relationship element; children that are neither are
            // skipped.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
			    DomainClassXmlSerializer typeSerializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
                // The short form is tried first; a null result means the tag is not a dependency
                // property tag.
                DependencyProperty instance = typeSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DependencyProperty;
                if (instance != null)
                {
                    // The property is added to the collection before its own content is read, so
                    // the relationship exists while the child reads its nested data.
                    element.DependencyProperties.Add(instance);
                    // The serializer is looked up by the created instance's own class, so a
                    // derived property type is read by its own serializer.
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
                    serializer.Read(serializationContext, instance, reader);
                }
                else
                {
                    Type instanceType = typeof(ActionHasDependencyProperties);
                    DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ActionHasDependencyProperties.DomainClassId) as DomainRelationshipXmlSerializer;
                    ActionHasDependencyProperties relationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ActionHasDependencyProperties;
                    if (relationship != null)
                    {
                        // The exact base relationship type was written in the long form although
                        // it can be written in short form; this is reported as a message, and
                        // reading still goes on.
                        if (relationship.GetType() == instanceType)
                        {
                            CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ActionHasDependencyProperties));
                        }

                        // Only the Action end is set here; the relationship's own Read supplies
                        // the DependencyProperty end.
                        DomainRoleInfo.SetRolePlayer(relationship, ActionHasDependencyProperties.ActionDomainRoleId, element);
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
                        serializer.Read(serializationContext, relationship, reader);
                    }
                    else
                    {
                        // Unknown children are skipped one at a time, so the loop always moves
                        // forward.
                        SerializationUtilities.Skip(reader);
                    }
                }
            }
        }		
        /// <summary>
        /// Try to create a Action instance from the element specified by the reader.
        /// Create a new model element for the element and its children.
        /// It is OK to create an element (for example, an incomplete element)
        /// even if we have error messages pending in serializationContext. As long as TryCreateInstance
        /// succeeded when we exit, the serializationContext must be in "success" state,
        /// though it may have warning messages pending.
        /// If false is returned, the element can not be created.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the content of <paramref name="element"/>.</param>
        /// <param name="modelElement">Element into whose partition the new element will be placed.</param>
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

            return InternalTryCreateInstance(serializationContext, reader, partition, false);
        }

        /// <summary>
        /// Try to create an element link instance from the XML element specified by the reader.
        /// Used only to descend the hierarchy tree from a given class to find derived classes.
        /// Does not allocate any resources.
        /// The returned element will be non-null and of any type derived from the given class
        /// based on the XML element name in the reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the content of <paramref name="element"/>.</param>
        /// <param name="partition">A Partition into which the new instance is being placed</param>
        /// <returns>An ElementLink instance allocated as the type specified by the XML data.</returns>
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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

            return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
        }

        /// <summary>
        /// Try to create a Action instance from the element specified by the reader.
        /// Create a new model element for the element and its children.
        /// It is OK to create an element (for example, an incomplete element)
        /// even if we have error messages pending in serializationContext. As long as TryCreateInstance
        /// succeeded when we exit, the serializationContext must be in "success" state,
        /// though it may have warning messages pending.
        /// If false is returned, the element can not be created.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the content of <paramref name="element"/>.</param>
        /// <param name="modelElement">Element into whose partition the new element will be placed.</param>
        /// <param name="derivedTypesOnly">Used only to descend the hierarchy tree from a given class to find derived classes; no resources allocated.</param>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// The base tag is matched only when derived types are not requested; otherwise, or
				// when the tag differs, the name is looked up among the tags of concrete derived
				// classes.
				if (!derivedTypesOnly && String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
                else
                {
                    // The lookup table is built on first use and then cached for the life of this
                    // serializer instance.
                    if(derivedClasses == null)
                    {
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    DomainClassInfo typeInfo = null;
                    // A tag that matches neither the base nor any derived class leaves element
                    // null, and the caller treats that as "not an action".
                    if (derivedClasses.TryGetValue(localName, out typeInfo) && typeInfo != null)
                    {
                        ActionSerializer serializer = serializationContext.Directory.GetSerializer(typeInfo.Id) as ActionSerializer;
                        element = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Create an Action instance from the element specified by the reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the content of <paramref name="element"/>.</param>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // The Id attribute holds the link's GUID in text form, as written by Write.
            string monikerAsString = reader.GetAttribute("Id");
            try
            {
                Guid id;
                // A missing Id is not an error: a fresh GUID is made and only a warning-style
                // message is recorded, so old or hand-written files still load.
                if (monikerAsString == null)
                {
                    id = Guid.NewGuid();
                    CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
                }
                else
                {
                    // A malformed GUID string throws FormatException or OverflowException, which
                    // the catches below turn into an invalid-value message and a null result.
                    id = new Guid(monikerAsString);
                }
                // Both role players are placeholders at this point; the source is set by whoever
                // reads the containing view, and the target from the moniker in
                // ReadTargetRolePlayer.
                return new Action(partition,
                    new RoleAssignment[] {
                        RoleAssignment.CreatePlaceholderRoleAssignment(Action.ViewSourceDomainRoleId),
                        RoleAssignment.CreatePlaceholderRoleAssignment(Action.ViewTargetDomainRoleId) },
                    new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
            }
            catch (ArgumentNullException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), monikerAsString);
            }
            catch (FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), monikerAsString);
            }
            catch (OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), monikerAsString);
            }
            return null;
        }

        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // The table is keyed by XML tag with current-culture comparison, the same comparison
            // InternalTryCreateInstance uses on the tag name.
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(Action.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedClassesInfo = baseClassInfo.AllDescendants;

            if (derivedClassesInfo != null)
            {
                foreach (DomainClassInfo subclassInfo in derivedClassesInfo)
                {
                    Type symbolType = subclassInfo.ImplementationClass;
                    // Abstract subclasses cannot be created from XML, so they are left out of the
                    // creation table.
                    if (!symbolType.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subclassInfo.Id);
                        if (serializer != null)
                        {
                            string tag = serializer.XmlTagName;
                            if (!String.IsNullOrEmpty(tag))
                            {
                                // Add throws if two concrete subclasses share a tag, so derived
                                // tags must be unique.
                                derivedClasses.Add(tag, subclassInfo);
                            }
                        }
                    }
                }
            }
        }

	
        /// <summary>
        /// Create a moniker serialized in XML as target element of the containing relationship.
        /// Performs no serialization, but simply parses attributes and child elements contained under the current 
        /// element to construct the moniker instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element
        /// corresponding to the content of <paramref name="element"/>.</param>
        /// <param name="sourceRolePlayer">If not null, the role player of the source role. This is the element that integrates this element in the model.</param>
        /// <param name="relDomainClassId">The relationship domain class ID. The monikerized relationship Qualifier.FormatName should be the same with relDomainClassId</param>
        /// <param name="partition">The partition to place the created instance in.</param>
        /// <returns>New test element with the root moniker set to contain the value of the target role given in XML,
        /// or null if the target's qualifier name could not be resolved.</returns>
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
            // The source role player is required here, although the documentation above says it
            // may be null.
            if (sourceRolePlayer == null)
            {
                throw new ArgumentNullException("sourceRolePlayer");
            }
            if (partition == null)
            {
                throw new ArgumentNullException("partition");
            }

            Moniker moniker = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;

                // The base moniker tag is tried first; derived moniker tags come from a separate
                // cached table because moniker tags differ from element tags.
                if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    if (derivedClassMonikers == null)
                    {
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo typeInfo = null;
                    if (derivedClassMonikers.TryGetValue(localName, out typeInfo) && typeInfo != null)
                    {
                        ActionSerializer serializer = serializationContext.Directory.GetSerializer(typeInfo.Id) as ActionSerializer;
                        moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return moniker;
        }

        /// <summary>
        /// Create a moniker serialized in XML as target element of the containing relationship.
        /// Performs no serialization, but simply parses attributes and child elements contained under the current 
        /// element to construct the moniker instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml input stream. The reader must be positioned on the XML element corresponding to the content of element.</param>
        /// <param name="sourceRolePlayer">If not null, the role player of the source role. This is the element that integrates this element into the model.</param>
        /// <param name="relDomainClassId">The relationship domain class ID. The monikerized relationship Qualifier.FormatName should be the same with relDomainClassId</param>
        /// <param name="partition">The partition to place the created instance in.</param>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // The attribute is unescaped before checking for null, so the check also sees a
            // missing attribute.
            string qualifiedNameValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
            if (qualifiedNameValue == null)
            {
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }

            try
            {
                // The text is parsed and rewritten in "D" form, so braces, case or another GUID
                // layout in the file all yield the same key the writer emits; for example
                // "{ABC...}" becomes lower-case hyphenated digits without braces.
                Guid id = new Guid(qualifiedNameValue);
                qualifiedNameValue = id.ToString("D", CultureInfo.CurrentCulture);
                // The key pairs the GUID with the relationship class given by the caller and with
                // Action as the target class, so resolution looks only among Action links.
                Moniker moniker = new Moniker(new MonikerKey(qualifiedNameValue, relDomainClassId, Action.DomainClassId, partition.Store), partition.Store);
                // Location, line and column are kept so a later failure to resolve can point back
                // to this place in the file.
                moniker.Location = serializationContext.Location;
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if (lineInfo != null)
                {
                    moniker.Line = lineInfo.LineNumber;
                    moniker.Column = lineInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), qualifiedNameValue);
            }
            catch (OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), qualifiedNameValue);
            }

            return null;
        }

        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Unlike the creation table, abstract subclasses are kept, because a moniker can refer
            // to an instance of any descendant type.
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(Action.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedClassesInfo = baseClassInfo.AllDescendants;

            if (derivedClassesInfo != null)
            {
                foreach (DomainClassInfo subclassInfo in derivedClassesInfo)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subclassInfo.Id);

                    if (serializer != null)
                    {
                        string tag = serializer.MonikerTagName;
                        if (!String.IsNullOrEmpty(tag))
                        {
                            derivedClassMonikers.Add(tag, subclassInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write the moniker referencing this class.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="writer">XmlWriter positioned where the element should be written.</param>
        /// <param name="sourceRolePlayer">The element being serialized (and whose ID has been included).</param>
        /// <param name="relSerializer">Relationship serializer that is serializing the containing relationship.</param>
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

            // The moniker value is the bare GUID, because GetMonikerQualifier is always empty for
            // this class.
            string monikerAttributeValue = CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(MonikerTagName);
            writer.WriteAttributeString(MonikerAttributeName, monikerAttributeValue);

            writer.WriteEndElement();
        }
        /// <summary>
        /// Serialize the input Action element to the output xml.
        /// If Write fails mid-way, it's legal to leave partial data in the XmlWriter, to assist
        /// debugging. This partial data may not be valid XML.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The element to be serialized.</param>
        /// <param name="rootElementSettings">The active settings for the root element serializer</param>
        /// <param name="writer">XmlWriter positioned where the element should be written.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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

            // The target namespace is written only when it is set, so nested actions normally
            // carry no namespace of their own.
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
                // Version.ToString(4) throws if the version has fewer than four components set.
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            }

            // The Id is always written first, since SerializesId promises it and CreateInstance
            // reads it back.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
            WritePropertiesAsAttributes(serializationContext, element, writer);
            Action instance = element as Action;

			// The target view is written as a moniker child directly after the attributes; Read
			// expects it as the first child, before dependencyProperties, so this order must be
			// kept.
			ModelElement targetRolePlayerElement = instance.ViewTarget;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetRolePlayerElement.GetDomainClass().Id);
			// The serializer of the target's own class writes the moniker, so a derived view type
			// uses its own moniker tag.
			targetSerializer.WriteMoniker(serializationContext, (ModelElement) targetRolePlayerElement, writer, ((Action)element).ViewSource, (DomainRelationshipXmlSerializer) this);
			
            if (!serializationContext.Result.Failed)
            {
                WriteElements(serializationContext, element, writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write properties of an Action instance to the input XmlWriter.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="writer">XmlWriter positioned where the element should be written.</param>
        protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            Action instance = element as Action;
	        // Write out name an xml attribute named "name" of type string
            if (!serializationContext.Result.Failed)
            {
                string value = instance.Name;
                // Null and empty strings are both left out, so on reading an empty value comes
                // back as the property default instead of an empty string.
                if  (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
                {
					writer.WriteAttributeString("name", value);
                }
            }
	        // Write out roles an xml attribute named "roles" of type string
            if (!serializationContext.Result.Failed)
            {
                string value = instance.Roles;
                if  (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
                {
					writer.WriteAttributeString("roles", value);
                }
            }
	        // Write out description an xml attribute named "description" of type string
            if (!serializationContext.Result.Failed)
            {
                string value = instance.Description;
                if  (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
                {
					writer.WriteAttributeString("description", value);
                }
            }
        }

        /// <summary>
        /// Recursively write child XML elements.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="writer">XmlWriter positioned where the element should be written.</param>
        protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            Action instance = element as Action;
            if (!serializationContext.Result.Failed)
            {
                WriteChildElements(serializationContext, instance, writer);
            }
        }

        /// <summary>
        /// Recursively write child XML elements.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance created with CreateInstance.</param>
        /// <param name="writer">XmlWriter positioned where the element should be written.</param>
        private static void WriteChildElements(SerializationContext serializationContext, Action element, XmlWriter writer)
        {
            ReadOnlyCollection<ActionHasDependencyProperties> dependencyPropertiesRelationships = ActionHasDependencyProperties.GetLinksToDependencyProperties(element);

            // The wrapper element is written only when there is at least one link, matching the
            // reader, which accepts it as optional.
            if (!serializationContext.Result.Failed && dependencyPropertiesRelationships.Count > 0)
            {
                writer.WriteStartElement("dependencyProperties");
                Type instanceType = typeof(ActionHasDependencyProperties);
                foreach (ActionHasDependencyProperties relationship in dependencyPropertiesRelationships)
                {
                    if (serializationContext.Result.Failed)
                    {
                        break;
                    }

                    // A derived relationship type may carry data of its own, so it is written in
                    // full; the exact base type is written in short form as just the dependency
                    // property, the form the reader tries first.
                    if (relationship.GetType() != instanceType) //not short form
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
                        serializer.Write(serializationContext, relationship, writer);
                    }
                    else
                    {
                        DependencyProperty rolePlayer = relationship.DependencyProperty;
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
                        serializer.Write(serializationContext, rolePlayer, writer);
                    }
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Gets the qualified element name for referencing an element in XML.
        /// For this XML serializer, the format is Id.ToString("D").
        /// </summary>
        /// <param name="directory">Directory for the current serialization.</param>
        /// <param name="element">Element for which XML-qualified name should be returned.</param>
        /// <returns>The string representation of the GUID.</returns>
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
            Action instance = element as Action;
            // The "D" format gives 32 hex digits in hyphenated groups, the same form that
            // CreateMonikerInstance produces, so written and parsed keys match.
            return instance.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Get a string that qualifies element names for this serializer.
        /// For this XML serializer, the format is the empty string.
        /// </summary>
        /// <param name="directory">Directory for the current serialization.</param>
        /// <param name="element">Element for which a qualifier should be returned.</param>
        /// <returns>The empty string.</returns>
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
            // Action links are identified by GUID alone, so no qualifier is needed and references
            // are never prefixed.
            return string.Empty;
        }

        /// <summary>
        /// Convert the input qualified name in XML to a moniker object.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="sourceElement">Element referencing the target instance.</param>
        /// <param name="domainClassId">Domain type of the target element.</param>
        /// <param name="monikerString">Moniker as a string.</param>
        /// <param name="store">The store to place the new Moniker in.</param>
        /// <returns>Moniker instance.</returns>
        public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
        {
            if (serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            if (sourceElement == null)
            {
                throw new ArgumentNullException("sourceElement");
            }
            // An empty moniker string is rejected with ArgumentNullException as well as a null
            // one.
            if (String.IsNullOrEmpty(monikerString))
            {
                throw new ArgumentNullException("monikerString");
            }
            if (store == null)
            {
                throw new ArgumentNullException("store");
            }

            MonikerKey key = null;
            // A string that already carries a qualifier is used as is; otherwise the source
            // element's qualifier is put in front with a slash, for example qualifier "M1" and
            // name "b1" give "M1/b1".
            if (SimpleMonikerResolver.IsFullyQualified(monikerString))
            { // monikerString is fully qualified, no need to extract qualifier
                key = new MonikerKey(monikerString, Action.DomainClassId, domainClassId, store);
            }
            else
            { // construct the fully qualified key by appending the qualifier using a slash delimiter
                DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
                string qualifier = instanceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
                key = new MonikerKey(String.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString),
                    Action.DomainClassId, domainClassId, store);
            }
            return new Moniker(key, store);
        }

        /// <summary>
        /// Serializes the input targetElement, possibly serializing its qualifier based on the input sourceElement.
        /// This should be used only when querying the serializer for how it serializes a reference.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="sourceElement">Element that has a reference on targetElement.</param>
        /// <param name="targetElement">Target of reference.</param>
        /// <returns>
        /// A string of the form '(targetQualifier/)targetName' if targetQualifierName were non-empty and sourceQualifierName 
        /// were different from targetQualifierName; or 'targetName' otherwise.
        /// </returns>
        /// <remarks>
        /// For example, if targetName is 'b1', qualifier for sourceElement is 'M1', and qualifier for targetElement is 'M2',
        /// GetMonikerQualifier would return 'M2/b1'; if targetQualifier were instead 'M1', GetMonikerQualifier would 
        /// simply return 'b1'.
        /// </remarks>
        public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
        {
            if (serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            if (sourceElement == null)
            {
                throw new ArgumentNullException("sourceElement");
            }
            if (targetElement == null)
            {
                throw new ArgumentNullException("targetElement");
            }

		    DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
		    string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
		    string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
            // The qualifier is dropped only when source and target share it, and only if the
            // remaining suffix would not itself look fully qualified, so the short form can still
            // be resolved back to the same target.
            if (!String.IsNullOrEmpty(targetQualifier))
            {
                DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
                string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

                if (String.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
                {
                    // Assumes the qualified name starts with the qualifier followed by one
                    // delimiter; for "M1/b1" with qualifier "M1" the suffix starts at index 3,
                    // giving "b1".
                    string suffix = qualifiedName.Substring(targetQualifier.Length + 1);
                    if (!SimpleMonikerResolver.IsFullyQualified(suffix))
                    {
                        qualifiedName = suffix;
                    }
                }
            }
            return qualifiedName;
        }

	
        /// <summary>
        /// Returns true if the serialized XML always includes the id attribute.
        /// </summary>
        public override bool SerializesId
        {
            get { return true; }
        }

        /// <summary>
        /// Returns true if this element serializes its contents in the one long form,
        /// and it should not be possible to serialize it in a short form (a moniker).
        /// This will be true if this type is monikerizable, but is not contained
        /// by any type whose serializer promotes child monikers into attributes. The
        /// footprint of this element must be serialized inline.
        /// </summary>
        public override bool UsesFullForm
        {
		    // The link is always written inline in full, never replaced by a moniker where it is
		    // contained.
		    get { return true; }
        }
        #endregion
		#region Private members
		/// <summary>
		/// These tables are filled on first use and reused afterwards; each maps a tag to a
		/// descendant class, one for element tags and one for moniker tags.
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClasses;
        Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion
	}
}
