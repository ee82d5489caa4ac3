using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ZalbeRia.Candle.SystemModel
{
	#region LayerPackageReferencesInterfaceLayer Xml Serialization Handler

	/// <summary>
	/// Custom XML Serializer for the LayerPackageReferencesInterfaceLayer domain relationship.
	/// (...and for any class that derives from it).
	/// </summary>
	public class LayerPackageReferencesInterfaceLayerSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// LayerPackageReferencesInterfaceLayerSerializer Constructor
		/// </summary>
		public LayerPackageReferencesInterfaceLayerSerializer() : base()
		{
		}
		#endregion // Constructor

		#region XML Serialization helper methods

		/// <summary>
		/// Gets the name of the XML tag that begins the XML form of the element.
		/// </summary>
		public override string XmlTagName { [DebuggerStepThrough] get { return "layerPackageReferencesInterfaceLayer"; } }
		/// <summary>
		/// Gets the name of the XML tag that begins the XML for of the moniker for the element, if any.
		/// </summary>
		public override string MonikerTagName { [DebuggerStepThrough] get { return string.Empty; } }

		/// <summary>
		/// Gets the name of the monikerAttribute, if any
		/// </summary>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return string.Empty; } }
		/// <summary>
		/// Reads the element from XML.
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="element">The model element.</param>
		/// <param name="reader">The XmlReader.</param>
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

			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Reading stops after the attributes if they already failed the context. The reader is
			// still skipped below.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// The reader has to be on the first child before the target moniker can be
					// read. The target reference is expected as the first child element.
					SerializationUtilities.SkipToFirstChild(reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Any children left after the target are handed to ReadElements. Elements it
					// does not consume are reported and skipped one at a time, so the loop always
					// advances.
					while ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);
						if ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty tag has no child to name the target, so the link is reported as
					// dangling rather than left with a placeholder target.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "LayerPackageReferencesInterfaceLayer");
				}
			}
			// This always runs, even after a failure, so the reader ends past this relationship's
			// tag and the caller can continue with the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target role player of the relationship from XML.
		/// </summary>
		/// <param name="element">The model element.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="serializationContext">The serialization result.</param>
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
			
			Moniker targetMoniker = null;
			// This is the serializer for InterfaceLayer, the class at the target end of the link.
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(InterfaceLayer.DomainClassId);

			while ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
			{
				// The interface layer serializer is asked to recognize the current child as a
				// moniker. The link's LayerPackage is passed as the source role player, so the
				// source end has to be assigned before this read runs.
				if (null != (targetMoniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, ((LayerPackageReferencesInterfaceLayer)element).LayerPackage, LayerPackageReferencesInterfaceLayer.DomainClassId, element.Partition)))
				{
					// Only the target end is stored, as an unresolved moniker. The actual
					// InterfaceLayer is looked up later during moniker resolution, so the
					// reference may point to an element that appears later in the file.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId, targetMoniker);
					SerializationUtilities.Skip(reader);
					// Only the first recognized moniker is taken. Any following children are left
					// for ReadElements in Read.
					break;
				}
				// Children that are not a target moniker are reported and skipped, but reading
				// continues. Only a failed result or the end of the children stops the loop.
				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}

			// This covers reaching the end of the children without finding a moniker, and stopping
			// because of an earlier failure. Either way the link is reported as dangling.
			if (targetMoniker == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "LayerPackageReferencesInterfaceLayer");
			}
		}

		/// <summary>
		/// Reads the attributes on the XML tag representing the element.
		/// </summary>
		/// <param name="element">The model element, unused.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="serializationContext">The serialization result.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Reads the elements on the XML tag representing the element.
		/// </summary>
		/// <param name="element">The model element.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="serializationContext">The serialization result.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		#endregion // XML Serialization helper methods

		#region XML Deserialization methods

		/// <summary>
		/// Try to create an instance of the LayerPackageReferencesInterfaceLayer relationship.
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="partition">The partition where the new element will be created.</param>
		/// <returns>The model element, or null if the element was not created.</returns>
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
		/// Try to create an instance of a relationship derived from LayerPackageReferencesInterfaceLayer.
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="partition">The partition where the new element will be created.</param>
		/// <returns>The created instance.</returns>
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

		/// <summary>
		///  Given an xmlreader, find an xml tag that matches the specified serializer and create an instance of the
		///  appropriate model element. Checks wither the tag matches the base element (if <paramref name="derivedTypesOnly"/> is false).
		///  Looks for derived element matches otherswise.
		///  NOTE: If you are overriding this method in a handler class, you must move the reader off the current tag before calling the base implementation.
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="partition">The partition where the new element will be created.</param>
		/// <param name="derivedTypesOnly">Do not check for the instance tag from the serializer</param>
		/// <returns>The model element, or null if the element was not created.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement result = null;
			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				string currentTagName = reader.LocalName;
				
				// The base tag matches only when derivedTypesOnly is false.
				// TryCreateDerivedInstance always checks derived tags, even when the reader is on
				// this class's own tag.
				if (!derivedTypesOnly && string.Equals(currentTagName, XmlTagName, System.StringComparison.CurrentCulture))
				{
					result = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The derived-tag table is built on first use and kept on this serializer
					// instance. It is never rebuilt, so changes to the domain model's class
					// hierarchy after the first lookup are not seen.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass;
					// An unknown tag yields null rather than an error, so the caller can try other
					// serializers.
					if (derivedClasses.TryGetValue(currentTagName, out derivedClass) && derivedClass != null)
					{
						// This assumes every serializer registered for a descendant class derives
						// from this serializer. Otherwise the cast yields null and the next call
						// throws.
						LayerPackageReferencesInterfaceLayerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as LayerPackageReferencesInterfaceLayerSerializer;
						result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}

		Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Create a Model Element of the appropriate type for a relationship. 
		/// This method is overridden in the parent class and generated class so that it creates the appropriate type.
		/// (Overridden for derived classes).
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="partition">The partition where the new element will be created.</param>
		/// <returns>The created element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both role players start as placeholders. The target is filled in from its moniker in
			// ReadTargetRolePlayer.
			return new LayerPackageReferencesInterfaceLayer(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId) });
		}

		/// <summary>
		/// Construct the lookup table for classes that derive 
		/// from LayerPackageReferencesInterfaceLayer.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(LayerPackageReferencesInterfaceLayer.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = baseDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo d in allDescendants)
				{
					Type tImpl = d.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (!tImpl.IsAbstract)
					{
						DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(d.Id);
						if (s != null)
						{
							string tagName = s.XmlTagName;
							if (!String.IsNullOrEmpty(tagName))
							{
								// Add throws if two descendants share a tag name. Tags are
								// compared with the current culture.
								derivedClasses.Add(tagName, d);
							}
						}
					}
				}
			}
		}

		#endregion // XML Deserialization methods

		#region Moniker methods

		/// <summary>
		/// Creates a Model Element moniker for a target role player.
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="sourceRolePlayer">The model element, unused.</param>
		/// <param name="relDomainClassId">The GUID for the Relationship.</param>
		/// <param name="partition">The partition where the new element will be created.</param>
		/// <returns></returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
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

			Moniker result = null;

			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				string currentTagName = reader.LocalName;
				// MonikerTagName is empty here, and an element's local name is never empty, so
				// this branch is taken only by a derived serializer that defines a moniker tag.
				if (string.Equals(currentTagName, MonikerTagName, System.StringComparison.CurrentCulture))
				{
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This table is cached like derivedClasses. Unlike that table, abstract
					// descendants are included here, because only the moniker tag name is needed.
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass;
					if (this.derivedClassMonikers.TryGetValue(currentTagName, out derivedClass) && derivedClass != null)
					{
						LayerPackageReferencesInterfaceLayerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as LayerPackageReferencesInterfaceLayerSerializer;
						// The cast has the same assumption as in InternalTryCreateInstance. A
						// descendant that keeps this class's CreateMonikerInstance throws
						// NotSupportedException.
						result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// This method is overridden in the parent and child serializers so that it creates the appropriate model element moniker.
		/// This should be overridden for classes that derive from LayerPackageReferencesInterfaceLayer to construct the derived class moniker.
		/// This method must preserve the role name, sourceDirectory if present in re-created moniker
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="sourceRolePlayer">The model element, unused.</param>
		/// <param name="relDomainClassId">The GUID for the Relationship.</param>
		/// <param name="partition">The partition where the new element will be created.</param>
		/// <returns></returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			// This relationship has no moniker form of its own, so only a derived serializer can
			// create one.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct the model element Monikers lookup table for classes that derive 
		/// from LayerPackageReferencesInterfaceLayer.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(LayerPackageReferencesInterfaceLayer.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = baseDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo d in allDescendants)
				{
					DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(d.Id);
					if (s != null)
					{
						string monikerTagName = s.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							derivedClassMonikers.Add(monikerTagName, d);
						}
					}
				}
			}
		}
		Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Creates the Moniker for a LayerPackageReferencesInterfaceLayer Model Element.
		/// </summary>
		/// <remarks>
		/// LayerPackageReferencesInterfaceLayer element monikers are created automaticaly when required by other monikers. This
		/// method should not be called.
		/// </remarks>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="element">The model element to serialize.</param>
		/// <param name="writer">The XmlWriter.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relSerializer">The relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing a moniker for this link only records a message. No XML is written.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "LayerPackageReferencesInterfaceLayer");
		}
		#endregion // Moniker methods

		#region Serialization method

		/// <summary>
		/// Not supported, LayerPackageReferencesInterfaceLayer are relationships, they do not create root elements.
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="element">The model element to serialize.</param>
		/// <param name="writer">The XmlWriter.</param>
		/// <param name="rootElementSettings">The attributes to be associated with the element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// A relationship is always written nested under its source element, never as a root
			// element.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes the properties of the element as XML attributes
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes the properties of the element as XML elements
		/// </summary>
		/// <param name="serializationContext">The serialization result.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Calculate the qualified name for the semantic content backing the provided element.
		/// (not used for relationship elements. Qualified names are used for linking
		/// semantic elements without link elements being present).
		/// </summary>
		/// <param name="directory">Serialization Directory.</param>
		/// <param name="element">The element to compute the name for.</param>
		/// <returns>A string.</returns>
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

			// If element is not a LayerPackageReferencesInterfaceLayer, link is null and the next
			// line throws NullReferenceException.
			LayerPackageReferencesInterfaceLayer link = element as LayerPackageReferencesInterfaceLayer;

			// Generate the name for the source.
			ModelElement source = link.LayerPackage;
			// With no source element the name is empty. Otherwise the name comes from the
			// LayerPackage, so the link has no name of its own.
			if (source != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(source.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, source);
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets the qualifier to use when computing a moniker.
		/// (not used for relationship elements. Qualified names are used for linking
		/// semantic elements without link elements being present).
		/// </summary>
		/// <param name="directory">Serialization Directory.</param>
		/// <param name="element">The element to compute the name for.</param>
		/// <returns>A string.</returns>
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

			// As in CalculateQualifiedName, an element of another type makes link null, and the
			// next line throws.
			LayerPackageReferencesInterfaceLayer link = element as LayerPackageReferencesInterfaceLayer;
			// Generate the name for the source.
			ModelElement source = link.LayerPackage;
			// The qualifier also comes from the LayerPackage end, or is empty when there is no
			// source.
			if (source != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(source.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, source);
			}
			return string.Empty;
		}
		#endregion // Serialization methods

		#region Reference resolution methods

		/// <summary>
		/// Converts a monikerString to a real moniker for this element relative to sourceElement.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="sourceElement">Element this moniker was defined on</param>
		/// <param name="domainClassId">Domain Class of moniker.
		/// Relationships may have different monikers for different target domain classes</param>
		/// <param name="monikerString">String form of moniker</param>
		/// <param name="store">Store to create moniker on</param>
		/// <returns>A real moniker based on formString</returns>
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
			// An empty moniker string is rejected here together with null, although both raise
			// ArgumentNullException.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}

			MonikerKey monikerKey = null;
			// A fully qualified string is used as the key unchanged. Only relative strings take
			// the source's qualifier.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				monikerKey = new MonikerKey(monikerString, LayerPackageReferencesInterfaceLayer.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer sourceElementSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = sourceElementSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// A relative moniker is prefixed with the source element's qualifier and a "/",
				// which reverses the shortening done in SerializeReference. For example, qualifier
				// "Pkg" and moniker "Layer" give the key "Pkg/Layer".
				monikerKey = new MonikerKey(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), LayerPackageReferencesInterfaceLayer.DomainClassId, domainClassId, store);
			}
			return new Moniker(monikerKey, store);
		}

		/// <summary>
		/// Writes a targetElement reference for the provided sourceElement.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="sourceElement">Element this moniker will be defined on</param>
		/// <param name="targetElement">Target of the reference</param>
		/// <returns></returns>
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

			DomainClassXmlSerializer targetElementSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string result = targetElementSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetElementSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// An empty target qualifier leaves the fully qualified name unchanged.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				DomainClassXmlSerializer sourceElementSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceElementSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (string.Equals(targetQualifier, sourceQualifier, System.StringComparison.CurrentCulture))
				{
					// When both qualifiers match, the qualifier plus the one separator character
					// is cut from the front of the name. For example, qualifier "Pkg" and name
					// "Pkg/Layer" give "Layer". This assumes the qualified name begins with the
					// qualifier followed by one separator.
					string unqualifiedResult = result.Substring(targetQualifier.Length + 1);
					// The shortened form is kept only if it no longer looks fully qualified, so
					// reading it back through MonikerizeReference adds the source qualifier again
					// instead of treating it as an absolute path.
					if (!SimpleMonikerResolver.IsFullyQualified(unqualifiedResult))
					{
						result = unqualifiedResult;
					}
				}
			}
			return result;
		}
		#endregion // Reference resolution methods

		#region Serializes id

		/// <summary>
		/// Gets a value indicating whether the serializer writes the element id.
		/// </summary>
		public override bool SerializesId { get { return false; } }
		#endregion // Serializes id

		#region Uses full form

		/// <summary>
		/// Gets a value indicating whether the serializer uses the full form of the XmlTag.
		/// </summary>
		public override bool UsesFullForm { get { return false; } }
		#endregion // Uses full form
	}
	#endregion // LayerPackageReferencesInterfaceLayer Xml Serialization Handler
}
