using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Collections.ObjectModel;
using System.Globalization;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

using ZalbeRia.Candle.SystemModel;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer ClassImplementationReferencesAssociatedEntitySerializer for Element ClassImplementationReferencesAssociatedEntity.
	/// </summary>
	public class ClassImplementationReferencesAssociatedEntitySerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Dictionary containing the tags to derived DomainClasses.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Dictionary containing the tags to derived DomainClasses monikers.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// ClassImplementationReferencesAssociatedEntitySerializer Constructor.
		/// </summary>
		public ClassImplementationReferencesAssociatedEntitySerializer() : base()
		{
		}

		/// <summary>
		/// Gets Tag name to use when serializing this element as XML.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "classImplementationReferencesAssociatedEntity"; }
		}

		/// <summary>
		/// Gets Tag name to use when serializing this element as XML.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		/// <summary>
		/// Gets Tag name to use for moniker attribute when serializing this element as XML.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Populates the provided <paramref name="element"/> with properties and
		/// elements read from the provided <paramref name="reader"/>.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Contract checking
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
			// Read Properties
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once an earlier step has marked the context failed, child parsing is skipped, though
			// the element itself is still skipped below.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// The target reference lives in the first child element, so the reader must be
					// positioned there before ReadTargetRolePlayer runs.
					SerializationUtilities.SkipToFirstChild(reader);
					// This Relationship has non-EmbeddedLinkRolePlayer RolePlayer.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// ReadElements reads nothing, so every further child element is reported as
					// unexpected and skipped one at a time until the end tag or a failure.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty element cannot hold the target reference, so the link is reported
					// as dangling rather than rejected outright.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassImplementationReferencesAssociatedEntity");
				}
			}
			// This always runs, even after a failure, so the reader moves past this element's end
			// and the caller can continue with the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target role player which can only be defined within the child XML element.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Contract checking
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
			Moniker monikerInstance = null;
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(Entity.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Each child element is offered to the Entity serializer as a reference to the
				// target; the source role player is the ClassImplementation already on the link.
				monikerInstance = rolePlayerSerializer.TryCreateMonikerInstance(serializationContext, reader, ((ClassImplementationReferencesAssociatedEntity)element).ClassImplementation, ClassImplementationReferencesAssociatedEntity.DomainClassId, element.Partition);
				if (monikerInstance != null)
				{
					// Only the moniker is recorded here; the target role is bound later, when
					// monikers are resolved, so the referenced Entity does not need to have been
					// read yet.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId, monikerInstance);
					SerializationUtilities.Skip(reader);
					// Only the first child that yields a moniker is taken; anything after it is
					// left to the element loop in Read.
					break;
				}
				else
				{
					// Children that are not a recognisable Entity reference are reported and
					// skipped, and the search carries on with the next sibling.
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// Reaching here with no moniker means that no child, or no usable child, named the
			// target, so the link would have no Entity.
			if (monikerInstance == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassImplementationReferencesAssociatedEntity");
			}
		}

		/// <summary>
		/// Reads all properties from Xml attributes.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="element">Element to populate with properties.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Reads elements contained within the Xml element.  These elements are only valid if the current element we are serializing uses the LocalElements KeyQualification.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="element">Element to populate with data.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Creates an instance of ClassImplementationReferencesAssociatedEntity.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <returns></returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Contract checking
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
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Creates an instance of ClassImplementationReferencesAssociatedEntity or one of its Subclasses.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <returns></returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Contract checking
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
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement instance = null;
			// read past root xml element, ensuring it wasn't empty
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Check Id of this serializer
				if (!derivedTypesOnly && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else // Check derived Serializer if any
				{
					// The lookup table is built lazily on first use and then cached for the life
					// of this serializer instance.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo xmlTagDomainClass = null;
					// An unknown tag leaves the instance null, which tells the caller that this
					// serializer did not recognise the element.
					if (derivedClasses.TryGetValue(elementName, out xmlTagDomainClass) && xmlTagDomainClass != null)
					{
						ClassImplementationReferencesAssociatedEntitySerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(xmlTagDomainClass.Id) as ClassImplementationReferencesAssociatedEntitySerializer;
						// Derived serializers are expected to inherit from this class; any other
						// serializer type would make this call throw on null.
						instance = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Create an instance of the requested DomainClass without resolving properties from Xml and inserting the instance into the provided Partition's ModelElementCollection.
		/// The caller is responsible for the actual deserialization of the new element instance.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition the new element should be inserted into.</param>
		/// <returns>Instance of ClassImplementationReferencesAssociatedEntity (or requested sub-type).</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders; the source is filled in by the caller and the
			// target from the moniker set in ReadTargetRolePlayer.
			return new ClassImplementationReferencesAssociatedEntity(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId) });
		}

		/// <summary>
		/// Stores the tags of derived DomainClasses.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="domainDataDirectory">Active DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ClassImplementationReferencesAssociatedEntity.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> domainClasses = domainClass.AllDescendants;
			if (domainClasses  != null)
			{
				foreach (DomainClassInfo item in domainClasses)
				{
					Type implClass = item.ImplementationClass;
					// Abstract descendants are excluded because no instance of them can be created
					// from XML.
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.Id);
						if (serializer != null)
						{
							string tag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tag))
							{
								// Add throws if two descendants share a tag, so XmlTagName values
								// must be unique within this hierarchy.
								this.derivedClasses.Add(tag, item);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This serializer cannot monikerize instances of the DomainRelationship since there must be at least two Role Players.  This allows those Role Players to serialize their own monikers.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Source element of the relationship.</param>
		/// <param name="relDomainClassId">Domain class identifier of the relationship where the Moniker is found.</param>
		/// <param name="partition">The <see cref="Partition"/> to add the link instance to.</param>
		/// <returns>The moniker created by a derived serializer, or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Contract checking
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
			// Read past root xml element (or empty), ensuring it wasn't empty
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Check Id of this serializer
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else // Check derived serializer
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo xmlTagDomainClass = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out xmlTagDomainClass) && xmlTagDomainClass != null)
					{
						ClassImplementationReferencesAssociatedEntitySerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(xmlTagDomainClass.Id) as ClassImplementationReferencesAssociatedEntitySerializer;
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creating a moniker for this relationship is not supported.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Calling this on the base relationship always throws; it is reached only when the
			// element name matches the empty MonikerTagName.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Stores the tags of derived DomainClasses monikers.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="domainDataDirectory">Active DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ClassImplementationReferencesAssociatedEntity.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> domainClasses = domainClass.AllDescendants;
			if (domainClasses  != null)
			{
				foreach (DomainClassInfo item in domainClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.Id);
					if (serializer != null)
					{
						string tag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							// Descendants whose moniker tag is empty are left out, so they are
							// never offered moniker creation.
							this.derivedClassMonikers.Add(tag, item);
						}
					}
				}
			}
		}

		/// <summary>
		/// Do not support casting a relationship to a Moniker element
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="element">Element that should be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="sourceRolePlayer">Source element used to resolve qualified moniker.</param>
		/// <param name="relSerializer">The serializer to be used.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Problems are reported through the context instead of an exception, so the save can
			// continue and show the message.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ClassImplementationReferencesAssociatedEntity");
		}

		/// <summary>
		/// Writing this relationship directly is not supported.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="writer"></param>
		/// <param name="rootElementSettings"></param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// This link is never written through this serializer, so any call always throws.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes all properties to XmlAttributes.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes contained elements as Xml elements.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Calculates the qualified name from the source role player of the relationship.
		/// </summary>
		/// <returns>Qualified name or string.empty</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Contract checking
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
			ClassImplementationReferencesAssociatedEntity relationship = element as ClassImplementationReferencesAssociatedEntity;
			// The as-cast gives null for an element of another type, and the next line would then
			// throw.
			ModelElement sourceRolePlayer = relationship.ClassImplementation;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				// The link has no name of its own; it borrows the qualified name of its
				// ClassImplementation.
				return serializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			// A link with no source role player yields an empty name rather than throwing.
			return string.Empty;
		}

		/// <summary>
		/// Gets the moniker qualifier from the source role player of the relationship.
		/// </summary>
		/// <param name="directory">Active DomainXmlSerializerDirectory</param>
		/// <param name="element">Element that should provide the moniker key values.</param>
		/// <returns>The qualifier, or string.Empty</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Contract checking
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
			ClassImplementationReferencesAssociatedEntity relationship = element as ClassImplementationReferencesAssociatedEntity;
			ModelElement sourceRolePlayer = relationship.ClassImplementation;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				// The qualifier is also taken from the source role player, so qualified names and
				// qualifiers always follow the same element.
				return serializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Given the element and its properties, generate a moniker
		/// </summary>
		/// <returns>Moniker</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			#region Contract checking
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// An empty moniker string is rejected here just like null.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			#endregion
			MonikerKey monikerKey = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// A fully qualified string is used as the key unchanged, with no source qualifier
				// prepended.
				monikerKey = new MonikerKey(monikerString, ClassImplementationReferencesAssociatedEntity.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// A relative moniker is resolved against the source's qualifier, e.g. qualifier
				// "A" and moniker "B" give the key "A/B". This is the inverse of the stripping
				// done in SerializeReference.
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), ClassImplementationReferencesAssociatedEntity.DomainClassId, domainClassId, store);
			}
			return new Moniker(monikerKey, store);
		}

		/// <summary>
		/// Given a qualified moniker for a saved element and an unqualified moniker for the current element's context,
		/// strip the context out of the saved moniker and just return the unqualified monker.
		/// </summary>
		/// <param name="serializationContext">Active SerializationContext</param>
		/// <param name="sourceElement">The element that has the reference.</param>
		/// <param name="targetElement">The target of the reference.</param>
		/// <returns>A qualified moniker if the qualifier of targetElement is not the same as the source element; otherwise, a non-qualified moniker.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			#region Contract checking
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
			#endregion
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string targetMoniker = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// With an empty target qualifier the full qualified name is always returned unchanged.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// Drops the qualifier plus the one separator after it, e.g. qualifier "A" and
					// moniker "A/B/C" give "B/C". This assumes the target's qualified name begins
					// with its own qualifier followed by '/'; a shorter name would make Substring
					// throw.
					string unqualifiedMoniker = targetMoniker.Substring(targetQualifier.Length + 1);
					// The shortened form is kept only when it does not itself look fully
					// qualified, so that reading it back through MonikerizeReference re-attaches
					// the same qualifier and resolves to the same target.
					if (!SimpleMonikerResolver.IsFullyQualified(unqualifiedMoniker))
					{
						targetMoniker = unqualifiedMoniker;
					}
				}
			}
			return targetMoniker;
		}

		/// <summary>
		/// Indicates whether this xml serializer serializes properties with the xml:id attribute.
		/// </summary>
		public override bool SerializesId
		{
			// No xml:id is written for this link, so it cannot be referred to by id.
			get { return false; }
		}

		/// <summary>
		/// This property simply returns false.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}

	}
}
