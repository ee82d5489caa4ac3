using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
    /// <summary>
    /// 	Xml serializer for Component.  This serializer supports dynamic serialization of
    /// 	any domain classes derived from the root class.  To do this, the serializer reads
    /// 	the class name from the xml element name as appropriate and defers serializating
    /// 	to the best matching derived class.  
    /// 	
    /// 	
    /// </summary>
    public class ComponentSerializer : CandleElementSerializer
    {
        // -----------------
        //   Fields
        // -----------------		
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        // -----------------
        //   Properties
        // -----------------
        /// <summary>
        /// 	Gets the XML element tag name for the serialized class. 
        /// 	Since this class supports dynamic serialization, subclasses
        /// 	are expected to by serialized.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get
            {
                // The empty tag keeps this serializer out of the lookup tables, which skip empty
                // names. Only derived serializers with their own tag are ever matched by element
                // name.
                return string.Empty;
            }
        }

        /// <summary>
        /// 	Gets the XML element tag name for the moniker type. 
        /// 	Since this class supports dynamic serialization, subclasses
        /// 	are expected to by serialized.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                // Empty for the same reason as XmlTagName, so only derived serializers register
                // moniker tags.
                return string.Empty;
            }
        }

        /// <summary>
        /// 	Gets the XML attribute name for the UUID of the moniker in the ModelRoot.
        /// 	Override for custom moniker attribute names.  Not all serializers support
        /// 	writing out the model element as a moniker, but most support reading it.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                // Empty here, so moniker reading in this class relies on a derived serializer
                // overriding this name.
                return string.Empty;
            }
        }

        // -----------------
        //   Methods
        // -----------------
        /// <summary>
        /// 	Read the element method is not supported to support inheritance.
        /// 	You can only use Read to deserialize the root element of the file.
        /// 	All other serializers are accessed through a directory because
        /// 	they can vary at runtime.  So no single serializer can be used
        /// 	to do the deserialization.  ElementDirectory.FindSerializer should
        /// 	be used instead.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance to deserialize into.</param>
        /// <param name="reader">Xml representation of the content.</param>
        [CLSCompliant(false)]
        public override void Read(
            SerializationContext serializationContext,
            ModelElement element,
            XmlReader reader)
        {
            // Always throws. Elements are created through TryCreateInstance, which hands each one
            // to the serializer of its concrete class.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 	Read in attributes from the attributes of the xml element.  This method
        /// 	performs the same functions the Read method on Visual Studio 2005.
        /// 	Override this method to perform additional reads of property values.
        /// 	Subclasses that override this method should always call the base class
        /// 	implementation as the first call into the method.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element instance to deserialize into.</param>
        /// <param name="reader">Xml representation of the content.</param>
        [CLSCompliant(false)]
        protected override void ReadPropertiesFromAttributes(
            SerializationContext serializationContext,
            ModelElement element,
            XmlReader reader)
        {
            // Base attributes are read first, and the namespace is read only if that step has not
            // failed the context.
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            Component instance = element as Component;

            if (!serializationContext.Result.Failed)
            {
                string namespaceString = reader.GetAttribute("namespace");

                // A missing namespace attribute leaves Namespace unchanged. A value that cannot be
                // converted is reported as ignored and does not fail the read.
                if (namespaceString != null)
                {
                    string namespaceValue;

                    if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(namespaceString), out namespaceValue))
                    {
                        instance.Namespace = namespaceValue;
                    }
                    else
                    {
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "namespace", typeof(string), namespaceString);
                    }
                }
            }
        }


        /// <summary>
        /// 	Try to create an instance of a model element of the correct type
        /// 	using the reader.  Returns null if the reader represents an element
        /// 	that rejects the reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml representation of the content.</param>
        /// <param name="partition">Partition to create in.</param>
        [CLSCompliant(false)]
        public override ModelElement TryCreateInstance(
            SerializationContext serializationContext,
            XmlReader reader,
            Partition partition)
        {
            // Arguments are checked before the Failed test, so a null argument throws even after
            // an earlier failure.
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

            ModelElement element = null;

            // Returns null without throwing if the context has already failed, the reader is at
            // its end, or the reader is not on an element start.
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
                string xmlTagName = reader.LocalName;

                // The table is built on first use and then cached for the life of this serializer
                // instance.
                if (derivedClasses == null)
                {
                    ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                DomainClassInfo domainClassInfo = null;

                // An unknown tag yields null, so the caller can try other serializers.
                if (derivedClasses.TryGetValue(xmlTagName, out domainClassInfo) && domainClassInfo != null)
                {
                    // Dispatches to the concrete class's serializer. That serializer must override
                    // CreateInstance, because the version here throws.
                    ComponentSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ComponentSerializer;

                    element = serializer.CreateInstance(serializationContext, reader, partition);
                }
            }

            return element;
        }

        /// <summary>
        /// 	Dynamically create an instance of the element. Subclasses
        ///		are expected to override this method.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml representation of the content.</param>
        /// <param name="partition">Partition to create in.</param>
        [CLSCompliant(false)]
        protected override ModelElement CreateInstance(
            SerializationContext serializationContext,
            XmlReader reader,
            Partition partition)
        {
            // Always throws. Instances are created only by derived serializers reached through
            // TryCreateInstance.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps each XML tag name to a concrete descendant of Component that can be created from
        /// it.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(
            SerializationContext serializationContext,
            DomainDataDirectory domainDataDirectory)
        {
            // Tag lookup is case-sensitive and uses the current culture's comparison rules.
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(Component.DomainClassId);

            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;

            if (descendants != null)
            {
                foreach (DomainClassInfo descendant in descendants)
                {
                    Type implementationClass = descendant.ImplementationClass;

                    // Abstract descendants are skipped because they cannot be instantiated. The
                    // moniker table does not apply this filter.
                    if (!implementationClass.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);

                        if (serializer != null)
                        {
                            string xmlTagName = serializer.XmlTagName;

                            // Serializers that return an empty tag, as this class does, are left
                            // out.
                            if (!string.IsNullOrEmpty(xmlTagName))
                            {
                                // Dictionary.Add throws ArgumentException if two descendants
                                // report the same tag name.
                                derivedClasses.Add(xmlTagName, descendant);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 	Try to create an instance of a moniker of the correct type
        /// 	using the reader.  Returns null if the reader represents an moniker
        /// 	that rejects the reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml representation of the content.</param>
        /// <param name="sourceRolePlayer">Source role player of relationship being read.</param> 
        /// <param name="relDomainClassId">Relationship being read.</param>
        /// <param name="partition">Partition to create in.</param>
        [CLSCompliant(false)]
        public override Moniker TryCreateMonikerInstance(
            SerializationContext serializationContext,
            XmlReader reader,
            ModelElement sourceRolePlayer,
            Guid relDomainClassId,
            Partition partition)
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

            Moniker moniker = null;

            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
                string monikerTagName = reader.LocalName;

                if (derivedClassMonikers == null)
                {
                    ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                DomainClassInfo domainClassInfo = null;

                // An unknown moniker tag yields null rather than an error.
                if (derivedClassMonikers.TryGetValue(monikerTagName, out domainClassInfo) && domainClassInfo != null)
                {
                    // The concrete serializer found here must override CreateMonikerInstance or
                    // supply MonikerAttributeName, because this class's attribute name is empty.
                    ComponentSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ComponentSerializer;

                    moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
            }

            return moniker;
        }

        /// <summary>
        /// 	Dynamically create an instance of the moniker. Subclasses
        ///		are expected to override this method.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Xml representation of the content.</param> 
        /// <param name="sourceRolePlayer">Source role player of relationship being read.</param>
        /// <param name="relDomainClassId">Relationship being read.</param>
        /// <param name="partition">Partition to create in.</param>
        [CLSCompliant(false)]
        protected override Moniker CreateMonikerInstance(
            SerializationContext serializationContext,
            XmlReader reader,
            ModelElement sourceRolePlayer,
            Guid relDomainClassId,
            Partition partition)
        {
            string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
            // A missing moniker attribute is reported through MissingMoniker, and the method
            // returns null instead of throwing.
            if (monikerString == null)
            {
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }

            Moniker moniker = null;

            try
            {
                // The Guid constructor accepts several layouts. Normalizing gives one key per
                // element; for example, "{ABCDEF01-2345-6789-ABCD-EF0123456789}" becomes
                // "abcdef01-2345-6789-abcd-ef0123456789".
                Guid monikerGuid = new Guid(monikerString);

                // Make the moniker string normalized.
                monikerString = monikerGuid.ToString("D", CultureInfo.CurrentCulture);

                // The key carries Component's class id, whichever derived serializer reached this
                // code.
                moniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, Component.DomainClassId, partition.Store), partition.Store);
                moniker.Location = serializationContext.Location;
                // Line and column are recorded only when the reader exposes IXmlLineInfo, so
                // messages about this moniker can point at its position in the file.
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
                // A malformed GUID is reported as an invalid value, and null is returned instead
                // of throwing.
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
                return null;
            }
            catch (OverflowException)
            {
                // Handled the same way as a format error.
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
                return null;
            }
        }

        private void ConstructDerivedClassMonikersLookupTable(
            SerializationContext serializationContext,
            DomainDataDirectory domainDataDirectory)
        {
            // Unlike the element table, abstract descendants are included, because a moniker only
            // refers to an element and does not create one.
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(Component.DomainClassId);

            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;

            if (descendants != null)
            {
                foreach (DomainClassInfo descendant in descendants)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);

                    if (serializer != null)
                    {
                        string monikerTagName = serializer.MonikerTagName;

                        if (!string.IsNullOrEmpty(monikerTagName))
                        {
                            // Dictionary.Add throws ArgumentException if two descendants share a
                            // moniker tag name.
                            derivedClassMonikers.Add(monikerTagName, descendant);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 	Moniker serialization is not supported for this class.  A model element
        /// 	level element cannot be serialized as a moniker because the user has
        /// 	no way to control the moniker value that is serialized.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Root of the content to write from.</param>
        /// <param name="writer">Open XmlWriter for the content.</param>
        /// <param name="sourceRolePlayer">Source role player of relationship being written.</param>
        /// <param name="relSerializer">The serializer instance for the relationship being written.</param>
        [CLSCompliant(false)]
        public override void WriteMoniker(
            SerializationContext serializationContext,
            ModelElement element,
            XmlWriter writer,
            ModelElement sourceRolePlayer,
            DomainRelationshipXmlSerializer relSerializer)
        {
            // Only reports that the element cannot be written as a moniker; nothing is written to
            // the writer.
            CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Component");
        }

        /// <summary>
        /// 	Write out the element.  This method is not supported.  
        /// 	You should call Store.ElementDirectory.FindSerializer 
        /// 	to get the most derived object and call the Write method
        /// 	directly on that instance of the serializer.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Root of the content to write from.</param>
        /// <param name="writer">Open XmlWriter for the content.</param>
        /// <param name="rootElementSettings">Stores per file settings for the root 
		///     elements such as Diagram or ProxyRootElement.</param>
        [CLSCompliant(false)]
        public override void Write(
            SerializationContext serializationContext,
            ModelElement element,
            XmlWriter writer,
            RootElementSettings rootElementSettings)
        {
            // Always throws. Writing must go through the serializer of the element's most derived
            // class.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 	Write out the element as data attributes for optimization purposes.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Root of the content to write from.</param>
        /// <param name="writer">Open XmlWriter for the content.</param>
        [CLSCompliant(false)]
        protected override void WritePropertiesAsAttributes(
            SerializationContext serializationContext,
            ModelElement element,
            XmlWriter writer)
        {
            // Base attributes are written first, and the namespace is added only if that step has
            // not failed the context.
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            Component instance = element as Component;

            if (!serializationContext.Result.Failed)
            {
                string namespaceString = instance.Namespace;

                // Null and empty namespaces are both omitted, so on reading back Namespace keeps
                // its default value.
                if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(namespaceString))
                {
                    writer.WriteAttributeString("namespace", namespaceString);
                }
            }
        }

        /// <summary>
        /// 	Return a qualified name for this element for the uri.
        /// </summary>
        /// <param name="directory">XmlSerializer directory for schema.</param>
        /// <param name="element">Element to calculate qualified name from.</param>
        [CLSCompliant(false)]
        public override string CalculateQualifiedName(
            DomainXmlSerializerDirectory directory, ModelElement element)
        {
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // With no name to use, the element's Id in "D" format serves as the qualified name,
            // for example "abcdef01-2345-6789-abcd-ef0123456789".
            Component instance = element as Component;

            // The Model Element does not have a name.
            return instance.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 	Return a qualifier for the specified element that can be used as part of a
        ///		moniker value, if one exists for the type. null is returned if this serializer
        ///		does not support monikers. The qualifier can be an empty string.
        ///		Only external references to the element require qualifiers. 
        ///		The element should belong to a partition that is an abstraction partition.
        /// </summary>
        /// <param name="directory">XmlSerializer directory for schema.</param>
        /// <param name="element">Element to calculate qualified name from.</param>
        [CLSCompliant(false)]
        public override string GetMonikerQualifier(
            DomainXmlSerializerDirectory directory, ModelElement element)
        {
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Returns an empty qualifier rather than null, which marks monikers as supported but
            // needing no qualifier.
            return string.Empty;
        }
    }
}
