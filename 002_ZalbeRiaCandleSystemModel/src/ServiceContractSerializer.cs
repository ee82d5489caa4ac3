using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
    /// <summary>
    /// Serializes an instance of ServiceContract.
    ///
    /// For extensions that define derived classes, the serializer for each class overrides the XmlTagName property
    /// so that each derived class has an unique XML tag.
    /// </summary>
    public class ServiceContractSerializer : TypeWithOperationsSerializer
    {
        #region Special driver methods (hand-written)
        /// <summary>
        ///  Hashtable of derived classes with corresponding serializers.
        ///     Key = serializer name as defined in XmlTagName property in the serializer. Do not put any other namespaces
        ///               inside the XmlTagName property For example: Use "o:Element" instead of "cdExt_o:Element".
        ///     Value = domain class descriptor.
        ///  This hashtable is used for optimization. When Read() is called on a derived class we can use this hashtable 
        /// to select the right serializer instead of calling all derived-class serializers until we find the right one.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;

        /// <summary>
        ///  Hashtable of derived classes with corresponding serializers.
        ///     Key = serializer moniker name as defined in MonikerTagName property in the serializer. 
        ///     Value = domain class descriptor.
        ///  See comments for 'derivedClasses' hashtable.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion //Special driver methods (hand-written)

        #region Element serializer
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServiceContractSerializer()
            : base()
        {
        }
        #endregion

        #region Read
        /// <summary>
        /// Returns the name of the XML element that this instance should serialize
        /// to and deserialize from.
        /// Returns
        /// "serviceContract".
        /// </summary>
        public override String XmlTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "serviceContract";
            }
            // No setter because we don't support changing the tag.
        }

        /// <summary>
        /// Returns the name of the XML element for a moniker to an instance of this class.
        /// Returns
        /// "serviceContractMoniker".
        /// </summary>
        public override string MonikerTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "serviceContractMoniker";
            }
        }

        /// <summary>
        /// Returns the name of the XML attribute that the id moniker is serialized to and deserialized from.
        /// </summary>
        public override String MonikerAttributeName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "Id";
            }
        }


        /// <summary>
        /// Deserializes all content for ServiceContractSerializer into the specified ModelElement.
        /// Use XmlReader to read from the XML file. The modelElement is ServiceContract.
        /// </summary>
        /// <param name="serializationContext">The settings that are currently in effect.</param>
        /// <param name="element">The context element created by deserializing the parent element.</param>
        /// <param name="reader">XmlReader positioned at the beginning of the element to deserialize.</param>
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

            // Attributes are read before the reader moves to the children, since they belong to
            // the start tag.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);

            // Any unknown property attributes will be skipped, but not reported, to support round-trip serialization.

            if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
            {
                // Children will be relationships and nested elements.
                SerializationUtilities.SkipToFirstChild(reader);
                // The loop stops at the end tag or on the first failure; each pass either consumes
                // known children or skips one unknown element, so it always advances.
                while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                {	// Read will deserialize any relationships or nested elements.
                    this.ReadElements(serializationContext, element, reader);
                    if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {	// Found unexpected element, skip it and its children.
                        // Unknown child elements are reported and skipped rather than failing the
                        // load.
                        CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                        SerializationUtilities.Skip(reader);
                    }
                }
            }
            // This final skip moves the reader past this element's end tag, or past the whole
            // element when it is empty, so the caller sees the next sibling.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Searches for the domain class id represented by the xml tag  "reader.LocalName".
        /// If the domain-class id is the same as this instance's DomainClassId then create an instance of this class.
        /// Otherwise find a serializer that supports this domain class id, then call that serializer's CreateInstance() method.
        /// This method exists so we can always select the right serializer based on the current 
        /// reader input. This is important because sometimes Read() may be called with a reader that points
        /// to a derived class, but we would still call the base class serializer and not derived class serializer.
        ///
        /// This method is meant to be used by this serializer and its derived classes only. Calling this
        /// method indirectly calls the serializer for its derived classes, and no other classes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="partition">Partition.</param>
        /// <returns>ModelElement instance.</returns>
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

            ModelElement createdInstance = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string readerLocalName = reader.LocalName;
                // The tag comparison is case-sensitive and culture-based, so "ServiceContract"
                // will not match "serviceContract" and falls through to the derived-class lookup.
                if (String.Compare(readerLocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {   // The domain class is the same as this instance's domain class.
                    createdInstance = CreateInstance(serializationContext, reader, partition);
                }
                else
                {	// The domain class is a derived class. Find the serializer for it and create the derived class instance.
                    // First we need to build the hashtable.
                    if (derivedClasses == null)
                    {
                        // The table is built once, on the first derived tag seen, and reused for
                        // every later call on this serializer instance.
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    // At this point we have hashtable ready. Lookup the serializer from the hash table.
                    DomainClassInfo domainClassDescriptor = null;
                    // A tag that matches no derived class, or a tag for an abstract class, leaves
                    // the result null; the caller gets no instance and no error is reported here.
                    if (derivedClasses.TryGetValue(readerLocalName, out domainClassDescriptor) && domainClassDescriptor != null)
                    {	// Found an element/domain-class with this name.
                        Guid derivedDomainClassId = domainClassDescriptor.Id;

                        ServiceContractSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassId)
                            as ServiceContractSerializer;
                        System.Diagnostics.Debug.Assert(derivedSerializer != null);

                        // Don't call this.CreateInstance because that would find the element serializer again,
                        // requiring another hashtable lookup.
                        createdInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return createdInstance;
        }

        /// <summary>
        /// Creates an instance of ServiceContract for use by the Read method.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="partition">Partition.</param>
        /// <returns>ModelElement instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            String id = reader.GetAttribute("Id");
            try
            {
                Guid newElementInstanceId;
                // A missing Id is not fatal: a fresh Guid keeps the element loadable, but
                // references to it from elsewhere in the file will not resolve.
                if (id == null)
                {
                    // The correct Guid Id is missing. Programmatically we need an Id value assigned, so generate it now.
                    newElementInstanceId = Guid.NewGuid();
                    CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newElementInstanceId);
                }
                else
                {
                    // A malformed Id throws FormatException or OverflowException; the handlers
                    // below report it and the method returns null.
                    newElementInstanceId = new Guid(id);
                }
                return new ServiceContract(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, newElementInstanceId));
            }
            catch (ArgumentNullException)
            {
                // Kept for symmetry with the other handlers, since the null case is handled before
                // the Guid is constructed.
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            catch (FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            catch (OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            // Reached only after an invalid Id has been reported, so callers must handle a null
            // instance.
            return null;
        }

        /// <summary>
        /// Construct hashtable with derived classes that have serializers.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">Data directory.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // The comparer must match the one used by TryCreateInstance, so that lookups agree
            // with the direct tag comparison.
            derivedClasses = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);

            DomainClassInfo rootDomainClassDescriptor = domainDataDirectory.GetDomainClass(ServiceContract.DomainClassId); // Base class.
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClassDescriptors = rootDomainClassDescriptor.AllDescendants;
            if (allDerivedClassDescriptors != null)
            {
                foreach (DomainClassInfo domainClassDesc in allDerivedClassDescriptors)
                {   // Loop over all derived classes.
                    Type domainClassType = domainClassDesc.ImplementationClass;
                    // Abstract classes are skipped because no instance of them can be created, so
                    // their tags never map to a serializer.
                    if (!domainClassType.IsAbstract)
                    {   // Get the XmlTagName for each derived class behind the scene...
                        DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)domainClassDesc).Id);
                        System.Diagnostics.Debug.Assert(derivedSerializer != null);
                        if (derivedSerializer != null)
                        {
                            string tagName = derivedSerializer.XmlTagName; // This string shares the same lifetime as the DomainClassInfo (domainClassDesc).
                            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(tagName));
                            if (!string.IsNullOrEmpty(tagName))
                            {	// Add to hashtable the driver method can use later. 
                                // Add throws if two derived serializers return the same
                                // XmlTagName, which is why each derived class needs a unique tag.
                                derivedClasses.Add(tagName, domainClassDesc);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Gets a Moniker Instance Create the correct Moniker based of the input XML tag element name (reader.LocalName).
        ///  This allows URL (ReferenceLink) Serialization.
        /// </summary>
        /// <param name="serializationContext">Encapsulates serialization data so we don't have a long parameter list.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="sourceRolePlayer">Source role player.</param>
        /// <param name="relDomainClassId">Relationship domain class Id.</param>
        /// <param name="partition">Partition.</param>
        /// <returns>Moniker.</returns>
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

            Moniker createdMonikerInstance = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string readerLocalName = reader.LocalName;
                if (String.Compare(readerLocalName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {   // The domain class is the same as this instance's domain class.
                    createdMonikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {	// The domain class is a derived class. Find the serializer for it and create the derived class instance.
                    // First we need to build the hashtable.
                    if (derivedClassMonikers == null)
                    {
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    // At this point we have hashtable ready. Lookup the serializer from the hash 
                    DomainClassInfo domainClassDescriptor = null;
                    // An unknown moniker tag leaves the result null with no message, so the
                    // reference is silently not created.
                    if (derivedClassMonikers.TryGetValue(readerLocalName, out domainClassDescriptor) && domainClassDescriptor != null)
                    {	// Found an element/domain-class with this name.
                        Guid derivedDomainClassId = domainClassDescriptor.Id;

                        ServiceContractSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassId)
                            as ServiceContractSerializer;
                        System.Diagnostics.Debug.Assert(derivedSerializer != null);

                        // Don't call this.CreateMonikerInstance because that would find the element serializer again,
                        // requiring another hashtable lookup.
                        createdMonikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return createdMonikerInstance;
        }

        /// <summary>
        /// Creates an instance of Moniker for use by the CreateMonikerInstance method.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="sourceRolePlayer">Relationship role player.</param>
        /// <param name="relDomainClassId">Relationship domain class Id.</param>
        /// <param name="partition">Partition.</param>
        /// <returns>Moniker.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // Read the referenced Id from the reader.
            string monikerAttribValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
            // Without an Id there is nothing to resolve against, so a null moniker is returned
            // after reporting the missing value.
            if (monikerAttribValue == null)
            {	// The correct moniker is missing. We cannot continue because we need an Id value to reference.
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            try
            {
                // Make sure the Guid gets created using the right format.
                Guid tmpGuid = new Guid(monikerAttribValue);
                // The Guid is normalised to the hyphenated "D" form, so "{0A1B...}" and "0a1b..."
                // both resolve to the same key that CalculateQualifiedName writes.
                monikerAttribValue = tmpGuid.ToString("D", CultureInfo.CurrentCulture);

                Moniker createdMonikerInstance = new Moniker(
                    new MonikerKey(monikerAttribValue, relDomainClassId, ServiceContract.DomainClassId, partition.Store),
                    partition.Store);
                // The location, line and column are kept so that a later failure to resolve this
                // reference can be reported at the right place in the file.
                createdMonikerInstance.Location = serializationContext.Location;

                IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
                if (xmlLineInfo != null)
                {
                    createdMonikerInstance.Line = xmlLineInfo.LineNumber;
                    createdMonikerInstance.Column = xmlLineInfo.LinePosition;
                }

                return createdMonikerInstance;
            }
            catch (FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribValue);
                return null;
            }
            catch (OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribValue);
                return null;
            }
        }

        /// <summary>
        /// Construct hashtable with derived classes that have serializers.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">Data directory.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);

            DomainClassInfo rootDomainClassDescriptor = domainDataDirectory.GetDomainClass(ServiceContract.DomainClassId); // Base class.
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClassDescriptors = rootDomainClassDescriptor.AllDescendants;
            if (allDerivedClassDescriptors != null)
            {
                foreach (DomainClassInfo domainClassDesc in allDerivedClassDescriptors)
                {   // Loop over all derived classes.
                    // Get the MonikerTagName for each derived class behind the scene...
                    DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)domainClassDesc).Id);
                    if (derivedSerializer != null)
                    {

                        string tagName = derivedSerializer.MonikerTagName; // This string shares the same lifetime as the DomainClassInfo (domainClassDesc).
                        System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(tagName));
                        if (!string.IsNullOrEmpty(tagName))
                        {	// Add to hashtable the driver method can use later. 
                            // Add throws on a duplicate MonikerTagName, so derived classes need
                            // unique moniker tags too.
                            derivedClassMonikers.Add(tagName, domainClassDesc);
                        }
                    }
                }
            }
        }
        #endregion //Read

        #region Write
        /// <summary>
        /// Serializes a ServiceContract Moniker.
        /// </summary>
        /// <param name="serializationContext">Encapsulates serialization data so don't have a long parameter list.</param>
        /// <param name="element">The context element created by deserializing the parent element.</param>
        /// <param name="writer">The XmlWriter to which to serialize.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relSerializer">Relationship serializer.</param>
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

            // Calculate the qualified name.
            string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(MonikerTagName);
            // The reference is written as an empty element holding only the Id attribute, which
            // TryCreateMonikerInstance reads back by its tag name.
            writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes all content for the instance of ServiceContract to the XmlWriter.
        ///
        /// For extensions that define derived classes, the serializer for each class overrides the XmlTagName property
        /// so that each derived class has an unique XML tag.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Instance of ServiceContract.</param>
        /// <param name="writer">Output writer.</param>
        /// <param name="rootElementSettings">Root element information.</param>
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

            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                // A namespace is used only when this element is written as the root with a target
                // namespace set.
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

            // The Id is written in "D" form so that it matches the monikers produced by
            // CalculateQualifiedName.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

            // Write out any property attributes.
            this.WritePropertiesAsAttributes(serializationContext, element, writer);

            // Write out any relationships or nested elements, which requires the child model
            // and relationship serializers to be available.
            if (!serializationContext.Result.Failed)
            {
                this.WriteElements(serializationContext, element, writer);
            }

            // Close the serializeable_object element.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Calculates the qualified name of the serialized model element/domain class instance.
        /// The name is the element's Id.
        /// </summary>
        /// <param name="directory">Serializer directory.</param>
        /// <param name="element">Model element instance.</param>
        /// <returns>Qualified (Moniker) name.</returns>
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

            ServiceContract instance = element as ServiceContract;
            // The moniker written for a reference is the referenced element's Id, in the same "D"
            // form that CreateMonikerInstance normalises to when reading.
            return instance.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns the Moniker qualifier string. We don't support a qualifier, so 
        /// simply return the empty string.
        /// </summary>
        /// <param name="directory">Serializer directory.</param>
        /// <param name="element">Model element instance.</param>
        /// <returns>Moniker qualifier name (always empty).</returns>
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
            // No qualifier is used because the Id alone identifies the element.
            return string.Empty;
        }
        #endregion //Write
        #endregion //Element serializer
    }
}
