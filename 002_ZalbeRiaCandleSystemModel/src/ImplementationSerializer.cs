namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using SystemsModel = global::ZalbeRia.Candle.SystemModel;

	#region Relationship Serializer class

	/// <summary>
	/// Serializer Class for Implementation
	/// </summary>
	public partial class ImplementationSerializer : DomainRelationshipXmlSerializer
	{
		#region Private fields

		private Dictionary< string, DomainClassInfo > derivedClasses;
		private Dictionary< string, DomainClassInfo > derivedClassMonikers;

		#endregion

		#region Constrcutors
	
		/// <summary>
		/// ImplementationSerializer Constructor
		/// </summary>
		public ImplementationSerializer()
			: base()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Tag name of the XML for this element.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "implementation";
			}
		}

		/// <summary>
		/// Tag name of the XML for this element's moniker. Must be unique within the Tag Name of any known baseclass.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// The attribute names used to store this element's reference when it's serialized as a monkier.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		#endregion

		#region Read: Read Xml and build model element
	
		/// <summary>
		/// Reads Xml from the current reader position, deserializes the element contents,
		/// and initializes the specified ModelElement with the information.
		/// </summary>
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

			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// The contract end is read first and must be the first recognised child;
					// elements before it are reported as unexpected and skipped, and once it is
					// found the loop below reads only dependency properties and reports anything
					// else.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// After each child the reader must be back on an element or at an end tag;
					// ReadElements consumes only dependencyProperties, so any other element is
					// reported and skipped here to avoid an endless loop.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Element wasn't considered deserializable, so consume it and unrecognized child elements.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty implementation element cannot hold the contract moniker, so the
					// link is reported as dangling and nothing more is read.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Implementation");
				}
			}
			// Always runs, even after a failure, so the reader ends past this element and the
			// caller continues with the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// A method that examines the current element in the reader to see
		/// if there is a morphed RolePlayer for the specified Relationship instance.
		/// If there is no morphed RolePlayer for the specified Relationship, finalizeReferenceCallback is not called,
		/// and the caller should read the subtree to consume the RolePlayer XML.
		/// If a morphed RolePlayer is successfully determined, the RolePlayer for
		/// the relationship is set, finalizeReferenceCallback is called with the RolePlayer, and the caller
		/// should continue reading from where this method ends.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext,ModelElement element, XmlReader reader)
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
			Moniker monikerTarget = null;

			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(SystemsModel.ServiceContract.DomainClassId);
			while (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateMonikerInstance on the contract serializer returns null for any element
				// it does not recognise, so this loop consumes unknown elements until a moniker is
				// made or the children run out.
				monikerTarget = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, ((SystemsModel.Implementation) element).ClassImplementation, SystemsModel.Implementation.DomainClassId, element.Partition);
				if (monikerTarget != null)
				{
					// Only the moniker is stored here; the contract end stays a placeholder until
					// monikers are resolved after the whole file has been read.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, SystemsModel.Implementation.ContractDomainRoleId, monikerTarget);
					// The moniker element has been turned into a reference, so its subtree is
					// consumed and the reader moves on to the next sibling.
					SerializationUtilities.Skip(reader);
					break;
				}

				// Element wasn't considered deserializable, so consume it and unrecognized child elements.
				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Reaching the end of the children without a moniker leaves the contract end unset,
			// which is reported as a dangling link rather than failing the read.
			if (monikerTarget == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Implementation");
			}
		}
		
		/// <summary>
		/// Reading the properties of the Implementation domain class as Xml attributes.
		/// </summary> 
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The cast result is used without a null check, so this must only be called with an
			// Implementation.
			SystemsModel.Implementation relationship = element as SystemsModel.Implementation;
			
		    if (!serializationContext.Result.Failed)
		    {
		        // Name AttributeReader
		        string nameValueString = reader.GetAttribute("name");
		        if (nameValueString != null)
		        {
		            string unescapedValueString = SerializationUtilities.UnescapeXmlString(nameValueString);
		            string nameValue;
		            // A string value always converts, so the ignored-value branch below serves
		            // only to keep the same shape as other property types.
		            if (SerializationUtilities.TryGetValue<string>(unescapedValueString, out nameValue))
		            {
		                // Set the property
		                relationship.Name = nameValue;
		            }
		            else
		            {
		                // Value was out of range, so simply ignore this property
		                CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), nameValueString);
		            }
		        }
		    }
		    // The failure flag is checked again before each attribute so that one failed attribute
		    // stops the rest.
		    if (!serializationContext.Result.Failed)
		    {
		        // ConfigurationMode AttributeReader
		        string configurationModeValueString = reader.GetAttribute("configurationMode");
		        if (configurationModeValueString != null)
		        {
		            string unescapedValueString = SerializationUtilities.UnescapeXmlString(configurationModeValueString);
		            string configurationModeValue;
		            if (SerializationUtilities.TryGetValue<string>(unescapedValueString, out configurationModeValue))
		            {
		                // Set the property
		                relationship.ConfigurationMode = configurationModeValue;
		            }
		            else
		            {
		                // Value was out of range, so simply ignore this property
		                CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "configurationMode", typeof(string), configurationModeValueString);
		            }
		        }
		    }   
		}
		
		/// <summary>
		/// Reading nested elements of the Implementation domain class.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			SystemsModel.Implementation relationship = element as SystemsModel.Implementation;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, relationship, reader);
			}
		}


		/// <summary>
		/// Reading child elements of the Implementation element in the Xml.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, SystemsModel.Implementation element, XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// 'dependencyProperties' is a placeholder element which contains embedded DependencyProperty Models,
				// representing all of the DependencyProperties that have been created for this Model.
				if (string.Compare(reader.LocalName, "dependencyProperties", StringComparison.CurrentCulture) == 0)
				{
					// Short form relationship embedded in parent.
					// Since no child elements were present, this is an empty element.
					if (reader.IsEmptyElement)
					{
						// Skip this element and continue processing.
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// Move past the current Xml element to the child.
						SerializationUtilities.SkipToFirstChild(reader);

						// Reads each embedded dependency property until the closing tag; the Skip
						// after it then consumes that end tag.
						ReadImplementationHasDependencyPropertiesInstances(serializationContext, element, reader);
						// Skip the end element for children
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>Reading DomainRelationship instances.</summary>
		private static void ReadImplementationHasDependencyPropertiesInstances(SerializationContext serializationContext, SystemsModel.Implementation element, XmlReader reader)
		{
		    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
		    {
		        DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
		        // The short form, a bare DependencyProperty element, is tried first; only if that
		        // fails is the element read as a full-form link.
		        SystemsModel.DependencyProperty createdElement = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as SystemsModel.DependencyProperty;
		        if (createdElement != null)
		        {
		            // Embedded element
		            // Add to the model tree
		            element.DependencyProperties.Add(createdElement);
		            DomainClassXmlSerializer modelSerializer = serializationContext.Directory.GetSerializer(createdElement.GetDomainClass().Id);
		            modelSerializer.Read(serializationContext, createdElement, reader);
		            continue;
		        }
		        // The element is not a short form dependency property, so try to
		        // read it as a full form relationship instead.
		        Type actualRelType = typeof(SystemsModel.ImplementationHasDependencyProperties);
		        DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ImplementationHasDependencyProperties.DomainClassId) as DomainRelationshipXmlSerializer;
		        SystemsModel.ImplementationHasDependencyProperties createdRelationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as SystemsModel.ImplementationHasDependencyProperties;
		        if (createdRelationship != null)
		        {
		            // A full-form element whose type is exactly the base link type should have
		            // been written in short form; this is reported, but the link is still read.
		            if (createdRelationship.GetType() == actualRelType)
		            {
		                // This is a short form relationship, so send back a message
		                CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ImplementationHasDependencyProperties));
		            }
		            // Set the role before reading the Xml to avoid firing any deferred rules that might
		            // use the relationship.
		            DomainRoleInfo.SetRolePlayer(createdRelationship, ImplementationHasDependencyProperties.ImplementationDomainRoleId, element);

		            DomainClassXmlSerializer modelSerializer = serializationContext.Directory.GetSerializer(((ModelElement)createdRelationship).GetDomainClass().Id);
		            modelSerializer.Read(serializationContext, createdRelationship, reader);
		            continue;
		        }
		        // Element wasn't considered deserializable, so consume it and unrecognized child elements.
		        SerializationUtilities.Skip(reader);
		    }
		}
		
		/// <summary>
		/// Given an Xml element from a Xsd file that matches this element, instantiate
		/// the ModelElement that corresponds to this Xml element.  If there is no match, return
		/// null.
		/// If the serializationContext parameter has a Failed status, immediately stop processing.
		/// </summary>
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
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Given an Xml element from a Xsd file that matches this element, instantiate
		/// the ModelElement that corresponds to this Xml element.  If there is no match, return
		/// null. Unlike TryCreateInstance, KnownTypeSerializer only attempts to match derived
		/// types; it will not create an instance of the base type.
		/// If the serializationContext parameter has a Failed status, immediately stop processing.
		/// </summary>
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

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		/// <summary>
		/// Given an Xml element from a Xsd file that matches this element, instantiate
		/// the ModelElement that corresponds to this Xml element.  If there is no match, return
		/// null. The derivedTypesOnly parameter indicates whether the serializer should attempt to
		/// exhaustively match the given element, or only return derived types.
		/// If the serializationContext parameter has a Failed status, immediately stop processing.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement targetElement = null;
			// If the serializationContext has failed, immediately return
			// If the reader is at the end of the file, then return
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The element we are reading needs to match our local name as well as
				// our namespace to even be considered
				string localName = reader.LocalName;

				// There is a match if we are attempting to create our own type
				if (!derivedTypesOnly && (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0))
				{
					targetElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Initialize the lookup if it is not already in place
					if (derivedClasses == null)
					{
						// The table is built once, on first use, and is kept for the life of this
						// serializer.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					// Given the current localName, try to look up the matching DomainClass in our table
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						ImplementationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ImplementationSerializer;
						// The cast result is used without a null check; every registered derived
						// tag must map to an ImplementationSerializer or a subclass of it.
						targetElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return targetElement;
		}
		
		/// <summary>
		/// Called from the ModelSerializer when we create our own instance.  Derivative
		/// XmlSerializers that have their own implementation classes need to add their
		/// own implementation.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both ends start as placeholders; Read then sets the contract through a moniker, and
			// the class end is set by the code that reads the owning element.
			return new SystemsModel.Implementation(partition, RoleAssignment.CreatePlaceholderRoleAssignment(SystemsModel.Implementation.ClassImplementationDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(SystemsModel.Implementation.ContractDomainRoleId));
		}

		/// <summary>
		/// Lookup from an xml tag name to an implementation class, used to find
		/// the correct serializer for a given derived element.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The local variable with the same name below shadows this field, so the field is
			// reached only through this.derivedClasses.
			this.derivedClasses = new Dictionary< string, DomainClassInfo >(StringComparer.CurrentCulture);

			// Find the domain class for our model
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(SystemsModel.Implementation.DomainClassId);
			
			// Walk all derived domain classes from this class, insert them into the lookup table
			ReadOnlyCollection<DomainClassInfo> derivedClasses = baseClass.AllDescendants;
			if (derivedClasses != null)
			{
				// Repeatedly try to load from the child classes.
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					// Only add non-abstract classes to the lookup table.
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract subclasses cannot be created, so their tags are left out and such
					// elements fall through as unrecognised.
					if (!implementationClass.IsAbstract)
					{
						// Find the Serializer for this type
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							// Get the Xml tag name for this type
							string derivedTagName = derivedSerializer.XmlTagName;
							// Subclasses with no tag name cannot be matched by name, so they are
							// left out instead of being added under an empty key.
							if (!string.IsNullOrEmpty(derivedTagName))
							{
								// Insert the type and kind pair into the lookup
								// NOTE: an exception is raised here if there is a duplicate derived element name
								this.derivedClasses.Add(derivedTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Return a moniker to the specified XmlElement. If the XmlElement is not of a type supported by this serializer 
		/// or its derivatives, then return null.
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
			Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The element we are reading needs to match our local name as well as
				// our namespace to even be considered
				string localName = reader.LocalName;
				// MonikerTagName is empty here, and an XML element name cannot be empty, so this
				// branch never matches for this class itself; only subclasses with a moniker tag
				// can give a moniker.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;

					// Given the current localName, try to look up the matching DomainClass in our table
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// Once we know we have a match, create the instance and read from this reader.
						ImplementationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ImplementationSerializer;
						
						// Subclasses must override CreateMonikerInstance; the version here always
						// throws.
						monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}

		/// <summary>
		/// Given an XmlElement from an Xsd file that matches this element or one of its derivatives, instantiate
		/// a Moniker that represents the Xml element. If there is no match, 
		/// return null.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Links of this type are always written in full form and are never referenced by
			// moniker.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Lookup from an xml tag name to an implementation class, used to find
		/// the correct serializer for a given derived element.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary< string, DomainClassInfo >(StringComparer.CurrentCulture);

			// Find the domain class for our model
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(SystemsModel.Implementation.DomainClassId);
			
			// Walk all derived domain classes from this class, insert them into the lookup table
			ReadOnlyCollection<DomainClassInfo> derivedClasses = baseClass.AllDescendants;
			if (derivedClasses != null)
			{
				// Repeatedly try to load from the child classes.
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					// Find the Serializer for this type
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						// Get the Xml tag name for this type
						string derivedTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedTagName))
						{
							// Insert the type and kind pair into the lookup
							// NOTE: an exception is raised here if there is a duplicate derived element name
							this.derivedClassMonikers.Add(derivedTagName, derivedClass);
						}
					}
				}
			}
		}

		#endregion

		#region Write: Write Xml based on the model element

		/// <summary>
		/// Add the Xml corresponding to the Implementation element and related info to the 
		/// writer. This method writes the Xml property attributes, element value, and any nested child elements.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing a moniker to this link only reports an error through the context; nothing is
			// written to the writer.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Implementation");
		}

		/// <summary>
		/// Add the Xml corresponding to the Implementation element and related info to the 
		/// writer. This method writes the Xml property attributes, element value, and any nested child elements.
		/// </summary>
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

			// Write the Xml tag for this element
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4) );
			}

			// Write the properties of the Model as Xml attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);
			SystemsModel.Implementation relationship = element as SystemsModel.Implementation;
			// Write the contract end of the relationship as a moniker
			ModelElement childTarget = relationship.Contract;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(childTarget.GetDomainClass().Id);
			// The contract moniker is written as the first child, which matches the order
			// ReadTargetRolePlayer expects when reading.
			targetSerializer.WriteMoniker(serializationContext, childTarget, writer, relationship.ClassImplementation, this);

			if (!serializationContext.Result.Failed)
			{
				// Write nested ModelElements and DomainRelationships
				WriteElements(serializationContext, element, writer);
			}

			// Close the xml tag
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes XmlAttributes as a part of the element tag
		/// </summary> 
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			SystemsModel.Implementation relationship = element as SystemsModel.Implementation;
			
		    if (!serializationContext.Result.Failed)
		    {
		        // Name AttributeReader
		        string nameValue = relationship.Name;
		        // An empty name is never written, so on reading it comes back unset rather than as
		        // an empty string.
		        if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(nameValue))
		        {
		            writer.WriteAttributeString("name", nameValue);
		        }
		    }
		    if (!serializationContext.Result.Failed)
		    {
		        // ConfigurationMode AttributeReader
		        string configurationModeValue = relationship.ConfigurationMode;
		        if (!serializationContext.Result.Failed && configurationModeValue != null)
		        {
		            // "*" is treated as the default mode and is left out unless the context asks
		            // for default values to be written; a missing attribute keeps the default on
		            // reading.
		            if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(configurationModeValue, /*No localization*/"*") != 0)
		            {
		                writer.WriteAttributeString("configurationMode", configurationModeValue);
		            }
		        }
		    }   
		}

		/// <summary>
		/// Writes nested elements
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			SystemsModel.Implementation relationship = element as SystemsModel.Implementation;
			if (!serializationContext.Result.Failed)
			{
				// Write Child Elements
				WriteChildElements(serializationContext, relationship, writer);
			}
		}
		
		/// <summary>
		/// Writes child elements
		/// </summary> 
		private static void WriteChildElements(SerializationContext serializationContext, SystemsModel.Implementation element, XmlWriter writer)
		{
			// Write domainProperties
			ReadOnlyCollection<SystemsModel.ImplementationHasDependencyProperties> allDependencyProperties = SystemsModel.ImplementationHasDependencyProperties.GetLinksToDependencyProperties(element);
			// The dependencyProperties wrapper is written only when at least one link exists, so a
			// model with no properties writes no empty element.
			if (!serializationContext.Result.Failed && allDependencyProperties.Count > 0)
			{
				writer.WriteStartElement("dependencyProperties");
				Type actualRelType = typeof(SystemsModel.ImplementationHasDependencyProperties);
				foreach (SystemsModel.ImplementationHasDependencyProperties relInstance in allDependencyProperties)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Check to see if the actual type of this element is not the canonical
					// type generated
					if (actualRelType != relInstance.GetType())
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						serializer.Write(serializationContext, relInstance, writer);
					}
					else
					{
						// Short form relationship embedded in parent
						SystemsModel.DependencyProperty embeddedObject = relInstance.DependencyProperty;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(embeddedObject.GetDomainClass().Id);
						serializer.Write(serializationContext, embeddedObject, writer);
					}
				}
				// The wrapper is closed even when a failure stops the loop early, so the XML stays
				// well formed.
				writer.WriteEndElement();
			}
		}

		#region Methods shared by all relationship xml serializers

		/// <summary>
		/// Returns the Xml qualified name, containing the namespace, of the current
		/// element. The Xsd file is consulted for the namespace. For local elements,
		/// the namespace of the parent element governs. For elements with namespaces
		/// mapped to it, the Xsd is consulted through the serializer classes.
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
			SystemsModel.Implementation relationship = element as SystemsModel.Implementation;
			// The qualified name, like the moniker qualifier below, comes from the
			// ClassImplementation end; with that end missing the result is an empty string.
			ModelElement relationshipTarget = relationship.ClassImplementation;
			if (relationshipTarget != null)
			{
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(relationshipTarget.GetDomainClass().Id);
				return targetSerializer.CalculateQualifiedName(directory, relationshipTarget);
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the qualifier string used to create a semi-qualified name,
		/// of the current element/relationship. This override returns string.Empty, 
		/// by default, If the element does not support monikerization. If the element 
		/// does support monikerization, then return the qualifier represented 
		/// by the end role of the element.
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
			SystemsModel.Implementation relationship = element as SystemsModel.Implementation;
			ModelElement relationshipTarget = relationship.ClassImplementation;
			if (relationshipTarget != null)
			{
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(relationshipTarget.GetDomainClass().Id);
				return targetSerializer.GetMonikerQualifier(directory, relationshipTarget);
			}
			return string.Empty;
		}

		/// <summary>
		/// Takes the source element, the target element's domainClassId and a potential unqualified 
		/// moniker string for the target. If the target element only supports monikerization, then
		/// the unqualified name is semi-qualifed with the end role of this element and transformed into 
		/// a moniker. If the serialized form of this element supports monikerization, then serialize and deserialize 
		/// the element. If the element's serialization does not support monikerization, then return null.
		/// </summary>
		/// <param name="serializationContext">The context of the serialization request.</param>
		/// <param name="sourceElement">Element hosting the monikerized references</param>
		/// <param name="domainClassId">The resolved type of the target element. This is either the moniker 
		/// type of transform succeeds, or this element's serialized type type if the transform fails.</param>
		/// <param name="monikerString">Unqualified or qualified serialized form of a moniker</param>
		/// <param name="store">Context store</param>
		/// <returns>If there is only one DomainClassLoaderProvider, the return value is 
		/// a Moniker dictionary entry or null. If there are declaratively composed serializers, 
		/// then either a redirected or deserialized element is returned.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (String.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			MonikerKey monikerKey = null;
			// A fully qualified moniker is used as it is; otherwise it is prefixed with the source
			// element's qualifier, so "Foo" under the qualifier "A" becomes "A/Foo".
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// Simple case, we have a fully qualified moniker string with
				// domain model id and element id.
				monikerKey = new MonikerKey(monikerString, SystemsModel.Implementation.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string monikerQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", monikerQualifier, monikerString), SystemsModel.Implementation.DomainClassId, domainClassId, store);
			}

			// We have enough information to create the moniker and starting using
			// it with the store.
			return new Moniker(monikerKey, store);
		}
		
		/// <summary>
		/// Serializes the id of the moniker passed in. This default implementation returns
		/// the semi-qualified Xml moniker. 
		/// </summary>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (targetElement == null)
			{
				throw new ArgumentNullException("targetElement");
			}

			// Calculate the qualifier for the targetElement (represented as X in X/Y, where Y is the 
			// targetElement)
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);

			// Add the semi-qualifier only if the source and target have the same qualifier.
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!String.IsNullOrEmpty(targetQualifier))
			{
				// Semi-qualifier is string.Empty, if this element does support monikerization.
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// We only strip the namespace from a target element if the targetNamespace has the
				// same value as the source element. Otherwise we need to specify the full namespace.
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The qualifier and its '/' separator are cut off: "A/B/Foo" with the
					// qualifier "A" becomes "B/Foo". This assumes the qualified name starts with
					// the qualifier followed by one character.
					string semiQualifier = qualifiedName.Substring(targetQualifier.Length + 1);
					// The shortened form is kept only if it does not itself look fully qualified,
					// so that it cannot be read back as a different reference.
					if (!SimpleMonikerResolver.IsFullyQualified(semiQualifier))
					{
						qualifiedName = semiQualifier;
					}
				}
			}
			return qualifiedName;
		}
		
		/// <summary>
		/// Returns true if the serializer should serialize an element's identifier. The default
		/// behavior for DomainClassXmlSerializers is to serialize the identifier. 
		/// </summary>
		public override bool SerializesId { get { return false;  } }
		
		/// <summary>
		/// Returns true because the Implementation serializer always uses the full
		/// serialization form.
		/// </summary>
		public override bool UsesFullForm { get { return true;  } }

		#endregion

		#endregion
	}

	#endregion
}
