namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using System.Diagnostics;
	using System.Xml;

	/// <summary>
	/// Serializer for the link between the model root and a component it embeds. It creates the
	/// link when loading, reads the component nested inside it, and reports elements it does not
	/// expect.
	/// </summary>
	public class ModelRootHasComponentSerializer : DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Tag name to derived relationship class, filled on first use by
		/// ConstructDerivedClassesLookupTable and reused afterwards.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Moniker tag name to derived relationship class, filled on first use and reused
		/// afterwards.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
	
		#endregion
		
		#region Ctor
		/// <summary>
		/// Constructor.
		/// </summary>
		public ModelRootHasComponentSerializer(){}

		#endregion

		#region DomainXmlSerializer Members

		#region XML name and tag methods

		/// <summary>
		/// Get the root XmlTagName for this relationship serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Tag that the embedded link element carries in the file. It is matched exactly in
				// InternalTryCreateInstance, and derived serializers' tags are matched through the
				// lookup table.
				return "modelRootHasComponent";
			}
		}

		/// <summary>
		/// Get the MonikerTagName for this relationship serializer.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Empty, so this relationship has no moniker tag of its own; the derived-moniker
				// table also leaves out empty tags.
				return string.Empty;
			}
		}

		/// <summary>
		/// Get the MonikerAttributeName for this relationship serializer.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion // XML member names and tags

		#region Deserialization methods
		
		/// <summary>
		/// Read a relationship in from an XmlReader using this Serializer.
		/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="reader">XmlReader.</param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="serializationContext"/>, <paramref name="element"/> or <paramref name="reader"/> is null.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			// Attributes are read while the reader is still on the start tag; moving to the
			// children first would make them unreachable.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// We have to check for failure of the serializationContext here since
			// above we may have called methods that can recover from errors.  If
			// an unrecoverable error has occurred, there is no point continuing to
			// process further.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// The embedded component must be the first child element. It is read before
					// ReadElements so that any extra child elements of the link are handled only
					// after the target is in place.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Each pass either lets ReadElements consume something, or reports the element
					// left under the reader and skips it. Without the skip, an element
					// ReadElements ignores would keep the loop on the same node forever.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing link element has no child to hold the component, so the link
					// is reported as dangling instead of being read.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelRootHasComponent");
				}
			}
			// Runs on every path, including failure, so the reader always ends past this
			// relationship's end tag and the caller can go on with the next sibling. Skipping only
			// inside the success branch would leave the caller stuck inside this element.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Read the target RolePlayer from within the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="reader">XmlReader.</param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="serializationContext"/>, <paramref name="element"/>, or <paramref name="reader"/> is null.</exception>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			
			ModelElement target = null;

			// At this phase in deserialization, we can only inspect attributes
			// that may be used to find preexisting model elements. Therefore, we
			// only need to create an instance of the appropriate model element.
			// We should ensure that we haven't reached the end of stream or element,
			// and that there are actually more XML tags that we can read in.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Component.DomainClassId);
			// Child elements that no Component serializer can create are reported and skipped, one
			// at a time, until one produces a target. The loop stops on a failed result, at end of
			// stream, or on a non-element node such as the end tag.
			while (!serializationContext.Result.Failed && (!reader.EOF && (reader.NodeType == XmlNodeType.Element)))
			{
				target = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (target != null)
				{
					// Stitch the relationship to its target element
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ModelRootHasComponent.ComponentDomainRoleId, target);
					
					// The serializer for the target element is required to move the
					// reader to the end of its own section when it's done reading
					// in the target element. This way, we don't have to skip
					// past it, since other serializable information may follow
					// after this relationship, so skipping would skip too much.
					// Also, since this is TargetIsEmbedded, the target will
					// handle its own read context creation.
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
					// The component's serializer leaves the reader just past the component's own
					// element. The loop breaks right after this, so nothing here skips again; a
					// second skip would swallow whatever follows the component.
					targetSerializer.Read(serializationContext, target, reader);
					// Called the required serializer for the element, and are done
					// now trying to find the target element.
					break; 
				}
				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Report a problem if the target element was missing.
			if (target == null)
			{
				// Reached when no child produced a component, either because every child was
				// skipped or because the result failed first. The link then stays without a
				// component role player.
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelRootHasComponent");
			}
		}
		
		/// <summary>
		/// Reads properties from the XML file to be set on the ModelElement created in <see cref="CreateInstance"/>.
		/// Use this to read attributes that are written by <see cref="WritePropertiesAsAttributes"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="reader">XmlReader.</param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="serializationContext"/>, <paramref name="element"/>, or <paramref name="reader"/> is null.</exception>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// This method is called in a loop when reading from an XmlReader, so implementations should
		/// use XmlReader.Skip to move past the end of XML subtrees that are not handled.
		/// When reading the last XML element of the relationship, be sure to use the SerializationContext to
		/// report any errors that occur with the XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="reader">XmlReader.</param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="serializationContext"/>, <paramref name="element"/>, or <paramref name="reader"/> is null.</exception>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Returns the instance of the domain element having the supplied XML tag name.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>An instance of a model element, or a null reference if the instance could not be found.</returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="serializationContext"/>, <paramref name="reader"/>, or <paramref name="partition"/> is null.</exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			// Looks first for this relationship's own tag, then for a derived one.
			return InternalTryCreateInstance(serializationContext, reader, partition, false /*derivedTypesOnly*/);
		}
		
		/// <summary>
		/// Returns a derived instance of the domain element having the supplied XML tag name, which
		/// may not be the exact element represented by the serializer.
		/// Used for serializer inheritance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>An instance of a model element derived from the one represented by the serializer.</returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="serializationContext"/>, <paramref name="reader"/>, or <paramref name="partition"/> is null.</exception>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			// Only derived tags are accepted here; the result is cast to ElementLink.
			return InternalTryCreateInstance(serializationContext, reader, partition, true /*derivedTypesOnly*/) as ElementLink;
		}

		/// <summary>
		/// Creates the instance matching the current XML tag, either of this relationship
		/// or of one of its derived relationships.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <param name="derivedTypesOnly">True to look only for derived relationships.</param>
		/// <returns>An instance of a model element, or a null reference if the instance could not be found.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;

			if (serializationContext.Result.Failed == false && reader.EOF == false
				&& (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// An exact tag match creates this relationship itself. When derivedTypesOnly is
				// true that match is bypassed, so only a derived tag can succeed. The comparison
				// is culture-sensitive, like the lookup table's comparer.
				if (!derivedTypesOnly && String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Look for a derived class to instantiate instead.
					if(derivedClasses == null)
					{
						// The table is built lazily, once per serializer instance. It comes from
						// the serializer directory of the first context that needs it and is
						// reused afterwards.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					
					DomainClassInfo domainClassInfo;
					// An unknown tag yields null, and the caller decides how to report it.
					if (derivedClasses.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
					{
						// Retrieve the proper Serializer for the derived class.
						ModelRootHasComponentSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ModelRootHasComponentSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		
		/// <summary>
		/// Create an instance of the ModelElement represented by this serializer
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>ModelElement instance</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. ReadTargetRolePlayer fills in the component role;
			// nothing in this serializer sets the root role.
			return new ModelRootHasComponent(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(ModelRootHasComponent.CandleModelDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(ModelRootHasComponent.ComponentDomainRoleId) });
		}
		/// <summary>
		/// Constructs a lookup table of all the derived classes and their XmlTagName.
		/// Used to figure out which derived class should be instantiated.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Dictionary.Add throws if two concrete descendants share a tag name, so tag names
			// must be unique across derived links.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ModelRootHasComponent.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					Type descendantImplementationClass = descendant.ImplementationClass;
					// Make sure that it's not an abstract class, since we don't want
					// to be creating an instance of it.
					if (!descendantImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (classSerializer != null)
						{
							string tagName = classSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Descendants without a serializer, or whose serializer has an
								// empty tag name, get no entry and so can never be picked by tag.
								derivedClasses.Add(tagName, descendant);
							}
						}
					}
				}
			}
		}

		#endregion // Deserialization methods

		#region Moniker deserialization methods

		/// <summary>
		/// Returns the instance of the moniker having the supplied tag name.
		/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">The role player that will play the source role of the relationship.</param>
		/// <param name="relDomainClassId">The id of the relationship for which the moniker is being created.</param>
		/// <param name="partition">The domain partition.</param>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="serializationContext"/>, <paramref name="reader"/>, <paramref name="sourceRolePlayer"/>, or <paramref name="partition"/> is null.</exception>
		/// <returns>An instance of a moniker, or a null reference if the instance could not be found.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			Moniker moniker = null;

			if (serializationContext.Result.Failed == false && reader.EOF == false
				&& (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// An XML element always has a non-empty local name, so with the empty
				// MonikerTagName this match cannot succeed and only the derived-moniker table is
				// consulted.
				if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This Serializer doesn't support simple instanatiation of the class it
					// serializes, so look for a derived class to instantiate instead.
					if(derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					
					DomainClassInfo domainClassInfo;
					if (derivedClassMonikers.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
					{
						// Retrieve the proper Serializer for the derived class.
						ModelRootHasComponentSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ModelRootHasComponentSerializer;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create an instance of the Moniker represented by this serializer
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The source role player</param>
		/// <param name="relDomainClassId">The relationship domain class id.</param>
		/// <param name="partition">Partition</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Relationships do not currently use monikers for reference.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Constructs a lookup table of all the derived classes and their MonikerXmlTagName.
		/// Used to figure out which derived class should be instantiated.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ModelRootHasComponent.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					// Unlike the element table, this one does not leave out abstract descendants.
					// Only an empty moniker tag keeps a descendant out.
					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (classSerializer != null)
					{
						string tagName = classSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							derivedClassMonikers.Add(tagName, descendant);
						}
					}
				}
			}
		}

		#endregion  // Moniker deserialization methods

		#region Serialization methods
		
		/// <summary>
		/// Write the reference to the model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Only records a message in the context; nothing is written, so a reference to this
			// link never appears in the file.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ModelRootHasComponent");
		}

		/// <summary>
		/// Write this element to an XmlWriter using this Serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to serialize.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing this link through this serializer always throws.
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Writes properties as attributes to the created element tag in the XML file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element</param>
		/// <param name="writer">XmlWriter</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}


		/// <summary>
		/// Write all non-attribute properties for this model element as elements in the XML file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element</param>
		/// <param name="writer">XmlWriter</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		
		#endregion // Serialization Methods

		#region Serialization helper methods
		/// <summary>
		/// Given a serialized element tag name and a ModelElement, calculate the qualified name of the element. 
		/// </summary>
		/// <param name="directory">Dom XML serialzer directory</param>
		/// <param name="element">Element to serialize (could be a moniker)</param>
		/// <returns>Calculated Element Qualified Name</returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="directory"/> or <paramref name="element"/> is null.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

			
			ModelRootHasComponent elemLink = element as ModelRootHasComponent;
			// The qualified name is the root role player's, as computed by that player's own
			// serializer. It is empty when no root is attached yet.
			ModelElement rolePlayer = elemLink.CandleModel;
			
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Get the moniker qualifier to be added to the path returned by the moniker generator for moniker that is to be created for the passed in element.
		/// </summary>
		/// <param name="directory">Dom XML serializer directory.</param>
		/// <param name="element">Element to moniker ize.</param>
		/// <returns>Portion of the moniker path that the moniker serializer will add.</returns>
		/// <exception cref="ArgumentNullException">Thrown when <paramref name="directory"/> or <paramref name="element"/> is null.</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			ModelRootHasComponent elemLink = element as ModelRootHasComponent;
			// Same rule as the qualified name: the qualifier comes from the root role player, and
			// is empty when none is attached.
			ModelElement rolePlayer = elemLink.CandleModel;
			
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}
		
		#endregion
		#region Properties

		
		///<summary>
		/// Indicates whether this serializer serializes the GUID identifier during serialization.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id attribute is written or expected for this link.
				return false;
			}
		}
		
		/// <summary>
		/// Indicates whether this serializer writes qualified (full datatype based) or unqualified (explicit datatype based backward compatible) strings during serializaton. 
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion

		#endregion
	}
}
