/*
 * Reads and writes ExternalComponentPort model elements as XML for the Visual Studio modeling
 * framework, both as full "port" elements and as "portMoniker" references by Id. Reading starts in
 * TryCreateInstance, which creates the element from its Id attribute or hands off to the
 * serializer of a descendant class whose tag matches. Read then fills in the portMoniker and
 * version attributes and any child elements. References go through TryCreateMonikerInstance and
 * CreateMonikerInstance, which produce a Moniker keyed on the Guid. Writing mirrors this through
 * Write, WritePropertiesAsAttributes and WriteMoniker, with CalculateQualifiedName supplying the
 * Guid text; two tag-to-class tables are built lazily and cached on the instance.
 */
namespace ZalbeRia.VSDM.DependenciesModel {
    using System;
    using System.CodeDom.Compiler;
    using Microsoft.VisualStudio.Modeling;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    
    
    /// <summary>
    /// Most steps check serializationContext.Result.Failed and stop once an earlier step has
    /// recorded a failure. Bad values are reported through the context instead of thrown; only null
    /// arguments throw.
    /// </summary>
    public class ExternalComponentPortSerializer : ElementSerializer {
        /// <summary>
        /// Maps an XML tag name to a non-abstract descendant of ExternalComponentPort whose
        /// serializer uses that tag. It stays null until the first TryCreateInstance call that
        /// meets a tag other than "port", and is then built once and reused.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
        
        /// <summary>
        /// Works like derivedClasses but is keyed on moniker tag names and built on the first
        /// unfamiliar tag seen by TryCreateMonikerInstance. Unlike derivedClasses, it also includes
        /// abstract descendants.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
        
        public ExternalComponentPortSerializer() {
        }
        
        /// <summary>
        /// TryCreateInstance matches this name against reader.LocalName, and Write uses it as the
        /// element name.
        /// </summary>
        public override string XmlTagName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "port";
            }
        }
        
        /// <summary>
        /// WriteMoniker writes this tag for a reference element, and TryCreateMonikerInstance
        /// recognises it directly.
        /// </summary>
        public override string MonikerTagName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "portMoniker";
            }
        }
        
        /// <summary>
        /// Holds the referenced element's Guid inside a moniker element; it is the same name as the
        /// Id attribute that Write puts on the full element.
        /// </summary>
        public override string MonikerAttributeName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "Id";
            }
        }
        
        /// <summary>
        /// Expects the reader on the element's start tag, with the element already created by
        /// TryCreateInstance. Attributes are read first. Then, for a non-empty element, each child
        /// is offered to base.ReadElements, and any child left unread is reported as unexpected and
        /// skipped so the loop can move on.
        /// </summary>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
            if ((null == serializationContext)) {
                throw new ArgumentNullException("serializationContext");
            }
            if ((null == element)) {
                throw new ArgumentNullException("element");
            }
            if ((null == reader)) {
                throw new ArgumentNullException("reader");
            }
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            if (!serializationContext.Result.Failed) {
                if ((false == reader.IsEmptyElement)) {
                    // Moves the reader onto the first child so the loop below sees child elements
                    // rather than the parent.
                    SerializationUtilities.SkipToFirstChild(reader);
                    while ((false == serializationContext.Result.Failed && false == reader.EOF && XmlNodeType.Element == reader.NodeType)) {
                        base.ReadElements(serializationContext, element, reader);
                        // If ReadElements left the reader on an element, nothing consumed it;
                        // without the Skip below, the loop would meet the same element again.
                        if ((false == serializationContext.Result.Failed && false == reader.EOF && XmlNodeType.Element == reader.NodeType)) {
                            VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            // Runs even after a failure or for an empty element, moving the reader past this
            // element so the caller continues with the next sibling.
            SerializationUtilities.Skip(reader);
        }
        
        /// <summary>
        /// Reads the optional portMoniker (Guid) and version (string) attributes after the base
        /// attributes. A missing attribute leaves the property as it is. A value that does not
        /// convert is reported as ignored and is not stored.
        /// </summary>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            ExternalComponentPort instanceOfExternalComponentPort = element as ExternalComponentPort;
            if (!serializationContext.Result.Failed) {
                string stringValue = reader.GetAttribute("portMoniker");
                if (null != stringValue) {
                    global::System.Guid valuePortMoniker;
                    // The text is unescaped before parsing; well-formed Guid text is stored in
                    // PortMoniker, and text that is not a Guid goes to the else branch.
                    if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(stringValue), out valuePortMoniker)) {
                        instanceOfExternalComponentPort.PortMoniker = valuePortMoniker;
                    }
                    else {
                        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "portMoniker", typeof(global::System.Guid), stringValue);
                    }
                }
            }
            // Checks again because the portMoniker step may have recorded a failure, so version is
            // read only on a context without failures.
            if (!serializationContext.Result.Failed) {
                string stringValue = reader.GetAttribute("version");
                if (null != stringValue) {
                    string valueVersion;
                    if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(stringValue), out valueVersion)) {
                        instanceOfExternalComponentPort.Version = valueVersion;
                    }
                    else {
                        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(string), stringValue);
                    }
                }
            }
        }

#region handle inheritance-derived classes attempting to deserialize as the base class
        /// <summary>
        /// Returns null when the context has failed, the reader is not on an element, or the tag is
        /// neither "port" nor a known descendant tag. For example, tag "port" goes straight to
        /// CreateInstance, while a tag registered by a descendant class's serializer is looked up
        /// in derivedClasses and created by that class's serializer.
        /// </summary>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
            if ((null == serializationContext)) {
                throw new ArgumentNullException("serializationContext");
            }
            if ((null == reader)) {
                throw new ArgumentNullException("reader");
            }
            if ((null == partition)) {
                throw new ArgumentNullException("partition");
            }
            ModelElement modelElement = null;
            if ((false == serializationContext.Result.Failed && false == reader.EOF && XmlNodeType.Element == reader.NodeType)) {
                string xmlTagName = reader.LocalName;
                if ((0 == string.Compare(xmlTagName, XmlTagName, global::System.StringComparison.CurrentCulture))) {
                    modelElement = this.CreateInstance(serializationContext, reader, partition);
                }
                else {
                    // Built here on first need, using the partition's DomainDataDirectory, which
                    // this method receives through the partition.
                    if ((null == this.derivedClasses)) {
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo domainClass = null;
                    #pragma warning disable 168
                    if (this.derivedClasses.TryGetValue(xmlTagName, out domainClass) && (null != domainClass)) {
                    #pragma warning restore 168
                        // Uses the serializer registered for the descendant's class Id, so that
                        // serializer's CreateInstance builds the element.
                        ExternalComponentPortSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalComponentPortSerializer;
                        modelElement = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return modelElement;
        }
        
        /// <summary>
        /// Creates the element with the Guid from the "Id" attribute, keeping its identity from the
        /// file. A missing or empty Id gets a new Guid and a MissingId report. Text that is not a
        /// valid Guid is reported as invalid, and null is returned, so no element is created.
        /// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
            string stringIdValue = reader.GetAttribute("Id");
            try {
                global::System.Guid valueId;
                if (string.IsNullOrEmpty(stringIdValue)) {
                    valueId = Guid.NewGuid();
                    VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, valueId);
                }
                else {
                    // new Guid throws FormatException for malformed text such as "abc", which the
                    // handlers below catch.
                    valueId = new Guid(stringIdValue);
                }
                return new ExternalComponentPort(partition, new PropertyAssignment[] { new PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, valueId) });
            }
            catch (ArgumentNullException) {
                VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), stringIdValue);
            }
            catch (FormatException) {
                VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), stringIdValue);
            }
            catch (OverflowException) {
                VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), stringIdValue);
            }
            return null;
        }
        
        /// <summary>
        /// Walks every descendant of ExternalComponentPort in the domain model. It skips
        /// descendants whose implementation class is abstract, and those with no serializer or an
        /// empty tag name. Dictionary.Add throws ArgumentException if two descendants give the same
        /// tag.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo parentDomainClass = domainDataDirectory.GetDomainClass(ExternalComponentPort.DomainClassId);
            global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = parentDomainClass.AllDescendants;
            if ((null != derivedDomainClasses)) {
                foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses) {
                    global::System.Type derivedDomainClassType = derivedDomainClass.ImplementationClass;
                    if ((false == derivedDomainClassType.IsAbstract)) {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
                        if ((null != serializer)) {
                            string derivedXmlTagName = serializer.XmlTagName;
                            if ((false == string.IsNullOrEmpty(derivedXmlTagName))) {
                                this.derivedClasses.Add(derivedXmlTagName, derivedDomainClass);
                            }
                        }
                    }
                }
            }
        }
#endregion

        /// <summary>
        /// Uses the same dispatch as TryCreateInstance, but on moniker tags. "portMoniker" is
        /// handled here, a descendant's moniker tag goes to that class's serializer, and any other
        /// tag returns null. relDomainClassId is passed through into the moniker key.
        /// </summary>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition) {
            if ((null == serializationContext)) {
                throw new ArgumentNullException("serializationContext");
            }
            if ((null == reader)) {
                throw new ArgumentNullException("reader");
            }
            if ((null == sourceRolePlayer)) {
                throw new ArgumentNullException("sourceRolePlayer");
            }
            if ((null == partition)) {
                throw new ArgumentNullException("partition");
            }
            Moniker monikerInstance = null;
            if ((false == serializationContext.Result.Failed && false == reader.EOF && XmlNodeType.Element == reader.NodeType)) {
                string xmlTagName = reader.LocalName;
                if ((0 == string.Compare(xmlTagName, MonikerTagName, global::System.StringComparison.CurrentCulture))) {
                    monikerInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else {
                    if ((null == this.derivedClassMonikers)) {
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo domainClass = null;
                    #pragma warning disable 168
                    if (this.derivedClassMonikers.TryGetValue(xmlTagName, out domainClass) && (null != domainClass)) {
                    #pragma warning restore 168
                        ExternalComponentPortSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ExternalComponentPortSerializer;
                        monikerInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return monikerInstance;
        }
        
        /// <summary>
        /// Builds a Moniker keyed on the Id text, the relationship class and
        /// ExternalComponentPort's class, instead of looking up an element. A missing or empty
        /// attribute is reported, and null is returned.
        /// </summary>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition) {
            string idString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
            if (string.IsNullOrEmpty(idString)) {
                VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }
            try {
                global::System.Guid modelElementId = new Guid(idString);
                // Reformats the Guid to the "D" form so the key text matches what
                // CalculateQualifiedName writes. For example, an Id written with braces becomes
                // the plain 36-character hyphenated form.
                idString = modelElementId.ToString("D", CultureInfo.CurrentCulture);
                Moniker monikerInstance = new Moniker(new MonikerKey(idString, relDomainClassId, ExternalComponentPort.DomainClassId, partition.Store), partition.Store);
                // Records the location, line and column so that messages about this reference can
                // point at its place in the file.
                monikerInstance.Location = serializationContext.Location;
                // Line information exists only when the reader implements IXmlLineInfo; otherwise
                // Line and Column keep their defaults.
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if ((null != lineInfo)) {
                    monikerInstance.Line = lineInfo.LineNumber;
                    monikerInstance.Column = lineInfo.LinePosition;
                }
                return monikerInstance;
            }
            catch (FormatException) {
                VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
                return null;
            }
            catch (OverflowException) {
                VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
                return null;
            }
        }

        /// <summary>
        /// Built on first need, like ConstructDerivedClassesLookupTable, but without the IsAbstract
        /// filter, so abstract descendants' moniker tags are included too. A duplicate moniker tag
        /// makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo parentDomainClass = domainDataDirectory.GetDomainClass(ExternalComponentPort.DomainClassId); 
            global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = parentDomainClass.AllDescendants;
            if ((null != derivedDomainClasses)) {
                foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses) {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
                    if ((null != serializer)) {
                        string derivedMonikerTagName = serializer.MonikerTagName;
                        if ((false == string.IsNullOrEmpty(derivedMonikerTagName))) {
                            this.derivedClassMonikers.Add(derivedMonikerTagName, derivedDomainClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a reference as an empty portMoniker element whose Id attribute is the element's
        /// Guid in "D" form. This is the text that CreateMonikerInstance parses back.
        /// </summary>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
            if ((null == serializationContext)) {
                throw new ArgumentNullException("serializationContext");
            }
            if ((null == element)) {
                throw new ArgumentNullException("element");
            }
            if ((null == writer)) {
                throw new ArgumentNullException("writer");
            }
            if ((null == sourceRolePlayer)) {
                throw new ArgumentNullException("sourceRolePlayer");
            }
            if ((null == relSerializer)) {
                throw new ArgumentNullException("relSerializer");
            }
            string idValue = CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(this.MonikerTagName);
            writer.WriteAttributeString(this.MonikerAttributeName, idValue);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Writes the start tag, namespaced when the root settings give a schema namespace, then an
        /// optional dslVersion, the Id and the property attributes. Child elements are written only
        /// if no failure has been recorded, and the end tag always follows so the XML stays
        /// balanced.
        /// </summary>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
            if ((null == serializationContext)) {
                throw new ArgumentNullException("serializationContext");
            }
            if ((null == element)) {
                throw new ArgumentNullException("element");
            }
            if ((null == writer)) {
                throw new ArgumentNullException("writer");
            }
            if (((null != rootElementSettings) 
                        && (false == string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)))) {
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
            }
            else {
                writer.WriteStartElement(XmlTagName);
            }
            if (((null != rootElementSettings) 
                        && (null != rootElementSettings.Version))) {
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            }
            // CreateInstance reads this attribute back, so a saved element keeps the same Guid
            // when it is loaded.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
            this.WritePropertiesAsAttributes(serializationContext, element, writer);
            if (!serializationContext.Result.Failed) {
                base.WriteElements(serializationContext, element, writer);
            }
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// portMoniker is written whenever GetString records no failure. version is skipped when
        /// null or empty, and on reading, a missing version leaves Version unchanged.
        /// </summary>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            ExternalComponentPort instanceOfExternalComponentPort = element as ExternalComponentPort;
            if (!serializationContext.Result.Failed) {
                global::System.Guid valuePortMoniker = instanceOfExternalComponentPort.PortMoniker;
                // GetString may record a failure in the context, so the result is checked before
                // the attribute is written.
                string stringValue = SerializationUtilities.GetString(serializationContext, valuePortMoniker);
                if (!serializationContext.Result.Failed) {
                    writer.WriteAttributeString("portMoniker", stringValue);
                }
            }

            if (!serializationContext.Result.Failed) {
                string valueVersion = instanceOfExternalComponentPort.Version;
                if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueVersion)) {
                    writer.WriteAttributeString("version", valueVersion);
                }
            }
        }
        
        /// <summary>
        /// The qualified name is just the element's Guid in "D" form, which CreateMonikerInstance
        /// reads back from the moniker's Id attribute.
        /// </summary>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
            if ((null == directory)) {
                throw new ArgumentNullException("directory");
            }
            if ((null == element)) {
                throw new ArgumentNullException("element");
            }
            ExternalComponentPort elementInstance = element as ExternalComponentPort;
            return elementInstance.Id.ToString("D", CultureInfo.CurrentCulture);
        }
        
        /// <summary>
        /// Returns an empty string for every element once the argument checks pass.
        /// </summary>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
            if ((null == directory)) {
                throw new ArgumentNullException("directory");
            }
            if ((null == element)) {
                throw new ArgumentNullException("element");
            }
            return string.Empty;
        }
    }
}
