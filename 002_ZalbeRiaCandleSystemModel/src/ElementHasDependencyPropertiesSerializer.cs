using Microsoft.VisualStudio.Modeling;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;

namespace ZalbeRia.Candle.SystemModel
{
    /// <summary>
    /// Read-only XML serializer for the ElementHasDependencyProperties link. It creates the link,
    /// reads its single DependencyProperty target, and reports unexpected or missing XML. Writing
    /// and monikers are refused.
    /// </summary>
    public class ElementHasDependencyPropertiesSerializer : DomainRelationshipXmlSerializer
    {
        /// <summary>
        /// Maps XML tag names of non-abstract descendant relationships to their class info. It is
        /// null until first needed.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Maps moniker tag names of descendant relationships to their class info. It is null until
        /// first needed.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #region Constructors
        /// <summary>
        /// ElementHasDependencyPropertiesSerializer Constructor
        /// </summary>
        public ElementHasDependencyPropertiesSerializer()
            : base()
        {

        }
        #endregion
        #region DomainXmlSerializer overrides
        /// <summary>
        /// XML tag name used for instances of this relationship.
        /// </summary>
        public override string XmlTagName { [DebuggerStepThrough] get { return "elementHasDependencyProperties"; } }
        /// <summary>
        /// This relationship does not support moniker serialization.
        /// </summary>
        public override string MonikerTagName { [DebuggerStepThrough] get { return string.Empty; } }
        /// <summary>
        /// This relationship does not support moniker serialization.
        /// </summary>
        public override string MonikerAttributeName { [DebuggerStepThrough] get { return string.Empty; } }
        #endregion
        #region DomainRelationshipXmlSerializer overrides
        #region Read side
        /// <summary>
        /// Deserializes properties of a relationship.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">An instance of a relationship.</param>
        /// <param name="reader">XML reader.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            #region Check for null
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            if (reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            #endregion
            ReadPropertiesFromAttributes(serializationContext, element, reader);
            // Child content is only read when attribute reading did not fail. The final Skip below
            // still runs in either case.
            if (!serializationContext.Result.Failed)
            {
                // DomainRelationshipXmlSerializer
                if (!reader.IsEmptyElement)
                {
                    // skip well-defined XML attributes for the Dependency Relationship and move to the next child element
                    SerializationUtilities.SkipToFirstChild(reader);
                    // read embedding target
                    this.ReadTargetRolePlayer(serializationContext, element, reader);
                    // The target role player is read first and must be the first child. Any child
                    // elements after it are offered to ReadElements, and whatever ReadElements
                    // leaves at an element node is reported and skipped, so this loop always
                    // advances and ends at the closing tag or on failure.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        //Also read any non-ElementRef elements and custom xml
                        ReadElements(serializationContext, element, reader);
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            // any child element left over at this point is unexpected
                            CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            // Skip consumes the unexpected element with its subtree. Without it
                            // the loop would see the same element again and never end.
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    // missing child XML element
                    CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ElementHasDependencyProperties");
                }
            }
            // Always runs, even when attribute reading failed or the element was empty, so the
            // reader leaves the whole relationship element and the caller resumes at the next
            // sibling. Removing it would make the caller re-read this element's content.
            SerializationUtilities.Skip(reader);
        }
        /// <summary>
        /// Reads the target role player connected by the relationship.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">An instance of a relationship.</param>
        /// <param name="reader">XML reader.</param>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            if (reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            ModelElement targetRelated = null;
            DomainClassXmlSerializer targetRelatedSerializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
            // Each child is tried as a DependencyProperty (or a derived class). Unrecognized
            // children are reported and skipped until one matches. The break after the first match
            // means only one target is attached; later children are left for the caller's loop.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // TryCreateInstance returns null when the tag matches neither DependencyProperty
                // nor a known derived class, and it creates the element without reading it.
                targetRelated = targetRelatedSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
                if (targetRelated != null)
                {
                    // Attaches the new element to the placeholder target role created in
                    // CreateInstance before its content is read, so the link is complete even if
                    // reading the target later reports errors.
                    DomainRoleInfo.SetRolePlayer(
                        element as ElementLink,
                        ElementHasDependencyProperties.DependencyPropertyDomainRoleId,
                        targetRelated
                    );
                    // The serializer is looked up by the actual created class rather than reusing
                    // targetRelatedSerializer, so a derived DependencyProperty is read with its
                    // own serializer and properties.
                    DomainClassXmlSerializer targetClassSerializer = serializationContext.Directory.GetSerializer(targetRelated.GetDomainClass().Id);
                    targetClassSerializer.Read(serializationContext, targetRelated, reader);
                    break;
                }
                // unexpected child XML element
                CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                SerializationUtilities.Skip(reader);
            }
            // Also reached when the loop never ran, for example because the reader was not on an
            // element or the context had already failed. In that case a dangling relationship is
            // reported too.
            if (targetRelated == null)
            {
                // there must be an target model element
                CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ElementHasDependencyProperties");
            }
        }
        /// <summary>
        /// Deserializes properties for the element, from attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance to which the deserialized properties should be written.</param>
        /// <param name="reader">XML reader.</param>
        protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
        }
        /// <summary>
        /// Deserializes XML elements which might represent child model elements for the given element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance to which the deserialized child elements should be added.</param>
        /// <param name="reader">XML reader.</param>
        protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
        }
        #endregion
        #region Create region
        /// <summary>
        /// Try to find a serializer which understands the element at the cursor.
        /// This might be the serializer for this element or one of its derived types.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XML reader.</param>
        /// <param name="partition">Partition for the new element.</param>
        /// <returns>New element instance.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            #region Check for null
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
            #endregion
            return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
        }
        /// <summary>
        /// Try to create a relationship element instance of a type derived from the serializer's type.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XML reader.</param>
        /// <param name="partition">Partition for the new element.</param>
        /// <returns>New element link instance of a type derived from this serializer's element link type.
        /// Return null if the element at the cursor can't be understood by this serializer or any derived serializer.
        /// </returns>
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            #region Check for null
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
            #endregion
            return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
        }

        private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
        {
            ModelElement newModelElement = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string elementName = reader.LocalName;
                // The exact tag is matched with the current culture, so comparison is
                // case-sensitive. When derivedTypesOnly is true the base tag is deliberately not
                // accepted and only derived tags can create an instance.
                if (!derivedTypesOnly && string.Compare(elementName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
                {
                    newModelElement = this.CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // unrecognized element, check if it's a relationship defined by a derived
                    // element named by the element tag name
                    // Create the list of derived element names the first time here
                    if (this.derivedClasses == null)
                    {
                        // Built lazily on first use and then kept for the life of this serializer
                        // instance. Derived serializers must already be registered in the
                        // directory by then, or their tags will be missing from the table.
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo derivedElement = null;
                    // A tag unknown to both this class and its descendants yields null, which
                    // callers treat as "not understood here".
                    if (this.derivedClasses.TryGetValue(elementName, out derivedElement))
                    {
                        if (derivedElement != null)
                        {
                            ElementHasDependencyPropertiesSerializer serializer =
                                serializationContext.Directory.GetSerializer(derivedElement.Id) as ElementHasDependencyPropertiesSerializer;
                            // The cast assumes every derived class serializer derives from
                            // ElementHasDependencyPropertiesSerializer. If a different serializer
                            // type is registered, the cast yields null and this call throws.
                            newModelElement = serializer.CreateInstance(serializationContext, reader, partition);
                        }
                    }
                }
            }
            return newModelElement;
        }
        /// <summary>
        /// Create a relationship instance.
        /// </summary>
        /// <remarks>
        /// This method assumes that <see cref="TryCreateInstance"/> has already checked for potential derived types
        /// and deserialized an instance of this exact type.
        /// </remarks>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XML reader.</param>
        /// <param name="partition">Partition for the new element.</param>
        /// <returns>New relationship instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Both roles start as placeholders. The target is filled in by ReadTargetRolePlayer,
            // and the parent is assigned by whoever embeds this link.
            return new ElementHasDependencyProperties(
                partition,
                new RoleAssignment[] {RoleAssignment.CreatePlaceholderRoleAssignment(ElementHasDependencyProperties.ParentDomainRoleId),
                    RoleAssignment.CreatePlaceholderRoleAssignment(ElementHasDependencyProperties.DependencyPropertyDomainRoleId)});
        }

        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
            DomainClassInfo thisElement = domainDataDirectory.GetDomainClass(ElementHasDependencyProperties.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedElements = thisElement.AllDescendants;
            if (derivedElements != null)
            {
                foreach (DomainClassInfo derivedElement in derivedElements)
                {
                    System.Type derivedElementType = derivedElement.ImplementationClass;
                    // Abstract classes cannot be instantiated, so their tags are never added to
                    // the table.
                    if (!derivedElementType.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedElement.Id);
                        if (serializer != null)
                        {
                            string tagName = serializer.XmlTagName;
                            // Derived serializers with an empty tag name cannot appear in XML and
                            // are left out.
                            if (!string.IsNullOrEmpty(tagName))
                            {
                                // Add throws if two non-abstract descendants share a tag name, so
                                // tag names must be unique among descendants.
                                this.derivedClasses.Add(tagName, derivedElement);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Moniker handling
        /// <summary>
        /// Try to find a serializer for a moniker which understands the element at the cursor.
        /// This might be the serializer for this element or one of its derived types.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XML Reader.</param>
        /// <param name="sourceRolePlayer">Specifies the source role player to associate with the relationship.</param>
        /// <param name="relDomainClassId">Class ID for the relationship.</param>
        /// <param name="partition">Partition for element.</param>
        /// <returns>Moniker instance.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
        {
            #region Check for null
            if (serializationContext == null)
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if (reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            if (sourceRolePlayer == null)
            {
                throw new System.ArgumentNullException("sourceRolePlayer");
            }
            if (partition == null)
            {
                throw new System.ArgumentNullException("partition");
            }
            #endregion
            Moniker moniker = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string monikerName = reader.LocalName;
                // MonikerTagName is empty here and a read element's LocalName is not empty, so
                // this branch never matches. Only derived moniker tags can produce a moniker.
                if (string.Compare(monikerName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
                {
                    moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Create the list of derived moniker names the first time here; they cannot be
                    // determined in advance due to load order dependencies
                    if (this.derivedClassMonikers == null)
                    {
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo derivedElement = null;
                    if (this.derivedClassMonikers.TryGetValue(monikerName, out derivedElement))
                    {
                        if (derivedElement != null)
                        {
                            ElementHasDependencyPropertiesSerializer serializer =
                                serializationContext.Directory.GetSerializer(derivedElement.Id) as ElementHasDependencyPropertiesSerializer;
                            // The same cast assumption as in InternalTryCreateInstance applies: a
                            // derived serializer of another type makes this throw.
                            moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                        }
                    }
                }
            }
            return moniker;
        }
        /// <summary>
        /// Monikers are not supported for this relationship.
        /// </summary>
        /// <param name="serializationContext">Context information for the serialization or deserialization operation.</param>
        /// <param name="reader">The Xml reader positioned at the element for which an instance is being created.</param>
        /// <param name="sourceRolePlayer">Specifies the source role player to associate with the relationship.</param>
        /// <param name="relDomainClassId">Class ID for the relationship.</param>
        /// <param name="partition">The partition in which the new element is to be placed.</param>
        /// <returns>Never returns.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
        {
            // Reached only through the base moniker tag, which is empty here, so no moniker of
            // this exact relationship is ever created.
            throw new System.NotSupportedException();
        }
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
            DomainClassInfo thisElement = domainDataDirectory.GetDomainClass(ElementHasDependencyProperties.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedElements = thisElement.AllDescendants;
            if (derivedElements != null)
            {
                foreach (DomainClassInfo derivedElement in derivedElements)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedElement.Id);
                    if (serializer != null)
                    {
                        string monikerName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(monikerName))
                        {
                            // Add throws on duplicate moniker tag names among descendants.
                            this.derivedClassMonikers.Add(monikerName, derivedElement);
                        }
                    }
                }
            }
        }
        #endregion
        #region Write side
        /// <summary>
        /// Reports that this relationship cannot be written as a moniker.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The relationship instance.</param>
        /// <param name="writer">XML writer.</param>
        /// <param name="sourceRolePlayer">Source element the moniker relationship is written under.</param>
        /// <param name="relSerializer">Relationship serializer of the owning relationship which
        /// is being used to serialize the element with a moniker.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // Reports the failure through the serialization context instead of throwing, so a save
            // that references this link records an error and continues.
            CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ElementHasDependencyProperties");
        }
        /// <summary>
        /// Writing this relationship is not supported.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The relationship instance.</param>
        /// <param name="writer">XML writer.</param>
        /// <param name="rootElementSettings">Specifies whether and how this relationship element should be serialized with a root element.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            // Any attempt to write this link throws, so models containing it can be loaded but not
            // saved through this serializer.
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Serializes relationship to XML as attributes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Relationship which should be serialized.</param>
        /// <param name="writer">XML writer.</param>
        protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
        }
        /// <summary>
        /// Serializes child model elements as inner XML.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Relationship whose child model elements should be serialized.</param>
        /// <param name="writer">XML writer.</param>
        protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
        }
        #endregion

        #region Name handling
        /// <summary>
        /// Returns the qualified name of the source role player of this relationship.
        /// </summary>
        /// <param name="directory">Directory.</param>
        /// <param name="element">Element.</param>
        /// <returns>Qualified name of the source role player, or an empty string if there is none.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check for null
            if (directory == null)
            {
                throw new System.ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            #endregion
            // A non-ElementHasDependencyProperties argument makes relElement null and the next
            // line throw a NullReferenceException, not an ArgumentException.
            ElementHasDependencyProperties relElement = element as ElementHasDependencyProperties;
            ModelElement sourceRolePlayer = relElement.Parent;
            // A link with no parent yet, such as one still holding its placeholder, has no
            // qualified name, and the empty string is returned.
            if (sourceRolePlayer != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
                return serializer.CalculateQualifiedName(directory, sourceRolePlayer);
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the moniker qualifier of the source role player of this relationship.
        /// </summary>
        /// <param name="directory">Xml Serializer Directory.</param>
        /// <param name="element">Element.</param>
        /// <returns>Moniker qualifier of the source role player, or an empty string if there is none.</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check for null
            if (directory == null)
            {
                throw new System.ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            #endregion
            // The same cast assumption as in CalculateQualifiedName applies here.
            ElementHasDependencyProperties relElement = element as ElementHasDependencyProperties;
            ModelElement sourceRolePlayer = relElement.Parent;
            if (sourceRolePlayer != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
                return serializer.GetMonikerQualifier(directory, sourceRolePlayer);
            }
            return string.Empty;
        }
        #endregion
        #region Other properties
        /// <summary>
        /// Boolean flag to indicate whether Xml ID should be serialized during Xml serialization.
        /// </summary>
        public override bool SerializesId
        {
            get
            {
                // No Id attribute is written or expected for this link, which matches that it is
                // never written.
                return false;
            }
        }
        /// <summary>
        /// Boolean flag to indicate whether full form or qualified Xml name will be written during serialization.
        /// </summary>
        public override bool UsesFullForm
        {
            get
            {
                // With the short form, the link element directly wraps its target instead of a
                // full form that would name both role players.
                return false;
            }
        }
        #endregion
        #endregion
    }
}
