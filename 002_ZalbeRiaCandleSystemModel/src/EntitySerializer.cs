using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// An Xml serialization handler for Entity
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class EntitySerializer : DataTypeSerializer
	{
		#region Instance Fields

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion Instance Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EntitySerializer"/> class.
		/// </summary>
		public EntitySerializer()
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the Xml tag name used to serialize Entity
		/// </summary>
		/// <value>The name of the Xml tag.</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "entity";
			}
		}

		/// <summary>
		/// Gets the Xml tag name used to serialize Entity monikers
		/// </summary>
		/// <value>The name of the Xml tag.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "entityMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the Xml attribute used to serialize Entity monikers
		/// </summary>
		/// <value>The name of the Xml attribute to serialize the moniker.</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion Properties

		#region Read Methods

		/// <summary>
		/// Read the entity from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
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
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// ReadElements returns when it reaches a tag it does not handle. That tag is
					// reported as unexpected and skipped, and the loop tries again, so unknown
					// children do not end the read. Known wrapper tags may appear in any order and
					// may repeat.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs on success and on failure alike. It moves the reader past the end tag, or
			// past a self-closing tag, so the caller's loop continues at the next sibling. If the
			// reader is left on this element, the parent re-reads it or stops.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the properties from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Model element to serialize into.</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
		/// <remarks>
		/// 	This overriden method calls base class method, which ignores unexpected
		/// 	attributes. Because the domain model is down level compatible, unexpected
		/// 	attributes are simply ignored.
		/// </remarks>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Entity targetElement = element as Entity;
			if (!serializationContext.Result.Failed)
			{
				string value = reader.GetAttribute("baseType");
				if (value != null)
				{
					string tempvalue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tempvalue))
					{
						targetElement.BaseType = tempvalue;
					} else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "baseType", typeof(string), value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = reader.GetAttribute("isAbstract");
				if (value != null)
				{
					bool tempvalue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tempvalue))
					{
						targetElement.IsAbstract = tempvalue;
					} else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isAbstract", typeof(bool), value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = reader.GetAttribute("customAttributes");
				if (value != null)
				{
					string tempvalue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tempvalue))
					{
						targetElement.CustomAttributes = tempvalue;
					} else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "customAttributes", typeof(string), value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = reader.GetAttribute("tableName");
				if (value != null)
				{
					string tempvalue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tempvalue))
					{
						targetElement.TableName = tempvalue;
					} else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "tableName", typeof(string), value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = reader.GetAttribute("tableOwner");
				if (value != null)
				{
					string tempvalue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tempvalue))
					{
						targetElement.TableOwner = tempvalue;
					} else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "tableOwner", typeof(string), value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = reader.GetAttribute("databaseType");
				if (value != null)
				{
					DatabaseType tempvalue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out tempvalue))
					{
						targetElement.DatabaseType = tempvalue;
					} else {
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "databaseType", typeof(DatabaseType), value);
					}
				}
			}
		}

		/// <summary>
		/// Reads the elements from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Model element to serialize into.</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
		/// <remarks>
		/// 	This overriden method calls base class method, which ignores unexpected
		/// 	elements. Because the domain model is down level compatible, unexpected
		/// 	elements are simply ignored.
		/// </remarks>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			Entity targetElement = element as Entity;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, targetElement, reader);
			}
		}

		/// <summary>
		/// Reads the child elements of the selected element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Model element to serialize into.</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
		private static void ReadChildElements(SerializationContext serializationContext, Entity element, XmlReader reader)
		{
			// Each case consumes its whole wrapper element, including an empty one, before it
			// continues. Every pass therefore advances the reader, and the loop cannot spin on the
			// same node.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
				case "targets":
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
						continue;
					}
					SerializationUtilities.SkipToFirstChild(reader);
					ReadAssociationInstances(serializationContext, element, reader);
					// Moves past the wrapper's end tag after the instance reader stops at the
					// first non-element node inside it.
					SerializationUtilities.Skip(reader);
					continue;
				case "properties":
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
						continue;
					}
					SerializationUtilities.SkipToFirstChild(reader);
					ReadEntityHasPropertiesInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
					continue;
				case "entityHasSubClasses":
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
						continue;
					}
					SerializationUtilities.SkipToFirstChild(reader);
					ReadEntityHasSubClassesInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
					continue;
				case "subClasses":
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
						continue;
					}
					SerializationUtilities.SkipToFirstChild(reader);
					ReadGeneralizationInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
					continue;
				// Returning leaves the reader on the unrecognised element. Read then reports it
				// and skips it. Skipping it here would hide it from that report.
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Read Association instances. Upon entry reader points at the first Association element child of named
		/// element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Entity to deserialize into</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
		private static void ReadAssociationInstances(SerializationContext serializationContext, Entity element, XmlReader reader)
		{
			// The preferred form here is the full relationship element, which is tried first. A
			// bare moniker is still accepted, but it is reported as "expecting full form".
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Association.DomainClassId);
				// The relationship serializer is looked up by its own class Id. TryCreateInstance
				// can then return an Association subclass, and its specific serializer (line 321)
				// reads the rest of that element.
				Association theAssociation = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Association;
				if (theAssociation != null)
				{
					// Only the source role is set here. The target is expected to be filled in by
					// the relationship's own Read from the content of the element.
					DomainRoleInfo.SetRolePlayer(theAssociation, Association.SourceDomainRoleId, element);
					DomainClassXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(theAssociation.GetDomainClass().Id);
					relationshipSerializer.Read(serializationContext, theAssociation, reader);
					continue;
				}
				DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(Entity.DomainClassId);
				Moniker theMoniker = monikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Association.DomainClassId, element.Partition);
				if (theMoniker != null)
				{
					CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Association));
					// The target is bound to an unresolved moniker, which is matched against an
					// Entity Id later. A moniker that never resolves leaves this link dangling
					// until that step reports it.
					new Association(element.Partition, new RoleAssignment(Association.SourceDomainRoleId, element), new RoleAssignment(Association.TargetDomainRoleId, theMoniker));
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// An element that is neither form is skipped silently, so one bad child does
					// not stop the remaining siblings from loading.
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Read EntityHasProperties instances. Upon entry reader points at the first EntityHasProperties element child of named
		/// element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Entity to deserialize into</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
		private static void ReadEntityHasPropertiesInstances(SerializationContext serializationContext, Entity element, XmlReader reader)
		{
			// Properties are normally stored in short form, as the Property element itself, so
			// that form is tried first. The full relationship form is the fallback.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Property.DomainClassId);
				Property newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Property;
				if (newElement != null)
				{
					// Adding to Properties creates the EntityHasProperties link implicitly. That
					// is why the short form needs no relationship element.
					element.Properties.Add(newElement);
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					elementSerializer.Read(serializationContext, newElement, reader);
					continue;
				}
				Type expectedType = typeof(EntityHasProperties);
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(EntityHasProperties.DomainClassId) as DomainRelationshipXmlSerializer;
				EntityHasProperties newRelationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as EntityHasProperties;
				if (newRelationship != null)
				{
					// Only the exact EntityHasProperties type is flagged. Subclasses of the link
					// carry their own data and are always written in full form (see line 906), so
					// they are legitimate here.
					if (newRelationship.GetType() == expectedType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(EntityHasProperties));
					}
					DomainRoleInfo.SetRolePlayer(newRelationship, EntityHasProperties.ParentDomainRoleId, element);
					DomainClassXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(newRelationship.GetDomainClass().Id);
					relationshipSerializer.Read(serializationContext, newRelationship, reader);
				}
				else
				{
					// Skipping unknown children keeps loading the remaining properties instead of
					// aborting.
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Read EntityHasSubClasses instances. Upon entry reader points at the first EntityHasSubClasses element child of named
		/// element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Entity to deserialize into</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
		private static void ReadEntityHasSubClassesInstances(SerializationContext serializationContext, Entity element, XmlReader reader)
		{
			// Full relationship elements are preferred. Monikers are accepted with a "expecting
			// full form" message, in the same way as for targets.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(EntityHasSubClasses.DomainClassId);
				EntityHasSubClasses theEntityHasSubClasses = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as EntityHasSubClasses;
				if (theEntityHasSubClasses != null)
				{
					DomainRoleInfo.SetRolePlayer(theEntityHasSubClasses, EntityHasSubClasses.SuperClassDomainRoleId, element);
					DomainClassXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(theEntityHasSubClasses.GetDomainClass().Id);
					relationshipSerializer.Read(serializationContext, theEntityHasSubClasses, reader);
					continue;
				}
				DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(Entity.DomainClassId);
				Moniker theMoniker = monikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, EntityHasSubClasses.DomainClassId, element.Partition);
				if (theMoniker != null)
				{
					CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(EntityHasSubClasses));
					new EntityHasSubClasses(element.Partition, new RoleAssignment(EntityHasSubClasses.SuperClassDomainRoleId, element), new RoleAssignment(EntityHasSubClasses.SubClassDomainRoleId, theMoniker));
					SerializationUtilities.Skip(reader);
				}
				else
				{
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Read Generalization instances. Upon entry reader points at the first Generalization element child of named
		/// element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Entity to deserialize into</param>
		/// <param name="reader">An XmlReader containing the instance data.</param>
		private static void ReadGeneralizationInstances(SerializationContext serializationContext, Entity element, XmlReader reader)
		{
			// Subclass links are normally written as bare entity monikers (line 962), so the
			// moniker form is tried first. A full Generalization element is the fallback.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(Entity.DomainClassId);
				Moniker theMoniker = monikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Generalization.DomainClassId, element.Partition);
				if (theMoniker != null)
				{
					// The subclass end is an unresolved moniker, which is resolved against Entity
					// Ids after the whole file has been read.
					new Generalization(element.Partition, new RoleAssignment(Generalization.SuperClassDomainRoleId, element), new RoleAssignment(Generalization.SubClassDomainRoleId, theMoniker));
					SerializationUtilities.Skip(reader);
					continue;
				}
				Type expectedType = typeof(Generalization);
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Generalization.DomainClassId) as DomainRelationshipXmlSerializer;
				Generalization newRelationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Generalization;
				if (newRelationship != null)
				{
					// A plain Generalization in full form is accepted but flagged, because the
					// writer only uses full form for Generalization subclasses.
					if (newRelationship.GetType() == expectedType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(Generalization));
					}
					DomainRoleInfo.SetRolePlayer(newRelationship, Generalization.SuperClassDomainRoleId, element);
					DomainClassXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(newRelationship.GetDomainClass().Id);
					relationshipSerializer.Read(serializationContext, newRelationship, reader);
				}
				else
				{
					SerializationUtilities.Skip(reader);
				}
			}
		}

		#endregion Read Methods

		#region Create Methods

		/// <summary>
		/// Tries to create an Entity from the Xml in the reader
		/// </summary>
		/// <param name="serializationContext">Serialization context for logging messages.</param>
		/// <param name="reader">Reader containing the Xml.</param>
		/// <param name="partition">Partition to which the new element should be added</param>
		/// <returns>The new element, or null if the type is not known</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Only an exact "entity" tag creates an Entity directly. Any other tag is looked
				// up among registered subclasses, so a tag that matches nothing yields null and
				// the caller tries other forms.
				if (string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on first use and cached for the lifetime of this
					// serializer instance. Subclasses registered after that are not picked up.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo classInfo = null;
					if (this.derivedClasses.TryGetValue(localName, out classInfo) && classInfo != null)
					{
						EntitySerializer newSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as EntitySerializer;
						// Creation is delegated to the subclass's serializer so that the concrete
						// subclass is instantiated rather than a plain Entity.
						element = newSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates a new Entity
		/// </summary>
		/// <param name="serializationContext">Serialization context for logging messages.</param>
		/// <param name="reader">Reader containing the Xml.</param>
		/// <param name="partition">Partition to which the new element should be added</param>
		/// <returns>The new element</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid guid;
				// A missing Id is not fatal. A fresh Guid is generated and a message is logged,
				// but any moniker elsewhere that pointed at the old identity cannot resolve to
				// this element.
				if (idString == null)
				{
					guid = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					// Guid parsing accepts several layouts, for example braced or hyphenated. Bad
					// text throws FormatException or OverflowException, which are caught below and
					// turned into a logged message and a null result.
					guid = new Guid(idString);
				}
				return new Entity(partition,new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			// Null tells the calling reader that nothing was created, and it skips the element.
			return null;
		}

		/// <summary>
		/// Lazily constructs a cache of the available sub-types of Entity
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are compared with the current culture, the same comparison TryCreateInstance
			// uses against XmlTagName. Two subclasses whose serializers report the same tag make
			// Add throw.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Entity.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = domainClass.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassInfos)
				{
					// Don't lookup abstract implementation classes
					System.Type implementationClass = derivedClass.ImplementationClass;
					// Abstract implementation classes cannot be instantiated, so they are left out
					// of the creation table. The moniker table (line 673) still includes them,
					// because a reference can name any descendant.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer newSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (newSerializer != null)
						{
							string tagName = newSerializer.XmlTagName;
							// Subclasses with no tag are left out, since a null or empty key could
							// never match reader.LocalName.
							if (!string.IsNullOrEmpty(tagName))
							{
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to create an moniker for Entity from the Xml in the reader
		/// </summary>
		/// <param name="serializationContext">Serialization context for logging messages.</param>
		/// <param name="reader">Reader containing the Xml.</param>
		/// <param name="sourceRolePlayer">Model element at the source end of the relationship.</param>
		/// <param name="relDomainClassId">DomainClassID for the relationship we're within.</param>
		/// <param name="partition">Partition to which the new element should be added</param>
		/// <returns>Constructed Entity, or null if we cannot create</returns>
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
			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The same tag-then-subclass lookup as TryCreateInstance, but against moniker tag
				// names ("entityMoniker" for Entity itself).
				if (string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo classInfo = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out classInfo) && classInfo != null)
					{
						EntitySerializer newSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as EntitySerializer;
						newMoniker = newSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMoniker;
		}

		/// <summary>
		/// Creates a new moniker for Entity
		/// </summary>
		/// <param name="serializationContext">Serialization context for logging messages.</param>
		/// <param name="reader">Reader containing the Xml.</param>
		/// <param name="sourceRolePlayer">Model element to be at the source end of the relationship we are within.</param>
		/// <param name="relDomainClassId">DomainClassID for the relationship we will be within.</param>
		/// <param name="partition">Partition to which the new element should be added</param>
		/// <returns>Constructed Entity</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing Id attribute makes the moniker unusable. It is reported and null is
			// returned, so the caller skips the element.
			string theIdString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (theIdString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				Guid guid = new Guid(theIdString);
				// The Id is re-formatted to the "D" layout so that the moniker key matches the
				// text CalculateQualifiedName produces for the target element. For example,
				// "{0A1B...}" and "0a1b..." both become the same hyphenated 36-character string.
				theIdString = guid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the Id text with the relationship class and the Entity class.
				// The same Id under different relationships therefore produces different keys.
				Moniker moniker = new Moniker(new MonikerKey(theIdString, relDomainClassId, Entity.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are kept only when the reader supports IXmlLineInfo, so that
				// resolution errors can point back into the file.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), theIdString);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), theIdString);
				return null;
			}
		}

		/// <summary>
		/// Lazily constructs a cache of the available sub-types of Entity
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Entity.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = domainClass.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassInfos)
				{
					DomainClassXmlSerializer newSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (newSerializer != null)
					{
						string tagName = newSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							this.derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}

		#endregion Create Methods

		#region Write Methods

		/// <summary>
		/// Write out moniker for Entity
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element whose moniker to write</param>
		/// <param name="writer">Writer for the Xml stream</param>
		/// <param name="sourceRolePlayer">The role player at the source end of the relationship - relative to which we should print our moniker.</param>
		/// <param name="relSerializer">Serializer for the containing relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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
				throw new System.ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}
			// A reference is written as the target Entity's Id in "D" format. This is the same
			// text that CreateMonikerInstance normalises to when reading it back.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write out Entity
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">Writer for the Xml stream.</param>
		/// <param name="rootElementSettings">Includes version and schema target namespace</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			// Write out the root element.
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is always written so that monikers elsewhere in the file can refer to this
			// element. A file without it gets a new Guid when read (line 519).
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are written only if the attributes succeeded. The end tag is written
			// either way, so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write out the properties as Xml attributes
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">Writer for the Xml stream.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Entity targetElement = element as Entity;
			if (!serializationContext.Result.Failed)
			{
				string attrValue;
				attrValue = targetElement.BaseType;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attrValue))
				{
					writer.WriteAttributeString("baseType", attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// isAbstract is always written, including false. The string properties above and
				// below are skipped when null or empty, so on reading they keep whatever value the
				// new Entity starts with.
				bool propType = targetElement.IsAbstract;
				string attrValue = SerializationUtilities.GetString<bool>(serializationContext, propType);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("isAbstract", attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attrValue;
				attrValue = targetElement.CustomAttributes;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attrValue))
				{
					writer.WriteAttributeString("customAttributes", attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attrValue;
				attrValue = targetElement.TableName;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attrValue))
				{
					writer.WriteAttributeString("tableName", attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attrValue;
				attrValue = targetElement.TableOwner;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attrValue))
				{
					writer.WriteAttributeString("tableOwner", attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				DatabaseType propType = targetElement.DatabaseType;
				string attrValue = SerializationUtilities.GetString<DatabaseType>(serializationContext, propType);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(attrValue, "Table") != 0)
					{
						writer.WriteAttributeString("databaseType", attrValue);
					}
				}
			}
		}

		/// <summary>
		/// Write out the elements
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">Writer for the Xml stream.</param>
		/// <remarks>
		/// This overriden method calls base class method, which ignores
		/// writing out unexpected elements or those that are not genuine
		/// elements of the Xml. This is used to handle types that don't
		/// serialize any real elements.
		/// </remarks>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			Entity targetElement = element as Entity;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, targetElement, writer);
			}
		}

		/// <summary>
		/// Write the child elements of the selected element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Entity to serialize.</param>
		/// <param name="writer">Writer to the XML stream.</param>
		private static void WriteChildElements(SerializationContext serializationContext, Entity element, XmlWriter writer)
		{
		{
			// The output order is targets, properties, entityHasSubClasses, subClasses. A wrapper
			// is written only when it has at least one link, and the reader treats a missing
			// wrapper as no links.
			ReadOnlyCollection<Association> instanceElements = Association.GetLinksToTargets(element);
			if (!serializationContext.Result.Failed && instanceElements.Count > 0)
			{
				writer.WriteStartElement("targets");
				foreach (Association instance in instanceElements)
				{
					// After a failure the loop stops, but the wrapper end tag below is still
					// written.
					if (serializationContext.Result.Failed)
					{
						// Stop serializing instances if instance writer returns errors
						break;
					}
						DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						instanceSerializer.Write(serializationContext, instance, writer);
				}
				writer.WriteEndElement();
			}
		}
		{
			ReadOnlyCollection<EntityHasProperties> instanceElements = EntityHasProperties.GetLinksToProperties(element);
			if (!serializationContext.Result.Failed && instanceElements.Count > 0)
			{
				writer.WriteStartElement("properties");
				Type expectedType = typeof(EntityHasProperties);
				foreach (EntityHasProperties instance in instanceElements)
				{
					if (serializationContext.Result.Failed)
					{
						// Stop serializing instances if instance writer returns errors
						break;
					}
					// Subclasses of EntityHasProperties may carry data of their own, so they are
					// written in full relationship form. Plain links are written as just the
					// Property element, which the reader adds back through Properties.Add.
					if (instance.GetType() != expectedType)
					{
						DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						instanceSerializer.Write(serializationContext, instance, writer);
					}
					else
					{
						ModelElement property = instance.Property;
						DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(property.GetDomainClass().Id);
						elementSerializer.Write(serializationContext, property, writer);
					}
				}
				writer.WriteEndElement();
			}
		}
		{
			ReadOnlyCollection<EntityHasSubClasses> instanceElements = EntityHasSubClasses.GetLinksToEntityHasSubClasses(element);
			if (!serializationContext.Result.Failed && instanceElements.Count > 0)
			{
				writer.WriteStartElement("entityHasSubClasses");
				foreach (EntityHasSubClasses instance in instanceElements)
				{
					if (serializationContext.Result.Failed)
					{
						// Stop serializing instances if instance writer returns errors
						break;
					}
						DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						instanceSerializer.Write(serializationContext, instance, writer);
				}
				writer.WriteEndElement();
			}
		}
		{
			ReadOnlyCollection<Generalization> instanceElements = Generalization.GetLinksToSubClasses(element);
			if (!serializationContext.Result.Failed && instanceElements.Count > 0)
			{
				// This is passed to WriteMoniker as the containing relationship's serializer for
				// the short-form subclass references.
				DomainRelationshipXmlSerializer generalizationParentSerializer = serializationContext.Directory.GetSerializer(Generalization.DomainClassId) as DomainRelationshipXmlSerializer;
				writer.WriteStartElement("subClasses");
				Type expectedType = typeof(Generalization);
				foreach (Generalization instance in instanceElements)
				{
					if (serializationContext.Result.Failed)
					{
						// Stop serializing instances if instance writer returns errors
						break;
					}
					if (instance.GetType() != expectedType)
					{
						DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						instanceSerializer.Write(serializationContext, instance, writer);
					}
					else
					{
						// A plain Generalization is written as a moniker of the subclass entity
						// and not as the entity itself, because the subclass entity is stored
						// elsewhere and is only referenced here.
						ModelElement subClass = instance.SubClass;
						DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(subClass.GetDomainClass().Id);
						elementSerializer.WriteMoniker(serializationContext, subClass, writer, element, generalizationParentSerializer);
					}
				}
				writer.WriteEndElement();
			}
		}
		}

		#endregion Write Methods

		#region Moniker Methods

		/// <summary>
		/// Returns the qualified name for this element
		/// </summary>
		/// <param name="directory">The serialization directory we are calculating for.</param>
		/// <param name="element">The element being named.</param>
		/// <returns>The name for the element</returns>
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
			Entity instance = element as Entity;
			// The qualified name is just the Guid in "D" format. It does not depend on any other
			// name, so renaming an entity leaves references to it unchanged.
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns a qualifier which is used to determine whether an element moniker
		/// can be resolved by this serializer
		/// </summary>
		/// <param name="directory">Directory representing the DSL.</param>
		/// <param name="element">Element whose moniker to be written</param>
		/// <returns>Qualifier to aid in resolving reference to specified element</returns>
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
			// An empty qualifier: Ids are unique by themselves, so monikers need no extra scoping
			// to resolve.
			return string.Empty;
		}

		#endregion Moniker Methods
	}
}
