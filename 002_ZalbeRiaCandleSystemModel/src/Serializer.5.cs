namespace ZalbeRia.Candle.SystemModel
{
	using System;

	#region TypeWithOperationsHasOperationsSerializer class

	/// <summary>
	/// Generated custom serializer <c>TypeWithOperationsHasOperationsSerializer</c> for deserializing relationship <see cref="TypeWithOperationsHasOperations"/>.
	/// </summary>
	/// <remarks>The generated serializer class for relationship <c>typeWithOperationsHasOperations</c> might not be appropriate 
	/// since it only supports XML structures corresponding to the <see cref="System.Xml.Serialization.XmlElementAttribute"/> custom attribute.
	/// Consider replacing the base class for <see cref="TypeWithOperationsHasOperationsSerializer"/> with 
	/// <see cref="global::Microsoft.VisualStudio.Modeling.DomainSerializer"/> if <see cref="System.Xml.Serialization.XmlAttributeAttribute"/> 
	/// custom attributes are required.</remarks>
	public class TypeWithOperationsHasOperationsSerializer : global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Private Type Fields
		/// <summary>
		/// Maps a derived relationship's XML tag name to its domain class. It stays null until the
		/// first tag that does not match this type's own tag.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a derived relationship's moniker tag name to its domain class, and is built lazily
		/// in the same way.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="TypeWithOperationsHasOperationsSerializer"/> class.
		/// </summary>
		public TypeWithOperationsHasOperationsSerializer()
		{
		}
		#endregion

		#region Public Instance Properties
		/// <summary>
		/// Gets the Xml tag name for serializing a root element of this type.
		/// </summary>
		/// <remarks>This can either value or an empty string if it cannot be serialized as root element.</remarks>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The element name is lower camel case and is compared to element names exactly
				// and case-sensitively.
				return "typeWithOperationsHasOperations";
			}
		}

		/// <summary>
		/// Gets the Xml tag name for serializing a moniker for this type.
		/// </summary>
		/// <remarks>This can either value or an empty string if it cannot be serialized as moniker.</remarks>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty moniker tag means this relationship is never read from a moniker
				// element of its own.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the Xml attribute name (part of the moniker tag) that holds a moniker for this type.
		/// </summary>
		/// <remarks>This can either a value or an empty string if no moniker is serialized in attribue.</remarks>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion

		#region Public Instance Methods

		/// <summary>
		/// Reads a Xml stream into an instance of the associated model class.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="element">The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> this method must initialize.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize properties from.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			// Read in all known properties from attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Once the context has failed, nothing more is read or reported, but the end tag is
			// still skipped below so the reader stays in step with the caller.
			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <typeWithOperationsHasOperations/> holds no Operation,
				// so the link is reported as dangling instead of being read.
				if (!reader.IsEmptyElement)
				{	// Skip past parent XML element (often <Relationship:relationshipName>)
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// The target Operation must be read before any other child content. It is the
					// first child element accepted, and the loop below treats whatever follows as
					// extra elements.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{	// read in any child XML elements
						this.ReadElements(serializationContext, element, reader);

						// When ReadElements leaves the reader on an element it did not consume,
						// that element is reported and skipped. Without the skip the loop would
						// never move forward.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "TypeWithOperationsHasOperations");
				}
			}

			// This runs on every path, including failure, so the reader always ends past this
			// element's end tag.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);	// Skip the end tag of this domain class.
		}

		/// <summary>
		/// Read and optionally create the target role-player.
		/// </summary>
		/// <remarks>In a one to many embedding, when this embedding does not have any children, the
		/// generated read method will not try to read any elements. This method provides a simple way to instantiate such elements.</remarks>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> for this serialization.</param>
		/// <param name="element">The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> this method must initialize.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize properties from.</param>
		protected virtual void ReadTargetRolePlayer(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			global::Microsoft.VisualStudio.Modeling.ModelElement newElement = null;	// the new element to be created (if any)
			// Looking up the Operation serializer once lets TryCreateInstance accept the Operation
			// tag and the tags of its derived classes.
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newElementSerializer = serializationContext.Directory.GetSerializer(Operation.DomainClassId);	// Find the serializer for the appropriate type of the new element
			// Elements that do not match Operation are reported and skipped one at a time. Only
			// the first match is read, and the break leaves any later siblings for the caller's
			// loop in Read.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{	// Check the current element in the stream
				newElement = newElementSerializer.TryCreateInstance(serializationContext, reader, element.Partition);	// Use the serializer to construct an instance of Operation
				if (newElement != null)
				{	// the type of the current element in the stream matches the one to instantiate
					// The link was created with placeholder role players in CreateInstance, so the
					// Operation role is filled here once the target element exists.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as global::Microsoft.VisualStudio.Modeling.ElementLink, TypeWithOperationsHasOperations.OperationDomainRoleId, newElement);
					// The serializer is looked up again by the created element's actual domain
					// class, because TryCreateInstance may have built a class derived from
					// Operation whose serializer reads extra content.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer typedNewElementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);	// Get a serializer to read this element type
					typedNewElementSerializer.Read(serializationContext, newElement, reader);	// Read in the XML element
					break;
				}

				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);	// This element didn't match any valid type for the stream being read
			}

			// Reaching this point with no element means the stream ended, a non-element node came
			// up, or the context failed before any Operation was found, so the link has no target.
			if (null == newElement)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "TypeWithOperationsHasOperations");
			}
		}

		/// <summary>
		/// Reads in properties that are serialized as XML attributes.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="element">The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> this method must initialize.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize properties from.</param>
		protected virtual void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Reads in properties that are serialized as child Xml elements.
		/// </summary>
		/// <remarks>
		/// Default implementation for Embedding and ElementGroupPrototype generated relationship serializers. Ensure 
		/// the visibility of a generated instance of the same method matches any modifications to this method.
		/// </remarks>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="element">The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> this method must initialize.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize properties from.</param>
		protected virtual void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Creates an instance of this type from its Xml representation. The serializer does not deserialize any properties from Xml.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize model element instance from.</param>
		/// <param name="partition">The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the deserialized model element instance should be created.</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> of the created model element instance or <c>null</c> if the <paramref name="reader"/> is not on a Xml element representing this type.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			// When false, the element may match this type's own tag or a derived tag.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Creates an instance of a relationship with Xml element which is a derived type of the
		/// current type from its Xml representation. The serializer does not deserialize
		/// any properties from Xml.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize model element instance from.</param>
		/// <param name="partition">The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the deserialized model element instance should be created.</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.ElementLink"/> of the created model element instance or <c>null</c> if the <paramref name="reader"/> is not on a Xml element representing any derived type of this type.</returns>
		/// <remarks>This method is only used for relationship types.</remarks>
		public override global::Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			// Only derived tags are considered, so this type's own tag yields null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}
		/// <summary>
		/// Creates an instance of this type or a derived type from its Xml representation.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize model element instance from.</param>
		/// <param name="partition">The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the deserialized model element instance should be created.</param>
		/// <param name="derivedTypesOnly">If <c>true</c> then this instance should attempt to instantiate this type only or should attempt to instantiate derived types only.</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> of the created model element instance or <c>null</c> if the <paramref name="reader"/> is not on a Xml element representing this/derived type respectively.</returns>
		private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			global::Microsoft.VisualStudio.Modeling.ModelElement instanceModelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string readElementName = reader.LocalName;
				// The tag match is culture-sensitive and case-sensitive, so
				// "TypeWithOperationsHasOperations" with a capital first letter does not match
				// this type and falls through to the derived lookup.
				if (!derivedTypesOnly && string.Compare(readElementName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					instanceModelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on first use and then kept for the life of this
					// serializer instance, so domain classes or serializers registered afterwards
					// are not picked up.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// An unknown tag, or one whose class has no serializer with a non-empty
					// XmlTagName, leaves the result null so the caller can try other types. The
					// cast below assumes every derived serializer is a
					// TypeWithOperationsHasOperationsSerializer.
					if (this.derivedClasses.TryGetValue(readElementName, out derivedClass) && derivedClass != null)
					{
						TypeWithOperationsHasOperationsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as TypeWithOperationsHasOperationsSerializer;
						instanceModelElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instanceModelElement;
		}

		/// <summary>
		/// Creates an instance of this type from its Xml representation. The serializer does not deserialize any properties from Xml.
		/// </summary>
		/// <remarks>In a many-to-many relationship, this method should also set role players provided roleInfos are not null.</remarks>
		/// <remarks>In a many-to-many relationship, this method should consider reading rolePlayerIdLists.</remarks>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize model element instance from.</param>
		/// <param name="partition">The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the deserialized model element instance should be created.</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> of the created model element instance or <c>null</c> if the <paramref name="reader"/> is not on a Xml element representing this type.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.RoleAssignment> roleAssignments = new global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.RoleAssignment>();
			// Both roles get placeholders so the link can exist before either end is known.
			// ReadTargetRolePlayer later sets the Operation role, and the Parent role is left for
			// the caller that embeds this link.
			roleAssignments.Add(global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(TypeWithOperationsHasOperations.ParentDomainRoleId));
			roleAssignments.Add(global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(TypeWithOperationsHasOperations.OperationDomainRoleId));
			return new TypeWithOperationsHasOperations(partition, roleAssignments.ToArray());
		}

		/// <summary>
		/// Constructs a <see cref="global::System.Collections.Generic.Dictionary{T,T}"/> mapping
		/// Xml tag names that can be serialized to instances or monikers of types deriving from this serialized type.
		/// </summary>
		/// <remarks> Mapping to item value of <c>null</c> is valid if the corresponding derived class is abstract.</remarks>
		/// <remarks> This method takes <paramref name="serializationContext"/> in case <see cref="global::System.Type[]"/>
		/// for derived classes are not resolved in <paramref name="partition"/>.</remarks>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Culture-sensitive keys match the comparison used in InternalTryCreateInstance.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// retrieve serializer for this domain class
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass (TypeWithOperationsHasOperations.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (null != allDescendants)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					global::System.Type derivedClassType = derivedClass.ImplementationClass;
					// Abstract classes are never instantiated from XML, so they get no entry.
					if (!derivedClassType.IsAbstract)
					{	// Skip abstract classes since they will never be serialized
						// retrieve serializer for derived domain class
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string derivedTypeXmlTagName = derivedClassSerializer.XmlTagName;
							// Derived classes with an empty tag name cannot be written as elements
							// and are left out. Add throws if two derived serializers report the
							// same tag.
							if (!string.IsNullOrEmpty(derivedTypeXmlTagName))
							{
								this.derivedClasses.Add(derivedTypeXmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance of this type from its Xml moniker representation. The serializer does not deserialize any properties from Xml.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize model element instance from.</param>
		/// <param name="sourceRolePlayer">The source role played by the model element instance.</param>
		/// <param name="relDomainClassId">For serialization of monikers in BinaryReferenceList, you can specify a relationship type.</param>
		/// <param name="partition">The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the deserialized model element instance should be created.</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.Moniker"/> of the created model element instance or <c>null</c> if the <paramref name="reader"/> is not on a Xml element representing this type.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			global::Microsoft.VisualStudio.Modeling.Moniker instanceMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string readElementName = reader.LocalName;
				// MonikerTagName is empty, so a real element name never matches here, and
				// CreateMonikerInstance, which always throws, is reached only through a derived
				// serializer that defines a moniker tag.
				if (string.Compare(readElementName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					instanceMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The moniker table is built lazily and kept, in the same way as the derived
					// class table.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag absent from the table yields a null moniker rather than an error.
					if (this.derivedClassMonikers.TryGetValue(readElementName, out derivedClass) && derivedClass != null)
					{
						TypeWithOperationsHasOperationsSerializer derivedClassSerializer = (serializationContext.Directory.GetSerializer(derivedClass.Id) as TypeWithOperationsHasOperationsSerializer);
						instanceMoniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instanceMoniker;
		}

		/// <summary>
		/// Creates an instance of the serializer associated element type from its Xml moniker representation.
		/// The serializer does not deserialize any properties from Xml.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="reader">The <see cref="global::System.Xml.XmlReader"/> to deserialize moniker instance from.</param>
		/// <param name="sourceRolePlayer">The source rolePlayer of the document the moniker is to refer to when resolved.</param>
		/// <param name="relDomainClassId">For serialization of monikers in BinaryReferenceList, you can specify a relationship type.</param>
		/// <param name="partition">The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the deserialized <see cref="global::Microsoft.VisualStudio.Modeling.Moniker"/> instance should be created.</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.Moniker"/> of the created <see cref="global::Microsoft.VisualStudio.Modeling.Moniker"/> instance or <c>null</c> if the <paramref name="reader"/> is not on a Xml element representing this type.</returns>
		/// <exception cref="global::System.NotSupportedException">Always thrown, since this relationship cannot be represented by a moniker.</exception>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Monikers for this relationship are not supported.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Constructs a <see cref="global::System.Collections.Generic.Dictionary{T,T}"/> mapping
		/// Xml tag names that can be serialized to moniker instances or monikers of types deriving from this serialized type.
		/// </summary>
		/// <remarks> Mapping to item value of <c>null</c> is valid if the corresponding derived class is abstract.</remarks>
		/// <remarks> This method takes <paramref name="serializationContext"/> in case <see cref="global::System.Type[]"/>
		/// for derived classes are not resolved in <paramref name="partition"/>.</remarks>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// let derived classes try to create a moniker instance
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass (TypeWithOperationsHasOperations.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (null != allDescendants)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					// retrieve serializer for derived domain class
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (null != derivedClassSerializer)
					{
						string derivedTypeMonikerXmlTagName = derivedClassSerializer.MonikerTagName;
						// Add throws if two derived classes report the same moniker tag.
						if (!string.IsNullOrEmpty(derivedTypeMonikerXmlTagName))
						{
							this.derivedClassMonikers.Add(derivedTypeMonikerXmlTagName, derivedClass);
						}
					}
				}
			}
		}
		/// <summary>
		/// Write a Moniker for this type. This results in a serialized XML that does not deserialize into
		/// an instance of this type, but rather a moniker reference that can be resolved to the instance.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The instance to serialize. The type of this element must match the current serializer.</param>
		/// <param name="writer">The Xml target to serialize to.</param>
		/// <param name="sourceRolePlayer">The source relationship role player. This is the element that holds onto this element in a containment situation.</param>
		/// <param name="relSerializer">The serializer to use to serialize the role player.</param>
		/// <remarks><paramref name="relSerializer"/> is used to serialize the moniker for <paramref name="sourceRolePlayer"/>
		/// so that when we serialize in <paramref name="element"/> there is a relationship serializer to serialize in the
		/// source of the embedding.</remarks>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written; a serialization message is recorded instead.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "TypeWithOperationsHasOperations");
		}

		/// <summary>
		/// Write the supplied element as the root-level element. This should only be called for embedding root elements.
		/// For non-embedding root elements, use the WriteMoniker method.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="element">The element to write.</param>
		/// <param name="writer">The Xml target to serialize to.</param>
		/// <param name="rootElementSettings">
		/// Additional naming information for the root element. This is used when the root element is the target
		/// of a parent role serializer that needs to write something for the name of the high-level root element.
		/// </param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// TypeWithOperationsHasOperations relationship is not marked as a root, and therefore cannot be serialized in the model root.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Writes out properties that are serialized as Xml attributes.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="element">The instance that needs to be serialized to the <paramref name="writer"/>.</param>
		/// <param name="writer">The <see cref="global::System.Xml.XmlWriter"/> used to write serialized xml.</param>
		protected virtual void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes out properties that are serialized as Xml elements.
		/// </summary>
		/// <param name="serializationContext">The <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.SerializationContext"/> for this serialization.</param>
		/// <param name="element">The instance that needs to be serialized to the <paramref name="writer"/>.</param>
		/// <param name="writer">The <see cref="global::System.Xml.XmlWriter"/> used to write serialized xml.</param>
		protected virtual void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Calculates the qualified name for the specified element. Some serializers will not support this operation.
		/// </summary>
		/// <param name="directory">The <see cref="global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory"/> to use for getting serializers.</param>
		/// <param name="element">The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> to calculate the qualified name for.</param>
		/// <returns>A <see cref="string"/> representation of the qualified name.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			TypeWithOperationsHasOperations instance = element as TypeWithOperationsHasOperations;
			// The as cast yields null when the element is not this relationship type, and reading
			// Parent then throws a NullReferenceException.
			global::Microsoft.VisualStudio.Modeling.ModelElement parentElement = instance.Parent;

			if (null != parentElement)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentElementSerializer = directory.GetSerializer(parentElement.GetDomainClass().Id);
				// A link has no name of its own, so the qualified name of its parent element is
				// used. A link with no parent yields an empty string.
				return parentElementSerializer.CalculateQualifiedName(directory, parentElement);
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the qualifier value for a moniker for the specified element.
		/// </summary>
		/// <param name="directory">The <see cref="global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory"/> to use for getting serializers.</param>
		/// <param name="element">The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement"/> to calculate the moniker qualifier for.</param>
		/// <returns>A <see cref="string"/> representation of the qualifiier.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			TypeWithOperationsHasOperations instance = element as TypeWithOperationsHasOperations;
			global::Microsoft.VisualStudio.Modeling.ModelElement parentElement = instance.Parent;

			if (null != parentElement)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentElementSerializer = directory.GetSerializer(parentElement.GetDomainClass().Id);
				// The moniker qualifier is likewise taken from the parent, or is empty when there
				// is no parent.
				return parentElementSerializer.GetMonikerQualifier(directory, parentElement);
			}
			return string.Empty;
		}
		#endregion

		#region CustomDomainXmlSerializer Implementation
		/// <summary>
		/// Indicates if this serializer serializes the Id of the serialized elements as an attribute,
		/// instead of serializing it as a full XML element.
		/// </summary>
		public override bool SerializesId
		{
			// Ids are not written as attributes by this serializer.
			get { return false; }
		}

		/// <summary>
		/// Indicates if a relationship instance can be serialized with its own element and attributes.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// False means the link is not written as an element of its own with attributes;
				// only the embedded Operation appears inside the parent.
				return false;
			}
		}
		#endregion
	}

	#endregion
}
