/*
 * Reads and writes a Scenario model element as XML, together with its UI views and its links to
 * service contracts, and reads and writes monikers that refer to a scenario by its Guid. Reading
 * starts in Read, which takes attributes through the base class and then walks the child elements
 * through ReadElements and ReadChildElements, which dispatch on the "views" and "contracts"
 * wrapper tags. TryCreateInstance and TryCreateMonikerInstance use the current tag to decide
 * whether this serializer or a descendant class's serializer builds the element or moniker. They
 * use lookup tables that are filled on first need and then kept in the instance. Writing goes
 * through Write, WriteElements and WriteChildElements in the same order. A moniker is written as
 * the element's Guid in "D" format, the form CreateMonikerInstance normalizes to when reading.
 */
namespace ZalbeRia.Candle.SystemModel
{
    /// <summary>
    /// Apart from what the base class holds, its only state is the two lookup tables below. Each is
    /// built at most once per serializer instance, the first time a tag does not match this class's
    /// own tag.
    /// </summary>
    public class ScenarioSerializer : TypeWithOperationsSerializer
    {
        /// <summary>
        /// Maps the XML tag name of each non-abstract class derived from Scenario to its class
        /// info. It stays null until TryCreateInstance first meets a tag other than "scenario".
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
        /// <summary>
        /// Maps the moniker tag names of classes derived from Scenario to their class info. It
        /// stays null until TryCreateMonikerInstance first meets a tag other than
        /// "scenarioMoniker".
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Needs no setup, because both lookup tables are filled later from the serialization
        /// context when first used.
        /// </summary>
        public ScenarioSerializer()
        {
        }

        /// <summary>
        /// Fills derivedClasses from every descendant of Scenario in the domain data directory. It
        /// leaves out abstract implementation classes, classes with no registered serializer and
        /// classes with an empty tag name. Keys compare with the current culture and are
        /// case-sensitive. Dictionary.Add throws if two descendants share a tag name.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
        {
            this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
            Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClassInfo = domainDataDirectory.GetDomainClass(Scenario.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> domainClassInfoCollection = rootDomainClassInfo.AllDescendants;
            if ((domainClassInfoCollection != null))
            {
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo in domainClassInfoCollection)
                {
                    System.Type implementationClass = domainClassInfo.ImplementationClass;
                    // Abstract classes cannot be instantiated, so they are not added. A tag naming
                    // one is then not found in TryCreateInstance, and no element is created.
                    if ((implementationClass.IsAbstract == false))
                    {
                        // A class with no serializer in the directory cannot be read from XML, so
                        // it is not added.
                        Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
                        if ((serializer != null))
                        {
                            string xmlTagName = serializer.XmlTagName;
                            if ((string.IsNullOrEmpty(xmlTagName) == false))
                            {
                                this.derivedClasses.Add(xmlTagName, domainClassInfo);
                            }
                        }
                    }
                }
            }
        } 

        /// <summary>
        /// Walks the same descendants as ConstructDerivedClassesLookupTable, but keys them by
        /// moniker tag name and has no abstract-class filter, so abstract descendants with a
        /// moniker tag are included.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
        {
            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
            Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClassInfo = domainDataDirectory.GetDomainClass(Scenario.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> domainClassInfoCollection = rootDomainClassInfo.AllDescendants;
            if ((domainClassInfoCollection != null))
            {
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo in domainClassInfoCollection)
                {
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
                    if ((serializer != null))
                    {
                        string monikerTagName = serializer.MonikerTagName;
                        if ((string.IsNullOrEmpty(monikerTagName) == false))
                        {
                            this.derivedClassMonikers.Add(monikerTagName, domainClassInfo);
                        }
                    }
                }
            }
        } 

        /// <summary>
        /// Reads one scenario element and expects the reader to sit on its start tag. Attributes
        /// are read first, while the reader is still on that start tag, and child elements follow.
        /// On return the reader has moved past the whole element, whether it was empty, read in
        /// full or stopped by a failure.
        /// </summary>
        public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
        {
            if ((serializationContext == null))
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((element == null))
            {
                throw new System.ArgumentNullException("element");
            }
            if ((reader == null))
            {
                throw new System.ArgumentNullException("reader");
            }
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            if (((serializationContext.Result.Failed == false)
                        && (reader.IsEmptyElement == false)))
            {
                // Moves onto the first child so the loop below only sees child nodes.
                Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
                while (((serializationContext.Result.Failed == false)
                            && ((reader.EOF == false)
                            && (reader.NodeType == System.Xml.XmlNodeType.Element))))
                {
                    // ReadElements consumes every child it recognizes and stops on the first one
                    // it does not.
                    this.ReadElements(serializationContext, element, reader);
                    // Any element the reader still sits on at this point was not recognized. It is
                    // reported and skipped whole, and the loop calls ReadElements again on the
                    // next sibling, so unknown elements may sit between known ones.
                    if (((serializationContext.Result.Failed == false)
                                && ((reader.EOF == false)
                                && (reader.NodeType == System.Xml.XmlNodeType.Element))))
                    {
                        CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                        Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        continue;
                    }
                }
            }
            // Skips past the end tag, or past the empty element itself, and leaves the reader on
            // the node after this scenario.
            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Reads the base class's child elements first, then this class's "views" and "contracts"
        /// groups, as long as no failure has been recorded and the reader is still on an element.
        /// </summary>
        protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
        {
            base.ReadElements(serializationContext, element, reader);
            Scenario scenario = (element as Scenario);
            if (((serializationContext.Result.Failed == false)
                        && ((reader.EOF == false)
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))
            {
                ScenarioSerializer.ReadChildElements(serializationContext, scenario, reader);
            } 
        }

        /// <summary>
        /// Loops over sibling wrappers, so "views" and "contracts" may each appear any number of
        /// times and in any order. The first other tag ends the loop and leaves the reader on it,
        /// so the caller can report it. An empty wrapper is skipped without reading anything.
        /// </summary>
        private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Scenario element, System.Xml.XmlReader reader)
        {
            while (((serializationContext.Result.Failed == false)
                        && ((reader.EOF == false)
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))
            {
                string localName;
                if (((localName = reader.LocalName) != null))
                {
                    if ((localName == "views"))
                    {
                        if ((reader.IsEmptyElement == true))
                        {
                            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                            continue;
                        }
                        // Steps inside the wrapper and reads its children. Skip then moves past
                        // the wrapper's end tag, so the loop carries on at the next sibling.
                        Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
                        ScenarioSerializer.ReadScenarioHasUIViewInstances(serializationContext, element, reader);
                        Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        continue;
                    }
                    if ((localName == "contracts"))
                    {
                        if ((reader.IsEmptyElement == true))
                        {
                            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        }
                        else
                        {
                            Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
                            ScenarioSerializer.ReadScenarioUsesContractsInstances(serializationContext, element, reader);
                            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        }
                        continue;
                    }
                    break;
                }
                break;
            }
        }

        /// <summary>
        /// Reads each child of a "views" wrapper in one of two forms. A UIView tag (short form)
        /// creates the view, adds it to the scenario's Views and lets the view's own serializer
        /// fill it. A ScenarioHasUIView tag (full form) creates the link, sets this scenario as its
        /// Scenario role player and reads the rest through the link's serializer. Any other tag is
        /// skipped without a message.
        /// </summary>
        private static void ReadScenarioHasUIViewInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Scenario element, System.Xml.XmlReader reader)
        {
            Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
            System.Type expectedType;
            while (((serializationContext.Result.Failed == false)
                        && ((reader.EOF == false)
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))
            {
                // A null result from TryCreateInstance means the tag is not a view, and the
                // relationship form is tried next.
                serializer = serializationContext.Directory.GetSerializer(UIView.DomainClassId);
                UIView child;
                if (((child = (serializer.TryCreateInstance(serializationContext, reader, element.Partition) as UIView)) != null))
                {
                    element.Views.Add(child);
                    // Looks the serializer up again by the created child's actual class, so a view
                    // of a derived type is read by its own serializer.
                    serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
                    serializer.Read(serializationContext, child, reader);
                    continue;
                }
                // The tag was not a short-form view, so it is tried as the relationship itself in
                // full form.
                expectedType = typeof(ScenarioHasUIView);
                Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = (serializationContext.Directory.GetSerializer(ScenarioHasUIView.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer);
                ScenarioHasUIView rel;
                if (((rel = (relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ScenarioHasUIView)) != null))
                {
                    // A link of exactly the base relationship type is written in short form by
                    // WriteChildElements, so finding it in full form produces a message. Reading
                    // still goes on and the link is kept.
                    if (( rel.GetType() == expectedType))
                    {
                        CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ScenarioHasUIView));
                    }
                    Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(rel, ScenarioHasUIView.ScenarioDomainRoleId, element);
                    serializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
                    serializer.Read(serializationContext, rel, reader);
                    continue;
                }
                // Neither form matched, so the element is skipped with no message.
                Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                continue;
            }
        }

        /// <summary>
        /// Reads each child of a "contracts" wrapper. A full-form ScenarioUsesContracts element
        /// creates the link, with this scenario as its Scenario role player, and reads the link's
        /// content. A bare ServiceContract moniker is still accepted: after a message, a link is
        /// created whose Service role is that unresolved moniker, and the element is skipped. Any
        /// other tag is skipped without a message.
        /// </summary>
        private static void ReadScenarioUsesContractsInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Scenario element, System.Xml.XmlReader reader)
        {
            Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
            while (((serializationContext.Result.Failed == false)
                        && ((reader.EOF == false)
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))
            {
                serializer = serializationContext.Directory.GetSerializer(ScenarioUsesContracts.DomainClassId);
                ScenarioUsesContracts rel;
                if (((rel = (serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ScenarioUsesContracts)) != null))
                {
                    Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(rel, ScenarioUsesContracts.ScenarioDomainRoleId, element);
                    serializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
                    serializer.Read(serializationContext, rel, reader);
                    continue;
                }
                // Falls back to the short form, which is a moniker referring to a ServiceContract,
                // built by the contract class's serializer.
                serializer = serializationContext.Directory.GetSerializer(ServiceContract.DomainClassId);
                Microsoft.VisualStudio.Modeling.Moniker refMoniker;
                if (((refMoniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, ScenarioUsesContracts.DomainClassId, element.Partition)) != null))
                {
                    CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(ScenarioUsesContracts));
                    // The new link is not kept in a variable. It is created in element.Partition
                    // with this scenario in one role and the moniker in the service role.
                    new ScenarioUsesContracts(element.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment(ScenarioUsesContracts.ScenarioDomainRoleId, element), new Microsoft.VisualStudio.Modeling.RoleAssignment(ScenarioUsesContracts.ServiceDomainRoleId, refMoniker));
                    Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                    continue;
                }
                Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                continue;
            }
        }

        /// <summary>
        /// Creates a Scenario, or an instance of a derived class, from the current start tag. It
        /// returns null when a failure is already recorded, when the reader is not on an element,
        /// or when the tag names neither Scenario nor a known descendant. Callers treat null as a
        /// signal to try another reading of the same tag. Only the instance is made here, and its
        /// attributes and children are read later through Read.
        /// </summary>
        public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
        {
            if ((serializationContext == null))
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((reader == null))
            {
                throw new System.ArgumentNullException("reader");
            }
            if ((partition == null))
            {
                throw new System.ArgumentNullException("partition");
            }
            Microsoft.VisualStudio.Modeling.ModelElement element = null;
            if (((serializationContext.Result.Failed == false)
                        && ((reader.EOF == false)
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))
            {
                string localName = reader.LocalName;
                // The comparison uses the current culture and is case-sensitive, so "Scenario"
                // does not match "scenario" and falls through to the derived-class table.
                if ((string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0))
                {
                    element = this.CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // The table is built only on the first unmatched tag and then reused for every
                    // later call on this serializer instance.
                    if ((this.derivedClasses == null))
                    {
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
                    if (((this.derivedClasses.TryGetValue(localName, out domainClassInfo) == true)
                                && (domainClassInfo != null)))
                    {
                        // Hands the tag to the derived class's serializer, cast as a
                        // ScenarioSerializer, which lets this code call its protected
                        // CreateInstance.
                        ScenarioSerializer serializer = (serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ScenarioSerializer);
                        element = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Builds a Scenario whose element Id comes from the "Id" attribute. A missing attribute
        /// gets a fresh Guid and a MissingId message, so the element still loads, but under a new
        /// identity that no moniker written before can match. Text that does not parse as a Guid
        /// produces an InvalidPropertyValue message and a null result.
        /// </summary>
        protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
        {
            string attributeString = reader.GetAttribute("Id");
            System.Guid id;
            try
            {
                if ((attributeString == null))
                {
                    id = System.Guid.NewGuid();
                    CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
                }
                else
                {
                    id = new System.Guid(attributeString);
                }
                return new Scenario(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
            }
            catch (System.ArgumentNullException )
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeString);
            }
            catch (System.FormatException )
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeString);
            }
            catch (System.OverflowException )
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeString);
            }
            return null;
        }

        /// <summary>
        /// Dispatches like TryCreateInstance, but for reference tags. "scenarioMoniker" is handled
        /// here, a derived class's moniker tag goes to that class's serializer, and any other tag,
        /// a recorded failure or a non-element node gives null.
        /// </summary>
        public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
        {
            if ((serializationContext == null))
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((reader == null))
            {
                throw new System.ArgumentNullException("reader");
            }
            if ((sourceRolePlayer == null))
            {
                throw new System.ArgumentNullException("sourceRolePlayer");
            }
            if ((partition == null))
            {
                throw new System.ArgumentNullException("partition");
            }
            Microsoft.VisualStudio.Modeling.Moniker moniker = null;
            if (((serializationContext.Result.Failed == false)
                        && ((reader.EOF == false)
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))
            {
                string localName = reader.LocalName;
                if ((string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0))
                {
                    moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Built once, on the first moniker tag that is not this class's own, and
                    // reused afterwards.
                    if ((this.derivedClassMonikers == null))
                    {
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
                    if (((this.derivedClassMonikers.TryGetValue(localName, out domainClassInfo) == true)
                                && (domainClassInfo != null)))
                    {
                        ScenarioSerializer serializer = (serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ScenarioSerializer);
                        moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return moniker;
        }

        /// <summary>
        /// Turns the "Id" attribute of a moniker tag into an unresolved Moniker. Its key is made of
        /// the Guid text, the relationship class, the Scenario class and the store. The Guid is
        /// parsed and rewritten in "D" form, so a braced or unhyphenated Guid in the file gives the
        /// same key text that CalculateQualifiedName produces for the target element.
        /// </summary>
        protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
        {
            string qualifiedName = Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
            // A missing attribute yields null along with a MissingMoniker message.
            if ((qualifiedName == null))
            {
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }
            try
            {
                System.Guid monikerGuid = new System.Guid(qualifiedName);
                qualifiedName = monikerGuid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
                Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(qualifiedName, relDomainClassId, Scenario.DomainClassId, partition.Store), partition.Store);
                moniker.Location = serializationContext.Location;
                // Line and column are recorded on the moniker only when the reader can report
                // positions through IXmlLineInfo. Otherwise they are left unset.
                System.Xml.IXmlLineInfo lineInfo = (reader as System.Xml.IXmlLineInfo);
                if ((lineInfo != null))
                {
                    moniker.Line = lineInfo.LineNumber;
                    moniker.Column = lineInfo.LinePosition;
                }
                return moniker;
            }
            catch (System.FormatException )
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), qualifiedName);
            }
            catch (System.OverflowException )
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), qualifiedName);
            }
            return null;
        }

        /// <summary>
        /// Writes one scenario element in this order: the start tag, an optional dslVersion, the Id
        /// in "D" form, the base attributes, then the child elements unless a failure has been
        /// recorded. The end tag is written even after a failure, so the open element is always
        /// closed.
        /// </summary>
        public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
        {
            if ((serializationContext == null))
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((element == null))
            {
                throw new System.ArgumentNullException("element");
            }
            if ((writer == null))
            {
                throw new System.ArgumentNullException("writer");
            }
            // The namespace is passed only when rootElementSettings supplies a non-empty one.
            // Otherwise the tag is written with no namespace argument.
            if (((rootElementSettings != null)
                        && (string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace) == false)))
            {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }
            if (((rootElementSettings != null)
                        && (rootElementSettings.Version != null)))
            {
                // Version.ToString(4) writes all four parts of the version, for example 1.0.0.0.
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            }
            // CreateInstance reads this attribute back as the element's identity, and WriteMoniker
            // writes the same Guid text.
            writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            // Child elements are not written once writing the attributes has recorded a failure.
            if ((serializationContext.Result.Failed == false))
            {
                this.WriteElements(serializationContext, element, writer);
            }
            writer.WriteEndElement();
        }

        protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
        {
            base.WriteElements(serializationContext, element, writer);
            Scenario scenario = (element as Scenario);
            if ((serializationContext.Result.Failed == false))
            {
                ScenarioSerializer.WriteChildElements(serializationContext, scenario, writer);
            }
        }

        /// <summary>
        /// Writes the "views" group, then the "contracts" group. Each wrapper is written only when
        /// it has at least one link, so an empty collection leaves no tag behind. Both loops stop
        /// early once a failure is recorded.
        /// </summary>
        private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Scenario element, System.Xml.XmlWriter writer)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<ScenarioHasUIView> viewElementLinks = ScenarioHasUIView.GetLinksToViews(element);
            Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
            if (((serializationContext.Result.Failed == false)
                        && (viewElementLinks.Count > 0)))
            {
                writer.WriteStartElement("views");
                System.Type expectedType = typeof(ScenarioHasUIView);
                foreach (ScenarioHasUIView elementLink in viewElementLinks)
                {
                    if ((serializationContext.Result.Failed == true))
                    {
                        break;
                    }
                    // A link whose class derives from ScenarioHasUIView is written in full form
                    // through its own serializer. A plain link is written in short form as just
                    // the view element, which ReadScenarioHasUIViewInstances turns back into a
                    // link by adding the view to Views.
                    if (( elementLink.GetType() != expectedType))
                    {
                        serializer = serializationContext.Directory.GetSerializer(elementLink.GetDomainClass().Id);
                        serializer.Write(serializationContext, elementLink, writer);
                        continue;
                    }
                    Microsoft.VisualStudio.Modeling.ModelElement view = elementLink.View;
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer viewSerializer = serializationContext.Directory.GetSerializer(view.GetDomainClass().Id);
                    viewSerializer.Write(serializationContext, view, writer);
                }
                writer.WriteEndElement();
            }
            System.Collections.ObjectModel.ReadOnlyCollection<ScenarioUsesContracts> contracts = ScenarioUsesContracts.GetLinksToContracts(element);
            if (((serializationContext.Result.Failed == false)
                        && (contracts.Count > 0)))
            {
                writer.WriteStartElement("contracts");
                foreach (ScenarioUsesContracts relationship in contracts)
                {
                    if ((serializationContext.Result.Failed == true))
                    {
                        break;
                    }
                    // Contract links are always written in full form through the serializer of the
                    // link's own class. The reader sends a message when it finds the short moniker
                    // form instead.
                    serializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
                    serializer.Write(serializationContext, relationship, writer);
                }
                writer.WriteEndElement();
            } 
        }

        /// <summary>
        /// The qualified name is just the element's Guid in "D" form. WriteMoniker writes this same
        /// text, and CreateMonikerInstance normalizes to it when reading.
        /// </summary>
        public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
        {
            if ((directory == null))
            {
                throw new System.ArgumentNullException("directory");
            }
            if ((element == null))
            {
                throw new System.ArgumentNullException("element");
            }
            Scenario tElement = (element as Scenario);
            return tElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Writes a reference to the scenario as an empty scenarioMoniker element whose Id
        /// attribute holds the Guid. sourceRolePlayer and relSerializer are only checked for null
        /// and do not affect the output.
        /// </summary>
        public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
        {
            if ((serializationContext == null))
            {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((element == null))
            {
                throw new System.ArgumentNullException("element");
            }
            if ((writer == null))
            {
                throw new System.ArgumentNullException("writer");
            }
            if ((sourceRolePlayer == null))
            {
                throw new System.ArgumentNullException("sourceRolePlayer");
            }
            if ((relSerializer == null))
            {
                throw new System.ArgumentNullException("relSerializer");
            }
            string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(this.MonikerTagName);
            writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns an empty qualifier, so the Guid from CalculateQualifiedName alone makes up the
        /// reference.
        /// </summary>
        public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
        {
            if ((directory == null))
            {
                throw new System.ArgumentNullException("directory");
            }
            if ((element == null))
            {
                throw new System.ArgumentNullException("element");
            }
            return string.Empty;
        }

        /// <summary>
        /// Used both to write the element and to recognize it in TryCreateInstance, so a different
        /// value here would stop files written with the old tag from being read.
        /// </summary>
        public override string XmlTagName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return "scenario";
            }
        }

        /// <summary>
        /// Matched by TryCreateMonikerInstance and written by WriteMoniker.
        /// </summary>
        public override string MonikerTagName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return "scenarioMoniker";
            }
        }

        /// <summary>
        /// Monikers carry the Guid under the same attribute name, "Id", as the scenario element
        /// itself.
        /// </summary>
        public override string MonikerAttributeName
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return "Id";
            }
        }
    }
}
