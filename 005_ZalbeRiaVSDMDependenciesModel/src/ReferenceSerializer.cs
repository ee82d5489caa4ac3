namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Xml;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Serializer ReferenceSerializer for DomainClass Reference.
	/// </summary>
	public class ReferenceSerializer : DomainRelationshipXmlSerializer
	{
		#region Member variables

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructor, Domain Properties

		/// <summary>
		/// ReferenceSerializer Constructor
		/// </summary>
		public ReferenceSerializer()
			: base()
		{
		}

		/// <summary>
		/// XML Tag Name for ReferenceSerializer
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "reference";
			}
		}

		/// <summary>
		/// XML Tag Name for moniker for ReferenceSerializer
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
		/// Name of the moniker attribute for ReferenceSerializer.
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

		#region Deserialization

		/// <summary>
		/// Read, resolve and add a ModelElement for DomainRelationship Reference.
		/// </summary>
		/// <remarks>
		/// Current XmlReader should be positioned at Current Element Name.
		/// 
		/// This method is passed the Current Element Name, all Current Element Attributes,
		/// and all child elements of Current Element.
		/// 
		/// When this method returns, Current Reader will be at the final end element of whatever
		/// XML element was passed to this method (i.e. it will have consumed and advanced past its
		/// original input). This method should not invoke any calls to advance Current Reader
		///	(XmlReader.Read, XmlReader.Skip, etc) inside the EOF or END_ELEMENT case corresponding to the XML
		///	element start that was passed in, but should assume Current Reader is positioned at the start of some
		///	unconsumed XML content and should ensure that it returns with Current Reader positioned immediately
		///	after the end element corresponding to the same.
		/// 
		/// This method will not be called unless the Domain Xml Context is Deserializing and AheadOfTime flag is
		/// not set.
		/// </remarks>
		/// <param name="serializationContext"> Serialization Context.</param>
		/// <param name="element"> An instance of DomainClassInfo.ImplementationClass</param>
		/// <param name="reader"> XmlReader to read from</param>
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

			// Attributes of this relationship have been read.

			// Read properties from attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Properties are read from attributes before the reader moves into the children,
			// because attributes are only available while the reader sits on the start element.
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no child that could name the target. Such a link cannot be
				// resolved, so it is reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// Skip to first child element
					SerializationUtilities.SkipToFirstChild(reader);

					// Read target role reference
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Remaining elements (either relationship or attribute)
					while (!serializationContext.Result.Failed &&
						!reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						// Read other elements
						this.ReadElements(serializationContext, element, reader);

						// If nothing read, then warning
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							// Unexpected element
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							// Skip
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Report dangling relationship
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Reference");
				}
			}

			// Consume the current element
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read target role reference from current element.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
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

			Moniker monikerRef = null;
			// The moniker is parsed by the serializer of the class named Element. The source role
			// player is passed so that relative monikers can be resolved against it.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Element.DomainClassId);
			while (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				monikerRef = serializer.TryCreateMonikerInstance(
					serializationContext,
					reader,
					((Reference)element).ReferenceSource,
					Reference.DomainClassId,
					element.Partition);
				if (monikerRef != null)
				{
					// Only the first child that yields a moniker sets the target role. Children
					// before it are reported as unexpected and skipped, and the loop stops as soon
					// as one is found.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Reference.ReferenceTargetDomainRoleId, monikerRef);
					SerializationUtilities.Skip(reader);
					break;
				}
				else
				{
					// Unexpected element
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

					// Skip
					SerializationUtilities.Skip(reader);
				}
			}

			// This also fires when parsing failed or the children ran out before any moniker was
			// found.
			if (monikerRef == null)
			{
				// Report dangling relationship
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Reference");
			}
		}

		/// <summary>
		/// Read properties from xml attributes
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			// The code assumes element is a Reference. A missing attribute leaves the property at
			// its current value. A value that cannot be converted is reported as ignored instead
			// of failing the load.
			Reference link = element as Reference;
			// Read domain property ConfigurationName from attribute
			if (!serializationContext.Result.Failed)
			{
				string configurationNameValue = reader.GetAttribute("configurationName");
				if (configurationNameValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(configurationNameValue), out value))
					{
						link.ConfigurationName = value;
					}
					else
					{
						// Report unexpected attribute value.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "configurationName", typeof(string), configurationNameValue);
					}
				}
			}
			// Read domain property Scope from attribute
			if (!serializationContext.Result.Failed)
			{
				string scopeValue = reader.GetAttribute("scope");
				if (scopeValue != null)
				{
					ReferenceScope value;
					// The scope attribute is unescaped before conversion, so escaped XML text is
					// read as its plain value.
					if (SerializationUtilities.TryGetValue<ReferenceScope>(SerializationUtilities.UnescapeXmlString(scopeValue), out value))
					{
						link.Scope = value;
					}
					else
					{
						// Report unexpected attribute value.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "scope", typeof(ReferenceScope), scopeValue);
					}
				}
			}
		}

		/// <summary>
		/// Read elements other than target role reference.
		/// </summary>
		protected virtual void ReadElements(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			// No elements other than target role reference
		}

		/// <summary>
		/// Try Create an instance of ModelElement for DomainRelationship Reference.
		/// </summary>
		/// <remarks>
		/// Current XmlReader should be positioned at Current Element Name.
		/// If successful, returns ModelElement that was created in partition provided.
		/// If unsuccessful, returns null.
		/// 
		/// This method is passed the Current Element Name and all Current Element Attributes.
		/// When this method returns, Current Reader will be at the final end element of whatever
		/// XML element was passed to this method (i.e. it will have consumed and advanced past its
		/// original input). This method should not invoke any calls to advance Current Reader
		/// (XmlReader.Read, XmlReader.Skip, etc) inside the EOF or END_ELEMENT case corresponding to the XML
		/// element start that was passed in, but should assume Current Reader is positioned at the start of some
		/// unconsumed XML content and should ensure that it returns with Current Reader positioned immediately
		/// after the end element corresponding to the same.
		/// 
		/// This method will not be called unless the Domain Xml Context is Deserializing and AheadOfTime flag is
		/// not set.
		/// </remarks>
		/// <param name="serializationContext"> Serialization Context.</param>
		/// <param name="reader"> XmlReader to read from</param>
		/// <param name="partition"> Partition to create new instance in</param>
		/// <returns> An instance of ModelElement.</returns>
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Try creating an instance of relationship link, if one or more derived classes are matched.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader at source xml tag of a relationship.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Relationship link instance or null if did not match any of derived classes.</returns>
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Get the current element name
				string currentElementName = reader.LocalName;

				// Match xml tag
				if (!derivedTypesOnly && 0 == string.Compare(currentElementName, this.XmlTagName, StringComparison.CurrentCulture))
				{
					// Create element
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Initialize cache
					if (null == this.derivedClasses)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClassInfo;
					if (this.derivedClasses.TryGetValue(currentElementName, out domainClassInfo)
						&& domainClassInfo != null)
					{
						// The cast assumes every derived serializer derives from
						// ReferenceSerializer. A serializer of any other type gives null here and
						// fails on the next line.
						ReferenceSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ReferenceSerializer;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Create an instance of ModelElement for DomainRelationship Reference
		/// </summary>
		/// <remarks>
		/// This method is a helper method if implementing TryCreateInstance. It can also be
		/// used if overriding Read to customize read semantics. This method is not
		/// directly called by the serialization framework.
		/// </remarks>
		/// <param name="serializationContext"> Serialization Context.</param>
		/// <param name="reader"> XmlReader to read from</param>
		/// <param name="partition"> Partition to create new instance in</param>
		/// <returns> An instance of ModelElement.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. The target is filled in later from the moniker
			// that ReadTargetRolePlayer reads.
			return new Reference(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(Reference.ReferenceSourceDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(Reference.ReferenceTargetDomainRoleId));
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo relationshipClassInfo = domainDataDirectory.GetDomainClass(Reference.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allRelationshipDescendants = relationshipClassInfo.AllDescendants;
			if (null != allRelationshipDescendants)
			{
				foreach (DomainClassInfo domainClassInfo in allRelationshipDescendants)
				{
					Type implementationClass = domainClassInfo.ImplementationClass;
					// Abstract descendants are skipped because they cannot be instantiated.
					// Descendants with no serializer or an empty tag are also left out, so they
					// can never match.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
						if (null != serializer)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Dictionary.Add throws if two descendants share a tag name. Tag
								// names must therefore be unique among the concrete descendants.
								this.derivedClasses.Add(xmlTagName, domainClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create an instance of Moniker for DomainClass Reference
		/// </summary>
		/// <remarks>
		/// Current XmlReader should be positioned at Current Element Name.
		/// If successful returns an instance of Moniker that will then set the ImplementationClass of the
		/// corresponding DomainClassInfo moniker role of an implied relationship.
		/// If unsuccessful, returns null. See code comments for guidance on overriding
		/// this method.
		/// 
		/// When this method returns, Current Reader will be at the final end element
		/// of the moniker instance construct (i.e. it will have consumed the moniker XML and advanced past its input).
		/// This method should not invoke any calls to advance Current Reader (XmlReader.Read, XmlReader.Skip, etc)
		/// inside the EOF or END_ELEMENT case corresponding to a moniker XML element, but should assume Current Reader
		/// is positioned at the start of the moniker XML content and should ensure that it returns with Current Reader
		/// positioned immediately after moniker construct.
		/// 
		/// This method will not be called unless the Domain Xml Context is Deserializing and AheadOfTime flag is
		/// not set.
		/// </remarks>
		/// <param name="serializationContext"> Serialization Context.</param>
		/// <param name="reader"> XmlReader to read from</param>
		/// <param name="sourceRolePlayer"> Role player for sibling Role of CustomMonikerAttribute DomainRole</param>
		/// <param name="relDomainClassId">
		/// DomainClassId of the relationship this MonikerResolver is associated with (as specified by the CustomMonikerAttribute
		/// used to declare this MonikerResolver instance).
		/// </param>
		/// <param name="partition"> Partition to create a new instance in.</param>
		/// <returns> An instance of Moniker.</returns>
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

			Moniker monikerRef = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Get the element name
				string elementName = reader.LocalName;

				// Match xml tag
				if (0 == string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture))
				{
					// Read the moniker instance
					monikerRef = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Initialize cache
					if (null == this.derivedClassMonikers)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClassInfo;
					if (this.derivedClassMonikers.TryGetValue(elementName, out domainClassInfo)
						&& domainClassInfo != null)
					{
						// Use the derived class serializer to get the moniker.
						ReferenceSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ReferenceSerializer;
						monikerRef = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}


			return monikerRef;
		}

		/// <summary>
		/// Create an instance of Moniker for DomainClass Reference
		/// </summary>
		/// <remarks>
		/// This method is a helper method if implementing TryCreateMonikerInstance. It can also be
		/// used if overriding Read to customize read semantics. This method is not directly
		/// called by the serialization framework. See code comments for guidance on overriding
		/// this method.
		/// </remarks>
		/// <param name="serializationContext"> Serialization Context.</param>
		/// <param name="reader"> XmlReader to read from</param>
		/// <param name="sourceRolePlayer"> Role player for sibling Role of CustomMonikerAttribute DomainRole</param>
		/// <param name="relDomainClassId">
		/// DomainClassId of the relationship this MonikerResolver is associated with (as specified by the CustomMonikerAttribute
		/// used to declare this MonikerResolver instance).
		/// </param>
		/// <param name="partition"> Partition to create a new instance in.</param>
		/// <returns> An instance of Moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// No default moniker instance available for this class
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the table for instances, abstract descendants are not filtered out here. Only
			// the moniker tag has to be non-empty, and duplicate tags make Add throw.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo relationshipClassInfo = domainDataDirectory.GetDomainClass(Reference.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allRelationshipDescendants = relationshipClassInfo.AllDescendants;
			if (null != allRelationshipDescendants)
			{
				foreach (DomainClassInfo domainClassInfo in allRelationshipDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
					if (null != serializer)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							this.derivedClassMonikers.Add(tagName, domainClassInfo);
						}
					}
				}
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Write moniker for reference(s) to an instance of DomainClass Reference
		/// </summary>
		/// <remarks>
		/// Monikerize the element into current XmlWriter.
		/// 
		/// Current XmlWriter should be positioned where the element's moniker construct should be written
		/// (i.e. between the parent's start and end elements). This method will add as many XML elements
		/// and/or attributes as are necessary to create the moniker for the ModelElement. This method must
		/// create well-formed XML and should assume Current Writer is positioned where moniker construct is to be written.
		/// This method should not advance the Current Writer position outside of the XML it writes.
		/// </remarks>
		/// <param name="serializationContext"> Serialization Context.</param>
		/// <param name="element"> ModelElement instance for which a moniker is required. Generally an instance of DomainClassInfo.ImplementationClass or DomainClassInfo.ImplementationClass.</param>
		/// <param name="writer"> XmlWriter to write to</param>
		/// <param name="sourceRolePlayer"> Relationship source role player. It is provided, since it is easier to compute the moniker if the source role player has already been computed.</param>
		/// <param name="relSerializer"> The DomainRelationshipXmlSerializer used to serialize the element.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// A Reference link cannot itself be the target of a moniker. Asking for one only
			// reports a serialization message and writes nothing.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Reference");
		}

		/// <summary>
		/// Write an instance of DomainClass Reference for a given element into XmlWriter.
		/// </summary>
		/// <remarks>
		/// This method will not be called unless the Domain Xml Context is Serializing and not
		/// AheadOfTime.
		/// </remarks>
		/// <param name="serializationContext"> Serialization Context.</param>
		/// <param name="element"> ModelElement instance that is being serialized. Generally an instance of DomainClassInfo.ImplementationClass or DomainClassInfo.ImplementationClass.</param>
		/// <param name="writer"> XmlWriter to write to</param>
		/// <param name="rootElementSettings"> Any Settings to apply while writing the Root Element</param>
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

			if (rootElementSettings != null
				&& !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// A namespace is applied only when the root settings carry a non-empty target
				// namespace. Otherwise the element is written without one.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Write version information
			if (rootElementSettings != null &&
				rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write properties
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// The code assumes element is a Reference with a target set. Any other type, or a link
			// with no target, fails at the property access below.
			Reference link = element as Reference;
			ModelElement referenceTarget = link.ReferenceTarget;
			DomainClassXmlSerializer referenceTargetSerializer = serializationContext.Directory.GetSerializer(referenceTarget.GetDomainClass().Id);
			// The target is written as a moniker by the target's own serializer, not as a nested
			// element. The source is passed so the moniker can be computed relative to it. Read
			// expects this moniker as the first child when it loads the link.
			referenceTargetSerializer.WriteMoniker(serializationContext, referenceTarget, writer, link.ReferenceSource, this);

			// Write elements other than target role reference.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Write element properties as attributes.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(
			SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Reference link = element as Reference;
			// Serialize domain property ConfigurationName into attribute
			if (!serializationContext.Result.Failed)
			{
				string configurationNameValue = link.ConfigurationName;
				if (!serializationContext.Result.Failed &&
					null != configurationNameValue)
				{
					// The attribute is left out when it holds the default "*", which keeps the
					// file short. It is written anyway when the context asks for optional
					// properties with default values. A null configuration name is never written.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
						0 != string.CompareOrdinal(configurationNameValue, "*"))
					{
						writer.WriteAttributeString("configurationName", configurationNameValue);
					}
				}
			}
			// Serialize domain property Scope into attribute
			if (!serializationContext.Result.Failed)
			{
				ReferenceScope scopeValue = link.Scope;
				string stringValue = SerializationUtilities.GetString<ReferenceScope>(serializationContext, scopeValue);
				if (!serializationContext.Result.Failed)
				{
					// Scope is compared as its string form against the default "Compilation". So a
					// scope at the default is omitted from the XML unless the context asks for
					// default values to be written.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
						0 != string.CompareOrdinal(stringValue, "Compilation"))
					{
						writer.WriteAttributeString("scope", stringValue);
					}
				}
			}

		}

		/// <summary>
		/// Write elements other than target role reference.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// No elements other than target role reference
		}

		/// <summary>
		/// Calculate qualified name of the element, for robust reference serialization.
		/// </summary>
		/// <param name="directory">Serialization Context Directory.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <returns>Qualified name.</returns>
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
			Reference link = element as Reference;
			ModelElement sourceRolePlayer = link.ReferenceSource;
			// The qualified name of a link is the qualified name of its source. A link with no
			// source gets an empty name.
			if (null != sourceRolePlayer)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Get uniquely identifiable moniker for the object being serialized.
		/// </summary>
		/// <param name="directory">Serialization Context Directory</param>
		/// <param name="element">Object being serialized.</param>
		/// <returns>Qualifying Moniker.</returns>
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
			Reference link = element as Reference;
			ModelElement sourceRolePlayer = link.ReferenceSource;
			// The qualifier is taken from the source, so links sharing a source share a qualifier.
			// A link with no source gets an empty qualifier.
			if (null != sourceRolePlayer)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return string.Empty;
		}


		/// <summary>
		/// Get a moniker for a fully-qualified or relative moniker string.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="sourceElement">A source element.</param>
		/// <param name="domainClassId">The domain class id.</param>
		/// <param name="monikerString">Moniker string (Fully-qualified or relative).</param>
		/// <param name="store">Current store.</param>
		/// <returns>Moniker.</returns>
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

			// An empty moniker string is rejected here as well as a null one, because it would
			// form neither a fully qualified key nor a usable relative key.
			if (String.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}

			if (store == null)
			{
				throw new ArgumentNullException("store");
			}

			MonikerKey monikerKey;
			// Check fully-qualified
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				monikerKey = new MonikerKey(monikerString, Reference.DomainClassId, domainClassId, store);
			}
			else
			{
				// Relative moniker should be resolved relative to the element's qualifier
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// A relative moniker string is turned back into a full key by prefixing the source
				// element's qualifier and a slash. For example, qualifier "lib" and moniker "core"
				// give the key "lib/core", which is the reverse of the shortening done in
				// SerializeReference.
				monikerKey = new MonikerKey(string.Format(System.Globalization.CultureInfo.CurrentCulture, @"{0}/{1}", qualifier, monikerString), Reference.DomainClassId, domainClassId, store);
			}
			return new Moniker(monikerKey, store);
		}

		/// <summary>
		/// Get the serialized form of a reference (a string that is serialized in place of instance references).
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="sourceElement">The source element that contains the target reference.</param>
		/// <param name="targetElement">The element that is being serialized.</param>
		/// <returns><see cref="String"/> that will serialized into the source element's xml instance in place of the target element.</returns>
		/// <remarks>Behavior of this method depends on the DomainClassXmlSerializerBehavior.SerializesId property.</remarks>
		/// <seealso cref="DomainClassXmlSerializerBehavior.SerializesId"/>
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

			// Get an element's serialized/qualified name
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string serializedReference = serializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, targetElement);

			// if target is not in the source's qualified parent, then we need the full qualifier.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (0 == string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture))
				{
					// When the target shares the source's qualifier, the reference is written
					// relative by dropping the qualifier and the separator after it. For example,
					// a qualified name "lib/core" with qualifier "lib" becomes "core". The
					// shortened form is kept only if it no longer looks fully qualified, so
					// reading it back cannot mistake it for an absolute moniker.
					string monikerString = serializedReference.Remove(0, (targetQualifier.Length + 1));
					if (!SimpleMonikerResolver.IsFullyQualified(monikerString))
					{
						serializedReference = monikerString;
					}
				}
			}
			return serializedReference;
		}

		/// <summary>
		/// Do the elements that this serializer serializes, serialize their ids?
		/// </summary>
		public override bool SerializesId { get { return false; } }

		/// <summary>
		/// When serializing/deserializing references from one element to another,
		/// does the serializer use the full form? (As opposed to a relative form.)
		/// </summary>
		public override bool UsesFullForm { get { return true; } }


		#endregion
	}
}
