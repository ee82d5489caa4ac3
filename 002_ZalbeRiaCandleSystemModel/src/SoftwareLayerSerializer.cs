/*
 * Reads and writes SoftwareLayer elements as XML for a modeling store, adding three string
 * attributes after those handled by the base layer serializer. Direct Read, Write and
 * CreateInstance on this class throw, and WriteMoniker only logs an error. TryCreateInstance and
 * TryCreateMonikerInstance match the reader's current element name against tables of descendant
 * classes, then hand off to the serializer registered for the matching class. Each table is built
 * once, on the first call that needs it, from the partition's domain data directory and the
 * context's serializer directory, and is then reused by this serializer instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using System.Xml;
using System.Globalization;
using DslModeling = Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
    /// <summary>
    /// Serializer for DomainClass SoftwareLayer.
    /// </summary>
    public class SoftwareLayerSerializer : AbstractLayerSerializer
    {
        #region Lookup table of derived classes

        /// <summary>
        /// The derived classes
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;

        /// <summary>
        /// The derived class monikers
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion

        /// <summary>
        /// SoftwareLayerSerializer Constructor
        /// </summary>
        public SoftwareLayerSerializer()
        {
        }

        #region DomainClassXmlSerializer Implementation

        /// <summary>
        /// The XML tag name for writing XmlElements
        /// </summary>
        public override string XmlTagName
        {
            // An empty tag name keeps any serializer that returns it out of the table built by
            // ConstructDerivedClassesLookupTable, which skips null or empty names.
            [System.Diagnostics.DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// The XML tag name for writing Monikers
        /// </summary>
        public override string MonikerTagName
        {
            // An empty moniker tag name likewise keeps a serializer out of the table built by
            // ConstructDerivedClassMonikersLookupTable.
            [System.Diagnostics.DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// The name of the attribute containing the Moniker value
        /// </summary>
        public override string MonikerAttributeName
        {
            // CreateMonikerInstance reads the Guid through this virtual property, so when it runs
            // on a derived serializer, that serializer's override picks the attribute.
            [System.Diagnostics.DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// Reading a SoftwareLayer directly is not supported.
        /// </summary>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // SoftwareLayer elements are read through the derived serializers that
            // TryCreateInstance selects, not through this method.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the properties of SoftwareLayer from the XML attributes
        /// </summary>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Base-class attributes are read first. Each block below runs only while the context
            // has not failed, so an error stops the remaining reads.
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            SoftwareLayer instance = element as SoftwareLayer;

            // Template
            if (!serializationContext.Result.Failed)
            {
                // A missing attribute (null) leaves the property unchanged. A present value is
                // unescaped and converted, and a failed conversion is logged as an ignored value
                // without changing the property.
                string value = reader.GetAttribute("template");
                if(value != null)
                {
                    string typedValue;
                    if(SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(value), out typedValue))
                    {
                        instance.Template = typedValue;
                    }
                    else
                    {
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "template", typeof(string), value);
                    }
                }
            }
            // Namespace
            if (!serializationContext.Result.Failed)
            {
                string value = reader.GetAttribute("namespace");
                if(value != null)
                {
                    string typedValue;
                    if(SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(value), out typedValue))
                    {
                        instance.Namespace = typedValue;
                    }
                    else
                    {
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "namespace", typeof(string), value);
                    }
                }
            }
            // VSProjectName
            if (!serializationContext.Result.Failed)
            {
                // XmlReader attribute lookup is case-sensitive, so the name must be spelled
                // exactly "vSProjectName", matching the name used when writing.
                string value = reader.GetAttribute("vSProjectName");
                if(value != null)
                {
                    string typedValue;
                    if(SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(value), out typedValue))
                    {
                        instance.VSProjectName = typedValue;
                    }
                    else
                    {
                        CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "vSProjectName", typeof(string), value);
                    }
                }
            }
        }

        /// <summary>
        /// Attempts to create a derived class (if any) based on the element
        /// name in the reader
        /// </summary>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Null arguments throw before the lookup table is built or the reader is inspected.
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

            ModelElement retVal = null;
            // Without an earlier failure, with the reader not at end and positioned on an element,
            // the name is looked up. Otherwise null is returned, meaning no derived class applies
            // here.
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
                string name = reader.LocalName;
                // The table is built lazily because it needs the partition's domain data directory
                // and the context's serializer directory, which are available only here.
                if (derivedClasses == null)
                {
                    ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                DomainClassInfo domainClass = null;

                // Only the local name is matched; the XML namespace is ignored. For example, a
                // reader on <someLayer> finds a descendant whose serializer's XmlTagName is
                // "someLayer" and creates that class.
                if (derivedClasses.TryGetValue(name, out domainClass) && domainClass != null)
                {
            			// CreateInstance is protected, so it is reached through a reference typed
            			// as SoftwareLayerSerializer. This depends on each descendant's serializer
            			// deriving from this class.
            			SoftwareLayerSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as SoftwareLayerSerializer;
                    retVal = serializer.CreateInstance(serializationContext, reader, partition);
                }
            }
            // Null tells the caller that the current element is not a SoftwareLayer descendant
            // known to this table.
            return retVal;
        }

        /// <summary>
        /// Creating a SoftwareLayer directly is not supported.
        /// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Derived serializers override this method to create concrete instances.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Constructs the lookup table of derived classes
        /// </summary>
        /// <param name="domainDataDirectory">The DataDirectory</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // CurrentCulture comparison is case-sensitive. Add throws ArgumentException if two
            // descendants report the same tag name.
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(SoftwareLayer.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedList = domainClass.AllDescendants;
            if (derivedList != null)
            {
                foreach (DomainClassInfo dci in derivedList)
                {
                    Type dciType = dci.ImplementationClass;
                    // Abstract descendants are skipped because no instance of them can be created.
                    // The moniker table below does not apply this filter.
                    if (!dciType.IsAbstract)
                    {
                        // Descendants that have no registered serializer are skipped.
                        DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(dci.Id);
                        if (classSerializer != null)
                        {
                            string monikerName = classSerializer.XmlTagName;
                            if (!string.IsNullOrEmpty(monikerName))
                            {
                                this.derivedClasses.Add(monikerName, dci);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create a moniker corresponding to a derived class (if any)
        /// </summary>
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

            // Same flow as TryCreateInstance, using the moniker tag table and the derived
            // serializer's CreateMonikerInstance.
            Moniker retVal = null;
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
                string name = reader.LocalName;

                if (derivedClassMonikers == null)
                {
                    // This is built separately from the element table, keyed by MonikerTagName
                    // rather than XmlTagName.
                    ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                DomainClassInfo domainClass = null;

                // The key is the local name, for example "someLayerMoniker" for a descendant whose
                // MonikerTagName is that string.
                if (derivedClassMonikers.TryGetValue(name, out domainClass) && domainClass != null)
                {
            			SoftwareLayerSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as SoftwareLayerSerializer;
                    retVal = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Creates a new moniker instance
        /// </summary>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // A null result from the attribute read is reported as a missing moniker, and null is
            // returned so reading can continue.
            string moniker = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
            if (moniker == null)
            {
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            Guid id;
            try
            {
                // Parsing and reformatting as "D" normalizes the text.
                // "{12345678-1234-1234-1234-123456789ABC}" becomes
                // "12345678-1234-1234-1234-123456789abc", matching the form CalculateQualifiedName
                // produces.
                id = new Guid(moniker);
                moniker = id.ToString("D", CultureInfo.CurrentCulture);
                // The key combines the normalized id, the relationship's domain class id,
                // SoftwareLayer's class id and the store.
                Moniker retVal = new Moniker(new MonikerKey(moniker, relDomainClassId, SoftwareLayer.DomainClassId, partition.Store), partition.Store);
                // Location, line and column are recorded on the moniker whenever the reader
                // supplies IXmlLineInfo.
                retVal.Location = serializationContext.Location;
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if (lineInfo != null)
                {
                    retVal.Line = lineInfo.LineNumber;
                    retVal.Column = lineInfo.LinePosition;
                }
                return retVal;
            }
            catch (FormatException)
            {
                // A Guid that cannot be parsed is logged as an invalid value and yields null
                // instead of propagating the exception.
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), moniker);
                return null;
            }
            catch (OverflowException)
            {
                // An overflowing value is handled the same way as a badly formatted one.
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), moniker);
                return null;
            }
        }
        /// <summary>
        /// Constructs the lookup table of moniker-based derived classes
        /// </summary>
        /// <param name="domainDataDirectory">The DataDirectory</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Unlike the element table, every descendant with a non-empty MonikerTagName is
            // included, whether abstract or not. Duplicate names make Add throw.
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(SoftwareLayer.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedList = domainClass.AllDescendants;
            if (derivedList != null)
            {
                foreach (DomainClassInfo dci in derivedList)
                {
                    DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(dci.Id);
                    if (classSerializer != null)
                    {
                        string monikerName = classSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(monikerName))
                        {
                            this.derivedClassMonikers.Add(monikerName, dci);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports that a SoftwareLayer cannot be written as a moniker
        /// </summary>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // No exception is thrown; an error is logged to the serialization context and nothing
            // is written.
            CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, typeof(SoftwareLayer).Name);
        }

        /// <summary>
        /// Writing a SoftwareLayer directly is not supported.
        /// </summary>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            // Writing goes through derived serializers; the base Write is not usable for this
            // class.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes the properties of a SoftwareLayer as XmlAttributes of the current XmlElement
        /// </summary>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
        {
            // Base attributes are written first, so they come before template, namespace and
            // vSProjectName in the output.
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            SoftwareLayer instance = element as SoftwareLayer;

            // Template
            if (!serializationContext.Result.Failed)
            {
                string property = instance.Template;
                // Null or empty Template values are omitted. On read, the property keeps whatever
                // value it had, so an empty string does not round-trip as an attribute.
                if (!serializationContext.Result.Failed && !String.IsNullOrEmpty(property))
                {
                    // XmlWriter escapes special characters in the value when writing the
                    // attribute.
                    writer.WriteAttributeString("template", property);
                }
            }
            // Namespace
            if (!serializationContext.Result.Failed)
            {
                string property = instance.Namespace;
                // Namespace follows the same rule as Template: no attribute when null or empty.
                if (!serializationContext.Result.Failed && !String.IsNullOrEmpty(property))
                {
                    writer.WriteAttributeString("namespace", property);
                }
            }
            // VSProjectName
            if (!serializationContext.Result.Failed)
            {
                string property = instance.VSProjectName;
                // Unlike the two properties above, only null is skipped. An empty VSProjectName is
                // written as vSProjectName="" and is read back as an empty string.
                if (!serializationContext.Result.Failed && property != null)
                {
                    writer.WriteAttributeString("vSProjectName", property);
                }
            }
        }

        /// <summary>
        /// Derives the unique name for element, using the element ID
        /// </summary>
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
            SoftwareLayer instance = element as SoftwareLayer;
            // The qualified name is the element's Id in "D" form. This is the same formatting
            // CreateMonikerInstance applies to parsed monikers, so both produce matching strings.
            return instance.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Override OK since SoftwareLayer is not monikerizable.
        /// </summary>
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
            // An empty qualifier means the qualified name is not scoped any further.
            return String.Empty;
        }

        #endregion
    }
}
