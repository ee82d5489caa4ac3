/*
 * Converts ArtifactElement model elements to and from XML, along with references to them. Reading
 * goes through TryCreateInstance, which builds the element from its Id attribute. Read then
 * applies the filePath attribute and walks the child elements, reporting and skipping any that the
 * base reader does not consume. References are read through TryCreateMonikerInstance into store
 * monikers keyed by the normalised Id. Write and WriteMoniker emit the same "D"-format Id, so
 * written references match written elements. When a tag matches neither name, two tag-to-class
 * tables are built lazily, cached on this serializer instance, and used to pass the work to a
 * derived class's serializer.
 */
namespace ZalbeRia.VSDM.DependenciesModel {
    using System;
    using System.CodeDom.Compiler;
    using Microsoft.VisualStudio.Modeling;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Reads and writes ArtifactElement elements as "artifact" XML elements, and references to
    /// them as "artifactMoniker" elements keyed by the element Id. Tags that belong to derived domain
    /// classes are handed to the serializer registered for that class.
    /// </summary>
    public class ArtifactElementSerializer : ExternalElementSerializer {
        /// <summary>
        /// Maps the XmlTagName of each non-abstract descendant of ArtifactElement that has a
        /// registered serializer to its class info; null until TryCreateInstance first meets a tag
        /// other than "artifact".
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
        
        /// <summary>
        /// Maps the MonikerTagName of each descendant that has a registered serializer to its class
        /// info; unlike derivedClasses, abstract descendants are included; null until first needed.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
        
        public ArtifactElementSerializer() {
        }
        
        public override string XmlTagName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "artifact";
            }
        }
        
        public override string MonikerTagName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "artifactMoniker";
            }
        }
        
        /// <summary>
        /// The same attribute name is read by CreateMonikerInstance and written by WriteMoniker, so
        /// both sides of a reference agree.
        /// </summary>
        public override string MonikerAttributeName {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get {
                return "Id";
            }
        }
        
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
            // Attributes are read first; if they set a failure, no child element is read, but the
            // final Skip still runs.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            if (!serializationContext.Result.Failed) {
                // An empty element such as <artifact Id="..." /> has no children, and
                // SkipToFirstChild must not be called on it.
                if ((false == reader.IsEmptyElement)) {
                    SerializationUtilities.SkipToFirstChild(reader);
                    // base.ReadElements consumes the children it knows; if it returns still on an
                    // element, that element is unknown, so it is reported and skipped and the loop
                    // tries again; the loop ends at the closing tag, at EOF or on failure.
                    while ((false == serializationContext.Result.Failed && false == reader.EOF && XmlNodeType.Element == reader.NodeType)) {
                        base.ReadElements(serializationContext, element, reader);
                        if ((false == serializationContext.Result.Failed && false == reader.EOF && XmlNodeType.Element == reader.NodeType)) {
                            VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            // Moves past the artifact element itself on every path, so the caller continues at the
            // next sibling even after a failure.
            SerializationUtilities.Skip(reader);
        }
        
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            ArtifactElement instanceOfArtifactElement = element as ArtifactElement;
            if (!serializationContext.Result.Failed) {
                // A missing attribute leaves FilePath unchanged; a value that cannot be converted
                // is reported and ignored, and the read goes on without failing.
                string stringValue = reader.GetAttribute("filePath");
                if (null != stringValue) {
                    string valueFilePath;
                    if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(stringValue), out valueFilePath)) {
                        instanceOfArtifactElement.FilePath = valueFilePath;
                    }
                    else {
                        VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "filePath", typeof(string), stringValue);
                    }
                }
            }
        }
#region handle inheritance-derived classes attempting to deserialize as the base class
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
            // Returns null when the reader is not on an element, a failure is already recorded, or
            // the tag is unknown, so the caller can offer the element to another serializer.
            if ((false == serializationContext.Result.Failed && false == reader.EOF && XmlNodeType.Element == reader.NodeType)) {
                string xmlTagName = reader.LocalName;
                // Comparison is case-sensitive under the current culture: "Artifact" does not
                // match "artifact" and falls through to the derived-class lookup.
                if ((0 == string.Compare(xmlTagName, XmlTagName, global::System.StringComparison.CurrentCulture))) {
                    modelElement = this.CreateInstance(serializationContext, reader, partition);
                }
                else {
                    // Built once per serializer instance and reused for later lookups.
                    if ((null == this.derivedClasses)) {
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo domainClass = null;
                    #pragma warning disable 168
                    // A tag found in neither place leaves modelElement null.
                    if (this.derivedClasses.TryGetValue(xmlTagName, out domainClass) && (null != domainClass)) {
                    #pragma warning restore 168
                        // The derived class's serializer runs its own CreateInstance, so the
                        // element created is of the derived class, not ArtifactElement.
                        ArtifactElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ArtifactElementSerializer;
                        modelElement = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return modelElement;
        }
        
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
            // A missing or empty Id still yields an element with a fresh Guid and a MissingId
            // message; Id text that does not parse is reported as invalid and null is returned.
            string stringIdValue = reader.GetAttribute("Id");
            try {
                global::System.Guid valueId;
                if (string.IsNullOrEmpty(stringIdValue)) {
                    valueId = Guid.NewGuid();
                    VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, valueId);
                }
                else {
                    valueId = new Guid(stringIdValue);
                }
                // The Id is set through the factory's Id assignment, so the element keeps the Id
                // read from the file, which monikers written elsewhere in the file refer to.
                return new ArtifactElement(partition, new PropertyAssignment[] { new PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, valueId) });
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
        
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
            // Uses the same current-culture, case-sensitive comparison as the tag test in
            // TryCreateInstance.
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo parentDomainClass = domainDataDirectory.GetDomainClass(ArtifactElement.DomainClassId);
            // AllDescendants covers every level below ArtifactElement, not only direct subclasses.
            global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = parentDomainClass.AllDescendants;
            if ((null != derivedDomainClasses)) {
                foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses) {
                    global::System.Type derivedDomainClassType = derivedDomainClass.ImplementationClass;
                    // Abstract classes are left out because no instance of them can be created
                    // from a tag.
                    if ((false == derivedDomainClassType.IsAbstract)) {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
                        if ((null != serializer)) {
                            string derivedXmlTagName = serializer.XmlTagName;
                            if ((false == string.IsNullOrEmpty(derivedXmlTagName))) {
                                // Dictionary.Add throws if two descendants share the same
                                // XmlTagName.
                                this.derivedClasses.Add(derivedXmlTagName, derivedDomainClass);
                            }
                        }
                    }
                }
            }
        }
#endregion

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
            // Same dispatch as TryCreateInstance, keyed on moniker tags: a direct match is handled
            // here, and other tags go through the derived-class moniker table.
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
                        ArtifactElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ArtifactElementSerializer;
                        monikerInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return monikerInstance;
        }
        
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition) {
            // The attribute value is unescaped before parsing; a missing or empty value reports
            // MissingMoniker and yields null instead of throwing.
            string idString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
            if (string.IsNullOrEmpty(idString)) {
                VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }
            try {
                global::System.Guid modelElementId = new Guid(idString);
                // Re-formatting normalises the Id to the lowercase hyphenated "D" form without
                // braces, which is the form CalculateQualifiedName writes; for example, a braced
                // upper-case Guid becomes the same key as its plain lowercase spelling.
                idString = modelElementId.ToString("D", CultureInfo.CurrentCulture);
                // The key pairs the normalised Id with the relationship class and the
                // ArtifactElement class, within the partition's store.
                Moniker monikerInstance = new Moniker(new MonikerKey(idString, relDomainClassId, ArtifactElement.DomainClassId, partition.Store), partition.Store);
                // The file location, and the line and position when the reader provides them, are
                // stored on the moniker so that a later message about this reference can point
                // into the file.
                monikerInstance.Location = serializationContext.Location;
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
        /// Mirrors ConstructDerivedClassesLookupTable, but keys on MonikerTagName and does not skip
        /// abstract classes.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo parentDomainClass = domainDataDirectory.GetDomainClass(ArtifactElement.DomainClassId); 
            global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = parentDomainClass.AllDescendants;
            if ((null != derivedDomainClasses)) {
                foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses) {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
                    if ((null != serializer)) {
                        string derivedMonikerTagName = serializer.MonikerTagName;
                        if ((false == string.IsNullOrEmpty(derivedMonikerTagName))) {
                            // Dictionary.Add throws if two descendants share the same
                            // MonikerTagName.
                            this.derivedClassMonikers.Add(derivedMonikerTagName, derivedDomainClass);
                        }
                    }
                }
            }
        }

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
            // The reference is the element's Id in "D" form, e.g. <artifactMoniker Id="..."/>;
            // sourceRolePlayer and relSerializer are only checked for null.
            string idValue = CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(this.MonikerTagName);
            writer.WriteAttributeString(this.MonikerAttributeName, idValue);
            writer.WriteEndElement();
        }
        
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
            // The target namespace is written only when settings with a non-empty namespace are
            // passed in; otherwise the tag has no namespace.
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
            // Id is written first and in the same "D" form that CreateInstance parses back and
            // that monikers refer to.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
            this.WritePropertiesAsAttributes(serializationContext, element, writer);
            // Child elements are skipped once a failure is recorded, but the end element is still
            // written so the output stays well-formed XML.
            if (!serializationContext.Result.Failed) {
                base.WriteElements(serializationContext, element, writer);
            }
            writer.WriteEndElement();
        }
        
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            ArtifactElement instanceOfArtifactElement = element as ArtifactElement;
            if (!serializationContext.Result.Failed) {
                string valueFilePath = instanceOfArtifactElement.FilePath;
                // A null or empty FilePath writes no attribute; on reading, the missing attribute
                // leaves FilePath unchanged, so both values read back as that unchanged value.
                if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueFilePath)) {
                    writer.WriteAttributeString("filePath", valueFilePath);
                }
            }
        }
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
            if ((null == directory)) {
                throw new ArgumentNullException("directory");
            }
            if ((null == element)) {
                throw new ArgumentNullException("element");
            }
            ArtifactElement elementInstance = element as ArtifactElement;
            // Returns the same "D"-format Id that Write emits, so monikers written by WriteMoniker
            // match element Ids.
            return elementInstance.Id.ToString("D", CultureInfo.CurrentCulture);
        }
        
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
            if ((null == directory)) {
                throw new ArgumentNullException("directory");
            }
            if ((null == element)) {
                throw new ArgumentNullException("element");
            }
            // Monikers carry no qualifier: the bare Id alone identifies the referenced element.
            return string.Empty;
        }
    }
}
