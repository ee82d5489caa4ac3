namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	/// <summary>
	/// Serializer class for InterfaceLayerHasContracts.
	/// </summary>
	public class InterfaceLayerHasContractsSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public InterfaceLayerHasContractsSerializer()
			: base()
		{
		}
		
		#region XML Tag Names
		/// <summary>
		/// Name of the tag this serializer will write out.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag name is used both to recognise the base relationship when reading and
				// as the key that derived serializers are matched against.
				return "interfaceLayerHasContracts";
			}
		}
		/// <summary>
		/// Name of the tag this serializer will write out.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Empty because this link has no moniker form; it also keeps the base class out of
				// the derived moniker table.
				return String.Empty;
			}
		}
		/// <summary>
		/// Name of the moniker attribute this serializer will write out.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return String.Empty;
			}
		}
		#endregion
		#region Cached serializers for derived element classes
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
		#region Read methods
		/// <summary>
		/// Reads the XML into the model.
		/// <para>
		/// Creates a relationship and initialises the properties to values provided in the reader.
		/// </para>
		/// <para>
		/// Initialisation takes place in the following order:
		/// <list type="ordered">
		/// <item>
		/// Initialise properties provided in the XML as attributes,
		/// </item>
		/// <item>
		/// Initialise the target role player to the new relationship,
		/// </item>
		/// <item>
		/// Update properties provided in the XML as elements and attributes for this base type and all
		/// derived types. Type order is from base to derived in the XML.
		/// After each derived type is checked, if there is a derived serializer for it,
		/// then read derived properties and pass them to the derived class to update.
		/// This will pass the reading back to step 1 above where the process will begin again.
		/// </item>
		/// </list>
		/// </para>
		/// <para>
		/// Skips over the root element, and returns to the caller at the point
		/// where the next sibling element would begin.
		/// See remarks in <see cref="Read"/> for more detail.
		/// </para>
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// Once reading attributes has marked the result as failed, the body is not read and
			// the element is only skipped.
			if(!serializationContext.Result.Failed)
			{
				if(!reader.IsEmptyElement)
				{
					// A non-empty element must hold the target role player as its first child; the
					// reader is moved onto that child before the target is read.
					SerializationUtilities.SkipToFirstChild(reader);
					
					// Read target role
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					
					// Additional props/nested elements
					while(!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
					{
						// ReadElements is empty in this class; derived serializers that override
						// it must advance the reader, otherwise the check below reports the
						// element as unexpected and skips it.
						this.ReadElements(serializationContext, element, reader);
						
						if(!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
						{
							// If nothing read because the base (and all derived types if applicable) were not recognised - emit error
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping here guarantees the loop makes progress and cannot spin
							// forever on the same element.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Target emitted is mandatory
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceLayerHasContracts");
				}
			}
			
			// Runs on every path, including failure and the empty-element case, so the caller
			// always resumes at the next sibling element rather than inside this one.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Read and process the target role xml element/s for domain class <see culword="InterfaceLayerHasContracts"/>.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			ModelElement rolePlayer = null;
			// Get serializer for base role player
			DomainClassXmlSerializer baseRolePlayerSerializer = serializationContext.Directory.GetSerializer(ServiceContract.DomainClassId);
			
			while(!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				// Returns null when the element is neither a ServiceContract tag nor the tag of a
				// derived contract class.
				rolePlayer = baseRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				// Accept base or any derived role player type
				if(rolePlayer != null)
				{
					// The contract found in the XML fills the placeholder created for the
					// ServiceContract role, so the link is complete once its InterfaceLayer side
					// is set by the caller.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, InterfaceLayerHasContracts.ServiceContractDomainRoleId, rolePlayer);
					
					// Check if there is a derived serializer and pass update for derived element if applicable
					DomainClassXmlSerializer localSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)rolePlayer.GetDomainClass()).Id);
					// The role player is read by the serializer registered for its actual domain
					// class, so a derived contract type still has its own properties restored.
					localSerializer.Read(serializationContext, rolePlayer, reader);
					// Only the first recognised element becomes the target; any later elements are
					// left for the read loop in Read, which sends them to ReadElements or reports
					// them as unexpected.
					break;
				}
				else
				{
					// If no type matched then unexpected
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					// An unrecognised element is reported and skipped, and the loop tries the next
					// sibling, so stray XML before the contract does not stop the read.
					SerializationUtilities.Skip(reader);
				}
			}
			
			// No recognised contract was found before the elements ran out or the read failed; the
			// link is reported as dangling because its target is mandatory.
			if(rolePlayer == null)
			{
				// Target emitted is mandatory
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceLayerHasContracts");
			}
		}
		/// <summary>
		/// Reads the properties of the class <see culword="InterfaceLayerHasContracts"/>
		///	from the attributes of the element
		///	that the <paramref name="reader"/> is currently positioned on.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This method should use the <paramref name="reader"/> to call
		/// <see cref="XmlReader.GetAttribute()"/> and
		/// <see cref="XmlReader.MoveToAttribute()"/>, and find the current values in the XML
		/// for each of the properties of this domain Relationship; initialising and
		/// setting the appropriate properties of the domain Relationship accordingly.
		/// </para>
		/// <para>
		/// More specifically, 
		/// <list type="ordered">
		/// <item>
		/// This method will be called with <paramref name="reader"/> positioned at the opening tag
		/// of this domain Relationship type's XML tag. This method will call 
		/// <see cref="XmlReader.Read()"/> to move the reader to the next child of this domain Relationship
		/// type's XML tag.
		/// </item>
		/// <item>
		/// This method will not skip any child XML tags; if nested elements and attributes are
		/// not recognised, flag this as a user error.
		/// </item>
		/// <item>
		/// This method will not stop reading and return to the caller until the next sibling
		/// XML element's opening tag is found.
		/// </item>
		/// </list>
		/// </para>
		/// </remarks>
		/// <param name="serializationContext">The context for this call to Read().</param>
		/// <param name="element">The ModelElement being deserialized.</param>
		/// <param name="reader">Positioned at the opening tag of this domain Relationship type's XML tag.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{}
		/// <summary>
		/// Reads the properties and child elements of the class <see culword="InterfaceLayerHasContracts"/>
		///	from the nested xml tags of the element
		///	that the <paramref name="reader"/> is currently positioned on.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This method should use the <paramref name="reader"/>, to check each of the nested elements
		/// and attributes of this object's XML tag.
		/// </para>
		/// <para>
		/// More specifically, 
		/// <list type="ordered">
		/// <item>
		/// This method will be called with <paramref name="reader"/> positioned just after the final 
		/// child of the domain Relationship type this method is reading for has been read.
		/// If there are no XML child tags, it will be called with the reader positioned on the first
		/// nested element.
		/// </item>
		/// <item>
		/// This method must not skip any child XML tags, or read past the end. If nested elements,
		/// or attributes are not recognised, flag this as a possible user error and skip past
		/// the unexpected XML element.
		/// </item>
		/// <item>
		/// When complete, this method should emit an error if the domain Relationship's XML tag
		/// has any mandatory child elements or attributes that have not been read, otherwise if they
		/// are optional then use default initialisation rather than emitting an error.
		/// </item>
		/// <item>
		/// When complete, if this domain Relationship has any mandatory roles, then emit an error
		/// if no roles have been read from the child elements and set the role if exactly one is found.
		/// </item>
		/// </list>
		/// </para>
		/// </remarks>
		/// <param name="serializationContext">The context for this call to Read().</param>
		/// <param name="element">The ModelElement being deserialized.</param>
		/// <param name="reader">Positioned just after the final child of the domain Relationship type that is being read, or positioned on the first nested XML tag if there are no child elements.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{}
		#endregion
		#region TryCreateInstance methods
		/// <summary>
		/// Tries to create an instance of the domain Relationship for this serializer with the properties
		/// initialised from the XML attributes in the supplied reader.
		/// </summary>
		/// <param name="serializationContext">The context for this call to Read().</param>
		/// <param name="reader">Positioned at the opening tag of the domain Relationship.</param>
		/// <param name="partition">The partition in which the new instance will be placed.</param>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Tries to create an instance from the derived element class supported by this serializer.
		/// </summary>
		/// <remarks>This should not be called on the base class element serializer.</remarks>
		/// <param name="serializationContext">The context for this call to Read().</param>
		/// <param name="reader">Positioned at the opening tag of the domain Relationship.</param>
		/// <param name="partition">The partition in which the new instance will be placed.</param>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		/// <summary>
		/// Internal helper method for TryCreateInstance and TryCreateDerivedInstance methods.
		/// </summary>
		/// <param name="serializationContext">The context for this call to Read().</param>
		/// <param name="reader">Positioned at the opening tag of the domain Relationship.</param>
		/// <param name="partition">The partition in which the new instance will be placed.</param>
		/// <param name="derivedTypesOnly">True if only derived types should be checked.</param>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement createdInstance = null;
			if(!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// Is this an instance of the base domain class?
				if(!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdInstance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check if this is an instance of a derived class
					if(derivedClasses == null)
					{
						// The table is built lazily on first use and then cached for the life of
						// this serializer, so derived serializers registered after that point are
						// not seen.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo info = null;
					// A tag that names no concrete derived class leaves createdInstance null, and
					// the caller treats the element as unexpected.
					if(derivedClasses.TryGetValue(localName, out info) && info != null)
					{
						InterfaceLayerHasContractsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)info).Id) as InterfaceLayerHasContractsSerializer;
						// The derived serializer creates its own link type; the `as` cast assumes
						// every derived serializer registered for these classes is an
						// InterfaceLayerHasContractsSerializer.
						createdInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return createdInstance;
		}
		/// <summary>
		/// Create an instance of the domain Relationship class.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders; the ServiceContract role is filled in by
			// ReadTargetRolePlayer and the InterfaceLayer role by the code reading the owning
			// layer.
			return new InterfaceLayerHasContracts(partition, new RoleAssignment[]{
				RoleAssignment.CreatePlaceholderRoleAssignment(InterfaceLayerHasContracts.InterfaceLayerDomainRoleId), 
				RoleAssignment.CreatePlaceholderRoleAssignment(InterfaceLayerHasContracts.ServiceContractDomainRoleId)});
		}
		/// <summary>
		/// Constructor for cached derived element serializers stored as Key/Value pairs with XML TagName and derived DomainClassInfo
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceLayerHasContracts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if(allDescendants != null)
			{
				foreach(DomainClassInfo info in allDescendants)
				{
					// Only include concrete classes in lookup table
					Type implementationClass = info.ImplementationClass;
					// Concrete class?
					if(!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)info).Id);
						if(serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Serializers with no tag name are left out; they could never match an
							// XML element.
							if(!string.IsNullOrEmpty(tagName))
							{
								// Add throws if two concrete derived classes share a tag name, so
								// tag names must be unique among the descendants.
								derivedClasses.Add(tagName, info);
							}
						}
					}
				}
			}
		}
		#endregion
		
		#region Moniker Methods
		/// <summary>
		/// Tries to create a moniker instance from the xml tag.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="relDomainClassId">The relationship id for the moniker to be created.</param>
		/// <param name="partition">The partition for the moniker to be created.</param>
		/// <returns></returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			
			Moniker createdInstance = null;
			if(!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// Is this an instance of the base domain class?
				if(string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check if there is a serializer for a derived class
					if(derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo info = null;
					if(derivedClassMonikers.TryGetValue(localName, out info) && info != null)
					{
						InterfaceLayerHasContractsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)info).Id) as InterfaceLayerHasContractsSerializer;
						createdInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return createdInstance;
		}
		/// <summary>
		/// Creates the moniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="relDomainClassId">The relationship id for the moniker to be created.</param>
		/// <param name="partition">The partition for the moniker to be created.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship is never written as a reference, so creating one from a moniker is
			// not supported.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Constructor for cached derived element serializers stored as Key/Value pairs with moniker TagName and derived DomainClassInfo
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceLayerHasContracts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if(allDescendants != null)
			{
				foreach(DomainClassInfo info in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)info).Id);
					if(serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						// Descendants whose moniker tag name is empty, this class included, are
						// left out, so the table holds only derived classes that define a moniker
						// form.
						if(!string.IsNullOrEmpty(monikerTagName))
						{
							// As with the element table, a duplicate moniker tag among descendants
							// makes Add throw.
							derivedClassMonikers.Add(monikerTagName, info);
						}
					}
				}
			}
		}
		#endregion
		#region Write methods
		/// <summary>
		/// Write the explicit role representing a subElement
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// InterfaceLayerHasContracts element is not a property, it is always written as a separate element with moniker
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "InterfaceLayerHasContracts");
		}
		/// <summary>
		/// Writes the model element subtree represented by this relationship serializer.
		/// </summary>
		/// <param name="serializationContext">The context for this call to Write().</param>
		/// <param name="element">The element to write.</param>
		/// <param name="writer">Positioned at the spot where children of this element need to be written.</param>
		/// <param name="rootElementSettings">
		///		Indicates special handling desired.  For example, when writing a diagram, the diagram
		///		element needs to be handled specially when it is written as a "root" element in its
		///		own right, and needs to act more like a normal "owned" element when it is being written
		///		as part of its owning model.  This method is never really appropriate for serializing a diagram
		///		so it is ignored if not null.
		/// </param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// This should never be called because a Serializer should never be given the opportunity to write at the
			// root level.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Write the properties of the class that are serialized as attributes.
		/// To be overridden by derived class serializers along with <see cref="ReadPropertiesFromAttributes"/>
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{}
		/// <summary>
		/// Write the elements and properties/attributes of the class.
		/// To be overridden by derived class serializers along with <see cref="ReadElements"/>
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{}
		#endregion
		#region Auxiliary methods
		/// <summary>
		/// Calculates the qualified name for a particular ModelElement instance
		/// so that uniqueness can be guaranteed within the Directory of MonikerElements.
		/// </summary>
		/// <returns>The qualified name by which to identify a ModelElemen..</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			InterfaceLayerHasContracts instance = element as InterfaceLayerHasContracts;
			// The cast is not checked, so element must be an InterfaceLayerHasContracts; any other
			// type raises a NullReferenceException here rather than an ArgumentException.
			ModelElement othRolePlayer = instance.InterfaceLayer;
			
			// The link takes the qualified name of its owning interface layer; when the link has
			// no layer, the name is empty.
			if(othRolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(othRolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.CalculateQualifiedName(directory, othRolePlayer);
			}
			return string.Empty;
		}
		/// <summary>
		/// Returns XML representation of the moniker element provided.
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="element"></param>
		/// <returns></returns>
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
			
			InterfaceLayerHasContracts instance = element as InterfaceLayerHasContracts;
			ModelElement othRolePlayer = instance.InterfaceLayer;
			
			if(othRolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(othRolePlayer.GetDomainClass().Id);
				// The qualifier comes from the interface layer in the same way, and is empty when
				// there is no layer.
				return rolePlayerSerializer.GetMonikerQualifier(directory, othRolePlayer);
			}
			return string.Empty;
		}
		/// <summary>
		/// Returns bool to indicate whether the serializer will serialize the identifier; relationship serializers will return false as they do not serialize an id.
		/// </summary>
		/// <returns>Boolean: true if identifier is serialized.</returns>
		public override bool SerializesId
		{
			get
			{
				// Links are identified by their role players, so no id attribute is written or
				// expected.
				return false;
			}
		}
		/// <summary>
		/// Returns bool to indicate whether the serializer will serialize the structure in full form (false) or short form (true).
		/// </summary>
		/// <returns>Boolean: true if short form serialized; false if full form serialised.</returns>
		public override bool UsesFullForm
		{
			get
			{
				// Short form: the link element holds only its target contract, with no separate
				// role element wrapping it.
				return false;
			}
		}
		#endregion
	}
}
