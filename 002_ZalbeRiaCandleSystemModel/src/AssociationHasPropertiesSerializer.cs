using System;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Semantic class AssociationHasPropertiesSerializer.
	/// Serializer for AssociationHasProperties
	/// </summary>
	public class AssociationHasPropertiesSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// AssociationHasPropertiesSerializer Constructor
		/// </summary>
		public AssociationHasPropertiesSerializer()
		{
		}
		#endregion
		
		#region Serialization methods

#region Serialization guid and name

		/// <summary>
		/// Xml tag name of the serialized class
		/// </summary>
		public override string XmlTagName { [DebuggerStepThrough] get { return @"associationHasProperties"; } }

		/// <summary>
		/// Xml tag name of the moniker element - used when serializing relationship as moniker.
		/// </summary>
		public override string MonikerTagName { [DebuggerStepThrough] get { return String.Empty; } }

		/// <summary>
		/// Xml tag name of the moniker's name attribute - used when serializing relationship as moniker.
		/// </summary>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return String.Empty; } }
#endregion

#region Serialization Read
		/// <summary>
		/// Method to deserialize serialized model to generated classes
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
#region Strict argument checking
			if (null == serializationContext)
				throw new ArgumentNullException(@"serializationContext");
			if (null == element)
				throw new ArgumentNullException(@"element");
			if (null == reader)
				throw new ArgumentNullException(@"reader");
#endregion
            // deserialize properties
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);

            // Once the context has failed no child is read, but the element is still skipped at
            // the end.
            if (!serializationContext.Result.Failed)
            {
                // deserialize elements
                if (!reader.IsEmptyElement)
                {
                    // Only the first child may be the target role player; ReadTargetRolePlayer
                    // below expects the reader on that child element.
                    SerializationUtilities.SkipToFirstChild(reader);

                    // handle target rolePlayer
                    ReadTargetRolePlayer(serializationContext, element, reader);

                    // Each pass lets ReadElements consume what it knows; anything it leaves on an
                    // element node is reported and skipped, so every pass either consumes a node
                    // or stops on failure, EOF or a non-element node such as the closing tag.
                    while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
                    {
                        // deserialize elements
                        ReadElements(serializationContext, element, reader);
  
                        // if element could not be deserialized
                        if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
                        {
                            // Reported but not fatal: the stray element is skipped and reading
                            // goes on with its siblings.
                            CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    // An empty relationship element cannot hold its target role player, so the
                    // link is reported as dangling rather than failing the read.
                    CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"AssociationHasProperties");
                }
            }

            // Moves the reader past the whole relationship element in every path, including
            // failure and the empty-element case, so the caller resumes at the next sibling.
            SerializationUtilities.Skip(reader);
        }
        
		/// <summary>
		/// Method to read in value of target rolePlayer.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <remarks>
		/// Since rolePlayer's are embedded within relationship element they get deserialized
		/// when the relationship is deserialized.
		/// </remarks>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
#region Strict argument checking
			if (null == serializationContext)
				throw new ArgumentNullException(@"serializationContext");
			if (null == element)
				throw new ArgumentNullException(@"element");
			if (null == reader)
				throw new ArgumentNullException(@"reader");
#endregion
            // Stays null when no child matches or the loop ends on failure or EOF, which is what
            // triggers the dangling report below.
            ModelElement targetElement = null;
            // Get the serializer for the target rolePlayer
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);


            // Scans child elements until one is recognised as a DependencyProperty; each
            // unrecognised one before it is reported and skipped.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // try creating instance of target element
                targetElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
                
                // Only the first recognised element becomes the target; the break leaves any later
                // siblings to the loop in Read.
                if (targetElement != null)
                {
					// set target role player and deserialize element
	                DomainRoleInfo.SetRolePlayer(element as ElementLink, AssociationHasProperties.DependencyPropertyDomainRoleId, targetElement);
	                // The target may be a subclass of DependencyProperty, so the serializer is
	                // looked up from the created instance's actual class rather than reused from
	                // the one that created it.
	                DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
	                elementSerializer.Read(serializationContext, targetElement, reader);
					break;
				}

                CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
    			SerializationUtilities.Skip(reader);
    		}
    		
    		// if rolePlayer is not specified
    		if (targetElement == null)
                CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"AssociationHasProperties");
        }

		/// <summary>
		/// Method to read properties from attributes in the serialized model.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Impl customization
		}
	
		/// <summary>
		/// Method to deserialize elements from within relationship element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <remarks>
		/// The deriving classes may overwrite this method to handle serializer behavior for the elements.
		/// Target rolePlayers should be managed by this method.
		/// </remarks>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Impl customization
		}
	
		#region TryCreateInstance



		/// <summary>
		/// Method to check if element is of this type and create it
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <param name="partition">Partition in which the element needs to be created</param>
		/// <returns>Created model element</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
#region Strict argument checking
			if (null == serializationContext)
				throw new ArgumentNullException(@"serializationContext");
			if (null == reader)
				throw new ArgumentNullException(@"reader");
			if (null == partition)
				throw new ArgumentNullException(@"partition");
#endregion
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}


		/// <summary>
		/// Method to check if element is of the specific type this class is tied to, or a derived type and create it
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <param name="partition">Partition in which the element needs to be created</param>
		/// <returns>Created model element</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
#region Strict argument checking
			if (null == serializationContext)
				throw new ArgumentNullException(@"serializationContext");
			if (null == reader)
				throw new ArgumentNullException(@"reader");
			if (null == partition)
				throw new ArgumentNullException(@"partition");
#endregion
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Method to check if element is of this type and create it
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <param name="partition">Partition in which the element needs to be created</param>
		/// <returns>Created model element</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement modelElement = null;

			// Returns null without touching the reader when the context has failed, the reader is
			// at EOF or not on an element, so callers can probe several serializers in turn.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;
		
				// With derivedTypesOnly set, an element carrying this class's own tag is not
				// created here, only tags of concrete subclasses.
				if (!derivedTypesOnly && 
					String.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of AssociationHasProperties in memory, and return it
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else 
				{
					// The deriving classes may overwrite this method to create the deriving type of element
					// incase the current deserializer is for a base type

					if (this.derivedClasses == null)
					{
						// Built lazily on the first tag that does not match this class and then
						// kept for the life of this serializer instance.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedType = null;

					// An unknown tag is not an error here; null is returned so another serializer
					// can claim the element.
					if (this.derivedClasses.TryGetValue(xmlTagName, out derivedType) &&
						derivedType != null)
					{
                        // The directory entry for a derived class is expected to derive from this
                        // serializer; otherwise the cast yields null and the next line throws.
                        AssociationHasPropertiesSerializer derivedLinkSerializer = serializationContext.Directory.GetSerializer(derivedType.Id) as AssociationHasPropertiesSerializer;
   						modelElement = derivedLinkSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;	
		}

		/// <summary>
		/// Method to create instance of class AssociationHasProperties
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <param name="partition">Partition in which the element needs to be created</param>
		/// <returns>newly created AssociationHasProperties</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both ends start as placeholders; the association end is bound by the caller and the
			// dependency property end by ReadTargetRolePlayer.
			return new AssociationHasProperties(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(AssociationHasProperties.AssociationDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(AssociationHasProperties.DependencyPropertyDomainRoleId));
		}
		#endregion
			
		/// <summary>
		/// Constructs the Dictionary of Derived Classes
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tag lookup is current-culture and case-sensitive, matching the String.Compare used
			// for this class's own tag.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			// Get the DomainClassInfo for this class
			DomainClassInfo myDomainInfo = domainDataDirectory.GetDomainClass(AssociationHasProperties.DomainClassId);
			
			// Get all the deriving classes of this class
			ReadOnlyCollection<DomainClassInfo> derivedElements = myDomainInfo.AllDescendants;
			
			if (derivedElements != null)
			{
				foreach (DomainClassInfo derivedClass in derivedElements)
				{
					// If the concrete imlementation class is abstract then no need to add serializer
					// to the lookup map
					Type derivedClassImplementation = derivedClass.ImplementationClass;
					// Abstract subclasses can never be created, so their tags are left out of the
					// table.
					if (derivedClassImplementation.IsAbstract)
					{
						continue;
					}
		
					// Get the serializer for the derived class
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
		
					if (derivedClassSerializer != null)
					{
						// Add it to the lookup table based on its XmlTagName
						string derivedClassXmlTagName = derivedClassSerializer.XmlTagName;
						
						// Subclasses without a tag cannot appear as elements and are not entered.
						if (!String.IsNullOrEmpty(derivedClassXmlTagName))
						{
							// Add throws if two concrete subclasses report the same tag.
							this.derivedClasses.Add(derivedClassXmlTagName, derivedClass);
						}
					}
				}
			}
		}
		
		#endregion
		#region TryCreateMonikerInstance

		/// <summary>
		/// Method to check if moniker is of this type and create it
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <param name="sourceRolePlayer">Source rolePlayer for the Moniker Instance</param>
		/// <param name="relDomainClassId">relationship into which target moniker has to be added into</param>
		/// <param name="partition">Partition in which the element needs to be created</param>
		/// <returns>Created model element</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
#region Strict argument checking
			if (null == serializationContext)
				throw new ArgumentNullException(@"serializationContext");
			if (null == reader)
				throw new ArgumentNullException(@"reader");
			if (null == sourceRolePlayer)
				throw new ArgumentNullException(@"sourceRolePlayer");
			if (null == partition)
				throw new ArgumentNullException(@"partition");
#endregion
			Moniker monikerElement = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;

				// MonikerTagName is empty here, so this matches only an element with an empty
				// local name; real tags fall through to the derived lookup.
				if (String.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of AssociationHasProperties in memory, and return it
					monikerElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else 
				{
					// The deriving classes may overwrite this method to create the deriving type of element
					// incase the current deserializer is for a base type

					if (this.derivedClassMonikers == null)
					{
						// Built lazily, like the element table, and kept for later calls.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedType = null;

					// Unknown moniker tags give null so the caller may try other serializers.
					if (this.derivedClassMonikers.TryGetValue(xmlTagName, out derivedType) &&
						derivedType != null)
					{
	                    AssociationHasPropertiesSerializer derivedLinkSerializer = serializationContext.Directory.GetSerializer(derivedType.Id) as AssociationHasPropertiesSerializer;
                        monikerElement = derivedLinkSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerElement;
		}

		/// <summary>
		/// Method to create instance of moniker class AssociationHasProperties
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XML Reader to read the serialized data</param>
		/// <param name="sourceRolePlayer">Source rolePlayer for the Moniker Instance</param>
		/// <param name="relDomainClassId">relationship into which target moniker has to be added into</param>
		/// <param name="partition">Partition in which the element needs to be created</param>
		/// <returns>newly created moniker - AssociationHasPropertiesMoniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Shorthand references to this link cannot be read; reaching here throws.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Constructs the Dictionary of Derived Class Monikers
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract subclasses are not skipped here; only those with
			// a non-empty moniker tag are entered.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			// Get the DomainClassInfo for this class
			DomainClassInfo myDomainInfo = domainDataDirectory.GetDomainClass(AssociationHasProperties.DomainClassId);
			
			// Get all the deriving classes of this class
			ReadOnlyCollection<DomainClassInfo> derivedElements = myDomainInfo.AllDescendants;
			
			if (derivedElements != null)
			{
				foreach (DomainClassInfo derivedClass in derivedElements)
				{
					// Get the serializer for the derived class
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
		
					if (derivedClassSerializer != null)
					{
						// Add it to the lookup table based on its moniker xml tag name
						string derivedClassMonikerTagName = derivedClassSerializer.MonikerTagName;
						
						if (!String.IsNullOrEmpty(derivedClassMonikerTagName))
						{
							// Add throws if two subclasses share a moniker tag.
							this.derivedClassMonikers.Add(derivedClassMonikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion
#endregion


#region Serialization Write
		/// <summary>
		/// Method to serialize a monikerized model to XML
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="writer">XML Writer to write the serialized data</param>
		/// <param name="sourceRolePlayer">Source rolePlayer for the Moniker Instance</param>
		/// <param name="relSerializer">Serializer of the relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Only reports a message through the context; nothing is written for the moniker.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "AssociationHasProperties");
		}

		/// <summary>
		/// Method to serialize a AssociationHasProperties element to XML
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="writer">XML Writer to write the serialized data</param>
		/// <param name="rootElementSettings">Root Element Settings</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing the link is not done by this serializer and throws.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Method to write properties of class AssociationHasProperties into serialized model as attributes
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="writer">XML Writer to write the serialized data</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Impl customization
		}
		
		/// <summary>
		/// Method to write elements of class AssociationHasProperties into serialized model
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Semantic element being deserialized</param>
		/// <param name="writer">XML Writer to write the serialized data</param>
		/// <remarks>
		/// This may be overwritten by the deriving classes to handle serializer behavior for the elements
		/// like target rolePlayer and also elements created using embedding relationships
		/// Target rolePlayer needs to be managed by this method
		/// </remarks>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Impl customization
		}
		
		#region CalculateQualifiedName
		/// <summary>
		/// Overridable method to calculate the qualified name
		/// </summary>
		/// <param name="directory">Domain Data Directory</param>
		/// <param name="element">ModelElement instance for which qualified name needs to be computed</param>
		/// <returns>Qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
#region Strict argument checking
			if (null == directory)
				throw new ArgumentNullException(@"directory");
			if (null == element)
				throw new ArgumentNullException(@"element");
#endregion
			// If element is not an AssociationHasProperties the cast gives null and the next line
			// throws NullReferenceException rather than ArgumentException.
			AssociationHasProperties relElement = element as AssociationHasProperties;
			ModelElement playerElement = relElement.Association;
			string qualifiedName = String.Empty;
			
			// With no association the qualified name is the empty string.
			if (playerElement != null)
			{
				DomainClassXmlSerializer playerSerializer = directory.GetSerializer(playerElement.GetDomainClass().Id);
				// The link has no name of its own and takes its qualified name from the
				// association it hangs off.
				qualifiedName = playerSerializer.CalculateQualifiedName(directory, playerElement);
			}
			
			return qualifiedName;
		}
		#endregion
		
		#region GetMonikerQualifier
		/// <summary>
		/// Overridable method to get moniker qualifier
		/// </summary>
		/// <param name="directory">Domain Data Directory</param>
		/// <param name="element">ModelElement instance</param>
		/// <returns>Moniker Qualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
#region Strict argument checking
			if (null == directory)
				throw new ArgumentNullException(@"directory");
			if (null == element)
				throw new ArgumentNullException(@"element");
#endregion
			// As in CalculateQualifiedName, a non-matching element type fails on the next line.
			AssociationHasProperties relElement = element as AssociationHasProperties;
			ModelElement playerElement = relElement.Association;
			string monikerQualifier = String.Empty;
			
			if (playerElement != null)
			{
				DomainClassXmlSerializer playerSerializer = directory.GetSerializer(playerElement.GetDomainClass().Id);
				// The qualifier is borrowed from the association; with no association it stays
				// empty.
				monikerQualifier = playerSerializer.GetMonikerQualifier(directory, playerElement);
			}
			
			return monikerQualifier;
		}
		#endregion
#endregion
		
		#region Public Properties
		/// <summary>
		/// True if this serializer does serialize an id attribute - used in root element settings
		/// </summary>
		public override bool SerializesId
		{
			// No id attribute is read or written for this link.
			get { return false; }
		}
		
		/// <summary>
		/// Relationships are not serialized using full form
		/// used in root element settings
		/// </summary>
		public override bool UsesFullForm
		{
			// Reported as false so root element settings do not expect the full form of this
			// relationship.
			get { return false; }
		}
	#endregion
	}
}
