namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializes instances of the metaclass SubModelShape.
	/// </summary>
	public class SubModelShapeSerializer : ExternalComponentShapeSerializer
	{		
		#region Private fields.

		/// <summary>
		/// Lookup table of derived classes by XML tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived classes by moniker tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructor.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SubModelShapeSerializer()
			: base()
		{
		}

		#endregion

		#region Serialization override methods.
		/// <summary>
		/// Gets the value of the XmlTagName property.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Tag names are compared with a current-culture ordinal-free comparison when
				// reading, so these literals must match the file exactly as written.
				return "subModelShape";
			}
		}

		/// <summary>
		/// Gets the value of the MonikerTagName property.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "subModelShapeMoniker";
			}
		}

		/// <summary>
		/// Gets the value of the MonikerAttributeName property.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The same attribute name is used for the element's own id in CreateInstance and
				// Write, so elements and references share one key.
				return "Id";
			}
		}

		/// <summary>
		/// Reads the properties and elements of the given instance of the metaclass.
		/// </summary>
		/// <param name="serializationContext">Context for the deserialization.</param>
		/// <param name="element">The instance of the metaclass being read.</param>
		/// <param name="reader">XmlReader positioned at the opening tag of the metaclass
		/// instance that needs to be deserialized.</param>
		/// <returns>Nothing.</returns>
		/// <exception cref="T:System.ArgumentNullException">If serializationContext, element, or 
		/// reader is null.</exception>
		/// <exception cref="T:Microsoft.VisualStudio.Modeling.DeserializationException"> if deserialization fails.</exception>
		/// <exception cref="T:System.Xml.XmlException">if data in the stream is invalid.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Validate Parameters.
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

			// Read properties encoded as attributes.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If serialization is still successful and there is more data to read.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Move to the first child element.
				SerializationUtilities.SkipToFirstChild(reader);
		
				// Until serialization fails or we reach the end of the document or no more child elements.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// Read all child elements.
					this.ReadElements(serializationContext, element, reader); 
				
					// If there are more child elements, remember failure.
					if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				
						// Skip the rest of the current child element.
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// Anything other than an unread element ends the loop, leaving the reader
						// at the closing tag for the Skip below.
						break;
					}
				}
			}

			// Skip the closing tag of the metaclass instance.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Creates an instance of the metaclass within the given partition.
		/// </summary>
		/// <param name="serializationContext">Context for the deserialization.</param>
		/// <param name="reader">XmlReader positioned at opening tag of the metaclass
		/// instance that needs to be deserialized.</param>
		/// <param name="partition">The partition in which the element will be created.</param>
		/// <returns>The new instance if successfull. Otherwise, null.</returns>
		/// <exception cref="T:System.ArgumentNullException">If serializationContext, reader, or partition
		/// is null.</exception> 
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Validate Parameters.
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

			// Declare return variable.
			ModelElement returnElement = null;

			// If serialization was successful
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Get the current node name.
				string currentNodeName = reader.LocalName;

				// If the current node name is the name of this instance.
				if (string.Compare(currentNodeName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					returnElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once, on the first tag that is not this class's own, and
					// is reused for every later read by this serializer instance.
					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					// Check if the current node name matches the XML tag name of one of the serializers for derived classes.
					if (derivedClasses.TryGetValue(currentNodeName, out derivedClass) && derivedClass != null)
					{
						// The cast to SubModelShapeSerializer relies on every registered
						// descendant serializer deriving from this class; any other serializer
						// type yields null and the next call throws.
						SubModelShapeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as SubModelShapeSerializer;
						returnElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return returnElement;
		}

		/// <summary>
		/// Creates a new instance of the correct metaclass.
		/// </summary>
		/// <param name="serializationContext">Context for the deserialization.</param>
		/// <param name="reader">XmlReader positioned at opening tag of the metaclass
		/// instance that needs to be deserialized.</param>
		/// <param name="partition">The partition in which the element will be created.</param>
		/// <returns>A new instance of the correct metaclass.</returns>
		/// <exception cref="T:System.FormatException">The partition is invalid.</exception> 
		/// <exception cref="T:System.OverflowException">The partition ID string is not correctly formatted with
		/// regard to the GUID format.</exception>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid partitionIdValue;
				// A missing id is tolerated: a fresh GUID keeps the element loadable, and the
				// message records which id was assigned. References that named the old id will not
				// resolve to it.
				if (string.IsNullOrEmpty(idString))
				{
					// ID value should be set from the data file. In the case it is missing
					// the model is left in a valid state but a new ID is assigned.
					partitionIdValue = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, partitionIdValue);
				}
				else
				{
					// The Guid constructor accepts the usual text layouts; malformed text throws
					// FormatException and is reported below as an invalid Id.
					partitionIdValue = new Guid(idString);
				}

				#region Create ModelElement
				// The id from the file is assigned at creation so that monikers written with that
				// id resolve to this shape.
				return new SubModelShape(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment,
						partitionIdValue));
				#endregion
			}
			#region Invalid Guid format exceptions
			catch (ArgumentNullException)
			{
				// All three GUID failures are reported the same way and fall through to return
				// null, leaving the caller to skip the element.
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			#endregion

			// Model is in an invalid state or fatal error has occured.
			return null;
		}
		
		/// <summary>
		/// Clusure that contains the logic to construct the derivedClas lookup table.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(SubModelShape.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				Type classType;
				DomainClassXmlSerializer serializer;
				string serializerXmlTagName;
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					classType = derivedClass.ImplementationClass;
					// Only consider non abstract clases.
					if (!classType.IsAbstract)
					{
						serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							serializerXmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(serializerXmlTagName))
							{
								// Add throws on a duplicate key, so two descendants sharing one
								// XML tag name stop the table from being built.
								this.derivedClasses.Add(serializerXmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Creates an instance of the Moniker metaclass within the given partition.
		/// </summary>
		/// <param name="serializationContext">Context for the deserialization.</param>
		/// <param name="reader">XmlReader positioned at the opening tag of the metaclass
		/// instance that needs to be deserialized.</param>
		/// <param name="sourceRolePlayer">The parent of the element that points to the proxy.</param>
		/// <param name="relDomainClassId">The ClassId of the relationship with the role pointing to our proxy moniker.</param>
		/// <param name="partition">The partition in which the element will be created.</param>
		/// <returns>The new instance if successfull. Otherwise, null.</returns>
		/// <exception cref="T:System.ArgumentNullException">If serializationContext, reader,
		/// sourceRolePlayer, or partition is null.</exception> 
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Validate Parameters.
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

			// Declare return variable.
			Moniker returnMoniker = null;

			// If serialization was successful
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Get the current node name.
				string currentNodeName = reader.LocalName;

				// If the current node name is the name of this instance.
				if (string.Compare(currentNodeName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create this instance.
					returnMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on the first moniker tag that does not match this class's own and kept
					// for later references.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					// Check if the current node name matches the XML tag name of one of the serializers for derived classes.
					if (derivedClassMonikers.TryGetValue(currentNodeName, out derivedClass) && derivedClass != null)
					{
						SubModelShapeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as SubModelShapeSerializer;
						returnMoniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return returnMoniker;
		}

		/// <summary>
		/// Creates a new instance of the correct metaclass.
		/// </summary>
		/// <param name="serializationContext">Context for the deserialization.</param>
		/// <param name="reader">XmlReader positioned at opening tag of the metaclass
		/// instance that needs to be deserialized.</param>
		/// <param name="sourceRolePlayer">The parent of the element that points to the proxy.</param>
		/// <param name="relDomainClassId">The ClassId of the relationship with the role pointing to our proxy moniker.</param>
		/// <param name="partition">The partition in which the element will be created.</param>
		/// <returns>A new instance of the correct metaclass.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Get the qualified name of the moniker element (should not contain any escaped characters).
			string qualifiedName = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));

			#region Error checking of qualifiedName.
			// A missing or empty Id attribute is reported and gives a null moniker, so the
			// reference is dropped instead of failing the whole load.
			if (string.IsNullOrEmpty(qualifiedName))
			{
				// We didn't get a valid qualified name.
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			#endregion

			try
			{
				Guid monikerId = new Guid(qualifiedName);
				// Normalizes the id to the hyphenated "D" form, so braces or a different letter
				// case in the file still give the same key as the one CalculateQualifiedName
				// produces, e.g. "{0A1B...}" becomes "0a1b...".
				qualifiedName = monikerId.ToString("D", CultureInfo.CurrentCulture);

				#region Create Moniker
				// The moniker key pairs the id with the relationship class and this shape class;
				// the store resolves it to the element later, once all elements are loaded.
				Moniker m = new Moniker(
					new MonikerKey(
						qualifiedName,
						relDomainClassId,
						SubModelShape.DomainClassId,
						partition.Store),
					partition.Store);
				#endregion

				#region Set location data to Moniker
				// Position data lets error messages about a moniker that never resolves point at
				// the line and column in the source file.
				m.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					m.Line = lineInfo.LineNumber;
					m.Column = lineInfo.LinePosition;
				}
				#endregion
				return m;
			}
			#region Handle Invalid Guid format exceptions
			catch (FormatException)
			{
				// Both catch blocks report the unescaped value, so the message shows the text as
				// it was after unescaping, before normalization.
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), qualifiedName);
				return null;
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), qualifiedName);
				return null;
			}
			#endregion
		}

		/// <summary>
		/// Closure that contains the logic to construct the derivedClassMonikers lookup table.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(SubModelShape.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				DomainClassXmlSerializer serializer;
				string serializerMonikerTagName;
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						serializerMonikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(serializerMonikerTagName))
						{
							// Unlike the element table, abstract descendants are included here,
							// since a reference may name any descendant; a repeated moniker tag
							// makes Add throw.
							derivedClassMonikers.Add(serializerMonikerTagName, derivedClass);
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Writes the moniker data of given instance of the metaclass.
		/// </summary>
		/// <param name="serializationContext">Context for the serialization.</param>
		/// <param name="element">The instance of the metaclass being written.</param>
		/// <param name="writer">XmlWriter positioned at the location where the moniker should be written.</param>
		/// <param name="sourceRolePlayer">The parent of the element that points to the proxy.</param>
		/// <param name="relSerializer">The relationship serializer for this instance.</param>
		/// <exception cref="T:System.ArgumentNullException">If serializationContext, element, writer,
		/// sourceRolePlayer, or relSerializer is null.</exception> 
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element
			, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Validate Parameters.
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

			// Calculate the qualified name of the referenced instance.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			// Write the moniker for element.
			writer.WriteStartElement(MonikerTagName);
			// The attribute name used here must match MonikerAttributeName as read in
			// CreateMonikerInstance, or saved references would not load.
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
	
		/// <summary>
		/// Writes the given instance of the metaclass.
		/// </summary>
		/// <param name="serializationContext">Context for the serialization.</param>
		/// <param name="element">The instance of the metaclass being written.</param>
		/// <param name="writer">XmlWriter positioned at the location where serialized data 
		/// for element should be written.</param>
		/// <param name="rootElementSettings">Settings for the root element serializer.</param>
		/// <exception cref="T:System.ArgumentNullException">If serializationContext, element, 
		/// or writer is null.</exception>
		/// <outputs>SubModelShape data written to writer.</outputs>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Validate Parameters.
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

			// Tell XmlWriter to mark the following element (specified by XmlTagName) as the root element of the document and write the namespace of it.
			// Serializes the root SubModelShape.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			// Write the version number of DSL this was serialized with.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Written in the same "D" form that CalculateQualifiedName produces, so monikers
			// written elsewhere match this id when read back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			// Write all properties that are encoded as attributes.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write all elements related to this metaclass if serialization was still successfull.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// Close the opening tag of the root element of the document.
			writer.WriteEndElement();
		}
		#endregion
		#region Calculate and Get Qualified Name.

		/// <summary>
		/// Calculates the qualified name of this instance.
		/// </summary>
		/// <param name="directory">Directory to find serializers.</param>
		/// <param name="element">The instance for which the qualified name should be generated.</param>
		/// <returns>The qualified name of the instance.</returns>
		/// <exception cref="T:System.ArgumentNullException">if directory or element parameters are null.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate Parameters.
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// The as-cast yields null for any element that is not a SubModelShape, and the next
			// line then throws NullReferenceException.
			SubModelShape subModelShape = element as SubModelShape;
			// Qualified name of this element is the GUID of the corresponding ShapeElement. It is unique within the document.
			return subModelShape.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets the URI string used to qualify serialized monikers that reference this metaclass.
		/// </summary>
		/// <param name="directory">Directory to find serializers.</param>
		/// <param name="element">The instance of the metaclass being referenced.</param>
		/// <returns>The string to be used as a qualifier for referenced SubModelShape.</returns>
		/// <exception cref="T:System.ArgumentNullException">if directory or element parameters are null.</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate Parameters.
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// Monikers are resolved by id alone, so no qualifier prefix is written ahead of the
			// id.
			return string.Empty;
		}
		#endregion Calculate and Get Qualified Name.
	}
}
