namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Xml;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	
	/// <summary>
	/// Serializer for the DependencyModelHasInternalElements relationship class
	/// Assigns XML tag names for the class and for each of its properties.
	/// </summary>
	public class DependencyModelHasInternalElementsSerializer : DomainRelationshipXmlSerializer
	{
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// DependencyModelHasInternalElementsSerializer Constructor 
		/// </summary>
		public DependencyModelHasInternalElementsSerializer()
		{
		}

		#region XmlTagName Property
		/// <summary>
		/// Returns the XmlTagName value for this element
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This tag name is the key that TryCreateInstance compares against the current
				// element's local name when reading.
				return "dependencyModelHasInternalElements";
			}
		}
		#endregion // XmlTagName Property

		#region MonikerTagName Property
		/// <summary>
		/// Returns the MonikerTagName value for this element
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty moniker tag means no element can be read as a moniker of this
				// relationship by this class itself.
				return string.Empty;
			}
		}
		#endregion // MonikerTagName Property

		#region MonikerAttributeName Property
		/// <summary>
		/// Returns the MonikerAttributeName value for this element
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion // MonikerAttributeName Property

		#region InternalRead method
		/// <summary>
		/// Deserialize the element tree for a DependencyModelHasInternalElements
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">DependencyModelHasInternalElements element being serialized</param>
		/// <param name="reader">Xml reader</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
			
			// Read properties, if any, stored as attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once the context has failed nothing more is read from this element, but the final
			// skip below still runs so the reader leaves the link's subtree.
			if (!serializationContext.Result.Failed)
			{
				// An empty link element has no child to supply the target role player.
				if (!reader.IsEmptyElement)
				{
					// Serialization Engine guarantees well-formed XML and schema validity
					SerializationUtilities.SkipToFirstChild(reader);
					// The target role player must be read first, since it is expected as the first
					// child element of the link's tag.
					ReadTargetRolePlayer(serializationContext, element, reader);

					// ReadElements reads nothing in this class, so every further child element is
					// reported as unexpected and skipped until a non-element node, the end of
					// input or a failure ends the loop.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// unexpected element
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Without this skip the reader would stay on the same element and the
							// loop would never end.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// dangling relationship
					// insert new relationship in MessageCollection
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"DependencyModelHasInternalElements");
				}
			}
			
			// Serialization Engine guarantees well-formed XML and schema validity
			SerializationUtilities.Skip(reader);
		}
		#endregion // InternalRead method


		#region TargetRolePlayer
		/// <summary>
		/// Read the target rolePlayer for the DependencyModelHasInternalElements relationship 
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
			ModelElement rolePlayer = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(InternalElement.DomainClassId);
			
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateInstance only recognises the element under the reader without consuming
				// it, so the reader still sits on the role player's start tag when its own
				// serializer reads it below.
				rolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (rolePlayer != null)
				{
					// Hook up the external role player
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DependencyModelHasInternalElements.InternalElementDomainRoleId, rolePlayer);
					
					// Recursively read the element
					DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					rolePlayerSerializer.Read(serializationContext, rolePlayer, reader);
					
					// Only the first recognised child becomes the target role player; any later
					// child elements are left for the loop in Read.
					break;
				}
				else
				{
					// unexpected element
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					// Skipping the unrecognised element moves the reader to its next sibling, so
					// the loop keeps advancing and ends at the first match, at the end of the
					// children, or on failure.
					SerializationUtilities.Skip(reader);
				}
			}
			// Reached when no child was recognised or the context failed before a match, so the
			// link keeps its placeholder target role.
			if (rolePlayer == null)
			{
				// dangling relationship
				// insert new relationship in MessageCollection
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"DependencyModelHasInternalElements");
			}
		}
		#endregion // TargetRolePlayer

		#region ReadPropertiesFromAttributes method
		/// <summary>
		/// Read all of the properties tied to XML attributes to for the object graph being serialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Root element for the object graph being serialized</param>
		/// <param name="reader">XmlReader</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
			#endregion // ReadPropertiesFromAttributes method
		#region ReadElements method
		/// <summary>
		/// Read all of the embedded elements for the DependencyModelHasInternalElements element being serialized
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">DependencyModelHasInternalElements element being serialized</param>
		/// <param name="reader">XmlReader</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		#endregion ReadElements method

		#region InternalTryCreateInstance method
		/// <summary>
		/// Try to element or elements from an XML file
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Active partition, destination for created class instance</param>
		/// <returns>Root ModelElement or null</returns>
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
			// False allows both this class's own tag and the tags of derived link classes to
			// create an instance.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		#endregion // InternalTryCreateInstance method

		#region InternalTryCreateDerivedInstance method
		/// <summary>
		/// Try to create a derived link from an XML file
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Active partition, destination for created class instance</param>
		/// <returns>Link with derived type or null</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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
			// The cast yields null both when nothing was created and when the created element is
			// not an ElementLink.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		#endregion // InternalTryCreateDerivedInstance method

		#region internal InternalTryCreateInstance method
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string currentTagName = reader.LocalName;
				// A tag matching this class's own name is created directly only when base
				// instances are allowed; TryCreateDerivedInstance passes true so that only tags
				// registered by concrete descendants are accepted here.
				if (!derivedTypesOnly && string.Compare(currentTagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// check domain derived tag names
					if (derivedClasses == null)
					{
						// The table is built once on first use and then reused by every later
						// lookup through this serializer instance.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo instanceClass = null;
					if (derivedClasses.TryGetValue(currentTagName, out instanceClass) && instanceClass != null)
					{
						DependencyModelHasInternalElementsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(instanceClass.Id) as DependencyModelHasInternalElementsSerializer;
						newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			// Null is returned when the context has failed, the reader is not on an element, or no
			// tag matched.
			return newElement;
		}
		#endregion // internal InternalTryCreateInstance method
		#region CreateInstance method
		/// <summary>
		/// Create a new instance of a DependencyModelHasInternalElements 
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders; the target role is filled by ReadTargetRolePlayer,
			// and the source role is left to whatever reads the enclosing model.
			return new DependencyModelHasInternalElements(partition, new RoleAssignment[] {
				RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasInternalElements.DependencyModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasInternalElements.InternalElementDomainRoleId)});
		}
		#endregion // CreateInstance method

		#region private ConstructDerivedClassesLookupTable method
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys use the current culture's comparer to agree with the CurrentCulture comparison
			// made against XmlTagName; this also decides whether tag lookups are case-sensitive.
			derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(DependencyModelHasInternalElements.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type descendantType = descendant.ImplementationClass;
					// Abstract descendants cannot be instantiated, so their tags are left out of
					// the table.
					if (!descendantType.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null)
						{
							string descendantTagName = descendantSerializer.XmlTagName;
							// Descendants with a null or empty tag name cannot be matched against
							// an XML element, so they are not registered.
							if (!string.IsNullOrEmpty(descendantTagName))
							{
								// Add throws if two descendants report the same tag name, so tag
								// names must be unique among concrete descendants.
								derivedClasses.Add(descendantTagName, descendant);
							}
						}
					}
				}
			}
		}
		#endregion // ConstructDerivedClassesLookupTable method

		#region TryCreateMonikerInstance method
		/// <summary>
		/// Create a Moniker instance from an XML file
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="sourceRolePlayer">The element on the source site of the relationship</param>
		/// <param name="relDomainClassId">The relationship being deserialized</param>
		/// <param name="partition">Active partition, destination for created class instance</param>
		/// <returns>Newly created Moniker</returns>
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
			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string currentTagName = reader.LocalName;
				// MonikerTagName is empty here, and a reader positioned on an element has a
				// non-empty LocalName, so this branch is only taken through a derived serializer
				// that returns a non-empty moniker tag.
				if (string.Compare(currentTagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// check domain derived tag names
					if (derivedClassMonikers == null)
					{
						// Unlike the element table, this one also keeps abstract descendants,
						// because a moniker refers to an existing element instead of creating one.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo instanceClass = null;
					if (derivedClassMonikers.TryGetValue(currentTagName, out instanceClass) && instanceClass != null)
					{
						DependencyModelHasInternalElementsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(instanceClass.Id) as DependencyModelHasInternalElementsSerializer;
						newMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMoniker;
		}
		#endregion // TryCreateMonikerInstance method

		#region CreateMonikerInstance method
		/// <summary>
		/// Instantiate a new Moniker
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="sourceRolePlayer">The element on the sourceRole of the relationship</param>
		/// <param name="relDomainClassId">The relationship being deserialized</param>
		/// <param name="partition">Active partition, destination for created class instance</param>
		/// <returns></returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship is stored embedded instead of by reference, so no moniker form
			// exists for it.
			throw new System.NotSupportedException();
		}
		#endregion // CreateMonikerInstance method

		#region private ConstructDerivedClassMonikersLookupTable method
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(DependencyModelHasInternalElements.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null)
					{
						string descendantTagName = descendantSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(descendantTagName))
						{
							derivedClassMonikers.Add(descendantTagName, descendant);
						}
					}
				}
			}
		}
		#endregion // ConstructDerivedClassMonikersLookupTable method
		#region WriteMoniker method
		/// <summary>
		/// Write a relationship Moniker
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element</param>
		/// <param name="writer">Xml Writer</param>
		/// <param name="sourceRolePlayer">The element on the source site of the relationship</param>
		/// <param name="relSerializer">Serializer for this relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// A moniker request is reported through the serialization messages instead of writing
			// anything to the XML.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DependencyModelHasInternalElements");
		}
		#endregion // WriteMoniker method
		#region InternalWrite method
		/// <summary>
		/// Serializes the DependencyModelHasInternalElements object graph
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">DependencyModelHasInternalElements element being serialized</param>
		/// <param name="writer">XmlWriter</param>
		/// <param name="rootElementSettings">ExtensionRootElementSettings instance, only used with root model elements.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing this link as a standalone element is not supported by this serializer.
			throw new System.NotSupportedException();
		}
		#endregion // InternalWrite method
		#region WritePropertiesAsAttributes method
		/// <summary>
		/// Write all of the properties that are part of the object graph being serialized.  
		/// Calls WriteElements to write all of the elements and sub elements to be serialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Root element for the object graph being serialized</param>
		/// <param name="writer">XmlWriter</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion WritePropertiesAsAttributes method
		#region WriteElements method
		/// <summary>
		/// Write the elements for the DependencyModelHasInternalElements being serialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">DependencyModelHasInternalElements element being serialized</param>
		/// <param name="writer">XmlWriter</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion // WriteElements method
	
		#region CalculateQualifiedName method
		/// <summary>
		/// Compute a qualified name from the element being serialized. 
		/// This qualifier is required to differentiate between elements with similiar or identical names.  
		/// </summary>
		/// <param name="directory">XML Serializer Directory</param>
		/// <param name="element">Element being serialized</param>
		/// <returns>Qualifier</returns>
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
			DependencyModelHasInternalElements thisElement = element as DependencyModelHasInternalElements;
			// The qualified name comes from the source DependencyModel role player, so all links
			// in one model share that model's qualifier; with no source role player it is empty.
			ModelElement rolePlayer = thisElement.DependencyModel;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}
		#endregion // CalculateQualifiedName method

		#region GetMonikerQualifier method
		/// <summary>
		/// Compute a qualifier for an element used for the moniker resolution. 
		/// This qualifier is required to differentiate between elements with similiar or identical names.  
		/// </summary>
		/// <param name="directory">XML Serializer Directory</param>
		/// <param name="element">Element being serialized</param>
		/// <returns>Qualifier</returns>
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
			DependencyModelHasInternalElements thisElement = element as DependencyModelHasInternalElements;
			// The qualifier is taken from the owning DependencyModel as well, and is empty when
			// that role player is not yet set.
			ModelElement rolePlayer = thisElement.DependencyModel;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}
		#endregion // GetMonikerQualifier method

		/// <summary>
		/// Controls if this element participates in id based serialization
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// False means no Id attribute is written or expected for this link.
				return false;
			}
		}

		#region UsesFullForm property
		/// <summary>
		/// Determines if the relationship/element should create a 'fullform' or 'shortform' of the XML
		/// </summary>
		/// <remarks>Ignored for serialization purposes if the relationship exists as a child of another serialized element.</remarks>
		public override bool UsesFullForm
		{
			get
			{
				// False selects the short form, in which the role player is written directly under
				// the parent without a wrapping link element.
				return false;
			}
		}
		#endregion // UsesFullForm property
	}
}
