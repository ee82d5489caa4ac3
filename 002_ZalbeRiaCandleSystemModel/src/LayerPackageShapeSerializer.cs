using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Defines the base class for serializing LayerPackageShapes instances.
	/// </summary>
	public abstract class LayerPackageShapeSerializerBase : NodeShapeSerializer
	{
        #region Constructors
		/// <summary>
		/// Default protected constructor.
		/// </summary>
		protected LayerPackageShapeSerializerBase()
		{
		}
        #endregion // Constructors
        #region Properties
		/// <summary>
		/// Gets the value used for the XML tag of LayerPackageShape elements.
		/// </summary>
		/// <returns>LayerPackageShape element tag name.</returns>
        public override string XmlTagName { [DebuggerStepThrough()] get { return "layerPackageShape"; } }

		/// <summary>
		/// Gets the value used for the XML tag of LayerPackageShape monikers.
		/// </summary>
		/// <returns>Moniker element tag name.</returns>
        public override string MonikerTagName { [DebuggerStepThrough()] get { return "layerPackageShapeMoniker"; } }

		/// <summary>
		/// Gets the value used for the XML tag of LayerPackageShape monikers.
		/// </summary>
		/// <returns>Moniker element attribute name.</returns>
        public override string MonikerAttributeName { [DebuggerStepThrough()] get { return "Id"; } }
        #endregion // Properties
		/// <summary>
		/// Reads the content of the XmlReader instance into the specified Store, that will represent a new instance of the LayerPackageShape.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="element">A new instance of the root element that the content from the current XmlReader will be loaded into.</param>
		/// <param name="reader">The xml reader from which the content of the LayerPackageShape instance will be read.</param>
		/// <remarks>When this method gets called, the position of the reader will be just before the LayerPackageShape start tag.</remarks>
		/// <exception cref="ArgumentNullException">serializationContext is null -or- element is null -or- reader is null.</exception>
		public override void Read( SerializationContext serializationContext, ModelElement element, XmlReader reader )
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

			// Here we are expecting the reader to be positioned
			// just before the LayerPackageShape element start.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// An empty element such as a self-closing tag has no children, so the child loop is
			// skipped and only the final Skip runs.
			if (!(serializationContext.Result.Failed) && !reader.IsEmptyElement)
			{
				// Moves the reader from the start tag to its first child node, so the loop below
				// sees child elements rather than the parent tag.
				SerializationUtilities.SkipToFirstChild(reader);

				// The loop stops as soon as any read reports failure, so one bad child ends the
				// reading of this shape.
				while (!(serializationContext.Result.Failed))
				{
					// A non-element node here, such as the parent's end tag, means there are no
					// more children to read.
					if (reader.EOF || reader.NodeType != XmlNodeType.Element)
					{
						break;
					}
					ReadElements(serializationContext, element, reader);

					// If ReadRoles or ReadProperties has failed or
					// if the underlying XmlReader is not positioned on an XmlElement anymore,
					// we exit out the loop. Otherwise, we try to consume all the Element nodes
					// that cannot be consumed due to human error or use of a new schema version, i.e.,
					// unrecognized role payloads, properties, or unrecognized elements after all the properties
					// and child roles are deserialized.
					if (!(serializationContext.Result.Failed) && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Whatever ReadElements left on an element start is not recognised; it is
						// reported and skipped so that the elements after it can still be read.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
					else
					{
						break;
					}
				}
			}
			
			// Consumes the rest of this shape's element, including its end tag, so the caller
			// resumes at the next sibling whether reading succeeded, failed or found an empty
			// element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Attempts to create a new LayerPackageShape instance in the store based on the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="reader">The XmlReader to read element content from.</param>
		/// <param name="partition">The target partition where the element will be created.</param>
		/// <returns>If succeed, this method returns a new instance of LayerPackageShape. Otherwise, null.</returns>
		/// <exception cref="ArgumentNullException">serializationContext is null -or- reader is null -or- partition is null.</exception>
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

			ModelElement newInstance = null;
			// Returns null without reading if an earlier step failed or the reader is not on an
			// element, so callers can try other serializers.
			if (!(serializationContext.Result.Failed) && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The tag match is case-sensitive under the current culture; "LayerPackageShape"
				// would not match "layerPackageShape".
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
	                newInstance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
                    // The derived-tag table is built lazily, once per serializer instance, on the
                    // first tag that is not this class's own.
                    if (derivedClasses == null)
                    {
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo derivedClass = null;
                    // A tag that is neither this class's nor a registered descendant's leaves
                    // newInstance null.
                    if (derivedClasses.TryGetValue(localName, out derivedClass))
                    {
                        if (null != derivedClass)
                        {
                            // The cast assumes every descendant's serializer derives from
                            // LayerPackageShapeSerializerBase.
                            LayerPackageShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as LayerPackageShapeSerializerBase;
                            newInstance = serializer.CreateInstance(serializationContext, reader, partition);
                        }
                    }
				}
			}
			return newInstance;
		}
        /// <summary>
        /// Class specific implementation of element instance creation.
        /// </summary>
        /// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
        /// <param name="reader">The XmlReader to read element content from.</param>
        /// <param name="partition">The target partition where the element will be created.</param>
        /// <returns>If succeed, this method returns a new instance of LayerPackageShape. Otherwise, null.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // A missing Id gets a new Guid and a warning; a malformed Id is reported and yields
            // null instead of a shape.
            string attr = reader.GetAttribute("Id");
            try
            {
                Guid id;
                if (null == attr)
                {
                    id = Guid.NewGuid();
                    CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
                }
                else
                {
                    // The Guid constructor throws FormatException on malformed text; each
                    // exception caught below is reported as an invalid Id value.
                    id = new Guid(attr);
                }
                return new LayerPackageShape(partition,
                        new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
            }
            catch (ArgumentNullException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attr);
            }
            catch (System.FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attr);
            }
            catch (System.OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attr);
            }
            // Reached only after an exception was caught and reported.
            return null; // return null for failure
        }// CreateInstance

        #region DerivedClasses
        /// <summary>
        /// Maps the XML tag of each concrete descendant of LayerPackageShape to its class info.
        /// Abstract classes are left out because they cannot be created.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(LayerPackageShapeBase.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
            if (null != allDescendants)
            {
                foreach(DomainClassInfo derivedClassInfo in allDescendants)
                {
                    Type derivedClass = derivedClassInfo.ImplementationClass;
                    if (!derivedClass.IsAbstract)
                    {
                        DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
                        if (null != derivedSerializer)
            	        {
                            string xmlTagName = derivedSerializer.XmlTagName;
                            if (!string.IsNullOrEmpty(xmlTagName))
                            {
                                // Add throws if two descendants share a tag name, so tag names
                                // must be unique among descendants.
                                this.derivedClasses.Add(xmlTagName, derivedClassInfo);
                            }
            	        }
                    }
                }
            }
        }
        private Dictionary<string, DomainClassInfo> derivedClasses;
        #endregion //DerivedClasses

        #region DerivedClassMonikers
        /// <summary>
        /// Maps moniker tags to descendant classes. Unlike the element table, abstract classes are
        /// included, because a reference only names an element and does not create one.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(LayerPackageShapeBase.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
            if (null != allDescendants)
            {
                foreach (DomainClassInfo derivedClassInfo in allDescendants)
                {
                    DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
                    if (null != derivedSerializer)
                    {
                        string xmlTagName = derivedSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(xmlTagName))
                        {
                            this.derivedClassMonikers.Add(xmlTagName, derivedClassInfo);
                        }
                    }
                }
            }
        }
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion // DerivedClassMonikers

		/// <summary>
		/// Attempts to create a new LayerPackageShapeMoniker instance in the store based on the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="reader">The XmlReader to read element content from.</param>
		/// <param name="sourceRolePlayer">Reference to the first RolePlayer instance</param>
		/// <param name="relDomainClassId">The id of the relationship</param>
		/// <param name="partition">The target partition where the element will be created.</param>
		/// <returns>If succeed, this method returns a new instance of LayerPackageShapeMoniker. Otherwise, null.</returns>
		/// <exception cref="ArgumentNullException">serializationContext is null -or- reader is null -or- sourceRolePlayer is null.</exception>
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

			Moniker newInstance = null;
			// Returns null without reading if an earlier step failed or the reader is not on an
			// element.
			if (serializationContext.Result.Failed == false && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    newInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Built lazily on the first moniker tag that differs from this class's own.
                    if (derivedClassMonikers == null)
                    {
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo derivedClass = null;
                    if (derivedClassMonikers.TryGetValue(localName, out derivedClass))
                    {
                        if (null != derivedClass)
                        {
                            LayerPackageShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as LayerPackageShapeSerializerBase;
                            newInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                        }
                    }
                }
            }
			return newInstance;
		}

		/// <summary>
		/// Class specific implementation for verifying the XmlReader position and for creating a LayerPackageShapeMoniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="reader">The XmlReader to read element content from.</param>
		/// <param name="sourceRolePlayer">Reference to the first RolePlayer instance</param>
		/// <param name="relDomainClassId">The id of the relationship</param>
		/// <param name="partition">The target partition where the element will be created.</param>
		/// <returns>If succeed, this method returns a new instance of LayerPackageShapeMoniker. Otherwise, null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute gives null and is reported; no moniker is created.
			string currentMoniker = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (currentMoniker == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
                // Normalises the Id to the "D" form, for example "{…}" or the bare 32-digit form
                // both become the hyphenated 36-character form, so monikers match the Ids written
                // by Write.
                Guid monikerId = new Guid(currentMoniker);
                currentMoniker = monikerId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				MonikerKey monikerKey = new MonikerKey(currentMoniker, relDomainClassId, LayerPackageShapeBase.DomainClassId, partition.Store);
				Moniker newMoniker = new Moniker(monikerKey, partition.Store);
				// The file location, line and column are kept on the moniker so that an unresolved
				// reference can be reported at its place in the file.
				newMoniker.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					newMoniker.Line = xmlLineInfo.LineNumber;
					newMoniker.Column = xmlLineInfo.LinePosition;
				}
				return newMoniker;
			}
			catch (FormatException)
			{
				// Reports the text that failed to parse; currentMoniker is reassigned only after a
				// successful parse.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), currentMoniker);
				return null;
			}
			catch(OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), currentMoniker);
				return null;
			}

		}

		/// <summary>
		/// Writes the content of the specified LayerPackageShape instance to the specified XmlWriter instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="element">The element that will be serialized.</param>
		/// <param name="writer">The target xml writer.</param>
		/// <param name="sourceRolePlayer">Reference to the first RolePlayer instance</param>
		/// <param name="relSerializer">The relationship serializer that is writing the moniker.</param>
		/// <exception cref="ArgumentNullException">serializationContext is null -or- element is null -or- writer is null -or- sourceRolePlayer is null - or - relSerializer is null.</exception>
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
				throw new ArgumentNullException("sourceRolePlayer") ;
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}



			// The reference is written with the same "D"-formatted Id that Write emits, so
			// CreateMonikerInstance can resolve it on reload.
			string id = CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, id);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the content of the specified LayerPackageShape instance to the specified XmlWriter instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="element">The element that will be serialized.</param>
		/// <param name="writer">The target xml writer.</param>
		/// <param name="rootElementSettings">The settings that will be set on the root element.</param>
		/// <exception cref="ArgumentNullException">serializationContext is null -or- element is null -or- writer is null.</exception>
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


            // The namespace is only written when this shape is the root element and a target
            // namespace is set.
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
            }
			else
            {
				writer.WriteStartElement(XmlTagName);
			}

            if (rootElementSettings != null)
            {
                if (rootElementSettings.Version != null)
			    {
			        // Version.ToString(4) requires all four version components; it throws if build
			        // or revision is undefined.
			        writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			    }
            }

			// The Id is written before the other attributes, and in "D" format, which
			// CreateInstance and CreateMonikerInstance both parse back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Child elements are skipped once writing properties has failed, but the end tag is
			// still written so the XML stays well-formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}
		/// <summary>
		/// Determines the name which uniquely identifies this instance
		/// within the current partition. By default, this method
		/// returns the Id of the element formatted as a string.
		/// </summary>
		/// <remarks>
		/// The XmlSerializer has two modes, tagged and untagged.  By default,
		/// the serializer is in tagged mode, meaning an ElementId is always written
		/// when an element is serialized.  This includes related elements, which
		/// may be written multiple times each with their own tags.  To get around
		/// this, you can put the serializer into untagged mode, by calling Enter(partition).
		/// This will cause the serializer to use the method overridden here to lookup
		/// elements that are qualified perhaps by their containment relationship (by
		/// an attribute in the parent element), and will help prevent multiple
		/// serializations of elements, as well as keep important elements like tags
		/// and labels which require <see cref="SystemModelSerializationHelper.FixUpDiagram"/> on re-load.
		/// </remarks>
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


			// The as-cast gives null for an element of another type, and the next line then throws
			// NullReferenceException; callers must pass a LayerPackageShape.
			LayerPackageShape elementTyped = element as LayerPackageShape;
			return elementTyped.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Determines the domain model qualifier string which uniquely identifies this instance
		/// within the current partition.
		/// </summary>
		/// <remarks>
		/// The domain model filter is the attribute that gets written if a serializer is set for
		/// use with monikers to replace the IDs that are usually written.
		/// </remarks>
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


			// An empty qualifier means monikers for this shape carry only the Id.
			return string.Empty;
		}

	}
	/// <summary>
	/// Used by generated code to provide support for reading
	/// and writing of serialized LayerPackageShape instances.
	/// </summary>
	public class LayerPackageShapeSerializer : LayerPackageShapeSerializerBase
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public LayerPackageShapeSerializer()
		{
		}
	}
}
