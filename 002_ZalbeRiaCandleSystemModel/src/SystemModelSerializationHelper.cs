using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	#region OperationHasArgumentsSerializer class definition
	/// <summary>
	/// Serializer class for relationship 'OperationHasArguments'.
	/// Serializes to XML.
	///
	/// This code is generated. Any manual changes will be overwritten when the file is regenerated.
	/// </summary>
	public class OperationHasArgumentsSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<String, DomainClassInfo> derivedClasses;
		private Dictionary<String, DomainClassInfo> derivedClassMonikers;

		#region Constructor, XmlTagName property
		/// <summary>
		/// Constructs an instance.
		/// </summary>
		public OperationHasArgumentsSerializer()
		{
		}
		/// <summary>
		/// Gets the 'main tag' name of the XML node containing elements serialized by this class.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "operationHasArguments";
			}
		}
		/// <summary>
		/// The name of the tag representing the moniker of the element being serialized, if it has one.
		/// This value is not affected by the XmlTagName property, and is only used if this element implements IMonikerProvider.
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
		/// This is used to determine the names of the element and attribute for a moniker during the Write process.
		/// This value is not affected by the XmlTagName property, and is only used if this element implements IMonikerProvider.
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
		#region Read related methods
		/// <summary>
		/// Reads the content of an XmlReader and populates an instance of OperationHasArguments.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">XmlReader to read serialized data from</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameter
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

			// Attributes live on the link's own start tag, so they are read before the reader
			// moves into the children; once it moves, they can no longer be reached.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// The target role player is expected as the first child element.
					// ReadTargetRolePlayer is called right after this, before any other child is
					// looked at.
					SerializationUtilities.SkipToFirstChild(reader);

					// Unexpected child elements ahead of the first recognised Argument are
					// reported and skipped inside this call. A link with no usable child is
					// reported as dangling.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Anything left after the target is offered to ReadElements. What that leaves
					// on an element node is reported as unexpected and skipped, so the loop always
					// moves forward and ends at the parent's end tag or EOF.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// If the element has not been read then we skip it and
						// perform the default reporting of an unexpected XML element
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty link element carries no target, so the link cannot be completed and
					// is reported as dangling instead of being read further.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "OperationHasArguments");
				}
			}
			// This runs on every path, including failure, so the caller's reader always ends up
			// past this link's element and the next sibling can be read.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Try to find and load the child Argument instance element and ArgumentDomainRole instance element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">Reader</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameter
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

			// Stays null unless a child element produces an Argument instance. The null check
			// after the loop depends on that.
			ModelElement target = null;

			// Lookup goes through the Argument serializer, so a child tag for Argument or any of
			// its derived classes is accepted as the target.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Argument.DomainClassId);
			while(!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				// Returns null for an element node whose tag matches no Argument class; the else
				// branch then skips that node.
				target = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (target != null)
				{
					// The role is set before the child is read, so the Argument is already
					// attached to this link while its own content is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, OperationHasArguments.ArgumentDomainRoleId, target);
					#region Deserialize child Argument instance element
					{
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						// The child is read with the serializer for its actual class, which may be
						// a derived class of Argument rather than Argument itself.
						childSerializer.Read(serializationContext, target, reader);
					}
					#endregion
					// Only the first matching child becomes the target, because a link has exactly
					// one Argument. Later children go back to Read's loop.
					break;
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// True when the children ran out, were all unrecognised, or the context failed before
			// a match was found.
			if (target == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "OperationHasArguments");
			}
		}
		/// <summary>
		/// When implemented in a derived class, parses attributes of the XmlReader for properties
		/// that exist on the instance and applies the values.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">XmlReader to read serialized data from</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		/// <summary>
		/// When implemented in a derived class, reads a subnode of an element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">XmlReader to read the serialized data from</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		/// <summary>
		/// Attempt to create a new ModelElement instance of a specific type, based on the information in a serialized data.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader to read serialized data from</param>
		/// <param name="partition">Partition the new instance should belong to.</param>
		/// <returns>ModelElement instance deserialized from the XML. Null is returned if a suitable instance was not found.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameter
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

			// false: a tag equal to this serializer's own XmlTagName creates a plain
			// OperationHasArguments; other tags are looked up among derived classes.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Attempt to create a new ElementLink instance of a specific type, based on the information in serialized data.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Reader to process to extract the type information</param>
		/// <param name="partition">Partition the new instance should belong to.</param>
		/// <returns>ModelElement instance deserialized from the XML. Null is returned if a suitable instance was not found.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameter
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

			// true: the base tag is not matched here, so only tags of derived relationship classes
			// can produce a link.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Returns a specific ModelElement instance that matches xml data.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <param name="derivedTypesOnly">true to only to check for derived element types, false to include checking for this base type</param>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			// Only an element node can name a class. Any other position, or an earlier failure,
			// gives null and leaves the reader where it is.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String nodeName = reader.LocalName;
				// The tag match is exact and case-sensitive under the current culture. For
				// example, "OperationHasArguments" does not match "operationHasArguments".
				if (!derivedTypesOnly && String.Compare(nodeName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Base class
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Derived class

					// Initialize hashmap of names to class ids
					if (this.derivedClasses == null)
					{
						// The table is built once per serializer instance, on first use, from the
						// domain data directory of the partition passed in at that time.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClassInfo = null;
					// A tag that no concrete derived class uses gives null here, and the caller
					// treats it as an unexpected element.
					if (this.derivedClasses.TryGetValue(nodeName, out derivedClassInfo) && derivedClassInfo != null)
					{
						OperationHasArgumentsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OperationHasArgumentsSerializer;
						// The instance is created by the derived class's own serializer, so its
						// CreateInstance override decides the concrete link type.
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		
		/// <summary>
		/// Create instance without reading roles or properties
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Reader to create for (read only on the Element node)</param>
		/// <param name="partition">Partition to create in</param>
		/// <returns>An OperationHasArguments in the partition</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders, so the link can exist before its role players are
			// read. ReadTargetRolePlayer fills in the Argument role afterwards.
			return new OperationHasArguments(partition, new RoleAssignment[] {
									RoleAssignment.CreatePlaceholderRoleAssignment(OperationHasArguments.OperationDomainRoleId), 
									RoleAssignment.CreatePlaceholderRoleAssignment(OperationHasArguments.ArgumentDomainRoleId) });
		}

		/// <summary>
		/// Create a reverse lookup hashmap table of class ids to names
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tag comparison here uses the same current-culture, case-sensitive rule as the
			// base-tag check in InternalTryCreateInstance.
			this.derivedClasses = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(OperationHasArguments.DomainClassId);
			// AllDescendants covers indirect as well as direct subclasses, so a class derived from
			// a derived relationship is found by its tag too.
			ReadOnlyCollection<DomainClassInfo> derivesCollection = domainClassInfo.AllDescendants;
			if (derivesCollection != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivesCollection)
				{
					Type derivedClassType = derivedClassInfo.ImplementationClass;
					// Skip abstract classes as they cannot be instantiated
					if (!derivedClassType.IsAbstract)
					{
						// A descendant with no registered serializer is left out, so its tag is
						// not recognised when reading.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							String tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Add throws if two concrete descendants share an XmlTagName, so
								// tag names must be unique across the hierarchy.
								this.derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker related methods
		/// <summary>
		/// Attempts to find and/or create an element moniker. If successful, the serialization context
		/// will contain the moniker information at its completion.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">XmlReader to read moniker data from. The reader will be positioned on the moniker element.</param>
		/// <param name="sourceRolePlayer">Model element that owns this link. This is the same as the
		/// one passed to the Read() method.</param>
		/// <param name="relDomainClassId">ID of the relationship the moniker is for.</param>
		/// <param name="partition">Partition the new instance should belong to, if one needs to be created.</param>
		/// <returns>Moniker object containing the moniker information.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check parameter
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

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String nodeName = reader.LocalName;
				// An element's LocalName is never empty and MonikerTagName is empty, so this
				// branch is never taken for this class. Only derived classes with a moniker tag
				// can yield a moniker.
				if (String.Compare(nodeName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Initialize hashmap of names to class ids
					if (this.derivedClassMonikers == null)
					{
						// Built lazily once per instance, the same way as the tag table, but
						// abstract classes are not skipped here.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClassInfo = null;
					// A tag not in the table gives a null moniker. With no derived moniker tags
					// the table stays empty and every call returns null.
					if (this.derivedClassMonikers.TryGetValue(nodeName, out derivedClassInfo) && derivedClassInfo != null)
					{
						OperationHasArgumentsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as OperationHasArgumentsSerializer;
						// The moniker is created by the derived class's serializer, so that
						// class's override decides the result.
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		
		/// <summary>
		/// This method is called when we couldn't find an element link with the same id as the link in the xml. It creates a new instance
		/// using information from the xml and returns it as a moniker.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">XmlReader to read moniker data from. The reader will be positioned after the moniker element.</param>
		/// <param name="sourceRolePlayer">Model element that owns this link. This is the same as the
		/// one passed to the Read() method.</param>
		/// <param name="relDomainClassId">ID of the relationship the moniker is for.</param>
		/// <param name="partition">Partition the new instance should be placed in</param>
		/// <returns>Moniker that was created based on the XML. The moniker's IsLocal and FullMoniker values must be set.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// If the reader's positioned on a moniker tag, we didn't find a match.
			// This is essentially a 'dangling link moniker'.
			// We won't serialize those AND we don't serialize monikers, so should never get here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Create a reverse lookup hashmap table of class ids to Monikers
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(OperationHasArguments.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivesCollection = domainClassInfo.AllDescendants;
			if (derivesCollection != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivesCollection)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						String monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Add throws on a duplicate moniker tag, so moniker tag names must be
							// unique among descendants.
							this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Write related methods
		/// <summary>
		/// All links with this serializer are embedding links, and monikers aren't supported.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to</param>
		/// <param name="element">The element being written (a Role).</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		/// <param name="sourceRolePlayer">RolePlayer</param>
		/// <param name="relSerializer">Serializer</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// If we get here, the source of this relationship was moniker'd, which shouldn't happen
			// if the relationship specifies a serializationBehavior value of "EmbedChild".
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "OperationHasArguments");
		}
		
		/// <summary>
		/// This method is called if this serializer hasn't been inherited. Relationships can't instantiate themselves,
		/// they're instantiated with the roles they connect, using RoleAssignment's.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to</param>
		/// <param name="element">The element being written (a Relationship).</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		/// <param name="rootElementSettings">RootElementSettings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Links of this relationship are written only as part of their owning element's
			// output, never on their own; calling this always throws.
			throw new NotSupportedException();
		}
		/// <summary>
		/// When implemented in a derived class, responsible for writing the attributes for properties.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to.</param>
		/// <param name="element">ModelElement being deserialized.</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		/// <summary>
		/// When implemented in a derived class, responsible for writing the subelements of the main element.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to.</param>
		/// <param name="element">ModelElement being deserialized.</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion

		#region Semantic link-specific members
		/// <summary>
		/// Determines the qualified name for the specified element.
		/// </summary>
		/// <param name="directory">Holds all the serializers for each domain class</param>
		/// <param name="element">The ModelElement containing the QualifiedName.</param>
		/// <returns>Qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameter
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// The element must be an OperationHasArguments. Any other type gives a null link, and
			// the next line then throws.
			OperationHasArguments link = element as OperationHasArguments;
			// The name is taken from the owning Operation, not from the link, because the link has
			// no name of its own.
			ModelElement rolePlayer = link.Operation;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				// Uses the serializer for the Operation's actual class, so a derived Operation
				// type supplies its own qualified name.
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			// A link whose Operation role is not set yet, for example one still holding a
			// placeholder, gets an empty name.
			return string.Empty;
		}

		/// <summary>
		/// Gets the moniker qualifier (e.g. name of package/taskgroup) in case of naming scope distinctions.
		/// </summary>
		/// <param name="directory">Holds all the serializers for each domain class</param>
		/// <param name="element">The ModelElement containing the MonikerQualifier.</param>
		/// <returns>MonikerQualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameter
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// The element must be an OperationHasArguments. Any other type gives a null link, and
			// the next line then throws.
			OperationHasArguments link = element as OperationHasArguments;
			ModelElement rolePlayer = link.Operation;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				// The qualifier is delegated to the owning Operation in the same way as
				// CalculateQualifiedName.
				return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Links of this relationship do not serialize their Id.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id is written for these links, so a link read back is a new link with a new
				// Id.
				return false;
			}
		}

		/// <summary>
		/// Links of this relationship are not written in full form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Links are written in short form: only the nested target element, with no
				// separate element for each role.
				return false;
			}
		}
		#endregion
	}
	#endregion
	#region PackageHasTypesSerializer class definition
	/// <summary>
	/// Serializer class for relationship 'PackageHasTypes'.
	/// Serializes to XML.
	///
	/// This code is generated. Any manual changes will be overwritten when the file is regenerated.
	/// </summary>
	public class PackageHasTypesSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<String, DomainClassInfo> derivedClasses;
		private Dictionary<String, DomainClassInfo> derivedClassMonikers;

		#region Constructor, XmlTagName property
		/// <summary>
		/// Constructs an instance.
		/// </summary>
		public PackageHasTypesSerializer()
		{
		}
		/// <summary>
		/// Gets the 'main tag' name of the XML node containing elements serialized by this class.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "packageHasTypes";
			}
		}
		/// <summary>
		/// The name of the tag representing the moniker of the element being serialized, if it has one.
		/// This value is not affected by the XmlTagName property, and is only used if this element implements IMonikerProvider.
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
		/// This is used to determine the names of the element and attribute for a moniker during the Write process.
		/// This value is not affected by the XmlTagName property, and is only used if this element implements IMonikerProvider.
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
		#region Read related methods
		/// <summary>
		/// Reads the content of an XmlReader and populates an instance of PackageHasTypes.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">XmlReader to read serialized data from</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameter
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

			// Attributes are read while the reader is still on the link's start tag, before it
			// moves into the children.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// The target role player is expected as the first child element, and
					// ReadTargetRolePlayer reads it before anything else.
					SerializationUtilities.SkipToFirstChild(reader);

					ReadTargetRolePlayer(serializationContext, element, reader);
					// Leftover children go to ReadElements. Any it leaves on an element node are
					// reported and skipped, so the loop always moves forward.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// If the element has not been read then we skip it and
						// perform the default reporting of an unexpected XML element
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty link element has no TypeModel child, so the link is reported as
					// dangling.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PackageHasTypes");
				}
			}
			// This runs on every path, including failure, so the reader always ends past this
			// link's element.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Try to find and load the child TypeModel instance element and TypeModelDomainRole instance element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">Reader</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameter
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

			// Stays null unless a child element produces an instance. The dangling check after the
			// loop depends on that.
			ModelElement target = null;

			// The TypeModel role is resolved through the DataType serializer, so only tags known
			// to DataType or its derived classes can become the target.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DataType.DomainClassId);
			while(!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				target = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (target != null)
				{
					// The role is set before the child is read, so the child is already attached
					// to this link while its content is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, PackageHasTypes.TypeModelDomainRoleId, target);
					#region Deserialize child TypeModel instance element
					{
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						// Read with the serializer for the target's actual class, which may be a
						// derived class.
						childSerializer.Read(serializationContext, target, reader);
					}
					#endregion
					// Only the first matching child becomes the target. Later children go back to
					// Read's loop.
					break;
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// True when the children ran out, were all unrecognised, or the context failed before
			// a match was found.
			if (target == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PackageHasTypes");
			}
		}
		/// <summary>
		/// When implemented in a derived class, parses attributes of the XmlReader for properties
		/// that exist on the instance and applies the values.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">XmlReader to read serialized data from</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		/// <summary>
		/// When implemented in a derived class, reads a subnode of an element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element into which data is being deserialized</param>
		/// <param name="reader">XmlReader to read the serialized data from</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		/// <summary>
		/// Attempt to create a new ModelElement instance of a specific type, based on the information in a serialized data.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader to read serialized data from</param>
		/// <param name="partition">Partition the new instance should belong to.</param>
		/// <returns>ModelElement instance deserialized from the XML. Null is returned if a suitable instance was not found.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameter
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

			// false: the link's own tag "packageHasTypes" is accepted as well as tags of derived
			// classes.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Attempt to create a new ElementLink instance of a specific type, based on the information in serialized data.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Reader to process to extract the type information</param>
		/// <param name="partition">Partition the new instance should belong to.</param>
		/// <returns>ModelElement instance deserialized from the XML. Null is returned if a suitable instance was not found.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameter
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

			// true: only tags of derived relationship classes can produce a link here.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Returns a specific ModelElement instance that matches xml data.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <param name="derivedTypesOnly">true to only to check for derived element types, false to include checking for this base type</param>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			// Only an element node can name a class. Any other position, or an earlier failure,
			// gives null.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String nodeName = reader.LocalName;
				// Exact, case-sensitive comparison under the current culture.
				if (!derivedTypesOnly && String.Compare(nodeName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Base class
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Derived class

					// Initialize hashmap of names to class ids
					if (this.derivedClasses == null)
					{
						// Built once per serializer instance, from the directory of the partition
						// passed in on first use.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClassInfo = null;
					// An unknown tag gives null, and the caller reports the element as unexpected.
					if (this.derivedClasses.TryGetValue(nodeName, out derivedClassInfo) && derivedClassInfo != null)
					{
						PackageHasTypesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as PackageHasTypesSerializer;
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		
		/// <summary>
		/// Create instance without reading roles or properties
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Reader to create for (read only on the Element node)</param>
		/// <param name="partition">Partition to create in</param>
		/// <returns>An PackageHasTypes in the partition</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. ReadTargetRolePlayer fills in the TypeModel role
			// afterwards.
			return new PackageHasTypes(partition, new RoleAssignment[] {
									RoleAssignment.CreatePlaceholderRoleAssignment(PackageHasTypes.PackageDomainRoleId), 
									RoleAssignment.CreatePlaceholderRoleAssignment(PackageHasTypes.TypeModelDomainRoleId) });
		}

		/// <summary>
		/// Create a reverse lookup hashmap table of class ids to names
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(PackageHasTypes.DomainClassId);
			// Includes indirect descendants, so deeper subclasses are found by their tags.
			ReadOnlyCollection<DomainClassInfo> derivesCollection = domainClassInfo.AllDescendants;
			if (derivesCollection != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivesCollection)
				{
					Type derivedClassType = derivedClassInfo.ImplementationClass;
					// Skip abstract classes as they cannot be instantiated
					if (!derivedClassType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							String tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Add throws if two concrete descendants share an XmlTagName, so
								// tag names must be unique across the hierarchy.
								this.derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker related methods
		/// <summary>
		/// Attempts to find and/or create an element moniker. If successful, the serialization context
		/// will contain the moniker information at its completion.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">XmlReader to read moniker data from. The reader will be positioned on the moniker element.</param>
		/// <param name="sourceRolePlayer">Model element that owns this link. This is the same as the
		/// one passed to the Read() method.</param>
		/// <param name="relDomainClassId">ID of the relationship the moniker is for.</param>
		/// <param name="partition">Partition the new instance should belong to, if one needs to be created.</param>
		/// <returns>Moniker object containing the moniker information.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check parameter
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

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String nodeName = reader.LocalName;
				// An element's LocalName is never empty, so with an empty MonikerTagName this
				// branch is never taken here.
				if (String.Compare(nodeName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Initialize hashmap of names to class ids
					if (this.derivedClassMonikers == null)
					{
						// Built lazily once per instance; unlike the tag table, abstract
						// descendants are included.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(nodeName, out derivedClassInfo) && derivedClassInfo != null)
					{
						PackageHasTypesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as PackageHasTypesSerializer;
						// The moniker is created by the derived class's serializer, so that
						// class's override decides the result.
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		
		/// <summary>
		/// This method is called when we couldn't find an element link with the same id as the link in the xml. It creates a new instance
		/// using information from the xml and returns it as a moniker.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">XmlReader to read moniker data from. The reader will be positioned after the moniker element.</param>
		/// <param name="sourceRolePlayer">Model element that owns this link. This is the same as the
		/// one passed to the Read() method.</param>
		/// <param name="relDomainClassId">ID of the relationship the moniker is for.</param>
		/// <param name="partition">Partition the new instance should be placed in</param>
		/// <returns>Moniker that was created based on the XML. The moniker's IsLocal and FullMoniker values must be set.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// If the reader's positioned on a moniker tag, we didn't find a match.
			// This is essentially a 'dangling link moniker'.
			// We won't serialize those AND we don't serialize monikers, so should never get here.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Create a reverse lookup hashmap table of class ids to Monikers
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(PackageHasTypes.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivesCollection = domainClassInfo.AllDescendants;
			if (derivesCollection != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivesCollection)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						String monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Add throws on a duplicate moniker tag among descendants.
							this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Write related methods
		/// <summary>
		/// All links with this serializer are embedding links, and monikers aren't supported.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to</param>
		/// <param name="element">The element being written (a Role).</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		/// <param name="sourceRolePlayer">RolePlayer</param>
		/// <param name="relSerializer">Serializer</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// If we get here, the source of this relationship was moniker'd, which shouldn't happen
			// if the relationship specifies a serializationBehavior value of "EmbedChild".
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PackageHasTypes");
		}
		
		/// <summary>
		/// This method is called if this serializer hasn't been inherited. Relationships can't instantiate themselves,
		/// they're instantiated with the roles they connect, using RoleAssignment's.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to</param>
		/// <param name="element">The element being written (a Relationship).</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		/// <param name="rootElementSettings">RootElementSettings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Links are written only as part of the owning Package's output; calling this always
			// throws.
			throw new NotSupportedException();
		}
		/// <summary>
		/// When implemented in a derived class, responsible for writing the attributes for properties.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to.</param>
		/// <param name="element">ModelElement being deserialized.</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		/// <summary>
		/// When implemented in a derived class, responsible for writing the subelements of the main element.
		/// </summary>
		/// <param name="serializationContext">serialization context to write to.</param>
		/// <param name="element">ModelElement being deserialized.</param>
		/// <param name="writer">XmlWriter to write the XML data to. This will be an XmlWriter wrapped around an XmlTextWriter.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion

		#region Semantic link-specific members
		/// <summary>
		/// Determines the qualified name for the specified element.
		/// </summary>
		/// <param name="directory">Holds all the serializers for each domain class</param>
		/// <param name="element">The ModelElement containing the QualifiedName.</param>
		/// <returns>Qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameter
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// The element must be a PackageHasTypes. Any other type gives a null link, and the
			// next line then throws.
			PackageHasTypes link = element as PackageHasTypes;
			// The name comes from the owning Package, because the link has no name of its own.
			ModelElement rolePlayer = link.Package;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			// A link with no Package set yet gets an empty name.
			return string.Empty;
		}

		/// <summary>
		/// Gets the moniker qualifier (e.g. name of package/taskgroup) in case of naming scope distinctions.
		/// </summary>
		/// <param name="directory">Holds all the serializers for each domain class</param>
		/// <param name="element">The ModelElement containing the MonikerQualifier.</param>
		/// <returns>MonikerQualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameter
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// The element must be a PackageHasTypes. Any other type gives a null link, and the
			// next line then throws.
			PackageHasTypes link = element as PackageHasTypes;
			ModelElement rolePlayer = link.Package;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				// The qualifier is delegated to the owning Package in the same way as
				// CalculateQualifiedName.
				return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Links of this relationship do not serialize their Id.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id is written, so a link read back is a new link with a new Id.
				return false;
			}
		}

		/// <summary>
		/// Links of this relationship are not written in full form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Short form: only the nested target element is written, with no separate element
				// for each role.
				return false;
			}
		}
		#endregion
	}
	#endregion
}
