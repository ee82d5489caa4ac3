using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using ZalbeRia.VSDM.DependenciesModel;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region DependencyModelHasExternalElementsSerializer class
	/// <summary>
	/// Serializer class for DependencyModelHasExternalElements.
	/// </summary>
	public class DependencyModelHasExternalElementsSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructors

		/// <summary>
		/// DependencyModelHasExternalElementsSerializer Constructor
		/// </summary>
		public DependencyModelHasExternalElementsSerializer()
			: base()
            { }
		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets the local name of the tag used for serializing the relationship.
		/// </summary>
		public override String XmlTagName
		{
			[DebuggerStepThrough]
			get { return "dependencyModelHasExternalElements"; }
		}

		/// <summary>
		/// Gets the local name of the tag used for serializing the monikers to this relationship.
		/// </summary>
		public override String MonikerTagName
		{
			// An empty moniker tag means no moniker element name is defined for this relationship.
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the name of the attribute that stores the monikers.
		/// </summary>
		public override String MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}
		#endregion // Properties

		#region Deserialization methods

		/// <summary>
		/// Populates an element relationship that has already been created from the given XML reader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">An element link that has been created, but not yet initialized by reading its property values or linked elements.</param>
		/// <param name="reader">The XML reader from which to read the relationship data.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Attributes are read before any child element. This class reads none, but a derived
			// serializer may. If that fails, child parsing is skipped, but the element is still
			// skipped at the end.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// An empty element (for example <dependencyModelHasExternalElements/>) cannot
				// carry a target, so it is reported as dangling instead of being read.
				if (!reader.IsEmptyElement)
				{
					// The reader moves onto the first child so that ReadTargetRolePlayer starts at
					// the target's element rather than at the link's own tag.
					SerializationUtilities.SkipToFirstChild(reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					// After the target, any remaining child elements go to ReadElements. In this
					// class that reads nothing, so each leftover element is reported as unexpected
					// and skipped. The loop ends at the closing tag, at end of file or when the
					// context has failed.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// To skip unrecognized element, we need to call VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement before reader is moved to the next node. Otherwise, this might cause us cannot find the associated serializer in some situations.
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// It is not posible for a relationship to be empty
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DependencyModelHasExternalElements");
				}
			}
			// Skip runs on every path, including a failed read and an empty element, so the reader
			// always ends past this relationship's element and the caller can go on with the next
			// sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the Target of the relationship from XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The object to deserialize.</param>
		/// <param name="reader">An XmlReader that is intialized to start reading at the beginning of the relationship.
		/// This method will not affect the read pointer of the reader.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");

			ModelElement modelElement = null;
			// This is the serializer for the base ExternalElement class. Its TryCreateInstance may
			// also create instances of descendant classes, so it is used only to create the
			// element.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ExternalElement.DomainClassId);
		
			// Read Target
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Try to create an instance of target's class
				modelElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
	            // TryCreateInstance returns null when the tag is not a known external element tag.
	            // Unknown children are reported and skipped until the first recognized one. The
	            // break means only one target is ever read.
	            if (modelElement != null)
				{
					// If we are creating an element, we should hook these instances up before reading in their properties.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DependencyModelHasExternalElements.ExternalElementDomainRoleId, modelElement);

					// The serializer is looked up again by the created element's actual class, so
					// the properties of a derived external element are read by its own serializer.
					DomainClassXmlSerializer typedSerializer = serializationContext.Directory.GetSerializer(modelElement.GetDomainClass().Id);
	                typedSerializer.Read(serializationContext, modelElement, reader);
					break;
				}
				else
                {
					// To skip unrecognized element, we need to call VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement before reader is moved to the next node. Otherwise, this might cause us cannot find the associated serializer in some situations.
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                    SerializationUtilities.Skip(reader);
				}
			}

			// It is not posible for a relationship to be empty
			if (modelElement == null)
			{
				// A null here means no child element produced an external element, either because
				// there were none or because every one was unrecognized. The link is then reported
				// as dangling rather than left silently half built.
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DependencyModelHasExternalElements");
			}
		}

		/// <summary>
		/// Populates the given model element with the properites read from the attributes of the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element to populate.</param>
		/// <param name="reader">The XML reader from which to read the element data.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Reads elements and related elements from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element to populate.</param>
		/// <param name="reader">The XML reader from which to read the element data.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Attempts to create a model element relationship from XML data.  The XmlReader should be positioned
		/// at the beginning of the element to create.  This method does not alter the position of the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader that is intialized to start reading at the beginning of the relationship.
		/// This method will not affect the read pointer of the reader.</param>
		/// <param name="partition">The partition on which the created relationship should be placed.</param>
		/// <returns>A new model relationship or null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Attempts to create a model element relationship from XML data, which must be derived from the type represented
		/// by "this".  The XmlReader should be positioned at the beginning of the element to create.  This method does not
		/// alter the position of the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader that is intialized to start reading at the beginning of the relationship.
		/// This method will not affect the read pointer of the reader.</param>
		/// <param name="partition">The partition on which the created relationship should be placed.</param>
		/// <returns>A new model relationship or null.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Shared by TryCreateInstance and TryCreateDerivedInstance. It returns null when the
		/// context has already failed, when the reader is not on an element, or when the tag
		/// matches neither this class nor a known descendant.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement modelElement = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String xmlName = reader.LocalName;
				// An exact tag match creates this relationship class itself.
				// TryCreateDerivedInstance passes derivedTypesOnly as true, so only tags of
				// descendant classes are accepted there.
				if (!derivedTypesOnly && String.Compare(xmlName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// See if the element is of a derived type of this element.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
	
					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue(xmlName, out derivedClass) && derivedClass != null)
					{
						// We did find a serializer for the element and we confirmed it is a descendant of this element.
						// Create an instance of the element.
						DependencyModelHasExternalElementsSerializer typedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependencyModelHasExternalElementsSerializer;
						modelElement = typedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a relationship to populate.
		/// </summary>
		/// <remarks>
		/// Derived serializers should override this method so the correct relationship can be
		/// created before its properties are read.  When overriding, make sure to use this method
		/// anytime a new model relationship is created.
		/// </remarks>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">
		/// An XmlReader that is intialized to start reading at the beginning of the relationship.
		/// This method will not affect the read pointer of the reader.
		/// </param>
		/// <param name="partition">The partition on which the created relationship should be placed.</param>
		/// <returns>An instance of the appropriate relationship.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. The target is filled in by ReadTargetRolePlayer.
			// Nothing in this class assigns the dependency model role.
			return new DependencyModelHasExternalElements(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasExternalElements.DependencyModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(DependencyModelHasExternalElements.ExternalElementDomainRoleId));
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys use the current-culture comparer, the same comparison used for the tag match in
			// InternalTryCreateInstance.
			derivedClasses = new System.Collections.Generic.Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DependencyModelHasExternalElements.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = domainClass.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassInfos)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string localName = serializer.XmlTagName;
							// Descendants whose serializer has no tag name cannot be matched by
							// tag, so they are not added.
							if (!String.IsNullOrEmpty(localName))
								derivedClasses.Add(localName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to create Moniker from XML data.  The XmlReader should be positioned
		/// at the beginning of the element to create.  This method does not alter the position of the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader that is initialized to start reading at the beginning of the relationship.
		/// This method will not affect the read pointer of the reader.</param>
		/// <param name="sourceRolePlayer">The source role player owning this Moniker.</param>
		/// <param name="relDomainClassId">The relationship domain class ID of the monikerized relationship.</param>
		/// <param name="partition">The partition on which the created relationship should be placed.</param>
		/// <returns>A new moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				String xmlName = reader.LocalName;
				// MonikerTagName is empty here. A real element always has a non-empty local name,
				// so this branch only matches when a derived serializer overrides the tag.
				// Otherwise only descendant moniker tags can produce a moniker.
				if (String.Compare(xmlName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// See if the element is of a derived type of this element.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
	
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(xmlName, out derivedClass) && derivedClass != null)
					{
						// We did find a serializer for the element and we confirmed it is a descendant of this element.
						// Create an instance of the element.
						DependencyModelHasExternalElementsSerializer typedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependencyModelHasExternalElementsSerializer;
						moniker = typedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		private System.Collections.Generic.Dictionary<String, DomainClassInfo> derivedClasses;

		/// <summary>
		/// A moniker version of CreateInstance.  This method creates a moniker, nothing more, nothing less.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader that is intialized to start reading at the beginning of the relationship.
		/// This method will not affect the read pointer of the reader.</param>
		/// <param name="sourceRolePlayer">The source role player owning this Moniker.</param>
		/// <param name="relDomainClassId">The relationship domain class ID of the monikerized relationship.</param>
		/// <param name="partition">The partition on which the created relationship should be placed.</param>
		/// <returns>An instance of the appropriate moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship has no moniker form, so creating one is not supported.
			throw new System.NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new System.Collections.Generic.Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DependencyModelHasExternalElements.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = domainClass.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassInfos)
				{
					// Unlike the element table, abstract descendants are not filtered out here.
					// Only those without a serializer or without a moniker tag name are left out.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string localName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(localName))
							derivedClassMonikers.Add(localName, derivedClass);
					}
				}
			}
		}

		private Dictionary<String, DomainClassInfo> derivedClassMonikers;
		#endregion // Deserialization methods

		#region Serialization methods

		/// <summary>
		/// Writes the source of this relationship as a moniker.
		/// This method should only be called on relationships whose monikers were previously read from XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element to convert to a moniker.</param>
		/// <param name="writer">The XML writer used to write out the moniker.</param>
		/// <param name="sourceRolePlayer">The source role player that owns the writing of this moniker.</param>
		/// <param name="relSerializer">The serializer for the serializing relationship that references the source of this relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing this link as a moniker is reported through the serialization messages as an
			// error rather than thrown.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DependencyModelHasExternalElements");
		}

		/// <summary>
		/// Serialize the given object as XML using the given XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element to serialize.</param>
		/// <param name="writer">The writer to be used for serialiation.</param>
		/// <param name="rootElementSettings">Optional root element configuration settings for this schema.  May be null to use default settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing this relationship as its own element is not supported by this serializer.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Writes the properties of the model element as attributes of xml element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The writer to be used for serialiation.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes sub-elements of the model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The writer to be used for serialiation.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary> The qualified name is used as a moniker to identify the item. </summary>
		/// <remarks> The qualified name is used as a moniker to identify the item.
		/// It is expected that the returned value will be a combination of the element's AbsoluteName as well as the
		/// dsl's namespace and the relationship, XmlTagName. </remarks>
		/// <param name="directory">A non-null directory of serializers.</param>
		/// <param name="element">A non-null element of the type.</param>
		/// <returns> The qualified name that monikerizes the element. </returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");

			// The qualified name comes from the owning dependency model's serializer. It is empty
			// when the link has no dependency model.
			DependencyModelHasExternalElements link = element as DependencyModelHasExternalElements;

			ModelElement item = link.DependencyModel;
			if (item != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(item.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, item);
			}

			return String.Empty;
		}

		/// <summary>
		/// Method to get the the most overridden qualifier for a given model.
		/// </summary>
		/// <param name="directory">A serializer directory for this transaction.</param>
		/// <param name="element">The model element for which to get the its qualifier.</param>
		/// <returns>A string qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");

			// The qualifier is taken from the owning dependency model in the same way, and is
			// empty when there is no model.
			DependencyModelHasExternalElements link = element as DependencyModelHasExternalElements;

			ModelElement item = link.DependencyModel;
			if (item != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(item.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, item);
			}

			return String.Empty;
		}
		#endregion // Serialization methods

		#region Overridables

		/// <summary>
		/// Denotes whether this particular serializer writes out a ID.
		/// </summary>
		/// <returns>Returns if this serializer writes out an Id.</returns>
		public override bool SerializesId
		{
			// No Id attribute is written for this link.
			get { return false; }
		}

		/// <summary>
		/// Denotes weither this particular serializer writes out its using statements.
		/// </summary>
		/// <returns>Returns if this serializer writes out its using statements.</returns>	
		public override bool UsesFullForm
		{
			// The short form is used, so no using statements are written for this serializer.
			get { return false; }
		}
		#endregion // Overridables
	}
	#endregion // DependencyModelHasExternalElementsSerializer class
}
