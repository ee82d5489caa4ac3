using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Diagnostics.CodeAnalysis;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Xml DomainRelationship Serializer Info class for 'EntityHasSubClasses'
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class EntityHasSubClassesSerializer : DomainRelationshipXmlSerializer
	{
		#region Serialization methods

		/// <summary>
		/// Name of the XML element for the relationship during serialization.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough] 
			get { return "entityHasSubClasses"; }
		}
		/// <summary>
		/// Name of the XML element for the target role during serialization.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough] 
			get { return "entityHasSubClassesMoniker"; }
		}
		/// <summary>
		/// Name of the XML attribute containing the moniker qualifier. 
		/// During serialization, the qualifier string is obtained from the moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough] 
			get { return "Id"; }
		}

		/// <summary>
		/// Called after all properties associated with the source element are deserialized.
		/// Responsible for reading and setting the target role player.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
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

			// Start reading the attributes that represent the properties on this instance 
			// of the relationship.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading the attributes already failed, the children are not read. The Skip below
			// still runs, so the reader moves past this element.
			if (!serializationContext.Result.Failed)
			{
				// Relationship instances can be "empty" elements with no target and source child elements.
				// IsEmptyElement allows us to identify such cases
				if (!reader.IsEmptyElement)
				{
					// Considering Read has been called immediately after reading the start element tag., 
					// we need to call Skip to move to the next element in the reader stream
					SerializationUtilities.SkipToFirstChild(reader);

					// Read the target child element that contains the moniker references
					ReadTargetRolePlayer(serializationContext, element, reader);
					// ReadElements does nothing in this class. Any element still left after the
					// target moniker is therefore reported as unexpected and skipped. The loop
					// ends at the first non-element node, such as the closing tag.
					while (!serializationContext.Result.Failed &&
						   !(reader.EOF) &&
						   reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// The element is reported and skipped only if ReadElements left the reader
						// on an element. Without this skip the loop would call ReadElements on the
						// same element forever.
						if (!serializationContext.Result.Failed &&
							!(reader.EOF) &&
							reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing relationship element has no child to carry the SubClass
					// moniker, so the link cannot be completed.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EntityHasSubClasses");
				}
			}
			// Skip to the next XML element. This will skip past any end element tags for this instance.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// After the source element has been deserialized, set the target role player if 
		/// present in the serialized data.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="element">EntityHasSubClasses instance to read target element for</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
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

			Moniker targetMoniker = null;
			// The SubClass role player is an Entity, so its serializer, not this one, decides
			// which child elements are monikers.
			DomainClassXmlSerializer typeSerializer = serializationContext.Directory.GetSerializer(Entity.DomainClassId);
			// Each child element is offered to the Entity serializer. The first one that yields a
			// moniker becomes the SubClass role player and ends the loop. Elements before it that
			// are not monikers are reported and skipped, so a stray element ahead of the moniker
			// does not stop the read.
			while (!serializationContext.Result.Failed && !(reader.EOF) && reader.NodeType == XmlNodeType.Element) 
			{
				// Read the moniker value from the Xml
				targetMoniker = typeSerializer.TryCreateMonikerInstance(serializationContext, reader, 
					((EntityHasSubClasses)element).SuperClass,
					EntityHasSubClasses.DomainClassId, element.Partition);
				if (targetMoniker != null)
				{
					// This stores only a moniker for the SubClass role. The actual Entity is bound
					// later, when monikers are resolved, so the target may appear anywhere in the
					// file, even after this link.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, EntityHasSubClasses.SubClassDomainRoleId, targetMoniker);
					SerializationUtilities.Skip(reader);
					break;
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			// Error reporting 
			if (targetMoniker == null)
			{
				// This is reached both when no child produced a moniker and when an earlier
				// failure stopped the loop. Either way the link is left without a SubClass and is
				// reported as dangling.
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "EntityHasSubClasses");
			}
		}

		/// <summary>
		/// Reads the XML attributes if any for this instance of the relationship.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="element">EntityHasSubClasses instance to read attributes for</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{

		}

		/// <summary>
		/// Called after the relationship properties are read from the attributes. 
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="element">EntityHasSubClasses instance to read elements for</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
		}


		/// <summary>
		/// Creates an instance of the relationship or derived type from the passed in XmlReader.
		/// This method first calls the CreateInstance method and if unsuccessful delegates to
		/// the derived serializers.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		/// <returns>ModelElement instance corresponding to the Xml</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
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

			// Passing false lets this class's own tag create an instance, as well as the tags of
			// derived relationships.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Creates an instance of a type derived from the relationship from the passed in XmlReader,
		/// delegating to the derived serializers.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		/// <returns>ModelElement instance corresponding to the Xml</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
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
			// The cast returns null if the created element is not an ElementLink.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement modelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string xmlElementName = reader.LocalName;
				// The tag comparison is case sensitive and uses the current culture. When
				// derivedTypesOnly is true, this class's own tag is deliberately not matched, so
				// only subclasses of the relationship can be created.
				if (!derivedTypesOnly && string.Compare(xmlElementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on first use and then kept for the life of this
					// serializer, so derived serializers registered afterwards are not seen.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					// A tag that maps to no concrete derived class leaves modelElement null. The
					// caller decides what to do with an unrecognised element.
					if (derivedClasses.TryGetValue(xmlElementName, out derivedClass) && derivedClass != null)
					{
						EntityHasSubClassesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EntityHasSubClassesSerializer;
						modelElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates an instance of the EntityHasSubClasses.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		/// <returns>EntityHasSubClasses instance corresponding to the Xml</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// The Id attribute becomes the link's own Id. It must parse as a Guid, for example
			// "3f2504e0-4f89-11d3-9a0c-0305e82c3301". Otherwise no instance is created and null is
			// returned.
			string qualifier = reader.GetAttribute("Id");

			try
			{
				Guid id;
				if (qualifier == null)
				{
					// Missing Id. Assign a new one.
					id = Guid.NewGuid();
					// A missing Id is not fatal. A fresh Guid is used and a message reports it,
					// but any moniker in the file that named the link by its old Id will not find
					// it.
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(qualifier);
				}
				// Create the relationship instance. Role players are linked on 
				// return to this relationship instance from its Read implementation.
				return new EntityHasSubClasses(partition,
					new RoleAssignment[] {
						RoleAssignment.CreatePlaceholderRoleAssignment(EntityHasSubClasses.SuperClassDomainRoleId),
						RoleAssignment.CreatePlaceholderRoleAssignment(EntityHasSubClasses.SubClassDomainRoleId)
					},
					new PropertyAssignment[] {
						new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
					});
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifier);
			}
			catch (FormatException)
			{
				// Arise when the qualifier string is not a valid Guid string format
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifier);
			}
			catch (OverflowException)
			{
				// Arise when the qualifier string has the guid value overflown
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifier);
			}
			return null;
		}

		#region Methods - CreateInstance Related


		/// <summary>
		/// Creates a monikerized instance in the case where the relationship is serialized as an object element and the target
		/// role is serialized as a moniker element inside <c>source and target child</c> elements.
		/// This method first calls the CreateMonikerInstance method and if unsuccessful delegates to
		/// the derived serializer based on the moniker xml element.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship</param>
		/// <param name="relDomainClassId">DomainClass ID of the relationship</param>
		/// <param name="partition">Store partition into which the instance should be created</param>
		/// <returns>Moniker instance corresponding to the Xml</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string xmlElementName = reader.LocalName;
				// This comparison is case sensitive and uses the current culture, like the element
				// tag comparison.
				if (string.Compare(xmlElementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(xmlElementName, out derivedClass) && derivedClass != null)
					{
						EntityHasSubClassesSerializer derivedMonikerSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EntityHasSubClassesSerializer;
						moniker = derivedMonikerSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Reads the xml and creates a <c>Moniker</c> instance corresponding to the 
		/// serialized moniker string. The base class implementation handles simple elements
		/// This method can be overridden in the derived classes to handle more complex
		/// serialized forms for the monikers.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="reader">XmlReader with the underlying Xml</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship</param>
		/// <param name="relDomainClassId">DomainClass ID of the relationship</param>
		/// <param name="partition">Store partition into which the instance should be created</param>
		/// <returns>Moniker instance corresponding to the Xml</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (value == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				//Convert the ID string into a Guid and compute a valid ID string, if the value is invalid
				//Guid class throws appropriate exceptions
				Guid parsedGuid = new Guid(value);
				// The parsed Guid is rewritten in "D" form, for example
				// "3f2504e0-4f89-11d3-9a0c-0305e82c3301". This matches the string
				// CalculateQualifiedName writes, so a moniker read back from the file keys the
				// same way as the Id that was saved, whatever case or braces the file used.
				value = parsedGuid.ToString("D", CultureInfo.CurrentCulture);

				// The key pairs the normalized Id string with both the relationship class passed
				// in and EntityHasSubClasses. Resolution can then only match an instance whose key
				// was built with the same pair.
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, EntityHasSubClasses.DomainClassId, partition.Store), partition.Store);
				// Location, Line and Column are stored on the moniker so that an unresolved
				// reference can be reported at its position in the file. Line and Column are set
				// only when the reader tracks positions.
				moniker.Location = serializationContext.Location;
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
				// A value that is present but not a Guid is reported and produces no moniker. The
				// caller then treats the element as unexpected.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), value);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), value);
				return null;
			}
		}

		#endregion
		#endregion

		#region Deserialization lookup tables and methods - CreateInstance Related

        private Dictionary<string, DomainClassInfo> derivedClasses = null;

		/// <summary>
		/// Iterate through derived domain classes to find the ones that are concrete implementations.  Any concrete implementations
		/// will be added as potential candidates for being able to create a root instance of the relationship from Xml.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Add throws if two concrete derived classes share one XML tag name, so tag names must
			// be unique across the hierarchy.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EntityHasSubClasses.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo info in allDerivedClasses)
				{
					//Only need to map to this serializer if the class is concrete and can be instantiated.  Otherwise, we
					//could land up with a null element from TryCreateInstance if this serializer is in the chain from
					//DomainXmlSerializerDirectory and the serializer is never called because all instances of the type
					//are always found in one of the derived type serializers, which must have been initialized prior to 
					//Read being called on this serializer.
					Type implType = info.ImplementationClass;
					// Abstract classes are left out because CreateInstance could never produce an
					// instance of them.
					if (!implType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Classes whose serializer has no tag name cannot appear as XML
							// elements, so they are not mapped.
							if (!string.IsNullOrEmpty(tagName))
							{
								derivedClasses.Add(tagName, info);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Deserialization lookup tables and methods - CreateMonikerInstance Related

		private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

		/// <summary>
		/// Iterate through derived domain classes and map the moniker tag name of each one that has an xml serializer
		/// to its domain class, so that a target moniker element of the relationship can be created from Xml.
		/// </summary>
		/// <param name="serializationContext">Deserialization context</param>
		/// <param name="domainDataDirectory">Directory holding the domain classes.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, this table does not filter out abstract classes. A moniker
			// names an existing element, so it does not need to be instantiable. Duplicate moniker
			// tag names make Add throw.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EntityHasSubClasses.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo info in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							derivedClassMonikers.Add(tagName, info);
						}
					}
				}
			}
		}
		#endregion
		#region Serialization methods

		/// <summary>
		/// Writes the moniker as a child element to the relationship element.
		/// The derived relationship serializer implementation can query for the 
		/// targets of the relationship instance and call <c>Write()</c> on the specific
		/// target serializer to Xml serialize the instance. The target serializer
		/// in-turn can call <c>WriteMoniker()</c> on the relationship serializer to write
		/// the target moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">EntityHasSubClasses instance to serialize</param>
		/// <param name="writer">XmlWriter for the underlying xml stream</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship</param>
		/// <param name="relSerializer">Relationship serializer</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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

			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}

			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}
			// The moniker for this relationship is its Id in "D" form, the same value Write puts
			// in the Id attribute. Every reference written here can therefore be resolved against
			// an Id read back.
			string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the attributes corresponding to the relationship properties, the xml
		/// element for the target and if present for the relationship too.
		/// An element tag for the relationship gets generated when the relationship has
		/// xml data to be persisted. Element tags are generated for the relationship properties
		/// if the property has element backing. Element tag is generated for the target role
		/// player even if there are no properties that have backing elements for the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">EntityHasSubClasses instance to serialize</param>
		/// <param name="writer">XmlWriter for the underlying xml stream</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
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

			// Write the relationship element with a target namespace if supplied
			if ((rootElementSettings != null) && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Use explicit namespace so we can set the default namespace
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if ((rootElementSettings != null) &&
				(rootElementSettings.Version != null))
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is always written, which SerializesId promises. CreateInstance reads it back
			// as the link's Id.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);

			
			// Write the target role player, this is where we generate the moniker reference to the
			// target element
			EntityHasSubClasses relInstance = element as EntityHasSubClasses;
			// The element must be an EntityHasSubClasses with its SubClass set, because both are
			// dereferenced without a check.
			ModelElement targetRolePlayer = relInstance.SubClass;

			// The serializer is chosen by the SubClass's runtime class, so a derived Entity writes
			// its own moniker form.
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
			targetSerializer.WriteMoniker(serializationContext, targetRolePlayer, writer, relInstance.SuperClass, this);

			// Child elements are written only while no error has been recorded. The end tag below
			// is still always written, so the XML stays balanced.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Base implementation simply returns. Expected to be overridden by derived
		/// class serializers to persist the properties of the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">EntityHasSubClasses instance to serialize</param>
		/// <param name="writer">XmlWriter for the underlying xml stream</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Base implementation simply returns. Expected to be overridden by derived
		/// class serializers to persist the child elements of the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">EntityHasSubClasses instance to serialize</param>
		/// <param name="writer">XmlWriter for the underlying xml stream</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}
		#endregion
		#region Moniker methods

		/// <summary>
		/// Calculate the relationship moniker string that is used to uniquely identify the relationship instance.
		/// For <c>EntityHasSubClasses</c> this is the Id of the relationship instance.
		/// </summary>
		/// <returns>Will return the Id of the relationship instance as a string</returns>
		/// <param name="directory">Directory to get the dependent serializers from for the role players</param>
		/// <param name="element">EntityHasSubClasses instance to generate the qualifier string for</param>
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

		    EntityHasSubClasses relInstance = element as EntityHasSubClasses;
			// The element must be an EntityHasSubClasses; any other type makes relInstance null
			// here.
			return relInstance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// For <c>EntityHasSubClasses</c> there is no moniker qualifier; returns an empty string.
		/// </summary>
		/// <param name="directory">Directory to get the dependent serializers from for the role players</param>
		/// <param name="element">EntityHasSubClasses instance to generate the qualifier string for</param>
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

			// An empty qualifier means references to this relationship are never shortened in
			// SerializeReference, because that path requires a non-empty qualifier.
			return string.Empty;
		}

		/// <summary>
		/// Create a moniker from a serialized reference to the target element. <c>sourceElement</c>
		/// is provided in the case where the relationship has used a partial xml reference.
		/// For example, two elements declared in the same namespace within the same file and hence
		/// omitted the namespace in the xml. Given the target moniker string and the type Id of the
		/// target element, the method is expected to create a moniker<see cref="Microsoft.VisualStudio.Modeling.Moniker"/>
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="sourceElement">The source element of the relationship</param>
		/// <param name="domainClassId">The type id of the target role element</param>
		/// <param name="monikerString">The serialized moniker string corresponding to the
		/// target element</param>
		/// <param name="store">Current store being deserialized into</param>
		/// <returns>Moniker instance</returns>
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

			// An empty string is rejected the same way as null, so every key is built from a
			// non-empty reference.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}

			if (store == null)
			{
				throw new ArgumentNullException("store");
			}

			MonikerKey key = null;
			// A fully qualified string is used unchanged. Otherwise the source element's qualifier
			// is prefixed with a slash: qualifier "Pkg" and reference "Foo" give the key
			// "Pkg/Foo". This is the inverse of the shortening in SerializeReference.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, EntityHasSubClasses.DomainClassId, 
					domainClassId, store);
			}
			else
			{
				// The qualifier comes from the source element's own serializer, which is why
				// sourceElement is required even when the reference is short.
				DomainClassXmlSerializer sourceClassSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceClassSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), EntityHasSubClasses.DomainClassId, 
					domainClassId, store);
			}
			return new Moniker(key, store);
		}

		/// <summary>
		/// Serialize a reference to the specified target element, used to shorten the the moniker string when
		/// we have more than two elements of the same type in the same namespace; the namespace can be omitted in those cases
		/// for targets that are of the same type as the source.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="sourceElement">EntityHasSubClasses instance being serialized</param>
		/// <param name="targetElement">Target element of the relationship being serialized</param>
		/// <returns>Returns a shortcut reference if it's the same type, else a full moniker</returns>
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

			DomainClassXmlSerializer matchSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string serializedReference = matchSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string qual = matchSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// The reference is shortened only when the target has a qualifier and it equals the
			// source's qualifier exactly. In every other case the full qualified name is written.
			if (!string.IsNullOrEmpty(qual))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (String.Compare(qual, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// This drops the qualifier and the slash that follows it. With qualifier
					// "Pkg", "Pkg/Foo" becomes "Foo". The code assumes the qualified name starts
					// with the qualifier and a separator.
					string sMatchQualifier = serializedReference.Substring(qual.Length + 1);
					// If the remainder still looks fully qualified, the full name is kept.
					// Otherwise MonikerizeReference would take the remainder as complete and never
					// add the qualifier back.
					if (!SimpleMonikerResolver.IsFullyQualified(sMatchQualifier))
					{
						serializedReference = sMatchQualifier;
					}
				}
			}
			return serializedReference;
		}

		/// <summary>
		/// The Id of the relationship instance is serialized.
		/// </summary>
		public override bool SerializesId
		{
			// This must agree with Write and CreateInstance, which always write and read the Id
			// attribute.
			get { return true; }
		}

		/// <summary>
		/// The relationship is serialized in its full form.
		/// </summary>
		public override bool UsesFullForm
		{
			// The full form is the layout Write produces: a relationship element with an Id
			// attribute that wraps the target moniker element.
			get { return true; }
		}
		#endregion
    }

}   
