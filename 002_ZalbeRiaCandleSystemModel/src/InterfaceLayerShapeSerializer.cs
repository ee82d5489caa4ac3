using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Defines the base class for serializing InterfaceLayerShapes instances.
	/// </summary>
	public abstract class InterfaceLayerShapeSerializerBase : NodeShapeSerializer
	{
        #region Constructors
		/// <summary>
		/// Default protected constructor.
		/// </summary>
		protected InterfaceLayerShapeSerializerBase()
		{
		}
        #endregion // Constructors
        #region Properties
		/// <summary>
		/// Gets the value used for the XML tag of InterfaceLayerShape elements.
		/// </summary>
		/// <returns>InterfaceLayerShape element tag name.</returns>
        public override string XmlTagName { [DebuggerStepThrough()] get { return "interfaceLayerShape"; } }

		/// <summary>
		/// Gets the value used for the XML tag of InterfaceLayerShape monikers.
		/// </summary>
		/// <returns>Moniker element tag name.</returns>
        public override string MonikerTagName { [DebuggerStepThrough()] get { return "interfaceLayerShapeMoniker"; } }

		/// <summary>
		/// Gets the value used for the XML tag of InterfaceLayerShape monikers.
		/// </summary>
		/// <returns>Moniker element attribute name.</returns>
        public override string MonikerAttributeName { [DebuggerStepThrough()] get { return "Id"; } }
        #endregion // Properties
		/// <summary>
		/// Reads the content of the XmlReader instance into the specified Store, that will represent a new instance of the InterfaceLayerShape.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="element">A new instance of the root element that the content from the current XmlReader will be loaded into.</param>
		/// <param name="reader">The xml reader from which the content of the InterfaceLayerShape instance will be read.</param>
		/// <remarks>When this method gets called, the position of the reader will be just before the InterfaceLayerShape start tag.</remarks>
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
			// just before the InterfaceLayerShape element start.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// An empty element has no children, so only the final Skip runs.
			if (!(serializationContext.Result.Failed) && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				while (!(serializationContext.Result.Failed))
				{
					// A non-element node, such as the parent's end tag, ends the children.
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
						// Unrecognised child elements are reported and skipped so that the
						// elements after them can still be read.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
					else
					{
						break;
					}
				}
			}
			
			// Consumes the rest of the element, including its end tag, so the caller resumes at
			// the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Attempts to create a new InterfaceLayerShape instance in the store based on the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="reader">The XmlReader to read element content from.</param>
		/// <param name="partition">The target partition where the element will be created.</param>
		/// <returns>If succeed, this method returns a new instance of InterfaceLayerShape. Otherwise, null.</returns>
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
			// Unlike LayerPackageShape, there is no lookup of derived tags: only the exact
			// "interfaceLayerShape" tag, compared case-sensitively, creates an instance. Any other
			// tag gives null.
			if (!(serializationContext.Result.Failed) && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
	                newInstance = CreateInstance(serializationContext, reader, partition);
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
        /// <returns>If succeed, this method returns a new instance of InterfaceLayerShape. Otherwise, null.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // A missing Id gets a new Guid with a warning; a malformed Id is reported and gives
            // null.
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
                    id = new Guid(attr);
                }
                return new InterfaceLayerShape(partition,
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
            // Reached only after a parse exception was caught and reported.
            return null; // return null for failure
        }// CreateInstance


		/// <summary>
		/// Attempts to create a new InterfaceLayerShapeMoniker instance in the store based on the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="reader">The XmlReader to read element content from.</param>
		/// <param name="sourceRolePlayer">Reference to the first RolePlayer instance</param>
		/// <param name="relDomainClassId">The id of the relationship</param>
		/// <param name="partition">The target partition where the element will be created.</param>
		/// <returns>If succeed, this method returns a new instance of InterfaceLayerShapeMoniker. Otherwise, null.</returns>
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
			// Only the exact moniker tag is accepted; there is no lookup of derived monikers.
			if (serializationContext.Result.Failed == false && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    newInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
            }
			return newInstance;
		}

		/// <summary>
		/// Class specific implementation for verifying the XmlReader position and for creating a InterfaceLayerShapeMoniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context providing notification reporting and a serializer resolution mechanism.</param>
		/// <param name="reader">The XmlReader to read element content from.</param>
		/// <param name="sourceRolePlayer">Reference to the first RolePlayer instance</param>
		/// <param name="relDomainClassId">The id of the relationship</param>
		/// <param name="partition">The target partition where the element will be created.</param>
		/// <returns>If succeed, this method returns a new instance of InterfaceLayerShapeMoniker. Otherwise, null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute is reported and gives null.
			string currentMoniker = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (currentMoniker == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
                // Normalises the Id to the "D" form so the reference matches the Ids written by
                // Write.
                Guid monikerId = new Guid(currentMoniker);
                currentMoniker = monikerId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				MonikerKey monikerKey = new MonikerKey(currentMoniker, relDomainClassId, InterfaceLayerShapeBase.DomainClassId, partition.Store);
				Moniker newMoniker = new Moniker(monikerKey, partition.Store);
				// The location and line info let an unresolved reference be reported at its place
				// in the file.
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
		/// Writes the content of the specified InterfaceLayerShape instance to the specified XmlWriter instance.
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



			// Writes the same "D"-formatted Id that Write emits, so the reference resolves on
			// reload.
			string id = CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, id);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the content of the specified InterfaceLayerShape instance to the specified XmlWriter instance.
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
			        // Version.ToString(4) throws if build or revision is undefined.
			        writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			    }
            }

			// The "D"-formatted Id is the value that CreateInstance and the moniker readers parse
			// back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			// The end tag is still written after a failure so the XML stays well-formed.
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


			// The as-cast gives null for another element type, and the next line then throws;
			// callers must pass an InterfaceLayerShape.
			InterfaceLayerShape elementTyped = element as InterfaceLayerShape;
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


			return string.Empty;
		}

	}
	/// <summary>
	/// Used by generated code to provide support for reading
	/// and writing of serialized InterfaceLayerShape instances.
	/// </summary>
	public sealed class InterfaceLayerShapeSerializer : InterfaceLayerShapeSerializerBase
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public InterfaceLayerShapeSerializer()
		{
		}
	}
}
