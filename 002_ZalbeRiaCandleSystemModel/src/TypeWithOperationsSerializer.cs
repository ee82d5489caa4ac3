namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Globalization;
	using System.IO;
	using System.Security;
	using System.Security.Permissions;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
	using Microsoft.VisualStudio.Modeling.Validation;
	
	#region TypeWithOperationsSerializer class
	/// <summary>
	/// Serializer TypeWithOperationsSerializer for DomainClass TypeWithOperations.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class TypeWithOperationsSerializer : CandleElementSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// Constructor. 
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification="Performance tuning deferred until later.")]
		public TypeWithOperationsSerializer()
			: base()
		{
		}
		#endregion
		#region XML-related overrides
		/// <summary>
		/// The XML tag name for this domain class. See <see cref="IDomainXmlSerializer.XmlTagName"/> for details.
		/// </summary>
		public override string XmlTagName
		{
			// Empty on purpose: the lookup tables drop empty tag names, so only descendants whose
			// serializers return a tag are ever matched.
			[DebuggerStepThrough]
			get
			{
				// Derived serializers supply the real tag. With this value nothing is registered
				// under this class itself.
				return string.Empty;
			}
		}
		/// <summary>
		/// The XML tag name for monikers of this domain class. See <see cref="IDomainXmlSerializer.MonikerTagName"/> for details.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Derived serializers supply the moniker tag. An empty value keeps an entry out of
				// the moniker lookup table.
				return string.Empty;
			}
		}
		/// <summary>
		/// The XML attribute name for the ID attribute of moniker of this domain class. See <see cref="IDomainXmlSerializer.MonikerAttributeName"/> for details.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// This name is passed to GetAttribute in CreateMonikerInstance, so derived
				// serializers have to supply a real attribute name for monikers to resolve.
				return string.Empty;
			}
		}
		/// <summary>
		/// Read this element from provided XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being read.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the opening tag of the element for read.</param>
		/// <remarks>Never called because this class overrides TryCreateInstance, and serializes all properties as attributes, and 
		/// serializes all owned-property relationships as child elements.</remarks>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Reading goes through the serializer of the concrete class, which TryCreateInstance
			// finds by XML tag, so this base entry point is never used.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Deserialize all properties not serialized by ReadElements. Override to add support for attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instance being deserialized. </param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the opening tag of the element for deserialization.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base attributes are read first. A failure there stops this class from reading its
			// own attribute.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			TypeWithOperations typeWithOperations = element as TypeWithOperations;
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute leaves CustomAttributes at its current value. The writer
				// leaves the attribute out when the value is null or empty.
				string customAttributesString = reader.GetAttribute("customAttributes");
				if (customAttributesString != null)
				{
					string customAttributes;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(customAttributesString), out customAttributes))
					{
						typeWithOperations.CustomAttributes = customAttributes;
					}
					else
		  			{
			 			// A value that cannot be converted is reported and ignored. It does not
			 			// fail the whole load.
			 			CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "customAttributes", typeof(string), customAttributesString);
			 		}
				}
			}
		}
		/// <summary>
		/// Deserialize owned-property relationships as child elements. Override to add non-owned-property relationships as child
		/// elements and owned role properties as child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being read.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the opening tag of the element for deserialization. Note
		/// that <see cref="XmlReader.IsEmptyElement"/> can be examined to determine if the element has any child elements.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class reads its own child elements first, so the reader is left on the next
			// sibling for this class to handle.
			base.ReadElements(serializationContext, element, reader);
			TypeWithOperations typeWithOperations = element as TypeWithOperations;
			// This step runs only when the reader stands on an element. An end tag or end of file
			// means there are no more children.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, typeWithOperations, reader);
			}
		}
		/// <summary>
		/// Deserialize all child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being read.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the opening tag of the element for deserialization. Note
		/// that <see cref="XmlReader.IsEmptyElement"/> can be examined to determine if the element has any child elements.</param>
		private static void ReadChildElements(SerializationContext serializationContext, TypeWithOperations element, XmlReader reader)
		{
			// Wrapper elements may come in any order and may repeat. The first unknown tag ends
			// the loop and is left unread for the caller.
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch(reader.LocalName)
				{
					case "operations":
					{
						// An empty wrapper such as <operations/> has no child to step into, so it
						// is only skipped.
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadTypeWithOperationsHasOperationsInstances(serializationContext, element, reader);
							// This moves past the closing tag of the wrapper once its items have
							// been read.
							SerializationUtilities.Skip(reader);
						}
						break;
					}
					case "servicesUsed":
					{
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadClassUsesOperationsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					}
					default:
					{
						return;
					}
				}
			}
		}
		/// <summary>
		/// Iterator which deserializes instances of TypeWithOperationsHasOperations relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">TypeWithOperations instance to deserialize links onto.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the first item to deserialize.</param>
		private static void ReadTypeWithOperationsHasOperationsInstances(SerializationContext serializationContext, TypeWithOperations element, XmlReader reader)
		{
			// Each item is either the short form, which is a bare Operation element, or the full
			// form, which is a link element. The short form is tried first.
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(Operation.DomainClassId);
				Operation toCreate = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Operation;
				if (toCreate != null)
				{
					// Adding to Operations creates the link. The Operation is then read by the
					// serializer of its concrete class, because it may be a subtype.
					element.Operations.Add(toCreate);
					DomainClassXmlSerializer toCreateSerializer = serializationContext.Directory.GetSerializer(toCreate.GetDomainClass().Id);
					toCreateSerializer.Read(serializationContext, toCreate, reader);
				}
				else
				{
					Type relType = typeof(TypeWithOperationsHasOperations);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(TypeWithOperationsHasOperations.DomainClassId) as DomainRelationshipXmlSerializer;
					TypeWithOperationsHasOperations link = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as TypeWithOperationsHasOperations;
					if (link != null)
					{
						// A link of exactly this type should have been written in the short form.
						// The file is still accepted, and a warning is recorded.
						if (link.GetType() == relType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(TypeWithOperationsHasOperations));
						}
						// The parent role is set before the link's own content is read, so the
						// link is attached to this element.
						DomainRoleInfo.SetRolePlayer(link, TypeWithOperationsHasOperations.ParentDomainRoleId, element);
						DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						linkSerializer.Read(serializationContext, link, reader);
					}
					else
					{
						// An element that is neither an Operation nor a link is skipped, so the
						// loop can go on with the next sibling.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Iterator which deserializes instances of ClassUsesOperations relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">TypeWithOperations instance to deserialize source role link onto.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the first item to deserialize.</param>
		private static void ReadClassUsesOperationsInstances(SerializationContext serializationContext, TypeWithOperations element, XmlReader reader)
		{
			// Service-use links are expected in the full form, as link elements. A bare moniker is
			// also accepted as a fallback.
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ClassUsesOperations.DomainClassId);
				ClassUsesOperations link = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassUsesOperations;
				if (link != null)
				{
					// The source role is this element. The target is resolved by the link
					// serializer while it reads.
					DomainRoleInfo.SetRolePlayer(link, ClassUsesOperations.SourceDomainRoleId, element);
					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
					linkSerializer.Read(serializationContext, link, reader);
				}
				else
				{
					DomainClassXmlSerializer targetRoleSerializer = serializationContext.Directory.GetSerializer(NamedElement.DomainClassId);
					// The fallback is a moniker for a NamedElement. It is resolved later by
					// identifier.
					Moniker target = targetRoleSerializer.TryCreateMonikerInstance(serializationContext, reader, element, ClassUsesOperations.DomainClassId, element.Partition); 
					if (target != null)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(ClassUsesOperations));
						// For the fallback, the link is created directly from the two role
						// players. It has no content of its own to read.
						new ClassUsesOperations(element.Partition, new RoleAssignment[] { new RoleAssignment(ClassUsesOperations.SourceDomainRoleId, element), new RoleAssignment(ClassUsesOperations.TargetServiceDomainRoleId, target) });
						// A moniker element carries only a reference, so its whole subtree is
						// skipped.
						SerializationUtilities.Skip(reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Create the model element instance for specified XML element. Override to handle subclassing.
		/// </summary>
		/// <remarks>
		/// Implementers can return null to indicate the model element instance should not be created based on certain conditions.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the opening tag of the domain class instance.</param>
		/// <param name="partition">Partition where the new element instance should be created.</param>
		/// <returns>ModelElement instance or null.</returns>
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
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// The table is built once per serializer instance, on first use. Later changes to
				// the domain model are not picked up.
				if (derivedClasses == null)
				{
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				DomainClassInfo ownerDomainClass = null;
				// A tag that is not in the table gives null. The caller then tries other
				// interpretations or skips the element.
				if ((derivedClasses.TryGetValue(tag, out ownerDomainClass)) && (ownerDomainClass != null))
				{
					// Creation is delegated to the serializer of the concrete descendant. This
					// assumes that every descendant serializer derives from this class.
					TypeWithOperationsSerializer ownerSerializer = serializationContext.Directory.GetSerializer(ownerDomainClass.Id)
						 as TypeWithOperationsSerializer;
					element = ownerSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return element;
		}
		/// <summary>
		/// Helper method to support TryCreateInstance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">TypeWithOperations.</param>
		/// <param name="partition">Partition into which the new element would be added.</param>
		/// <returns>ModelElement instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instances are created only through the serializers of derived classes.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Construct the mapping from XML tag name to domain class for TypeWithOperations and all of its descendants.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tag lookup uses the current culture and is case-sensitive.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(TypeWithOperations.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedInfo = thisClass.AllDescendants;
			if (allDerivedInfo != null)
			{
				foreach (DomainClassInfo classInfo in allDerivedInfo)
				{
    				Type type = classInfo.ImplementationClass;
    				// Abstract classes cannot be created, so they are left out. The moniker table
    				// below does not filter them.
    				if (!type.IsAbstract)
					{
					    DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					    if (derivedSerializer != null)
					    {
						    string typeName = derivedSerializer.XmlTagName;
						    if (!string.IsNullOrEmpty(typeName))
						    {
							    // Add throws if two descendants use the same tag name.
							    derivedClasses.Add(typeName, classInfo);
						    }
					    }
					}
				}
			}
		}
		#endregion
		#region Monikers
		/// <summary>
		/// Create the moniker instance for specified XML element. Override to handle subclassing.
		/// </summary>
		/// <remarks>
		/// Implementers can return null to indicate the moniker instance should not be created based on certain conditions.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned at the opening tag of the domain class instance.</param>
		/// <param name="sourceRolePlayer">Element which for relationships, is moniker's owner, or nested child; for non-relationship references, is the other end of the relationship.</param>
		/// <param name="relDomainClassId">Relationship ID if moniker is for a source or target reference.</param>
		/// <param name="partition">Partition being deserialized into.</param>
		/// <returns>Moniker instance.</returns>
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
				string tag = reader.LocalName;
				if (derivedClassMonikers == null)
				{
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				DomainClassInfo ownerDomainClass = null;
				// Unlike derivedClasses, this field is checked for null again before the lookup.
				if ((derivedClassMonikers != null) && (derivedClassMonikers.TryGetValue(tag, out ownerDomainClass)) && (ownerDomainClass != null))
				{
					TypeWithOperationsSerializer ownerSerializer = serializationContext.Directory.GetSerializer(ownerDomainClass.Id) as TypeWithOperationsSerializer;
					moniker = ownerSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}
		/// <summary>
		/// Helper method to support TryCreateMonikerInstance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">TypeWithOperations Moniker.</param>
		/// <param name="sourceRolePlayer">Element which for relationships, is moniker's owner, or nested child; for non-relationship references, is the other end of the relationship.</param>
		/// <param name="relDomainClassId">Relationship ID if moniker is for a source or target reference.</param>
		/// <param name="partition">Partition being deserialized into.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute gives null here, which is reported as a missing moniker. No
			// moniker is created.
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (monikerString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// The moniker must be a Guid. It is normalized to the "D" form, 32 hex digits in
				// groups 8-4-4-4-12 with hyphens and no braces, so that keys match what
				// CalculateQualifiedName produces, whatever formatting the file used.
				Guid id = new Guid(monikerString);
				monikerString = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the id, the relationship and this domain class. The reference
				// is resolved later against elements in the store.
				Moniker result = new Moniker(new MonikerKey(monikerString, relDomainClassId, TypeWithOperations.DomainClassId, partition.Store), partition.Store);
				// The file location, line and column are kept so that a reference that cannot be
				// resolved can be reported at its place in the file.
				result.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					result.Line = lineInfo.LineNumber;
					result.Column = lineInfo.LinePosition;
				}
				return result;
			}
			catch (FormatException)
			{
				// A malformed Guid is reported and gives null, so the caller skips the element.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}
		/// <summary>
		/// Construct the mapping from XML tag name to domain class for moniker of TypeWithOperations and all of its descendants.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(TypeWithOperations.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedInfo = thisClass.AllDescendants;
			if (allDerivedInfo != null)
			{
				foreach (DomainClassInfo classInfo in allDerivedInfo)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					if (derivedSerializer != null)
					{
						string typeName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(typeName))
						{
							derivedClassMonikers.Add(typeName, classInfo);
						}
					}
				}
			}
		}
		/// <summary>
		/// Write a moniker reference to this element from provided XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being written.</param>
		/// <param name="writer"><see cref="XmlWriter" />.</param>
		/// <param name="sourceRolePlayer">Element which for relationships, is moniker's owner, or nested child; for non-relationship references, is the other end of the relationship.</param>
		/// <param name="relSerializer">Relationship class which elements are being monikerized.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// References to this class cannot be written as monikers. An error is recorded and
			// nothing is written.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "TypeWithOperations");
		}
		#endregion
		#region Serialization methods
		/// <summary>
		/// Write this element to provided XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being written.</param>
		/// <param name="writer"><see cref="XmlWriter" /> positioned to write the element.</param>
		/// <param name="rootElementSettings">If the current element being written out is a root element, settings relevant to the XML file will be passed in this parameter. Those settings should be stored in the new XML file. Otherwise, this parameter is null.</param>
		/// <remarks>Never called because this class overrides TryCreateInstance, and serializes all properties as attributes, and 
		/// serializes all owned-property relationships as child elements.</remarks>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing is done by the serializer of the concrete class, in the same way as reading.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Serialize all properties not serialized by WriteElements. Override to add support for attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instance being serialized. </param>
		/// <param name="writer"><see cref="XmlWriter" /> positioned to write the element.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			TypeWithOperations typeWithOperations = element as TypeWithOperations;
			if (!serializationContext.Result.Failed)
			{
				string customAttributes = typeWithOperations.CustomAttributes;
				// A null or empty value is left out of the output. On reading, the property keeps
				// its existing value.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(customAttributes))
				{
					writer.WriteAttributeString("customAttributes", customAttributes);
				}
			}
		}
		/// <summary>
		/// Serialize owned-property relationships as child elements. Override to add non-owned-property relationships as child
		/// elements and owned role properties as child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being written.</param>
		/// <param name="writer"><see cref="XmlWriter" /> positioned to write the element.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			TypeWithOperations typeWithOperations = element as TypeWithOperations;
			if (!serializationContext.Result.Failed)
			{
				// Child elements are written after the base class's children. The reader expects
				// the same order.
				WriteChildElements(serializationContext, typeWithOperations, writer);
			}
		}
		/// <summary>
		/// Write all child elements of the given element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being written.</param>
		/// <param name="writer"><see cref="XmlWriter" /> positioned to write the element.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		private static void WriteChildElements(SerializationContext serializationContext, TypeWithOperations element, XmlWriter writer)
		{
			#region TypeWithOperationsHasOperations
			ReadOnlyCollection<TypeWithOperationsHasOperations> children1 = TypeWithOperationsHasOperations.GetLinksToOperations(element);
			// The wrapper is written only when there are links, so a file may have no <operations>
			// element at all. The reader accepts this.
			if (!serializationContext.Result.Failed && (children1.Count > 0))
			{
				writer.WriteStartElement("operations");
				Type relType = typeof(TypeWithOperationsHasOperations);
				foreach (TypeWithOperationsHasOperations childElement in children1)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// A link of a derived type is written in the full form to keep its own data. A
					// link of exactly this type is written in the short form, as the Operation
					// alone. This matches the two cases in the reader.
					if (childElement.GetType() != relType)
					{
						DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(childElement.GetDomainClass().Id);
						relSerializer.Write(serializationContext, childElement, writer);
					}
					else
					{
						ModelElement otherEnd = childElement.Operation;
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(otherEnd.GetDomainClass().Id);
						childSerializer.Write(serializationContext, otherEnd, writer);
					}
				}
				writer.WriteEndElement();  // operations
			}
			#endregion TypeWithOperationsHasOperations
			#region ClassUsesOperations
			ReadOnlyCollection<ClassUsesOperations> children2 = ClassUsesOperations.GetLinksToServicesUsed(element);
			// Service-use links are always written in the full form. This is the form the reader
			// expects first.
			if (!serializationContext.Result.Failed && (children2.Count > 0))
			{
				writer.WriteStartElement("servicesUsed");
				foreach (ClassUsesOperations childElement in children2)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(childElement.GetDomainClass().Id);
					relSerializer.Write(serializationContext, childElement, writer);
				}
				writer.WriteEndElement();  // servicesUsed
			}
			#endregion ClassUsesOperations
		}
		/// <summary>
		/// Companion to GetMonikerQualifier that returns the named element's qualified name.
		/// Useful for T4 templates that want to retrieve the qualified name without requiring
		/// an actual model element. For example, if this method returns qualified named 'Foo.Bar',
		/// that means that this element will be serialized with a moniker in the model file that
		/// looks like 'Foo.Bar@Namespace'. T4 templates can then output the string 'Foo.Bar' and have
		/// it assume the serializer format to translate it into the string 'Foo.Bar@Namespace'.
		/// </summary>
		/// <param name="directory">Domain Xml Directory.</param>
		/// <param name="element">Named element</param>
		/// <returns>string</returns>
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
			TypeWithOperations namedElement = element as TypeWithOperations;
			// The qualified name is the element Id in "D" form, the same form
			// CreateMonikerInstance builds keys from.
			string qualifiedName = namedElement.Id.ToString("D", CultureInfo.CurrentCulture);
			return qualifiedName;
		}
		/// <summary>
		/// Returns a string which can be appended to a moniker value that represents a reference to this element.
		/// </summary>
		/// <param name="directory">Domain Xml Directory.</param>
		/// <param name="element">Element being monikerized.</param>
		/// <returns>String or null if element doesn't have a qualified name.</returns>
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
			// The qualifier is empty, so a moniker to this element is just its id, with nothing
			// appended.
			return string.Empty;
		}
		#endregion
	}
	#endregion
}
