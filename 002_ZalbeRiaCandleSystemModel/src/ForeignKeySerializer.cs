#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	// Serializer class for DomainClass ForeignKey.
	public class ForeignKeySerializer : Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer
	{
		#region Private data
		/// <summary>
		/// Tag-to-class maps for non-abstract descendants of ForeignKey, built lazily on first
		/// lookup and then reused for the life of this serializer instance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Private data

		#region Constructors
		/// <summary>
		/// Serializes a ForeignKey as a "foreignKey" element whose optional "column" and
		/// "primaryKey" children hold its two outgoing links. Instances are identified by position
		/// in their parent, not by moniker: MonikerTagName and MonikerAttributeName are empty and
		/// WriteMoniker only reports an error.
		/// </summary>
		public ForeignKeySerializer()
		{
		}
		#endregion // Constructors

		#region Top level methods
		/// <summary>
		/// XML tag name of the serialized element
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "foreignKey"; }
		}

		/// <summary>
		/// XML tag name of the optional moniker element
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Name of the moniker attribute that identifies instances of this DomainClass
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Reads a ForeignKey element from XML.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "'Read' methods are self-validating")]
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Validate parameters
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			// Deserialize instance XML into properties
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Deserialize instance XML into elements
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// Read keeps calling ReadElements until an element it does not handle appears.
				// ReadElements returns with the reader still on that element, which is reported
				// and skipped so the next attempt starts on its sibling.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					// If we've failed or are at the end of our input, stop
					//  processing
					if (serializationContext.Result.Failed || reader.EOF || (reader.NodeType != global::System.Xml.XmlNodeType.Element))
					{
						// Leaving at a non-element node (normally the parent's end tag) is the
						// normal exit; the final Skip below consumes it.
						break;
					}
					// We failed to process the element, let the user know
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					// Without this skip the loop would meet the same unknown element again and
					// never advance.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}

			// Skip the tail end of the element that we are deserializing
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Deserializes instance XML attributes into properties
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Deserializes instance XML elements into model elements and links
		/// </summary>
		protected virtual void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// A non-ForeignKey element yields null here and is passed on as is; ReadChildElements
			// only touches it when a child link is read.
			ForeignKey elementAsForeignKey = element as ForeignKey;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				ReadChildElements(serializationContext, elementAsForeignKey, reader);
			}
		}
		#endregion // Top level methods

		#region Member element de-serializers
		/// <summary>
		/// Deserializes child XML elements into model elements and links
		/// </summary>
		private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ForeignKey element, global::System.Xml.XmlReader reader)
		{
				// Each pass must move the reader forward by one sibling element or return; the
				// default case returns so the caller in Read can report the unknown tag and skip
				// it.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					// An empty <column/> carries no link, so it is skipped and the loop continues
					// with the next sibling.
					case "column":
				// Child elements
						if (reader.IsEmptyElement)
					{
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						continue ;
					}
						// Steps inside the wrapper to the role-player or relationship element,
						// reads it, then Skip moves past the wrapper's end tag so the loop sees
						// the next sibling.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadForeignKeyReferencesPropertyInstance(serializationContext, element, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
							break;
					// Same layout as "column", using an if/else instead of continue; both reach
					// the same next sibling after the wrapper.
					case "primaryKey":
				// Child elements
						if (reader.IsEmptyElement)
					{
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
						else
					{
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadForeignKeyReferencesPrimaryKeyInstance(serializationContext, element, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
							break;
					// An unrecognized tag stops child reading without consuming it; Read then
					// flags it as unexpected and skips it.
					default:
							return;
				}
			}
		}
		#endregion // Member element de-serializers

		#region ForeignKeyReferencesProperty deserializers
		/// <summary>
		/// Deserializes instance XML into DomainRelationship ForeignKeyReferencesProperty.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ForeignKey element being deserialized.</param>
		/// <param name="reader">XmlReader pointing at an ForeignKeyReferencesProperty during its deserialization</param>
		private static void ReadForeignKeyReferencesPropertyInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ForeignKey element, global::System.Xml.XmlReader reader)
		{
			// Ignore if this relationship already has a role-player (possibly from monikers during Binding)
			if (global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesProperty>(element, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId).Count > 0)
			{
				// The ForeignKey side of this relationship allows only one link. A second
				// occurrence in the XML is discarded so it does not create a duplicate link.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}

			// Tries the short form (a moniker to the Property) first and then the full
			// relationship element. Unknown elements are skipped until one of the two succeeds or
			// the content runs out.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Get the serializer for the class representing the source role player
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(Property.DomainClassId);
				// Try to deserialize a moniker to a source role-player
				global::Microsoft.VisualStudio.Modeling.Moniker sourceMoniker = sourceSerializer.TryCreateMonikerInstance(serializationContext, reader, element, ForeignKeyReferencesProperty.DomainClassId, element.Partition);
				// If we got a moniker, link to the role-player it refers to
				if (sourceMoniker != null)
				{
					// The constructor result is not kept because creating the link in the
					// partition registers it with both role players; the moniker is resolved to
					// the real Property later.
					new ForeignKeyReferencesProperty(
						// Use a temporary role assignment array binding to the source role-player
						//  and the target role-player.  Passing this array to the constructor will
						//  fix up the object as needed
						element.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[]{
						   new Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesProperty.ForeignKeyDomainRoleId, element),  // Target role class 'ForeignKey'
						   new Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesProperty.PropertyDomainRoleId, sourceMoniker)});  // Source role class 'Property'

					// Empty our deserialization reader, we don't do child deserialization for DeserializeRelationshipsAsRoles
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					// Returns after the first link found, so any further elements under the same
					// "column" wrapper are dropped by the caller's Skip.
					return;
				}

				// Deserialize an instance of the relationship
				System.Type relationshipType = typeof(ForeignKeyReferencesProperty);
				ForeignKeyReferencesProperty relationship;
				global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(ForeignKeyReferencesProperty.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				Debug.Assert(relationshipSerializer != null, 
					"ForeignKeyReferencesProperty should have an XmlSerializer of type DomainRelationshipXmlSerializer");
				relationship = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ForeignKeyReferencesProperty;
				if (relationship != null)
				{
					// Only an exact ForeignKeyReferencesProperty in full form draws this warning,
					// since plain instances are expected as monikers. Derived relationship types
					// are read silently.
					if (relationship.GetType() == relationshipType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ForeignKeyReferencesProperty));
					}
					// Set the target role
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relationship, ForeignKeyReferencesProperty.ForeignKeyDomainRoleId, element);

					// Read the relationship with the serializer of its actual class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relationshipInstanceSerializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
					// The serializer of the link's actual domain class reads it, so a derived
					// relationship keeps its own attributes and children.
					relationshipInstanceSerializer.Read(serializationContext, relationship, reader);

					return;
				}

				// Skip over the instance since we don't know what it was
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
		}
		#endregion // ForeignKeyReferencesProperty deserializers

		#region ForeignKeyReferencesPrimaryKey deserializers
		/// <summary>
		/// Deserializes instance XML into DomainRelationship ForeignKeyReferencesPrimaryKey.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ForeignKey element being deserialized.</param>
		/// <param name="reader">XmlReader pointing at an ForeignKeyReferencesPrimaryKey during its deserialization</param>
		private static void ReadForeignKeyReferencesPrimaryKeyInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ForeignKey element, global::System.Xml.XmlReader reader)
		{
			// Ignore if this relationship already has a role-player (possibly from monikers during Binding)
			if (global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<ForeignKeyReferencesPrimaryKey>(element, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId).Count > 0)
			{
				// Same single-link rule as for the column link, applied to the primary-key link.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}

			// Mirrors the column reader, but here the source role player is the primary-key
			// Property and the relationship is ForeignKeyReferencesPrimaryKey.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Get the serializer for the class representing the source role player
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(Property.DomainClassId);
				// Try to deserialize a moniker to a source role-player
				global::Microsoft.VisualStudio.Modeling.Moniker sourceMoniker = sourceSerializer.TryCreateMonikerInstance(serializationContext, reader, element, ForeignKeyReferencesPrimaryKey.DomainClassId, element.Partition);
				// If we got a moniker, link to the role-player it refers to
				if (sourceMoniker != null)
				{
					new ForeignKeyReferencesPrimaryKey(
						// Use a temporary role assignment array binding to the source role-player
						//  and the target role-player.  Passing this array to the constructor will
						//  fix up the object as needed
						element.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[]{
						   new Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId, element),  // Target role class 'ForeignKey'
						   new Microsoft.VisualStudio.Modeling.RoleAssignment(ForeignKeyReferencesPrimaryKey.PropertyDomainRoleId, sourceMoniker)});  // Source role class 'Property'

					// Empty our deserialization reader, we don't do child deserialization for DeserializeRelationshipsAsRoles
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					// One primary-key link per ForeignKey; the rest of the wrapper's content is
					// skipped by the caller.
					return;
				}

				// Deserialize an instance of the relationship
				System.Type relationshipType = typeof(ForeignKeyReferencesPrimaryKey);
				ForeignKeyReferencesPrimaryKey relationship;
				global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(ForeignKeyReferencesPrimaryKey.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				Debug.Assert(relationshipSerializer != null, 
					"ForeignKeyReferencesPrimaryKey should have an XmlSerializer of type DomainRelationshipXmlSerializer");
				relationship = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ForeignKeyReferencesPrimaryKey;
				if (relationship != null)
				{
					// Warns only for the exact base relationship type written in long form;
					// derived types are expected to appear in full.
					if (relationship.GetType() == relationshipType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ForeignKeyReferencesPrimaryKey));
					}
					// Set the target role
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relationship, ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId, element);

					// Read the relationship with the serializer of its actual class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relationshipInstanceSerializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
					// Delegates to the actual relationship class's serializer so derived link data
					// round-trips.
					relationshipInstanceSerializer.Read(serializationContext, relationship, reader);

					return;
				}

				// Skip over the instance since we don't know what it was
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
		}
		#endregion // ForeignKeyReferencesPrimaryKey deserializers

		#region Instance Identity Methods
		// Summary:
		// Retrieves the XML deserializer for an instance of a domain class or tries to instantiate an element.
		// Parameters:
		//   serializationContext: Serialization context.
		//   reader: The XmlReader used to deserialize instances.
		//   partition: The partition in which to put a top-level element.
		// Returns:
		// If an instance element was deserialized, an instance of a model element on which the actual type
		// determined based on the stream. Otherwise, null is returned.
		// Remarks:
		// This implementation supports first chance element deserialization.
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated in calling code.")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				string tag = reader.LocalName;

				// If it's the same tag as this serializer, attempt a normal deserialize
				if (string.Compare(tag, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// If not try to find a serializer for a derived class with this tag
					if (derivedClasses == null)
					{
						// Built on the first miss and reused afterwards; a descendant registered
						// later in the directory will not be found by this instance.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					if (derivedClasses.TryGetValue(tag, out domainClass))
					{
						// A null class stored in the map counts as "no match" and null is
						// returned.
						if (domainClass != null)
						{
							// Get the derived serializer and call the static method
							ForeignKeySerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ForeignKeySerializer;
							// Assumes every descendant's serializer derives from
							// ForeignKeySerializer so its CreateInstance can be called.
							Debug.Assert(((object)serializer) != null);
							newElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			} // end if (serializationContext.Failed) else ...
			// Null means the tag belongs neither to ForeignKey nor to a registered descendant;
			// callers treat that as "not this kind of element".
			return newElement;
		}

		/// <summary>
		/// Creates a new ForeignKey element instance.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Reader positioned at the instance element</param>
		/// <param name="partition">The partition to which the element will belong.</param>
		/// <returns></returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// Create the element in the given partition
			return new ForeignKey(partition);
		}

		/// <summary>
		/// Builds a lookup dictionary to find derived classes based on xml tag.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="domainDataDirectory">Directory for this domain model</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys compare under the current culture to stay consistent with the compare in
			// TryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get the DomainClass
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ForeignKey.DomainClassId);

			// Gets all descendants of this class
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				// Iterate over all of the derived classes
				foreach(DomainClassInfo descendant in descendants)
				{
					// Check to make sure that this is not an abstract class
					System.Type type = descendant.ImplementationClass;
					// Abstract descendants cannot be created, so they get no tag entry.
					if (type.IsAbstract)
					{
						continue;
					}
					
					// Get the serializer
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						// Get the tag name
						string xmlTagName = serializer.XmlTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Add throws if two descendants report the same tag, so descendant
							// tags must be unique.
							derivedClasses.Add(xmlTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Retrieves the XML serializer for an instance moniker of a domain class or tries to instantiate an element moniker
		/// based on serialized XML.
		/// </summary>
		/// <param name="serializationContext">Settings to be used during serialization.</param>
		/// <param name="reader">XmlReader pointing at the opening tag of the moniker element.</param>
		/// <param name="sourceRolePlayer">Parent element of the element moniker.</param>
		/// <param name="relDomainClassId">The ID of the domain relationship in which the element moniker to create belongs.</param>
		/// <param name="partition">The partition in which to create the element moniker.</param>
		/// <returns>The element moniker if successfully created, null otherwise.</returns>
		/// <remarks>This implementation supports first chance element moniker deserialization.</remarks>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			global::Microsoft.VisualStudio.Modeling.Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				string tag = reader.LocalName;

				// If it's the same tag as this serializer, attempt a normal deserialize
				if (string.Compare(tag, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// If not try to find a serializer for a derived class with this tag
					if (derivedClassMonikers == null)
					{
						// Descendants with an empty MonikerTagName are left out, so the map holds
						// only descendants that support monikers.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// Get the derived serializer and call the static method
							ForeignKeySerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ForeignKeySerializer;
							Debug.Assert(((object)serializer) != null);
							newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			} // end if (serializationContext.Failed) else ...
			return newMoniker;
		}
		/// <summary>
		/// Creates a new ForeignKey element moniker.
		/// </summary>
		/// <param name="serializationContext">The settings to be used during serialization.</param>
		/// <param name="reader">The XmlReader containing the moniker instance.</param>
		/// <param name="sourceRolePlayer">Parent element of the element moniker.</param>
		/// <param name="relDomainClassId">The ID of the domain relationship in which the element moniker to create belongs.</param>
		/// <param name="partition">The partition in which to create the element moniker.</param>
		/// <returns></returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// ForeignKey has no moniker form; references to it cannot be written or read as
			// monikers.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Builds a lookup dictionary to find derived classes based on Moniker tag name.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="domainDataDirectory">Directory for this domain model</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get the DomainClass
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ForeignKey.DomainClassId);

			// Gets all descendants of this class
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				// Iterate over all of the derived classes
				foreach(DomainClassInfo descendant in descendants)
				{
					// Get the serializer
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						// Get the tag name
						string xmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Duplicate moniker tags among descendants make Add throw while the
							// table is built.
							derivedClassMonikers.Add(xmlTagName, descendant);
						}
					}
				}
			}
		}
		#endregion // Instance Identity Methods
		#region De-Serialization write methods
		/// <remarks>Not supported for element monikerization semantics</remarks>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Records a serialization error instead of writing anything, so any link whose role
			// player is a ForeignKey cannot be saved by moniker.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, @"ForeignKey");
		}

		/// <summary>
		/// Writes a ForeignKey element to XML.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "'Write' methods are self-validating")]
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Validate parameters
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}

			// Start the element
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The namespace is applied only when root settings supply a non-empty target
				// namespace; nested elements are written without it.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// If we are the root element, we will write the "dslVersion" attribute.
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
			{
				writer.WriteAttributeString(@"dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write properties as attributes into the start element tag
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write child elements
			if (!serializationContext.Result.Failed)
			{
				// Children are skipped after a failure while writing attributes, but the end tag
				// below is still written so the XML stays well formed.
				WriteElements(serializationContext, element, writer);
			}

			// End element tag
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes model element properties into instance XML attributes
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Serializes model element members into XML child elements
		/// </summary>
		protected virtual void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			ForeignKey elementAsForeignKey = element as ForeignKey;
			// Write child elements
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, elementAsForeignKey, writer);
			}
		}
		#endregion // De-Serialization write methods

		#region De-Serialization child write methods
		private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ForeignKey element, global::System.Xml.XmlWriter writer)
		{
			// Null when the key has no column link; then no "column" wrapper is written at all,
			// which Read accepts.
			ForeignKeyReferencesProperty childElementAsForeignKeyReferencesProperty = ForeignKeyReferencesProperty.GetLinkToColumn(element);
			if (!serializationContext.Result.Failed && childElementAsForeignKeyReferencesProperty != null)
			{
				// Get the serializer and serializer info for this relationship class
				global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(ForeignKeyReferencesProperty.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				Debug.Assert(relationshipSerializer != null, 
					"ForeignKeyReferencesProperty should have an XmlSerializer of type DomainRelationshipXmlSerializer");
				// Write child elements for non-root relationships
				writer.WriteStartElement(@"column");
				System.Type forwardedType = typeof(ForeignKeyReferencesProperty);
				// We need to serialize the actual type (for derived classes), make sure we're not overriding the serializer
				if (childElementAsForeignKeyReferencesProperty.GetType() != forwardedType)	
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childElementAsForeignKeyReferencesProperty.GetDomainClass().Id);
					serializer.Write(serializationContext, childElementAsForeignKeyReferencesProperty, writer);
				}
				else
				{
					// Write the source element
					ModelElement rolePlayer = childElementAsForeignKeyReferencesProperty.Property;
					// Get the serializer for the source and only use its moniker capability
					DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					// Only the role player's moniker is written inside the wrapper; the
					// relationship itself carries no extra data in this form.
					sourceSerializer.WriteMoniker(serializationContext, rolePlayer, writer, element, relationshipSerializer);
				}
				writer.WriteEndElement();
			}
			// Written after "column", the same order in which Read handles them, though Read would
			// accept either order.
			ForeignKeyReferencesPrimaryKey childElementAsForeignKeyReferencesPrimaryKey = ForeignKeyReferencesPrimaryKey.GetLinkToPrimaryKey(element);
			if (!serializationContext.Result.Failed && childElementAsForeignKeyReferencesPrimaryKey != null)
			{
				// Get the serializer and serializer info for this relationship class
				global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(ForeignKeyReferencesPrimaryKey.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				Debug.Assert(relationshipSerializer != null, 
					"ForeignKeyReferencesPrimaryKey should have an XmlSerializer of type DomainRelationshipXmlSerializer");
				// Write child elements for non-root relationships
				writer.WriteStartElement(@"primaryKey");
				System.Type forwardedType = typeof(ForeignKeyReferencesPrimaryKey);
				// We need to serialize the actual type (for derived classes), make sure we're not overriding the serializer
				if (childElementAsForeignKeyReferencesPrimaryKey.GetType() != forwardedType)	
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childElementAsForeignKeyReferencesPrimaryKey.GetDomainClass().Id);
					serializer.Write(serializationContext, childElementAsForeignKeyReferencesPrimaryKey, writer);
				}
				else
				{
					// Write the source element
					ModelElement rolePlayer = childElementAsForeignKeyReferencesPrimaryKey.Property;
					// Get the serializer for the source and only use its moniker capability
					DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					// Writes the moniker of the primary-key Property; the serializer of that
					// Property's own class decides its format.
					sourceSerializer.WriteMoniker(serializationContext, rolePlayer, writer, element, relationshipSerializer);
				}
				writer.WriteEndElement();
			}
		}
		#endregion // De-Serialization write methods

		#region Name resolution methods
		/// <summary>
		/// Generates a qualified name for this instance.
		/// </summary>
		/// <param name="directory">XmlSerializationDirectory</param>
		/// <param name="element">ForeignKey to evaluate Qualified name for</param>
		/// <returns>Qualified name string</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			// The qualified name is taken from the key's Association, so keys in the same
			// association share it. A key without one gets an empty name.
			ForeignKey elementAsForeignKey = element as ForeignKey;
			Debug.Assert(elementAsForeignKey != null);

			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = null;
			rolePlayer = elementAsForeignKey.Association;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Returns the qualifier string that should be appended in fully 
		/// qualified moniker strings for an instance of this type.
		/// </summary>
		/// <param name="directory">XmlSerializationDirectory</param>
		/// <param name="element">ForeignKey to evaluate moniker qualifier for</param>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			ForeignKey elementAsForeignKey = element as ForeignKey;
			Debug.Assert(elementAsForeignKey != null);

			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = null;
			// The qualifier is also taken from the Association; with none it is empty.
			rolePlayer = elementAsForeignKey.Association;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}
		#endregion // Name resolution methods
	}
}
#pragma warning restore 1591
