using ZalbeRia.Candle.SystemModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer for LayerHasConfigurationParts. 
	/// </summary>
	public class LayerHasConfigurationPartsSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// LayerHasConfigurationPartsSerializer Constructor
		/// </summary>
		public LayerHasConfigurationPartsSerializer()
			: base()
		{
		}
		#endregion // Constructor

		#region Method Overrides
		#region XmlNames
		/// <summary>
		/// Gets the XML tag name for the LayerHasConfigurationParts class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "layerHasConfigurationParts";
			}
		}
		/// <summary>
		/// Gets the XML tag name for the LayerHasConfigurationParts class's moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return String.Empty;
			}
		}
		/// <summary>
		/// Gets the XML attribute name for the LayerHasConfigurationParts class's moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return String.Empty;
			}
		}
		#endregion // XmlNames

		#region Read methods
		/// <summary>
		/// Read in an instance of LayerHasConfigurationParts.
		/// </summary>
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

			// Read properties on the relationship
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// Read role players
				// The rolePlayer element should not be an empty element.
				if (!reader.IsEmptyElement)
				{
	                // Moves the reader onto the first nested element, which must be the
	                // configuration part; the link itself carries no role-player reference for it.
	                SerializationUtilities.SkipToFirstChild(reader);
	                // Only the target role is read from XML. The layer role keeps its placeholder
	                // from CreateInstance and is expected to be filled by whoever owns this nested
	                // link.
	                this.ReadTargetRolePlayer(serializationContext, element, reader);
			
	                // Any elements left after the configuration part go to ReadElements; whatever
	                // it does not consume is reported and skipped, so every pass either reads or
	                // skips one element and the loop cannot spin on the same node.
	                while (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
					{
						// Read elements.
						this.ReadElements(serializationContext, element, reader);
                        if (!serializationContext.Result.Failed &&
                            !reader.EOF &&
                            reader.NodeType == XmlNodeType.Element)
                        {
                            CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
					}
				}
				else
				{
                    // An empty link element has no configuration part, so the link is reported as
                    // dangling instead of being left with a placeholder target.
                    CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "LayerHasConfigurationParts" /*RESOURCE*/);
				}
			}
			// Always skips past the end of the link element, including after a failed read, so the
			// caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the in the target role player.
		/// </summary>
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

			ModelElement newElement = null;

			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ConfigurationPart.DomainClassId);

			// Elements the ConfigurationPart serializer cannot create are reported and skipped
			// until one succeeds; only the first created part is used, and the break leaves later
			// siblings for the loop in Read.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateInstance on the ConfigurationPart serializer can return a derived
				// configuration part type, so the serializer for the actual class is looked up
				// afterwards to read its content.
				newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);

				if (newElement != null)
				{
					// Set role player
					DomainRoleInfo.SetRolePlayer(element as ElementLink, LayerHasConfigurationParts.ConfigurationPartDomainRoleId, newElement);

					// Read the player
					DomainClassXmlSerializer roleSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					roleSerializer.Read(serializationContext, newElement, reader);
					break;
				}
				else
				{
                    CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				    SerializationUtilities.Skip(reader);
				}
			}
			// Reached when no element could be created, either because the children ran out or
			// because reading failed first; both cases are reported as a dangling link.
			if (newElement == null)
			{
                CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "LayerHasConfigurationParts" /*RESOURCE*/);
			}
		}

		/// <summary>
		/// Reads values of properties stored in the attributes on XmlReader.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

        /// <summary>
		/// Reads in values of child elements for LayerHasConfigurationParts.
		/// This method is called by Read.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Creates an instance of LayerHasConfigurationParts on Read.
		/// </summary>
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
		/// A Read method that handles polymorphism.
		/// </summary>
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

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement modelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// With derivedTypesOnly set, an exact tag match is ignored so that only subclasses
				// registered in the lookup table are created; this is how TryCreateDerivedInstance
				// differs from TryCreateInstance.
				if (!derivedTypesOnly && String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built lazily on first use and cached for the life of
					// this serializer, so descendants or serializers registered later are not
					// picked up.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo concreteType = null;
					// An unknown tag returns null rather than failing; callers treat null as "not
					// this element".
					if (derivedClasses.TryGetValue(localName, out concreteType) && (concreteType != null))
					{
						// The cast assumes every serializer registered for a descendant class
						// derives from this serializer; otherwise concreteSerializer is null here.
						LayerHasConfigurationPartsSerializer concreteSerializer = serializationContext.Directory.GetSerializer(concreteType.Id) as LayerHasConfigurationPartsSerializer;
						modelElement = concreteSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates an instance of LayerHasConfigurationParts.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">For reading the data.</param>
		/// <param name="partition">The partition to create the element in.</param>.
		/// <returns>The newly created model element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. Read fills only the configuration part role.
			return new LayerHasConfigurationParts(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(LayerHasConfigurationParts.AbstractLayerDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(LayerHasConfigurationParts.ConfigurationPartDomainRoleId));
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are XML tag names compared with the current culture, matching the comparison
			// used when the table is queried.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo root = domainDataDirectory.GetDomainClass(LayerHasConfigurationParts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = root.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo concreteType in allDescendants)
				{
					Type implementationClass = concreteType.ImplementationClass;
					// Abstract descendants are left out because no instance can be created for
					// them.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer customSerializer = serializationContext.Directory.GetSerializer(concreteType.Id);
						if (customSerializer != null)
						{
							string xmlTagName = customSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add throws if two concrete descendants share a tag name, so tag
								// names must be unique across the descendants.
								derivedClasses.Add(xmlTagName, concreteType);
							}
						}
					}
				}
			}
		}
		#endregion	// Read methods
		#region Read Moniker methods
		/// <summary>
		/// A Read method that handles polymorphism.
		/// </summary>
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
				string localName = reader.LocalName;
				// MonikerTagName is empty for this class, so a matching element would have an
				// empty local name; in practice only derived moniker tags from the lookup table
				// can create a moniker.
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo concreteType = null;
					if (derivedClassMonikers.TryGetValue(localName, out concreteType) && (concreteType != null))
					{
						LayerHasConfigurationPartsSerializer concreteSerializer = serializationContext.Directory.GetSerializer(concreteType.Id) as LayerHasConfigurationPartsSerializer;
						moniker = concreteSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates an instance of LayerHasConfigurationParts on Read.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">For reading the data.</param>
		/// <param name="sourceRolePlayer">Source role player which the moniker is used to resolve target role.</param>
		/// <param name="relDomainClassId">DomainClassId of the LayerHasConfigurationParts.</param>
		/// <param name="partition">The partition to create the moniker in.</param>
		/// <returns>The moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            // Moniker references to this link are not read; links in this form exist only as
            // nested elements.
            throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo root = domainDataDirectory.GetDomainClass(LayerHasConfigurationParts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = root.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo concreteType in allDescendants)
				{
					// Unlike the instance table, abstract descendants are not filtered out here,
					// because a moniker does not create an instance of the class.
					DomainClassXmlSerializer customSerializer = serializationContext.Directory.GetSerializer(concreteType.Id);
					if (customSerializer != null)
					{
						string monikerTagName = customSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							derivedClassMonikers.Add(monikerTagName, concreteType);
						}
					}
				}
			}
		}
		#endregion	// Read Moniker methods
		#region Write methods
		/// <summary>
		/// Writes MonikerType as a moniker.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
            // Reports through the serialization messages instead of throwing, so saving carries on
            // with an error result.
            CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "LayerHasConfigurationParts" /*RESOURCE*/);
		}

		/// <summary>
		/// Writes LayerHasConfigurationParts to XmlWriter.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing is not supported, so a model holding this link can be loaded but not saved
			// through this serializer.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes properties as attributes on the LayerHasConfigurationParts being written.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes child elements for LayerHasConfigurationParts.
		/// This method is called by Write.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion	// Write methods
		#region Utility methods

		/// <summary>
		/// Calculates the qualified name for the moniker of the element passed in.
		/// </summary>
		/// <param name="directory">The serializer directory that has the serializers for the domain classes.</param>
		/// <param name="element">The element for which the qualified is to be calculated.</param>
		/// <returns>Qualified name for the moniker.</returns>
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
			// A non-LayerHasConfigurationParts element makes the cast produce null, and the next
			// line then throws NullReferenceException.
			LayerHasConfigurationParts relTypeInstance = element as LayerHasConfigurationParts;
			ModelElement sourceRolePlayer = relTypeInstance.AbstractLayer;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			// A link whose layer is not yet set, such as one still holding the placeholder from
			// reading, gets an empty qualified name.
			return String.Empty;
		}

		/// <summary>
		/// Gets the qualifier that's required to form a qualifed name with the moniker for this element.
		/// </summary>
		/// <param name="directory">The serializer directory that has the serializers for the domain classes.</param>
		/// <param name="element">The element for which the qualifier is to be calculated.</param>
		/// <returns>Qualifier string for the moniker.</returns>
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
			LayerHasConfigurationParts relTypeInstance = element as LayerHasConfigurationParts;
			ModelElement sourceRolePlayer = relTypeInstance.AbstractLayer;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			// Same fallback as CalculateQualifiedName: no layer gives an empty qualifier.
			return String.Empty;
		}

		/// <summary>
		/// Tell VisualStudio that the XML doesn't include the ID.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id attribute is read, so each loaded link gets a new identity.
				return false;
			}
		}
		/// <summary>
		/// Tell VisualStudio that this serializer does not serialize in the
		/// full domain relationship form that includes both roles.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Short form: only the configuration part is nested, and the layer is implied by
				// where the link appears.
				return false;
			}
		}
		#endregion	// Utility methods
		#endregion	// Method Overrides
	}
}
