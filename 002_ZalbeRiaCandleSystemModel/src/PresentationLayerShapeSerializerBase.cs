namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Serializes PresentationLayerShape instances
	/// </summary>
	public abstract class PresentationLayerShapeSerializerBase : NodeShapeSerializer
	{
		/// <summary>
		/// Filled only on the first tag miss in TryCreateInstance and kept for the life of this
		/// serializer, so domain classes registered later are not seen.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// PresentationLayerShapeSerializerBase constructor
		/// </summary>
		protected PresentationLayerShapeSerializerBase()
			: base()
		{
		}
		#endregion
		#region Static XML attribute and tag constants
		/// <summary>
		/// The XML tag name associated with nested elements serialized by the PresentationLayerShapeSerializerBase.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "presentationLayerShape"; } }
		/// <summary>
		/// The XML tag name associated with moniker child elements serialized by the PresentationLayerShapeSerializer.
		/// </summary>
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "presentationLayerShapeMoniker"; } }
		/// <summary>
		/// The name for the attribute containing an instance's moniker value.
		/// </summary>
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		#endregion
		#region Methods
		/// <summary>
		/// Reads the cotents of XmlReader to properties of an instance of PresentationLayerShape
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			#region Argument checking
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
			#endregion

			// Attributes are read before child elements because the early-exit checks below depend
			// on whether attribute reading failed.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Move to first child
				SerializationUtilities.SkipToFirstChild(reader);
				// The loop stops on failure, at end of input, or at the first node that is not an
				// element, such as the closing tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					// Still being on an element after ReadElements means nothing consumed it, and
					// skipping it here is what stops the loop from running forever on an unknown
					// child.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Unexpected element or read didn't advance position.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Moves past the end of this element, or past an empty element, so the parent
			// serializer carries on at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Given an XML tag, determines if it's the serializer for this class, or one of its derived types.
		/// </summary>
		/// <param name="serializationContext">SerializationContext containing information about the serialization process.</param>
		/// <param name="reader">XmlReader from which to read the XmlElement tag.</param>
		/// <param name="partition">Partition instance to which a created model element will be added.</param>
		/// <returns>If the XML tag matches the serializer TypeName or one of its derived types TypeNames, an instance of that 
		/// PresentationLayerShape type is created, otherwise null is returned.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			#region Argument checking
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

			ModelElement createdElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// The comparison is case-sensitive and culture-based, so the tag must match
				// "presentationLayerShape" exactly.
				if (string.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// The Presentation matches the class handled by this serializer.
					createdElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo deriveClassInfo = null;
					// A tag that is neither this class's nor a known concrete descendant's gives
					// null, which tells the caller this serializer does not handle the element.
					if (derivedClasses.TryGetValue(tagName, out deriveClassInfo) && deriveClassInfo != null)
					{
						// Use the XmlSerializer for the derived class to create the element, which could be recursive if the derived class also has a 
						// derived class.
						PresentationLayerShapeSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(deriveClassInfo.Id) as PresentationLayerShapeSerializerBase;
						// The cast gives null if the descendant's serializer does not derive from
						// PresentationLayerShapeSerializerBase, and the call would then throw
						// NullReferenceException.
						createdElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return createdElement;
		}

		/// <summary>
		/// Create an instance of the Presentation Element given an XmlReader.  A single descendant is retrieved and
		/// the appropriate instance of that element is created.
		/// </summary>
		/// <param name="serializationContext">Context for the serialization process.</param>
		/// <param name="reader">XmlReader to retrieve attributes needed for instantiation</param>
		/// <param name="partition">The partition that the instance should be placed in.</param>
		/// <returns>A new instance of PresentationLayerShape or null on error.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// The attribute name is the literal "Id" here, matching what Write emits, rather than
			// MonikerAttributeName.
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid idInstance;
				// A missing Id is recoverable, so the element is created with a fresh GUID and a
				// message is logged instead of failing the load.
				if (idString == null)
				{
					// The element doesn't have an Id. Generate a new one.
					idInstance = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idInstance);
				}
				else
				{
					// The Guid constructor accepts the standard text forms and throws
					// FormatException or OverflowException on anything else, which the handlers
					// below turn into a reported error and a null result.
					idInstance = new Guid(idString);
				}
				return new PresentationLayerShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, idInstance));
			}
			catch (System.ArgumentNullException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.FormatException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.OverflowException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			// Reached only after an invalid Id has been reported, so callers must be ready for a
			// null element.
			return null;
		}

		/// <summary>
		/// Builds a lookup table mapping the XML tags for derived classes of the Presentation Element to
		/// serializers for those derived classes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext containing information about the serialization process.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance from which to retrieve derived DomainClassInfo instances.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			// AllDescendants covers every depth of the hierarchy, so one table here serves
			// grandchildren as well as children.
			DomainClassInfo PresentationLayerShapeClassInfo = domainDataDirectory.GetDomainClass(PresentationLayerShapeBase.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = PresentationLayerShapeClassInfo.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					System.Type domainClassType = derivedDomainClass.ImplementationClass;
					// Abstract descendants are left out because they cannot be instantiated from a
					// tag, unlike the moniker table, which takes every descendant.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Add throws ArgumentException if two descendants share a tag
								// name, so tag names must be unique across the hierarchy.
								derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Given an XML tag, determines if it's the serializer for this class, or one of its derived types' monikers.
		/// </summary>
		/// <param name="serializationContext">SerializationContext containing information about the serialization process.</param>
		/// <param name="partition">Partition within which a Moniker instance will be created.</param>
		/// <param name="sourceRolePlayer">Relationship source.</param>
		/// <param name="relDomainClassId">ID of the Relationship that relates the source.</param>
		/// <param name="reader">XmlReader from which to read the XmlElement tag.</param>
		/// <returns>If the XML tag matches the serializer TypeName or one of its derived types TypeNames, an instance of that 
		/// PresentationLayerShape type's Moniker is created, otherwise null is returned.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Argument checking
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

			Moniker createdElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// The tag matches the monikerTag for this class.
					createdElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo deriveClassInfo = null;
					if (derivedClassMonikers.TryGetValue(tagName, out deriveClassInfo) && deriveClassInfo != null)
					{
						// Use the XmlSerializer for the derived class to create the element, which could be recursive if the derived class also has a 
						// derived class.
						PresentationLayerShapeSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(deriveClassInfo.Id) as PresentationLayerShapeSerializerBase;
						createdElement = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return createdElement;
		}

		/// <summary>
		/// Create an instance of the Moniker for this type of XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Context for the serialization process.</param>
		/// <param name="reader">XmlReader to retrieve attributes needed for instantiation</param>
		/// <param name="sourceRolePlayer">Source for the serialized relationship.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship that owns the sourceRolePlayer in the relationship.</param>
		/// <param name="partition">Partition containing the new Moniker.</param>
		/// <returns>A new instance of PresentationLayerShape moniker or null on error.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute still gives null after unescaping, which is reported below as a
			// missing moniker rather than a bad value.
			string monikerAttribute = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (monikerAttribute == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid idGuid = new Guid(monikerAttribute);
				// Reformatting to "D" makes the key the same however the GUID was written, so
				// "{ABC...}" and "abc..." both resolve to the same element.
				monikerAttribute = idGuid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The moniker is only a placeholder keyed by id, relationship and class, and is
				// resolved to the real element after the whole file has been read.
				Moniker createdElement = new Moniker(new MonikerKey(monikerAttribute, relDomainClassId, PresentationLayerShapeBase.DomainClassId, partition.Store), partition.Store);
				// Location, line and column are kept so that a moniker that cannot be resolved can
				// be reported at its place in the file.
				createdElement.Location = serializationContext.Location;
				System.Xml.IXmlLineInfo xmlLineInfo = reader as System.Xml.IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					createdElement.Line = xmlLineInfo.LineNumber;
					createdElement.Column = xmlLineInfo.LinePosition;
				}
				return createdElement;
			}
			catch (System.FormatException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerAttribute);
				return null;
			}
			catch (System.OverflowException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerAttribute);
				return null;
			}
		}

		/// <summary>
		/// Builds a lookup table mapping the XML tags for derived classes Monikers of the PresentationLayerShape to
		/// serializers for those derived classes Monikers.
		/// </summary>
		/// <param name="serializationContext">SerializationContext containing information about the serialization process.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance from which to retrieve derived DomainClassInfo instances.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo PresentationLayerShapeClassInfo = domainDataDirectory.GetDomainClass(PresentationLayerShapeBase.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = PresentationLayerShapeClassInfo.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							// As with element tags, Add throws ArgumentException on a duplicate
							// moniker tag among descendants.
							derivedClassMonikers.Add(tagName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker for a model element.
		/// </summary>
		/// <param name="serializationContext">Context for the serialization process.</param>
		/// <param name="element">The element to serialize. It must be of type PresentationLayerShape.</param>
		/// <param name="writer">XmlWriter where the methods writes to.</param>
		/// <param name="sourceRolePlayer">The role player owning the links being streamed down.  For example, for a model with
		/// a collection of Tasks, if this method were writing out a custom streamed out link, this parameter would allow the
		/// method to know which Task instance was being serialized.</param>
		/// <param name="relSerializer">The serializer for the relevant relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Argument checking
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
			// The moniker text is the element GUID in "D" form, which is the same form
			// CreateMonikerInstance normalises to when reading it back.
			string elementIdMonikerString = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, elementIdMonikerString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write the contents of the PresentationLayerShape to the submitted XmlWriter
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Argument checking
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

			// The namespace is written only when the shape is the root of the document and a
			// target namespace is set, and nested shapes inherit the enclosing namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write the attribute tag
			writer.WriteAttributeString(
				"Id",
				element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture)
				);
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once attribute writing has failed, but the end element is
			// still written so the XML stays well-formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Constructs a qualified name for this element in algorithmic fashion.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory instance containing serializers for classes from either the local context domain model
		/// or a domain model extending the local context.</param>
		/// <param name="element">model element for which to calculate a qualified name.</param>
		/// <returns>A string representing a portion of an XML moniker.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Argument checking
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// The cast gives null for an element that is not a PresentationLayerShape, and reading
			// Id then throws NullReferenceException.
			PresentationLayerShape instanceOfT = element as PresentationLayerShape;
			Guid id = instanceOfT.Id;
			return id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the qualifying value for moniker elements in a domain class XML document.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory instance containing serializers for classes from either the local context domain model
		/// or a domain model extending the local context.</param>
		/// <param name="element">instance for which to retrieve the source of the moniker.  This parameter may be null,
		/// in which case the top-level model element should be used as the source.</param>
		/// <returns>value of an attribute</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Argument checking
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// Ids are GUIDs and unique across the store, so a moniker needs no qualifier.
			return string.Empty;
		}
		#endregion
	}
}
