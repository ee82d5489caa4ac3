using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ZalbeRia.Candle.SystemModel
{
	#region ComponentHasLayerPackagesSerializer private class
	/// <summary>
	/// Serializer ComponentHasLayerPackagesSerializer for DomainRelationship ComponentHasLayerPackages.
	/// </summary>
	public class ComponentHasLayerPackagesSerializer : DomainRelationshipXmlSerializer
	{
		#region Private fields
		/// <summary>
		/// Maps XML tag names to concrete derived relationship classes. It is built lazily on first
		/// use and then reused for every later lookup by this serializer.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names to derived classes. It stays empty for this relationship, since
		/// only derived serializers that return a non-empty MonikerTagName add entries.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructor
		/// <summary>
		/// Serializer ComponentHasLayerPackagesSerializer for DomainRelationship ComponentHasLayerPackages.
		/// </summary>
		public ComponentHasLayerPackagesSerializer()
			: base()
		{
		}
		#endregion
		
		#region Public properties
		/// <summary>
		/// Gets the XmlTagName to use for serializing instances of this class.
		/// </summary>
		/// <value>"componentHasLayerPackages"</value> 
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "componentHasLayerPackages";
			}
		}

		/// <summary>
		/// Gets the outer moniker tag name. This is the name
		/// of the tag that identifies instances of this relationship
		/// when they are monikerized. Returns <see cref="String.Empty"/>
		/// if this relationship can't be monikerized.
		/// </summary>
		/// <value>String.Empty</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An empty name marks this relationship as never written or looked up by
				// reference.
				return String.Empty;
			}
		}

		/// <summary>
		/// Overridden. See <see cref="DomainRelationshipXmlSerializer.MonikerAttributeName"/>.
		/// </summary>
		/// <value>String.Empty</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion
		
		#region Serialization helpers
		/// <summary>
		/// Reads serialized data.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="element">The domain model element that 
		/// is being read (deserialized).
		/// </param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store.</param>
		/// <exception cref="ArgumentNullException">One or more of
		/// the parameters passed in was null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Readers not positioned on appropriate XML nodes will 
		/// result in <see cref="ArgumentException" /> being thrown.
		/// </exception>
		/// <remarks>
		/// This method calls ReadPropertiesFromAttributes, 
		/// ReadTargetRolePlayer and ReadElements
		/// inside it. Depending on the serialization needs, each method can 
		/// be overridden.
		/// </remarks>
		/// <seealso cref="Write"/>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region ComponentHasLayerPackages Relationship Specific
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

			// Attributes are read first, while the reader still sits on the relationship tag; once
			// SkipToFirstChild moves it inward, the tag's attributes can no longer be reached.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!(serializationContext.Result).Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// The target role player must be the first child element, because
					// ReadTargetRolePlayer consumes elements until one matches LayerPackage and
					// reports the ones before it as unexpected.
					ReadTargetRolePlayer(serializationContext, element, reader);

					// ReadElements is empty here, so unless a subclass overrides it, every
					// remaining child element is reported as unexpected and skipped one at a time
					// until the end of the relationship's content.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						
						// Skipping after the report is what moves the reader on; without it, an
						// element that ReadElements leaves unread would keep this loop running
						// forever.
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// We need to report a missing relationship end
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ComponentHasLayerPackages");
				}
			}

			// Always skip the entire relationship, not just contents
			SerializationUtilities.Skip(reader);
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Reads the serialized form of the target role player for ComponentHasLayerPackages.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="element">The model element of ComponentHasLayerPackages being read (deserialized).
		/// At the end of this method, <paramref name="element"/> is linked to
		/// the target end of the relationship.</param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store.</param>
		/// <exception cref="ArgumentNullException">One or more of
		/// the parameters passed in was null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Readers not positioned on appropriate XML nodes will
		/// result in <see cref="ArgumentException" /> being thrown.
		/// </exception>
		/// <remarks>
		/// It is possible to override this method and change its behavior
		/// completely so as to not serialize instances of LayerPackage.
		/// </remarks>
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
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(LayerPackage.DomainClassId);

			while (!(serializationContext.Result).Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateInstance returns null for an element whose name the LayerPackage
				// serializer does not recognize, which sends that element to the
				// unexpected-element branch rather than ending the loop.
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// This is the recommended pattern for deserializing the target role
					// player element and for linking the newly created target role player
					// to the ComponentHasLayerPackages model element.
                    DomainRoleInfo.SetRolePlayer(element as ElementLink, ComponentHasLayerPackages.LayerPackageDomainRoleId, targetRolePlayer);
					// The serializer is looked up again by the created element's own class, so a
					// subclass of LayerPackage is read by its own serializer rather than the base
					// one.
					DomainClassXmlSerializer targetRolePlayerDerivedSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					targetRolePlayerDerivedSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only one target is read; a link has exactly one target end, so the loop
					// stops at the first element that can be created.
					break;
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// This is reached when no child could be created or the reading failed first; the link
			// is then left with a placeholder target and is reported as dangling.
			if (targetRolePlayer == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ComponentHasLayerPackages");
			}
		}

		/// <summary>
		/// Reads XML attributes from the store. Subclasses overwrite this to
		/// deserialize the attributes of the XML element.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="element">The domain model element that holds the 
		/// properties. The caller should pass in the ComponentHasLayerPackages instance that is
        /// currently being deserialized.</param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store. <paramref name="reader" /> is positioned on
		/// element represented by this serializer.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Reads child XML elements relevant for ComponentHasLayerPackages from the store. Subclasses
		/// overwrite this to deserialize additional child elements.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="element">The domain model element that 
		/// holds the properties. The caller should pass in the ComponentHasLayerPackages instance 
		/// that is currently being deserialized.</param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		#endregion

		#region Virtual Serializer Framework methods
		/// <summary>
		/// Attempts to verify whether it can read the passed-in XML using
		/// the XmlNodeName and if so creates an instance of
		/// ComponentHasLayerPackages.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store. Typically the method cannot expect the reader
		/// to position on a particular element.The method should verify that
		/// it can indeed read the data and
		/// must be able to handle readers not positioned on desired elements.
		/// </param>
		/// <param name="partition">The partition that will hold the newly created instance.
		/// </param>
		/// <returns>An instance of ComponentHasLayerPackages or null if the element name
		/// does not match. </returns>
		/// <exception cref="ArgumentNullException">One or more of
		/// the parameters passed in was null.
		/// </exception>
		/// <remarks>
		/// <para>
		/// The deserialization framework will then invoke the 
		/// <see cref="DomainXmlSerializer.Read"/>
		/// method that the receiver can overwrite to customize the deserialization.
		/// </para>
		/// <para>
		/// It is possible to override this method and change its behavior
		/// completely so as to not serialize instances of ComponentHasLayerPackages.
		/// </para>
		/// </remarks>
		/// <seealso cref="DomainXmlSerializer.Read"/>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region ComponentHasLayerPackages Relationship Specific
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

			// False allows the base tag itself to match, as well as the tags of derived classes.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Attempts to verify whether it can read the passed-in XML using
		/// the XmlNodeName and if so creates an instance of
		/// a domain class derived from ComponentHasLayerPackages.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store. Typically the method cannot expect the reader
		/// to position on a particular element.The method should verify that
		/// it can indeed read the data and
		/// must be able to handle readers not positioned on desired elements.
		/// </param>
		/// <param name="partition">The partition that will hold the newly created instance.
		/// </param>
		/// <returns>An instance of a domain class derived from ComponentHasLayerPackages or null if the element name
		/// does not match. </returns>
		/// <exception cref="ArgumentNullException">One or more of
		/// the parameters passed in was null.
		/// </exception>
		/// <seealso cref="DomainXmlSerializer.Read"/>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region ComponentHasLayerPackages Relationship Specific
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
			
			// True skips the base tag, so only elements that belong to a derived relationship
			// class produce a link.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Attempts to verify whether it can read the passed-in XML using
		/// the XmlNodeName and if so creates an instance of
		/// ComponentHasLayerPackages.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store. Typically the method cannot expect the reader
		/// to position on a particular element.The method should verify that
		/// it can indeed read the data and
		/// must be able to handle readers not positioned on desired elements.
		/// </param>
		/// <param name="partition">The partition that will hold the newly created instance.
		/// </param>
		/// <param name="derivedTypesOnly">Instance may be created only if element is one derived from ComponentHasLayerPackages.
		/// </param>
		/// <returns>An instance of ComponentHasLayerPackages or null if the element name does not match. </returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			#region ComponentHasLayerPackages Relationship Specific
			ModelElement result = null;
			if (!(serializationContext.Result).Failed && 
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string readName = reader.LocalName;
				
				// The comparison is culture-sensitive and case-sensitive, so a tag that differs
				// only in letter case does not match and falls through to the derived-class
				// lookup.
				if (!derivedTypesOnly && string.Compare(readName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built on the first call that is not an exact match, and never rebuilt.
					// Derived classes registered after that call are not seen.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);	
					}
					
					DomainClassInfo derivedClass = null;
					// An unknown tag leaves result null, which tells the caller that this
					// serializer cannot read the element.
					if (derivedClasses.TryGetValue(readName, out derivedClass) && derivedClass != null)
					{
						ComponentHasLayerPackagesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ComponentHasLayerPackagesSerializer;
						// The cast assumes every derived serializer extends this class; if it does
						// not, the cast yields null and this call throws.
						result = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return result;
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Creates an instance of ComponentHasLayerPackages with default initialization.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store.</param>
		/// <param name="partition">The partition that will hold the newly created instance.</param>
		/// <returns>Instance of ComponentHasLayerPackages.</returns>
		/// <remarks>
		/// The newly created instance of ComponentHasLayerPackages must be returned.
		/// </remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region ComponentHasLayerPackages Relationship Specific
			// Both ends start as placeholders. ReadTargetRolePlayer later fills the target end;
			// the source end is expected to be set by whoever reads the containing component.
			return new ComponentHasLayerPackages(partition, 
				RoleAssignment.CreatePlaceholderRoleAssignment(global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages.ComponentDomainRoleId), 
				RoleAssignment.CreatePlaceholderRoleAssignment(global::ZalbeRia.Candle.SystemModel.ComponentHasLayerPackages.LayerPackageDomainRoleId));
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Creates the derived classes lookup table that contains serialization behaviors
		/// for all derived classes.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context used to look up the serializers.
		/// </param>
		/// <param name="domainDataDirectory">Data Directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The comparer matches the CurrentCulture comparison used in
			// InternalTryCreateInstance, so lookups behave the same way as the direct tag test.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ComponentHasLayerPackages.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Type derivedImplClass = derivedDomainClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from XML.
					if (!derivedImplClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (derivedSerializer != null)
						{
							string dervivedXmlTagName = derivedSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(dervivedXmlTagName))
							{
								// Add throws if two derived classes share a tag name, so tag names
								// must be unique across the hierarchy.
								derivedClasses.Add(dervivedXmlTagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to verify whether it can read the passed-in XML using
		/// the XmlNodeName and if so creates a moniker instance of 
		/// ComponentHasLayerPackages.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store. Typically the method cannot expect the reader
		/// to position on a particular element. The method should verify that
		/// it can indeed read the data and
		/// must be able to handle readers not positioned on desired elements.
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The source role player for the instance being deserialized.
		/// </param>
		/// <param name="relDomainClassId">
		/// DomainClassId for the relationship.
		/// </param>
		/// <param name="partition">Partition that will hold the created instance.</param>
		/// <returns>An instance of Moniker or null if the element name
		/// does not match. </returns>
		/// <exception cref="ArgumentNullException">One or more of
		/// the parameters passed in was null.
		/// </exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region ComponentHasLayerPackages Relationship Specific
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
			
			Moniker result = null;
			if (!(serializationContext.Result).Failed && 
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string readName = reader.LocalName;

				// MonikerTagName is empty, so this only matches an element whose local name is
				// empty; in practice the derived-class table decides the result.
				if (string.Compare(readName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);	
					}
					
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(readName, out derivedClass) && derivedClass != null)
					{
						ComponentHasLayerPackagesSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ComponentHasLayerPackagesSerializer;
						result = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Creates an instance of Moniker.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when reading from <paramref name="reader"/>.
		/// </param>
		/// <param name="reader">An <see cref="XmlReader"/> for reading from the
		/// untyped data store.</param>
		/// <param name="sourceRolePlayer">
		/// The source role player for the instance being deserialized.
		/// </param>
		/// <param name="relDomainClassId">
		/// DomainClassId for the ComponentHasLayerPackages relationship.
		/// </param>
		/// <param name="partition">Partition that will hold the created instance.</param>
		/// <returns>Instance of Moniker.</returns>
		/// <remarks>
		/// ComponentHasLayerPackages cannot be monikerized.
		/// </remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Throws because this relationship has no moniker form; TryCreateMonikerInstance never
			// reaches this method while MonikerTagName stays empty.
			throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Creates the derived classes lookup table that contains serialization behaviors
		/// for all derived classes.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context used to look up the serializers.
		/// </param>
		/// <param name="domainDataDirectory">Data Directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ComponentHasLayerPackages.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedSerializer != null)
					{
						string dervivedMonikerTagName = derivedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(dervivedMonikerTagName))
						{
							derivedClassMonikers.Add(dervivedMonikerTagName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker to the supplied <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when writing to <paramref name="writer"/>.
		/// </param>
		/// <param name="element">The domain model element this serializer is
		/// asked to serialize.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> for writing to the
		/// untyped data store.</param>
		/// <param name="sourceRolePlayer">The model element that plays the source role of this relationship.</param>
		/// <param name="relSerializer">The serializer for the ComponentHasLayerPackages relationship domain class.</param>
		/// <remarks>
		/// By default, relationships cannot be monikerized.
		/// </remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region ComponentHasLayerPackages Relationship Specific
		   // Only a serialization message is recorded and nothing is written to the writer, so the
		   // output holds no reference for this link.
		   CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ComponentHasLayerPackages");
		   #endregion //ComponentHasLayerPackages Relationship Specific
		}
		
		/// <summary>
		/// Writes the ComponentHasLayerPackages to the supplied <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when writing to <paramref name="writer"/>.
		/// </param>
		/// <param name="element">The domain model element this serializer is
		/// asked to serialize.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> for writing to the
		/// untyped data store.</param>
		/// <param name="rootElementSettings">
		/// Information, such as whether the serialization is a part of a root
		/// element or a root element.
		/// </param>
		/// <remarks>
		/// Instances of ComponentHasLayerPackages are not written on their own.
		/// <seealso cref="Read"/>
		/// </remarks>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
		 	// A link is written only as part of its source component, so being asked to write one
		 	// directly is an error.
		 	throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Writes ModelElement properties as XML attributes into the supplied <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when writing to <paramref name="writer"/>.
		/// </param>
		/// <param name="element">The domain model element this serializer is
		/// asked to serialize.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> for writing to the
		/// untyped data store.</param>
		/// <remarks>
		/// ComponentHasLayerPackages has no properties. 
		/// </remarks>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes ModelElements as XML child elements into the supplied <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context to use when writing to <paramref name="writer"/>.
		/// </param>
		/// <param name="element">The domain model element this serializer is
		/// asked to serialize.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> for writing to the
		/// untyped data store.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Calculates the Qualified name (fullform) using the directory argument.
		/// </summary>
		/// <param name="directory">
		/// Directory containing the serializers for all classes.
		/// </param>
		/// <param name="element">Element for which the qualified name is computed.</param>
		/// <returns>Qualified name.</returns>
		/// <exception cref="ArgumentNullException">If directory is null.</exception>
		/// <exception cref="ArgumentNullException">If element is null.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region ComponentHasLayerPackages Relationship Specific
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// We use the source role play element name to be the name of the relationship
			// when serializing the fullform.
			ComponentHasLayerPackages relationship = element as ComponentHasLayerPackages;
		    	// If the element is not a ComponentHasLayerPackages, the cast yields null and this
		    	// line throws a NullReferenceException rather than an ArgumentException.
		    	ModelElement sourceRolePlayer = relationship.Component;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			// A link that has no source component has no qualified name; the empty string stands
			// for that case.
			return string.Empty;
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Gets the moniker qualifier (the parent moniker name). This is only used when
		/// this DomainRelationship is monikerized.
		/// </summary>
		/// <param name="directory">
		/// Directory containing the serializers for all classes.
		/// </param>
		/// <param name="element">Element for which the qualified name is computed.</param>
		/// <returns>Qualified name.</returns>
		/// <exception cref="ArgumentNullException">If directory is null.</exception>
		/// <exception cref="ArgumentNullException">If element is null.</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region ComponentHasLayerPackages Relationship Specific
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// We use the source role play element name to be the name of the relationship
			// when serializing the fullform.
			ComponentHasLayerPackages relationship = element as ComponentHasLayerPackages;
		    	// Same cast as in CalculateQualifiedName: an element of another type ends in a
		    	// NullReferenceException here.
		    	ModelElement sourceRolePlayer = relationship.Component;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceSerializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return string.Empty;
			#endregion //ComponentHasLayerPackages Relationship Specific
		}

		/// <summary>
		/// Gets whether instances of ComponentHasLayerPackages will serialize an Id tag
		/// inside the relationship element tag.
		/// </summary>
		public override bool SerializesId
		{
			// No Id is written, so a link cannot be found by identity after loading; it exists
			// only through its position inside the component.
			get { return false; }
		}

		/// <summary>
		/// Gets whether instances of ComponentHasLayerPackages will serialize a link
		/// tag between the relationship element tag and the target element tag.
		/// </summary>
		public override bool UsesFullForm
		{
			// Short form: the target element is written directly inside the component's tag, with
			// no wrapper tag for the link itself.
			get { return false; }
		}
		#endregion
	}
	#endregion //ComponentHasLayerPackagesSerializer private class
}
