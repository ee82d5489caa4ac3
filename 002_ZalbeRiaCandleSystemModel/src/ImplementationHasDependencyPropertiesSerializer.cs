using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Relationship serialization handler for relationship class ImplementationHasDependencyProperties.
	/// </summary>
	public class ImplementationHasDependencyPropertiesSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// Creates an instance of ImplementationHasDependencyPropertiesSerializer.
		/// </summary>
		public ImplementationHasDependencyPropertiesSerializer()
		{
		}
		#endregion

		#region Element and target role player information
		/// <summary>
		/// The element tag name for my relationship.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "implementationHasDependencyProperties"; }
		}
		/// <summary>
		/// The element tag name for my moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		/// <summary>
		/// The attribute name for the moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion

		#region Read part
		/// <summary>
		/// Reads attributes and Properties, Links and Roles written as
		/// Child elements of my XmlTagName element into the specified ModelElement instance, element. 
		/// </summary>
		/// <param name="serializationContext">context.</param>
		/// <param name="element">ModelElement instance to be loaded into.</param>
		/// <param name="reader">XmlReader instance.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once attribute reading has failed, the child content is not inspected; the final
			// Skip below still moves the reader past the whole element.
			if(!serializationContext.Result.Failed)
			{
				// An empty element cannot hold the target property, so it is reported as dangling
				// rather than read.
				if(!reader.IsEmptyElement)
				{
					// Position on first child element by skipping Start element
					SerializationUtilities.SkipToFirstChild(reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					// The loop stops on the end tag of this element, on failure or at end of
					// input; every pass either consumes a child in ReadElements or skips one, so
					// it always advances.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// An unrecognized element.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// the relationship is dangling; missing target.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ImplementationHasDependencyProperties");
				}
			}
			// Leaves the reader just past this relationship's element in every path, including
			// failure and the empty-element case, so the caller resumes on the next sibling.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Deserializes target ModelElement and its properties from reader. 
		/// </summary> 
		/// <param name="serializationContext">context</param>
		/// <param name="element">element</param> 
		/// <param name="reader">XmlReader</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");
			ModelElement targetRolePlayer =  null;
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateInstance returns null for any child that is not a DependencyProperty
				// element (or one of its derived kinds), so such children are reported and skipped
				// until a matching one appears.
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition); 	
				if (targetRolePlayer != null)
				{
					// The link was created with placeholder role assignments; the target end is
					// filled here once the property element is recognised, before its contents are
					// read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId, targetRolePlayer);
																  
					// We deserialize the target role player's properties and loop back to the passed reader.EOF.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					serializer.Read(serializationContext, targetRolePlayer, reader);
					// Only the first recognised property is taken; later children are left for the
					// caller's loop, which runs ReadElements and reports anything else as
					// unexpected.
					break;								
				}
				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// If there is no child element other than the target role player inside a relationship tag then
			// the relationship is deemed to be dangling.
			if (targetRolePlayer == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ImplementationHasDependencyProperties");
			}
		}
		/// <summary>
		/// Reads Properties persisted as attributes into ModelElement element.
		/// </summary>
		/// <param name="serializationContext">context</param>
		/// <param name="element">element</param>
		/// <param name="reader">XmlReader</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		/// <summary>
		/// Reads Properties,links,roles persisted as xml elements  for ModelElement element.
		/// </summary> 
		/// <param name="serializationContext">context</param>
		/// <param name="element">element</param>
		/// <param name="reader">XmlReader</param> 
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		#endregion

		#region Serializer factory
		/// <summary>
		/// Called by DomainDataDirectory to attempt to create an ElementLink from the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">context for creation</param>
		/// <param name="reader">XmlReader populated with data, may be unable to create</param>
		/// <param name="partition">partition</param>
		/// <returns>A new ElementLink, or null if element is not supported by this serializer</returns>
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
		/// Called to attempt to create an element link for a derived element.
		/// </summary>
		/// <param name="serializationContext">context for creation</param>
		/// <param name="reader">XmlReader populated with data, may be unable to create</param>
		/// <param name="partition">partition</param>
		/// <returns>A new ElementLink, or null</returns>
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
		/// Worker routine for creating new instances from XML
		/// </summary>
		/// <param name="serializationContext">context</param>
		/// <param name="reader">XmlReader populated with data</param>
		/// <param name="partition">the partition in which element is to be created</param>
		/// <param name="derivedTypesOnly">Only check derived types</param>
		/// <returns>A new element link, or null</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Only the exact base tag creates the base link; TryCreateDerivedInstance passes
				// derivedTypesOnly so a derived serializer never claims the base tag and only the
				// lookup table below is consulted.
				if (!derivedTypesOnly && string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// If a superclass has no XML tag name then we need to check its derived classes
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue(elementName, out derivedClass))
					{
						if (derivedClass != null)
						{
							// The result is used without a null check, so every class in the table
							// is expected to have a serializer of this type; the table only holds
							// classes whose serializer was found.
							ImplementationHasDependencyPropertiesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ImplementationHasDependencyPropertiesSerializer;
							element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates an instance of ImplementationHasDependencyProperties, using partition and initial appropriate for relationship serialization.
		/// </summary>
		/// <param name="serializationContext">context</param>
		/// <param name="reader">ignored</param>
		/// <param name="partition">partition</param>
		/// <returns>model element</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both ends start as placeholders: the source is expected to be set by the enclosing
			// implementation's reader and the target by ReadTargetRolePlayer.
			return new ImplementationHasDependencyProperties(partition, new RoleAssignment[]{RoleAssignment.CreatePlaceholderRoleAssignment(ImplementationHasDependencyProperties.ImplementationDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(ImplementationHasDependencyProperties.DependencyPropertyDomainRoleId)});
		}
		/// <summary>
		/// Stores the XML tag to DomainClassInfo mappings of the derived classes.
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClasses = null;

		/// <summary>
		/// Builds a XML tag to DomainClassInfo lookup table with the derived 
        /// classes defined for ImplementationHasDependencyProperties
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are compared culture-sensitively, matching the comparison used against
			// XmlTagName above. Add throws if two derived classes share one tag name.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ImplementationHasDependencyProperties.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesInfo = classInfo.AllDescendants;
			if (derivedClassesInfo != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassesInfo)
				{
					Type implementationClass = derivedClassInfo.ImplementationClass;
					// Abstract classes cannot be instantiated from XML, so they get no entry even
					// if they declare a tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer  = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string xmlName = serializer.XmlTagName;
							// Classes with no tag name of their own are left out, so their
							// elements cannot be matched by name.
							if (!string.IsNullOrEmpty(xmlName))
							{
								derivedClasses.Add(xmlName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Moniker instance creation
		/// <summary>
		/// Returns an instance of moniker corresponding
		/// to a reference written as an attribute or a child element with tag name MonikerTagName.
		/// XmlTagName of the element might contain namespace prefix in front.
		/// e.g. If MonikerTagName is "LanguageModelReference"
		/// the attribute or child element names can look like "LanguageModelReference", "cp:LanguageModelReference"
		/// If no such attribute or child element found, it'll return null.
		/// Handles derived relationships.
		/// </summary>
		/// <param name="serializationContext">context for creation</param>
		/// <param name="reader">XmlReader populated with data</param>
		/// <param name="sourceRolePlayer">model element on the source end</param>
		/// <param name="relDomainClassId">the id of the relationship for which the moniker is created</param>
		/// <param name="partition">partition</param>
		/// <returns>An instance of moniker, or null if element is not supported by this serializer</returns>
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
                string elementName = reader.LocalName;
				// MonikerTagName is empty here, so in practice only a derived class that declares
				// a moniker tag can produce a moniker.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer,relDomainClassId, partition);
				}
				else
				{
					// If super class moniker has no tag name then check derived classes
					if (derivedClassMonikers == null) 
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out derivedClass))
					{
						if (derivedClass != null)
						{
							ImplementationHasDependencyPropertiesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ImplementationHasDependencyPropertiesSerializer;
							// This branch is reachable only for derived kinds; the base
							// CreateMonikerInstance always throws.
							moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer,relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Creates an instance of ImplementationHasDependencyProperties, using partition and initial appropriate for relationship serialization.
		/// </summary>
		/// <param name="serializationContext">context</param>
		/// <param name="reader">XmlReader populated with data</param>
		/// <param name="sourceRolePlayer">source role player of ImplementationHasDependencyProperties</param>
		/// <param name="relDomainClassId">relationship class id for which the moniker is created</param>
		/// <param name="partition">partition in which to place ModelElement</param>
		/// <returns>model element</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            // The relationship has no Monikerizable role, so it should never be serialized using a moniker
            throw new NotSupportedException();
		}
		/// <summary>
		/// Stores the XML tag to DomainClassInfo mapping of the derived classes.
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

		/// <summary>
		/// Builds a XML tag to DomainClassInfo lookup table with the derived 
        /// classes defined for ImplementationHasDependencyProperties
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are not filtered out here; only an
			// empty or missing moniker tag excludes a class.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ImplementationHasDependencyProperties.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesInfo = classInfo.AllDescendants;
			if (derivedClassesInfo != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassesInfo)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedSerializer != null)
					{
						string xmlName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlName))
						{
							derivedClassMonikers.Add(xmlName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Write link part
		/// <summary>
		/// Allows a relationship to tell an Element it is being referenced from
		/// to write it out as a moniker.
		/// </summary>
		/// <param name="serializationContext">context</param>
		/// <param name="element">ModelElement instance to be moniker-ized</param>
		/// <param name="writer">XmlWriter instance.</param>
		/// <param name="sourceRolePlayer">The role player in the source role</param>
		/// <param name="relSerializer">The serializer for the relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// This link is never written as a reference; the call only records a message and
			// writes nothing.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ImplementationHasDependencyProperties");
		}
		/// <summary>
		/// Writing this relationship directly is not supported.
		/// </summary>
		/// <param name="serializationContext">context</param>
		/// <param name="element">ModelElement instance to be loaded into.</param>
		/// <param name="writer">XmlWriter instance.</param>
		/// <param name="rootElementSettings">new root information including references to elements</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Links of this kind are expected to be written as part of their owning
			// implementation, never on their own.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Writes properties as xml attributes for ModelElement element.
		/// </summary> 
		/// <param name="serializationContext">context</param>
		/// <param name="element">element</param> 
		/// <param name="writer">XmlWriter</param> 
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		/// <summary>
		/// Writes Properties, Links,Roles as xml elements for ModelElement element.
		/// </summary> 
		/// <param name="serializationContext">context</param>
		/// <param name="element">element</param>
		/// <param name="writer">XmlWriter</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion

		#region Qualifier part
		/// <summary>
		/// Returns the qualified name of the model element being serialized.
		/// A qualifier is only required for valid colloquial names, as such
		/// this will be most common for Root elements which contain a Name property,
		/// but may occur for any element where there are multiple model elements
		/// with the same name role within a single model element.
		/// </summary>
		/// <param name="directory">directory</param>
		/// <param name="element">ModelElement for which colloquial name is required.</param>
		/// <returns>the qualified name of our ModelElement using the source element's name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			
			// The cast result is used without a check, so element must be this link type or a
			// subclass; anything else fails on the next line.
			ImplementationHasDependencyProperties link = element as ImplementationHasDependencyProperties;
			// The qualified name is taken from the owning implementation, so a link shares its
			// owner's name.
			ModelElement sourceEnd = link.Implementation;

			if (sourceEnd != null)
			{
				// The owner's own serializer is used so that derived implementation kinds keep
				// their own naming rules.
				DomainClassXmlSerializer sourceEndSerializer = directory.GetSerializer(sourceEnd.GetDomainClass().Id);
				return sourceEndSerializer.CalculateQualifiedName(directory, sourceEnd);
			}
			else
			{
				// We don't have a source end, thus a dangling element
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns the qualifier name to be written or empty string
		/// if no qualification is required.
		/// The method is called when writing moniker.
		/// </summary>
		/// <param name="directory">directory</param>
		/// <param name="element">ModelElement for which colloquial name is required.</param>
		/// <returns>the qualifier of the source ModelElement of the element link</returns>
		public override String GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			
			// As in CalculateQualifiedName, element must be this link type, and the qualifier
			// comes from the owning implementation.
			ImplementationHasDependencyProperties link = element as ImplementationHasDependencyProperties;
			ModelElement sourceEnd = link.Implementation;

			if (sourceEnd != null)
			{
				DomainClassXmlSerializer sourceEndSerializer = directory.GetSerializer(sourceEnd.GetDomainClass().Id);
				return sourceEndSerializer.GetMonikerQualifier(directory, sourceEnd);
			}
			else
			{
				// We don't have a source end, thus a dangling element
				return string.Empty;
			}
		}
		#endregion
		
		#region Serialization enabled flags
		/// <summary>
		/// Indicates if the element id should be serialized.
		/// </summary>
		public override bool SerializesId
		{
			// No id is written, so the link is identified only by where it sits inside its owner
			// in the file.
			get { return false; }
		}

		/// <summary>
		/// Indicates if the id is serialized using the Full Form.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}
		#endregion
	}
}
