using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer ServiceContractShapeSerializer for domain class ServiceContractShape.
	/// </summary>
	public partial class ServiceContractShapeSerializer : CompartmentShapeSerializer
	{
		/// <summary>
		/// Dictionary of domain classes derived from domain class ServiceContractShape. 
		/// </summary>
		/// <remarks>The key is the XML tag (element or attribute) identifying each derived class in the DSL Definition.
		/// The value is the DomainClassInfo object for the domain class.</remarks>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		/// <summary>
		/// Dictionary of domain classes derived from domain class ServiceContractShape. 
		/// </summary>
		/// <remarks>The key is the moniker tag identifying each derived class in the DSL Definition.
		/// The value is the DomainClassInfo object for the domain class.</remarks>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Default constructor that initializes a new instance of the ServiceContractShapeSerializer class.
		/// </summary>
		public ServiceContractShapeSerializer() : base()
		{
		}

		/// <summary>
		/// Serializer ServiceContractShapeSerializer for domain class ServiceContractShape.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "serviceContractShape";
			}
		}
		
		/// <summary>
		/// Serializer ServiceContractShapeSerializer for domain class ServiceContractShape.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "serviceContractShapeMoniker";
			}
		}
		
		/// <summary>
		/// The name of the XML Attribute storing the moniker of the serialized instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get
			{
				return "Id";
			}
		}

		/// <summary>
		/// Deserializes properties and elements from XML.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Validation Logic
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
			#endregion
			// First deserialize all properties from this element
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// An empty element has no children; skipping straight to the final Skip avoids reading
			// into the next sibling.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Move to next xml element.
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					// ReadElements stops at the first child it does not recognise; that child is
					// reported and skipped so the loop can go on with the rest.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						// Keep processing sibling elements, even if there are unexpected child elements.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Move to next xml element, even if current element has no child.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Attempts to create a model element from the current element.
		/// </summary>
		/// <returns>
		/// True if the serializer successfully creates an instance of the object represented by the 
		/// current element being read. Returns false if this serializer does not have an opinion as to
		/// the instantiation of the current element. 
		/// </returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Validation Logic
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
			#endregion
			ModelElement element = null;

			// We must check this condition because this function may be called on the dummy read
			// at the end of the XML file and in that case, there is no element to process.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string readerLocalName = reader.LocalName;

				// Do a lookup to see if we have the correct element for this DomainClassXmlSerializer
				if (string.Compare(readerLocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					//call the protected version of CreateInstance that takes the ID property attribute
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// This is not a type which corresponds directly to this XmlTagName. So, try searching in
					// our all of our children DomainClasses and see if their XmlTagName matches.  If we find
					// a DomainClass that matches the current node's name, then this serializer should handle it.
					if (derivedClasses == null)
					{
						//construct the lookup table from scratch, the first time we need to
						// do a lookup on this SerializationExtension instance.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedDomainClassInfo = null;
					// Only tag names of concrete descendants are in the table, so an abstract
					// class name or an unknown tag yields null rather than an instance.
					if (derivedClasses.TryGetValue(readerLocalName, out derivedDomainClassInfo) && derivedDomainClassInfo != null)
					{
						// Creation is delegated to the derived class's own serializer so its
						// CreateInstance builds the derived type; a serializer that does not
						// derive from this class is skipped and null is returned.
						ServiceContractShapeSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id) as ServiceContractShapeSerializer;
						if (serializer != null)
						{
							element = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Serializer ServiceContractShapeSerializer for domain class ServiceContractShape.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			String xmlId = reader.GetAttribute("Id");
			try
			{
				Guid id;

				if (null == xmlId)
				{
					// With no Id attribute a fresh Guid is used, so the shape still loads; nothing
					// written elsewhere in the file can refer to it, which is why a missing-Id
					// message is recorded.
					id = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Construct the guid object from the xml id attribute.
					id = new Guid(xmlId);
				}
				// The element is created with the Guid read from the file as its Id, so monikers
				// elsewhere in the file that carry the same Guid resolve to this instance.
				return new ServiceContractShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), xmlId);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), xmlId);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), xmlId);
			}

			// Reached only after an invalid Id was reported; null tells the caller that no element
			// was created for this XML element.
			return null;
		}
		
		/// <summary>
		/// Method to construct a lookup dictionary between XML Tag names and DomainClasses from the class hierarchy 
		/// that derive from this DomainClass using the serializers.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Built once per serializer instance and reused; the comparer must agree with the
			// CurrentCulture comparison in TryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			//Get the domain class representing this class combine it with serializer infomration.
			DomainClassInfo serializedClass = domainDataDirectory.GetDomainClass(ServiceContractShape.DomainClassId);
			// Find all the derived classes of this DomainClass and their serialized tags.
			ReadOnlyCollection < DomainClassInfo > descendedClasses = serializedClass.AllDescendants;
			if (descendedClasses != null)
			{
				foreach (DomainClassInfo descendedClass in descendedClasses)
				{
					// Only add concrete classes.
					System.Type implementationType = descendedClass.ImplementationClass;
					// Abstract descendants cannot be instantiated, so they never get an XML tag
					// entry.
					if (!implementationType.IsAbstract)
					{
						// Use the serializer for each derived class to find the XmlTagName.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendedClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// If we found a serialized tag name, store it in our dictionary.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Add throws if two descendants share a tag name, so tag names
								// must be unique across the hierarchy.
								derivedClasses.Add(tagName, descendedClass);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Attempts to create a moniker from the current element.
		/// </summary>
		/// <returns>
		/// Returns a moniker for the serialized object if this serializer's DomainClass handles the specified moniker tag. Returns null if this does not apply.
		/// </returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Validation Logic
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
			#endregion
			Moniker moniker = null;

			// We must check this condition because this function may be called on the dummy read
			// at the end of the XML file and in that case, there is no element to process.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Do a lookup to see if we have the correct element for this DomainClassXmlSerializer
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					//call the protected version of CreateMonikerInstance that takes the ID property attribute
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This is not a type which corresponds directly to this MonikerTagName. So, try searching in our all of our children DomainClasses and see
					// if their MonikerTagName matches.  If we find a DomainClass that matches the current node's name, then this serializer should handle it.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
					{
						// The derived class's serializer builds the moniker so that the key
						// carries that class's domain class id.
						ServiceContractShapeSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ServiceContractShapeSerializer;
						if (serializer != null)
						{
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
            return moniker;
		}

		/// <summary>
		/// Serializer ServiceContractShapeSerializer for domain class ServiceContractShape.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			String xmlId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// A moniker without an Id attribute cannot be resolved, so it is reported and skipped
			// instead of creating an empty key.
			if (xmlId == null)
			{
				// Improper element.
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(xmlId);
				// The moniker key is rebuilt from the parsed Guid in "D" form, so any accepted
				// spelling of the same Guid (braces, no hyphens, other letter case) yields the
				// same key as an element written by Write.
				xmlId = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Moniker result = new Moniker(new MonikerKey(xmlId, relDomainClassId, ServiceContractShape.DomainClassId, partition.Store), partition.Store);
				result.Location = serializationContext.Location;
				// Line and column are recorded only when the reader exposes them, so that an
				// unresolved moniker can be reported at its position in the file.
				IXmlLineInfo readerAsLineInfo = reader as IXmlLineInfo;
				if (readerAsLineInfo != null)
				{
					result.Line = readerAsLineInfo.LineNumber;
					result.Column = readerAsLineInfo.LinePosition;
				}
				return result;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), xmlId);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), xmlId);
				return null;
			}
		}
		
		/// <summary>
		/// Method to construct a lookup dictionary between moniker tag names and DomainClasses from the class hierarchy 
		/// that derive from this DomainClass using the serializers.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(ServiceContractShape.DomainClassId);
			// Unlike the element table, abstract descendants are kept here, since a moniker only
			// refers to an element and never instantiates it.
			ReadOnlyCollection <DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Add throws on a duplicate moniker tag name among descendants.
							derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Serializes the moniker referencing the specified model element.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Validation Logic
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
			#endregion
		
			// The moniker carries only the element's Guid, the same value written as Id by Write.
			String qualifierId = CalculateQualifiedName(serializationContext.Directory, element);
			
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifierId);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes the model element.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Validation Logic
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
			#endregion
			// The namespace is written only when one is given, so nested shapes inherit the
			// namespace of their parent element.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			// Write version attribute
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion",rootElementSettings.Version.ToString(4));
			}
			// Written in "D" form, e.g. 1b4e28ba-2fa1-11d2-883f-0016d3cca427, which is what
			// CreateInstance and CreateMonikerInstance parse back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			// Write all the properties as attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once serialization has failed, but the end tag is still
			// written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				// Write all the elements
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Calculate the qualified name of the provided model element.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validation Logic
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
		
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
		
			ServiceContractShape castedElement = element as ServiceContractShape;
			// The cast result is not checked; an element that is not a ServiceContractShape makes
			// this line throw NullReferenceException.
			return castedElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Get a qualified name identifying the element which contains this element using containment.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validation Logic
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
		
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
		
			// An empty qualifier means the moniker is the Id alone, with no containing element's
			// name in front of it.
			return String.Empty; // return empty for root element.
		}
	}
}
