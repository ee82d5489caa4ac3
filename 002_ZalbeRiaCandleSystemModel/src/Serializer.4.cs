using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ZalbeRia.Candle.SystemModel;
namespace ZalbeRia.Candle.SystemModel
{
	#region EnumHasValuesSerializer
	/// <summary>
	/// Serializer for domain relationship EnumHasValues.
	/// </summary>
	
	public class EnumHasValuesSerializer : DomainRelationshipXmlSerializer
	{		
		/// <summary>
		/// Lookup table of derived classes by XML tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lookup table of derived classes by moniker tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public EnumHasValuesSerializer() : base() 		{		}
	
		#endregion
		#region Properties
		/// <summary>
		/// Name to use when reading and writing this relationship.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is matched with culture sensitive, case sensitive comparison during
				// reading. Renaming it breaks existing files.
				return "enumHasValues";
			}
		}
		/// <summary>
		/// Name to use when reading and writing this relationship.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Empty because this link is never referenced by moniker.
				return string.Empty;
			}
		}
		/// <summary>
		/// Name of the attribute that indicates a moniker has been written rather than an element.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Reads in a new instance of the class from XML.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Root of the model to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
		public override void Read(
				SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
			// Reading children is skipped once the result has failed. Only the final skip still
			// runs, so the caller's reader position stays consistent.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					
					// The first child must be the nested EnumValue itself. This relationship is
					// stored by nesting rather than by moniker, so the target role player is read
					// whole from inside the link element.
					ReadTargetRolePlayer(serializationContext, element, reader);
								
					// Loop only while the reader sits on a start element. The end tag of the
					// relationship, or a failed result, ends the loop. Any element left after the
					// role player is offered to ReadElements first. It is skipped with a warning
					// only if it is still current after that call.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Neither target role player found, skip
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Relationship should not be empty
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EnumHasValues");
				}
			}
			// Skip past the closing tag and any other garbage
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Reads the target role player
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">The read in EnumHasValues instance to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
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
			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(EnumValue.DomainClassId);
			// Elements that no EnumValue serializer accepts are reported and skipped one by one.
			// The first accepted element ends the search, so at most one role player is ever set.
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				// TryCreateInstance on the EnumValue serializer also resolves derived value
				// classes by tag name. The created element may therefore be a subclass, which is
				// why its own serializer is fetched next.
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// Set up the role player
					DomainRoleInfo.SetRolePlayer(element as ElementLink, EnumHasValues.ValueDomainRoleId, targetRolePlayer);
					// The role player is read by the serializer of its actual domain class rather
					// than the base EnumValue serializer. This lets a derived value class read its
					// own attributes and children.
					DomainClassXmlSerializer targetRolePlayerDerivedSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					targetRolePlayerDerivedSerializer.Read(serializationContext, targetRolePlayer, reader);
					break;
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext,reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// This is reached with a null role player when the children are exhausted without a
			// match, and also when the result failed before any element was tried. In both cases
			// the link is reported as dangling, but it is not deleted here.
			if (targetRolePlayer == null)
			{
				// Exactly one target role player attribute is required, flag as invalid if not found
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EnumHasValues");
			}
		}
		/// <summary>
		/// ReadPropertiesFromAttributes method for deserializers.
		/// Creates a new class of type EnumHasValues.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Root of the model to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// No properties
		}
		
		/// <summary>
		/// ReadElements method for deserializers.
		/// Creates a new class of type EnumHasValues.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Root of the model to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <remarks> Only called if there is an 'element' content.
		/// Not generally needed
		/// </remarks>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// No properties
		}
		
		/// <summary>
		/// Creates a new instance of the class if the version of the current element being read is either the version corresponding to 
		/// this serializer, or is any of its derived version.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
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
		/// Creates a new instance of the class if the version of the current element being read is any of the derived classes'  versions.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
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

		private ModelElement InternalTryCreateInstance(
			SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Check to see if we should create an instance of this class
				if (!derivedTypesOnly && String.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check if this tag is associated with any of the derived classes of EnumHasValues
					if (derivedClasses == null)
					{
						// The table is built lazily on first use and cached per serializer
						// instance. It is filled from the partition's DomainDataDirectory seen on
						// that first call.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					// Tag names that match neither this class nor any derived class leave the
					// result null. Callers take null as "not this relationship".
					if (derivedClasses.TryGetValue( elementName, out derivedClass) && (derivedClass != null))
					{
						EnumHasValuesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EnumHasValuesSerializer;
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates a new instance of the class associated with this serializer.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// NOTE: ID is explicitly ignored for this serializer.
			ModelElement newElement = new EnumHasValues(partition, new RoleAssignment[]{
				RoleAssignment.CreatePlaceholderRoleAssignment(EnumHasValues.ParentDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(EnumHasValues.ValueDomainRoleId)});
			return newElement;
		}
		
		/// <summary>
		/// Constructs the derivedClasses dictionary if it hasn't already been created for the current serializer.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="domainDataDirectory">A DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnumHasValues.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				// For all the concrete descendants of this class, get their derived serializers.
				// Add all the serializers to a list, and then add it into the map table.
				foreach (var descendant in allDescendants)
				{
					System.Type implementationClass = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null)
						{
							string descendantSerializerXmlTagName = descendantSerializer.XmlTagName;
							// Descendants whose serializer has no tag name are not added, so they
							// can never be matched by name.
							if (!String.IsNullOrEmpty(descendantSerializerXmlTagName))
							{
								// Dictionary.Add throws if two concrete descendants share a tag
								// name. Tag names must therefore be unique across the hierarchy.
								derivedClasses.Add(descendantSerializerXmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Creates a moniker instance for this type based on the specified xml.
		/// If the current xml element is not of this type, it tries to see if any of its derived types is this type.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XML representation for the element.</param>
		/// <param name="sourceRolePlayer">Other end of the element link, for use with non-standard attributes.</param>
		/// <param name="relDomainClassId">the class for the relationship.</param>
		/// <param name="partition">Partition to insert new object into.</param>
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
			Moniker moniker = null;
    		if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Determine whether caller is reading from XML for EnumHasValues
				string elementName = reader.LocalName;
				// MonikerTagName is empty and a read element always has a non-empty local name. So
				// this branch does not match, and only derived classes with their own moniker tag
				// can produce a moniker.
				if (String.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check if this tag is associated with any of the derived classes of EnumHasValues
					if (derivedClassMonikers == null)
					{
						// Unlike the element table, this table also takes abstract descendants.
						// Only a non-empty moniker tag name is required.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue( elementName, out derivedClass ) && (derivedClass != null))
					{
						EnumHasValuesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EnumHasValuesSerializer;
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Creates a moniker instance for this serializer type based on the specified xml.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XML representation for the element.</param>
		/// <param name="sourceRolePlayer">Other end of the element link, for use with non-standard attributes.</param>
		/// <param name="relDomainClassId">the class for the relationship.</param>
		/// <param name="partition">Partition to insert new object into.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// EnumHasValues should never be monikerized
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Constructs the derivedClasses dictionary if it hasn't already been created for the current serializer.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="domainDataDirectory">A DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnumHasValues.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				// For all the concrete descendants of this class, get their derived serializers.
				// Add all the serializers to a list, and then add it into the map table.
				foreach (var descendant in allDescendants)
				{
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null)
					{
						string descendantSerializerMonikerTagName = descendantSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(descendantSerializerMonikerTagName))
						{
							derivedClassMonikers.Add(descendantSerializerMonikerTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a moniker for the element.
		/// </summary>
		/// <param name="writer">Writer to write to.</param>
		/// <param name="serializationContext">Serialization output context to hold all serialization related services.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="sourceRolePlayer">Role player to which you resolve the element.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			// A reference to this link cannot be written. Writing one is reported as an error on
			// the context rather than thrown.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EnumHasValues");
		}
		
		/// <summary>
		/// Writes out the class information.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Root element's settings (the root might not necessarily be 'root', if the instance is deep).</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Relationship references may either be serialized as nested property elements or as a top level element
			throw new NotSupportedException();
		}

		/// <summary>
		/// Implements WritePropertiesAsAttributes for serializers.
		/// </summary>
		/// <remarks>Note that the following pieces of additional extra serialization information will be written out by the framework
		///  - xmlns definitions
		///  - extension properties
		/// </remarks>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// No properties
		}
		
		/// <summary>
		/// Implements WriteElements for serializers.
		/// </summary>
		/// <remarks>NOTE:
		///  This method should not write the closing right delimeter.
		/// </remarks>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// No properties
			
		}

		/// <summary>
		/// Calculates the full name of the model element within the root. This is usually Parent.Parent...Element.
		/// </summary>
		/// <param name="directory">The root serializer directory used for serialization.</param>
		/// <param name="element">The element of serialization.</param>
		/// <returns>The qualified name.</returns>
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
			// The name is taken from the owning enumeration. A link with no parent yields an empty
			// string, for example a link still holding a placeholder role.
			EnumHasValues relationshipElement = element as EnumHasValues;
			ModelElement parent = relationshipElement.Parent;
			if (parent != null)
			{
				DomainClassXmlSerializer parentXmlSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentXmlSerializer.CalculateQualifiedName(directory, parent);
				
			}
			return String.Empty;
		}

		/// <summary>
		/// Calculates the qualified name that prefixes role player names.
		/// </summary>
		/// <param name="directory">The root serializer directory used for serialization.</param>
		/// <param name="element">The element of serialization.</param>
		/// <returns>The qualifier string.</returns>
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
			// The qualifier is taken from the parent for the same reason, and is empty when there
			// is no parent.
			EnumHasValues relationshipElement = element as EnumHasValues;
			ModelElement parent = relationshipElement.Parent;
			if (parent != null)
			{
				DomainClassXmlSerializer parentXmlSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentXmlSerializer.GetMonikerQualifier(directory, parent);
			}
			return String.Empty;
		}

		#endregion
		#region Properties and Methods

		/// <summary>
		/// Specifies whether the id of this domain relationship is serialized.
		/// </summary>
		public override bool SerializesId
		{
			// False means any id in the file is ignored, and CreateInstance makes a new one.
			get { return false; }
		}


		/// <summary>
		/// Specifies whether to use a short or full form of serialization for this class. Returns false to specify that
		/// the short form is always used.
		/// </summary>
		public override bool UsesFullForm
		{
			// The short form writes the nested role player directly inside the link tag, with no
			// wrapper for each role.
			get { return false; }
		}
		#endregion
	}
	#endregion
	#region EntityHasPropertiesSerializer
	/// <summary>
	/// Serializer for domain relationship EntityHasProperties.
	/// </summary>
	
	public class EntityHasPropertiesSerializer : DomainRelationshipXmlSerializer
	{		
		/// <summary>
		/// Lookup table of derived classes by XML tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lookup table of derived classes by moniker tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public EntityHasPropertiesSerializer() : base() 		{		}
	
		#endregion
		#region Properties
		/// <summary>
		/// Name to use when reading and writing this relationship.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Existing files depend on this exact, case-sensitive tag.
				return "entityHasProperties";
			}
		}
		/// <summary>
		/// Name to use when reading and writing this relationship.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Name of the attribute that indicates a moniker has been written rather than an element.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Reads in a new instance of the class from XML.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Root of the model to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
		public override void Read(
				SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
					
					// The first child must be the nested Property. This link is stored by nesting,
					// so its target is read whole inside the link element.
					ReadTargetRolePlayer(serializationContext, element, reader);
								
					// Loop only while the reader sits on a start element. Anything after the
					// nested Property goes to ReadElements first. It is skipped with a warning
					// only if it is still current after that call.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Neither target role player found, skip
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Relationship should not be empty
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EntityHasProperties");
				}
			}
			// Skip past the closing tag and any other garbage
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Reads the target role player
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">The read in EntityHasProperties instance to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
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
			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(Property.DomainClassId);
			// Unaccepted elements are reported and skipped. The first accepted one ends the loop,
			// so at most one Property is attached.
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// Set up the role player
					DomainRoleInfo.SetRolePlayer(element as ElementLink, EntityHasProperties.PropertyDomainRoleId, targetRolePlayer);
					// The serializer of the actual class reads the property, so derived property
					// classes read their own content.
					DomainClassXmlSerializer targetRolePlayerDerivedSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					targetRolePlayerDerivedSerializer.Read(serializationContext, targetRolePlayer, reader);
					break;
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext,reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// This covers both running out of children and an early failure. The link is reported
			// as dangling and left in place.
			if (targetRolePlayer == null)
			{
				// Exactly one target role player attribute is required, flag as invalid if not found
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EntityHasProperties");
			}
		}
		/// <summary>
		/// ReadPropertiesFromAttributes method for deserializers.
		/// Creates a new class of type EntityHasProperties.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Root of the model to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// No properties
		}
		
		/// <summary>
		/// ReadElements method for deserializers.
		/// Creates a new class of type EntityHasProperties.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Root of the model to use in resolving names.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <remarks> Only called if there is an 'element' content.
		/// Not generally needed
		/// </remarks>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// No properties
		}
		
		/// <summary>
		/// Creates a new instance of the class if the version of the current element being read is either the version corresponding to 
		/// this serializer, or is any of its derived version.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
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
		/// Creates a new instance of the class if the version of the current element being read is any of the derived classes'  versions.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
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

		private ModelElement InternalTryCreateInstance(
			SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Check to see if we should create an instance of this class
				if (!derivedTypesOnly && String.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check if this tag is associated with any of the derived classes of EntityHasProperties
					if (derivedClasses == null)
					{
						// Built once per serializer instance on first use, from the directory of
						// the first partition seen.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue( elementName, out derivedClass) && (derivedClass != null))
					{
						EntityHasPropertiesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EntityHasPropertiesSerializer;
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates a new instance of the class associated with this serializer.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition in which instance should be created.</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// NOTE: ID is explicitly ignored for this serializer.
			ModelElement newElement = new EntityHasProperties(partition, new RoleAssignment[]{
				RoleAssignment.CreatePlaceholderRoleAssignment(EntityHasProperties.ParentDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(EntityHasProperties.PropertyDomainRoleId)});
			return newElement;
		}
		
		/// <summary>
		/// Constructs the derivedClasses dictionary if it hasn't already been created for the current serializer.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="domainDataDirectory">A DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EntityHasProperties.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				// For all the concrete descendants of this class, get their derived serializers.
				// Add all the serializers to a list, and then add it into the map table.
				foreach (var descendant in allDescendants)
				{
					System.Type implementationClass = descendant.ImplementationClass;
					// Abstract descendants cannot be created, so they are left out.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null)
						{
							string descendantSerializerXmlTagName = descendantSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(descendantSerializerXmlTagName))
							{
								// A duplicate tag among concrete descendants makes Add throw, so
								// tags must be unique.
								derivedClasses.Add(descendantSerializerXmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Creates a moniker instance for this type based on the specified xml.
		/// If the current xml element is not of this type, it tries to see if any of its derived types is this type.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XML representation for the element.</param>
		/// <param name="sourceRolePlayer">Other end of the element link, for use with non-standard attributes.</param>
		/// <param name="relDomainClassId">the class for the relationship.</param>
		/// <param name="partition">Partition to insert new object into.</param>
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
			Moniker moniker = null;
    		if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Determine whether caller is reading from XML for EntityHasProperties
				string elementName = reader.LocalName;
				// An element name is never empty, so only a derived moniker tag can match.
				if (String.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check if this tag is associated with any of the derived classes of EntityHasProperties
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue( elementName, out derivedClass ) && (derivedClass != null))
					{
						EntityHasPropertiesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EntityHasPropertiesSerializer;
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Creates a moniker instance for this serializer type based on the specified xml.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="reader">XML representation for the element.</param>
		/// <param name="sourceRolePlayer">Other end of the element link, for use with non-standard attributes.</param>
		/// <param name="relDomainClassId">the class for the relationship.</param>
		/// <param name="partition">Partition to insert new object into.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// EntityHasProperties should never be monikerized
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Constructs the derivedClasses dictionary if it hasn't already been created for the current serializer.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="domainDataDirectory">A DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EntityHasProperties.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				// For all the concrete descendants of this class, get their derived serializers.
				// Add all the serializers to a list, and then add it into the map table.
				foreach (var descendant in allDescendants)
				{
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null)
					{
						string descendantSerializerMonikerTagName = descendantSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(descendantSerializerMonikerTagName))
						{
							derivedClassMonikers.Add(descendantSerializerMonikerTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a moniker for the element.
		/// </summary>
		/// <param name="writer">Writer to write to.</param>
		/// <param name="serializationContext">Serialization output context to hold all serialization related services.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="sourceRolePlayer">Role player to which you resolve the element.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			// Requests to reference this link are reported on the context, not thrown.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EntityHasProperties");
		}
		
		/// <summary>
		/// Writes out the class information.
		/// </summary>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Root element's settings (the root might not necessarily be 'root', if the instance is deep).</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Relationship references may either be serialized as nested property elements or as a top level element
			throw new NotSupportedException();
		}

		/// <summary>
		/// Implements WritePropertiesAsAttributes for serializers.
		/// </summary>
		/// <remarks>Note that the following pieces of additional extra serialization information will be written out by the framework
		///  - xmlns definitions
		///  - extension properties
		/// </remarks>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// No properties
		}
		
		/// <summary>
		/// Implements WriteElements for serializers.
		/// </summary>
		/// <remarks>NOTE:
		///  This method should not write the closing right delimeter.
		/// </remarks>
		/// <param name="serializationContext">Context for reporting errors.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// No properties
			
		}

		/// <summary>
		/// Calculates the full name of the model element within the root. This is usually Parent.Parent...Element.
		/// </summary>
		/// <param name="directory">The root serializer directory used for serialization.</param>
		/// <param name="element">The element of serialization.</param>
		/// <returns>The qualified name.</returns>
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
			// The owning entity gives the name. The result is empty while the parent end is unset.
			EntityHasProperties relationshipElement = element as EntityHasProperties;
			ModelElement parent = relationshipElement.Parent;
			if (parent != null)
			{
				DomainClassXmlSerializer parentXmlSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentXmlSerializer.CalculateQualifiedName(directory, parent);
				
			}
			return String.Empty;
		}

		/// <summary>
		/// Calculates the qualified name that prefixes role player names.
		/// </summary>
		/// <param name="directory">The root serializer directory used for serialization.</param>
		/// <param name="element">The element of serialization.</param>
		/// <returns>The qualifier string.</returns>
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
			// The qualifier also comes from the entity, and is empty with no parent.
			EntityHasProperties relationshipElement = element as EntityHasProperties;
			ModelElement parent = relationshipElement.Parent;
			if (parent != null)
			{
				DomainClassXmlSerializer parentXmlSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentXmlSerializer.GetMonikerQualifier(directory, parent);
			}
			return String.Empty;
		}

		#endregion
		#region Properties and Methods

		/// <summary>
		/// Specifies whether the id of this domain relationship is serialized.
		/// </summary>
		public override bool SerializesId
		{
			// Ids are not kept, so every load creates new link identities.
			get { return false; }
		}


		/// <summary>
		/// Specifies whether to use a short or full form of serialization for this class. Returns false to specify that
		/// the short form is always used.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}
		#endregion
	}
	#endregion
}
