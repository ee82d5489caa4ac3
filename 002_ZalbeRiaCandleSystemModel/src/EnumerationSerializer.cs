using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Provides serialization support for the Enumeration domain class.
	/// </summary>
	/// <remarks>
	/// The serialization related methods merely follow a pattern. We could generate the 
	/// following methods but currently don't. The access modifiers on the methods are set
	/// with this in mind.
	/// <para/><c>protected override void WritePropertiesAsAttributes</c>
	/// <para/><c>protected override void WriteElements</c>
	/// <para/><c>public override void Write</c>
	/// <para/><c>protected override void ReadPropertiesFromAttributes</c>
	/// <para/><c>protected override void ReadElements</c>
	/// <para/><c>public override void Read</c>
	/// </remarks>
	public class EnumerationSerializer : DataTypeSerializer
	{
		#region Private Fields
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Private Fields

		#region Constructors
		
		/// <summary>
		/// The EnumerationSerializer constructor has no work to perform currently. It is a placeholder for the
		/// future if we decide to support custom serialization.
		/// </summary>
		public EnumerationSerializer()
		{
		}
		#endregion // Constructors
		
		#region Public Methods

        /// <summary>
        /// Tag of a full Enumeration element; TryCreateInstance compares it against the reader's
        /// local name.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get { return "enumeration"; }
        } // XmlTagName
 
        /// <summary>
        /// Tag of a reference to an Enumeration, written by WriteMoniker and matched by
        /// TryCreateMonikerInstance.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return "enumerationMoniker"; }
        } // MonikerTagName
 
        /// <summary>
        /// Attribute that holds the referenced Guid inside a moniker element.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return "Id"; }
        } // MonikerAttributeName

        /// <summary>
        /// Read the XML file and create the corresponding Enumeration instance
        /// </summary>
        /// <param name="serializationContext">State class we use to drive the deserialization</param>
        /// <param name="element">A dummy instance of an Enumeration element, whose values are set by the
        /// serialization infrastructure before this method is invoked, to dictate the kind
        /// of element we should be deserializing.</param>
        /// <param name="reader">XmlReader positioned on the element to read from the serialized xml</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
            #region Parameter checking and initial setup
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
			#endregion // Parameter checking and initial setup

			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If there is no error and it's not an empty element, let's read its children
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				// Each pass consumes one child element, so the loop ends on the parent's end tag,
				// on end of file, or as soon as a message marks the result as failed.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);

					// ReadElements returns with the reader still on an element only when it did
					// not recognise that element; it is reported and skipped so the loop always
					// advances and cannot spin on the same node.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Moves past the end tag, or past the element itself when it was empty, so the caller
			// resumes on the next sibling.
			SerializationUtilities.Skip(reader);
		} // Read

		/// <summary>
		/// ReadPropertiesFromAttributes will read the XML attributes and assign the values to the
		/// corresponding properties as required.
		/// </summary>
		/// <param name="serializationContext">State class we use to drive the deserialization</param>
		/// <param name="element">ModelElement to recieve the deserialized values</param>
		/// <param name="reader"><see cref="T:System.Xml.XmlReader"/> to read the attributes from </param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            Enumeration modelElement = element as Enumeration;
	
			if (!serializationContext.Result.Failed)
			{
				string attributeValueString = reader.GetAttribute("isFlag");
				if (attributeValueString != null)
				{
					bool valueOfProp;
					// Decode the xml string representation of the value and make sure it can be parsed
					if ( SerializationUtilities.TryGetValue<bool>(SerializationUtilities.UnescapeXmlString(attributeValueString), out valueOfProp) )
					{
						modelElement.IsFlag = valueOfProp;
					}
					else
					{
						// Ignore an invalid value, send a message.
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isFlag", typeof(bool), attributeValueString);
					}
				}
			}
        } // ReadPropertiesFromAttributes

        /// <summary>
        /// ReadElements will read the XML elements and assign the values appropriately.
        /// </summary>
        /// <param name="serializationContext">State class we use to drive the deserialization</param>
        /// <param name="element">ModelElement to recieve the deserialized values</param>
        /// <param name="reader"><see cref="System.Xml.XmlReader"/> to read the attributes from </param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
            base.ReadElements(serializationContext, element, reader);

			Enumeration modelElement = element as Enumeration;

			// After the attributes are done we handle the sub-elements
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
                ReadChildElements(serializationContext, modelElement, reader);
			}
		} // ReadElements
        	
		private static void ReadChildElements(SerializationContext serializationContext, Enumeration element, System.Xml.XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// Only a values element is handled; any other tag leaves the reader where it is so
				// that Read reports it as unexpected and skips it.
				int compareResult = string.Compare(tagName, "values", StringComparison.CurrentCulture);
				if (compareResult == 0)
				{
					// An empty values element has no children to read, and SkipToFirstChild would
					// move past its end; skipping it keeps the reader on the next sibling.
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
						return;
					}
		
					SerializationUtilities.SkipToFirstChild(reader);

                    // Returns when the reader reaches the end tag of values; the following Skip
                    // steps past that end tag.
                    ReadEnumHasValuesInstances(serializationContext, element, reader);

					// to get to the end of the last child
					SerializationUtilities.Skip(reader);
				}
			}
		} // ReadChildElements
		
		private static void ReadEnumHasValuesInstances(SerializationContext serializationContext, Enumeration element, System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer enumValueSerializer = serializationContext.Directory.GetSerializer(EnumValue.DomainClassId);

				// The value serializer returns null when the tag is neither its own nor a known
				// descendant's; the reader has not moved in that case, so the link form is tried
				// on the same element.
				EnumValue enumValueInstance = enumValueSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as EnumValue;
				if (enumValueInstance != null)
				{
					// element does not have moniker serialization, so we know for a fact that 
					// the element and its parent relationship are in the same file, because
					// TryCreateInstance(here) is called inside a parent relationship sub-element 
					// e.g. parent.<RelElementName><EnumValue attribute="Foo">....
					element.Values.Add(enumValueInstance);

					// The serializer is looked up again by the actual domain class, because
					// TryCreateInstance may have built a derived type whose reader differs from
					// the base one.
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(enumValueInstance.GetDomainClass().Id);
					elementSerializer.Read(serializationContext, enumValueInstance, reader);
				}
				else
				{
					Type enumValueType = typeof(EnumHasValues);
					DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(EnumHasValues.DomainClassId) as DomainRelationshipXmlSerializer;
				
					// This second attempt accepts the relationship written as an element of its
					// own, the form that WriteChildElements emits for link types derived from
					// EnumHasValues.
					EnumHasValues newLink = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as EnumHasValues;
					if (newLink != null)
					{
						if (newLink.GetType() == enumValueType)
						{
							// We deserialized the short form of the relationship, but we expected the full form
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(EnumHasValues));
						}
		                
						// The parent role is set here rather than read from the file, because the
						// relationship element sits inside its parent and carries no reference
						// back to it.
						DomainRoleInfo.SetRolePlayer(newLink, EnumHasValues.ParentDomainRoleId, element);
						DomainClassXmlSerializer relationshipElementSerializer = serializationContext.Directory.GetSerializer(newLink.GetDomainClass().Id);
						relationshipElementSerializer.Read(serializationContext, newLink, reader);
					}
					else
					{
						// Ignore this new relationship.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		} // ReadEnumHasValuesInstances

		/// <summary>
		/// This method checks to see if the next element can be deserialized by using a serializer from the directory in the given <paramref name="serializationContext"/>.
		/// If it can, then an instance is returned.
		/// If it does not recognize the element, then <see langword="null"/> is returned to recognize that it doesn't know how to load this element.  No errors are
		/// detected or set by this method.
		/// </summary>
		/// <param name="serializationContext">The serialization context to control the deserialization.</param>
		/// <param name="reader">The xml reader for reading from the serialization input stream.</param>
		/// <param name="partition">The partition id where the new instance should be created.</param>
		/// <returns>A new instance for this element.  If we don't understand this element, then null is returned.  IT IS HOWEVER
		/// NECESSARY TO SKIP TO THE END OF THIS ELEMENT IN THE ELEMENT</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			#region Parameter checking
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
			#endregion
			
			ModelElement newInstance = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
				string tagName = reader.LocalName;
				// An exact match creates this class; any other tag is tried against the concrete
				// descendants, keyed by their own XML tag names.
				int compareResult = string.Compare(tagName, this.XmlTagName, System.StringComparison.CurrentCulture);
				if (compareResult == 0)
				{
					newInstance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
                    // The table is built once, on first use, and then reused for every later
                    // element read by this serializer instance.
                    if (derivedClasses == null)
                    {
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
					DomainClassInfo domainClass = null;
                    // A tag that names no known descendant leaves newInstance null, and the reader
                    // stays on the element for the caller to skip.
                    if (derivedClasses.TryGetValue(tagName, out domainClass) && domainClass != null)
                    {
						EnumerationSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as EnumerationSerializer;
						newInstance = domainClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

            return newInstance;
		} // TryCreateInstance

		/// <summary>
		/// This method creates a new instance of an Enumeration element. If an Id is not specified, we create a new one.
		/// </summary>
		/// <param name="serializationContext">State class we use to drive the deserialization</param>
		/// <param name="reader">XmlReader positioned on the element to read from the serialized xml</param>
		/// <param name="partition">Partition in which the new instance will be created</param>
		/// <returns>A new instance of Enumeration</returns>
		protected override  ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// A missing Id is replaced by a fresh Guid and reported as a message; a malformed one
			// is reported and yields null instead of an instance.
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (idString == null)
				{
					id = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idString);
				}
				return new Enumeration(
					partition, 
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			return null;
		} // CreateInstance

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are XML tag names, and only concrete descendants that have a serializer with a
			// non-empty tag are entered; Add throws if two descendants share a tag.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo persistenceResolveClass = domainDataDirectory.GetDomainClass(Enumeration.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesOfResolve = persistenceResolveClass.AllDescendants;
			if (derivedClassesOfResolve != null)
			{
				foreach (DomainClassInfo subClass in derivedClassesOfResolve)
				{
					// abstract classes don't need be put into the dictionary
					Type subClassType = subClass.ImplementationClass;
					// Abstract classes can never appear in a file as an instance, so they get no
					// entry.
					if (!subClassType.IsAbstract)
					{
						DomainClassXmlSerializer subClassSerializer = serializationContext.Directory.GetSerializer(subClass.Id);
						if (subClassSerializer != null)
						{
							string xmlNameOfSubClass = subClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlNameOfSubClass))
							{
								derivedClasses.Add(xmlNameOfSubClass, subClass);
							}
						}
					}
				}
			}
		} // ConstructDerivedClassesLookupTable

        /// <summary>
        /// This method checks to see if the next element can be deserialized as a moniker by
        /// using a serializer from the directory in the given <paramref name="serializationContext"/>.
        /// If this serializer can deserialize the moniker, then a non-<c>null</c> instance
        /// is returned.
        /// If this element does not match this serializer, then <c>null</c> is returned, with
        /// the reader still on the offending element.  Use a
        /// <see cref="SerializationHelper.SkipToNextElement"/> method before continuing, otherwise
        /// you can get caught in an infinite loop.
        /// </summary>
        /// <param name="serializationContext">The serialization context to control the deserialization.</param>
        /// <param name="reader">The xml reader for reading from the serialization input stream.</param>
        /// <param name="sourceRolePlayer">The role player for the relationship containing this moniker.</param>
        /// <param name="relDomainClassId">The relationship containing this moniker.</param>
        /// <param name="partition">The partition id where the new instance should be created.</param>
        /// <returns>A new instance for this element.  If we don't understand this element, then null is returned.
        /// IT IS HOWEVER NECESSARY TO SKIP TO THE END OF THIS ELEMENT IN THE ELEMENT.</returns>
        /// <returns>
        /// A new <see cref="Moniker"/> instance for this element <paramref name="sourceRolePlayer"/>.  If we don't understand
        /// this element, then null is returned.
        /// </returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            #region Parameter checking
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
            #endregion

            Moniker newInstance = null;

            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string tagName = reader.LocalName;
                int compareResult = string.Compare(tagName, this.MonikerTagName, System.StringComparison.CurrentCulture);
                if (compareResult == 0)
                {
                    newInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Built once, on first use; unlike the element table, abstract descendants are
                    // included, because a reference may point to a member of any derived type.
                    if (derivedClassMonikers == null)
                    {
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo domainClass = null;
                    if (derivedClassMonikers.TryGetValue(tagName,out domainClass) && domainClass != null)
                    {
                        EnumerationSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as EnumerationSerializer;
                        newInstance = domainClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return newInstance;
        } // TryCreateMonikerInstance

        /// <summary>
        /// This method checks to see if the next element can be deserialized as a moniker by
        /// using a serializer from the directory in the given <paramref name="serializationContext"/>.
        /// If this serializer can deserialize the moniker, then a non-<c>null</c> instance
        /// is returned.
        /// If this element does not match this serializer, then <c>null</c> is returned, with
        /// the reader still on the offending element.  Use a
        /// <see cref="SerializationUtilities.SkipToNextElement"/> method before continuing, otherwise
        /// you can get caught in an infinite loop.
        /// </summary>
        /// <param name="serializationContext">The serialization context to control the deserialization.</param>
        /// <param name="reader">The xml reader for reading from the serialization input stream.</param>
        /// <param name="sourceRolePlayer">The role player for the relationship containing this moniker.</param>
        /// <param name="relDomainClassId">The relationship containing this moniker.</param>
        /// <param name="partition">The partition id where the new instance should be created.</param>
        /// <returns>
        /// A new <see cref="Moniker"/> instance for this element and <paramref name="sourceRolePlayer"/>.
        /// </returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // Without the Id attribute no reference can be resolved, so a missing-moniker message
            // is sent and null is returned.
            string monikerID = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
            if (monikerID == null)
            {
                CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            try
            {
                Guid id = new Guid(monikerID);
                // The Id is parsed and then reformatted in the "D" form, the same form
                // CalculateQualifiedName writes, so keys match whatever the case or braces used in
                // the file, for example "{ABC…}" and "abc…".
                monikerID = id.ToString("D", CultureInfo.CurrentCulture);
                // The key combines the Id, the relationship and the target class Enumeration, so
                // the reference is resolved later against an element of that class in the store.
                Moniker moniker = new Moniker(new MonikerKey(monikerID, relDomainClassId, Enumeration.DomainClassId, partition.Store), partition.Store);
                moniker.Location = serializationContext.Location;
                // Line and column are kept only when the reader supplies them, so unresolved
                // references can be reported at their place in the file.
                IXmlLineInfo iXmlLineInfo = reader as IXmlLineInfo;
                if (iXmlLineInfo != null)
                {
                    moniker.Line = iXmlLineInfo.LineNumber;
                    moniker.Column = iXmlLineInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerID);
                return null;
            }
            catch (OverflowException)
            {
                CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerID);
                return null;
            }
        } // CreateMonikerInstance

        #region moniker Methods
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string,DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo persistenceResolveClass = domainDataDirectory.GetDomainClass(Enumeration.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesOfResolve = persistenceResolveClass.AllDescendants;
			if (derivedClassesOfResolve != null)
			{
				foreach (DomainClassInfo subClass in derivedClassesOfResolve)
				{
					DomainClassXmlSerializer subClassSerializer = serializationContext.Directory.GetSerializer(subClass.Id);
					if (subClassSerializer != null)
					{
						string xmlNameOfSubClass = subClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlNameOfSubClass))
						{
							derivedClassMonikers.Add(xmlNameOfSubClass, subClass);
						}
					}
				}
			}
		} // ConstructDerivedClassMonikersLookupTable

        /// <summary>
        /// Serializes the current instance as a moniker using the specified serialization
        /// context and writer.  Monikers are elements which are serialized as place holders
        /// that reference other elements.
        /// </summary>
        /// <param name="serializationContext">The serialization context to control the deserialization.</param>
        /// <param name="writer">The output stream to write to.</param>
        /// <param name="sourceRolePlayer">The role player for the relationship containing this moniker.</param>
        /// <param name="relSerializer">The relationship containing this moniker.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            #region Parameter checking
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
			#endregion

			// The moniker text is the element's Guid in "D" form, which CreateMonikerInstance
			// parses back on reading.
			string monikerQualifiedName = CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, monikerQualifiedName);
			writer.WriteEndElement();
        } // WriteMoniker
        #endregion
		
		/// <summary>
		/// This method Writes out the root element for a model file.
		/// </summary>
		/// <param name="serializationContext">The serialization context to control the deserialization.</param>
		/// <param name="element">A root level element.</param>
		/// <param name="writer">The output stream to write to.</param>
		/// <param name="rootElementSettings">An optional grouping of properties that specify behavior for root level elements.</param>
		/// <exception cref="ArgumentNullException">An exception is thrown if the serializationContext, element or writer are null</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Parameter checking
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
			#endregion
		
			// A namespace is written only for a root element whose settings carry a target
			// namespace; nested elements are written without one.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null && (rootElementSettings.Version != null))
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); // format '#.#.#.#'
			}

			// The Id is always written, so CreateInstance normally finds it and does not need to
			// invent a Guid on reading.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are written only while no error has been reported; the end tag is
			// still written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			
			writer.WriteEndElement();
		} // Write

		/// <summary>
		/// This method serializes out all attributes based on the given partition in the serialization context.
		/// It will only serialize out the attributes defined directly on this element, not the base classes or derived classes.
		/// </summary>
		/// <param name="serializationContext">The serialization context to control the deserialization.</param>
		/// <param name="element">The element to write</param>
		/// <param name="writer">The output stream to write to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

            Enumeration modelElement = element as Enumeration;

            if (!serializationContext.Result.Failed)
			{
				bool propertyValue = modelElement.IsFlag;
				string valueString = SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// A false flag is the default and is omitted unless default values are
					// requested; on reading a missing isFlag leaves the property as it is.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueString, "false") != 0)
					{
						writer.WriteAttributeString("isFlag", valueString);
					}
				}
			}
		} // WritePropertiesAsAttributes

		/// <summary>
		/// This method serializes out only the elements used as children of the given element.  It does not serialize
		/// any links as inner elements.  It is up to the root element to decide which links should be serialized inside.
		/// All children will be written out even if they have default values.
		/// </summary>
		/// <param name="serializationContext">The serialization context to control the deserialization.</param>
		/// <param name="element">The element to write</param>
		/// <param name="writer">The output stream to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
            base.WriteElements(serializationContext, element, writer);
		
			Enumeration modelElement = element as Enumeration;

			if (!serializationContext.Result.Failed) 
			{
				WriteChildElements(serializationContext, modelElement, writer);
			}
		} // WriteElements

		private static void WriteChildElements(SerializationContext serializationContext, Enumeration element, XmlWriter writer)
		{
			ReadOnlyCollection<EnumHasValues> valuesLinks = EnumHasValues.GetLinksToValues(element);
			// With no values the values wrapper is left out entirely, and ReadChildElements then
			// has nothing to read.
			if (!serializationContext.Result.Failed && valuesLinks.Count > 0)
			{
				writer.WriteStartElement("values");
				Type linkType = typeof(EnumHasValues);
		
				foreach (EnumHasValues embeddingLink in valuesLinks)
				{
					// Stops at the first reported failure, but still closes the values element
					// below.
					if (serializationContext.Result.Failed)
					{
						break;
					}

					ModelElement value;
		
					// A link of a type derived from EnumHasValues is written as its own element so
					// its extra data is kept; a plain link writes only the embedded value.
					if (embeddingLink.GetType() != linkType)
					{
						DomainClassXmlSerializer ValuesSerializer = serializationContext.Directory.GetSerializer(embeddingLink.GetDomainClass().Id);
						ValuesSerializer.Write(serializationContext, embeddingLink, writer);
					}
					else
					{
						value = embeddingLink.Value;
						DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(value.GetDomainClass().Id);
						monikerSerializer.Write(serializationContext, value, writer);
					}
				}

				writer.WriteEndElement(); // for the 'values' end tag
			}
		} // WriteChildElements
		
		/// <summary>
		/// Calculates the qualified name used for the serialization of monikers.
		/// </summary>
		/// <param name="directory">The directory used to resolve prefixes.</param>
		/// <param name="element">The model element to use for calculating the qualified name.</param>
		/// <returns>Fully qualified name of the model element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
            #region Parameter checking
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            #endregion

            Enumeration eClass = element as Enumeration;
            return eClass.Id.ToString("D", CultureInfo.CurrentCulture);
		} // CalculateQualifiedName

        /// <summary>
        /// Calculates the moniker qualifier for the given element.
        /// </summary>
        /// <param name="directory">The xml directory of the serializers.</param>
        /// <param name="element">The element being serialized as a moniker.</param>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            if(directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if(element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Enumerations are referenced by Guid alone, so the moniker needs no qualifier.
            return string.Empty;
        } // GetMonikerQualifier
		#endregion // Public Methods
	} // EnumerationSerializer
} // ZalbeRia.Candle.SystemModel
