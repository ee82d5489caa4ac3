using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Base class for CandleElement XML serializer
	/// </summary>
	/// <remarks>
	/// An XML serializer that stores an element as a unit without separating
	/// out individual properties. Primarily intended for use in abstract DomainClasses.
	/// </remarks>
	public class CandleElementSerializer : NamedElementSerializer
	{
		/// <summary>
		/// Both tables map an XML tag to a concrete descendant of CandleElement. They are null
		/// until first needed.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// CandleElementSerializer Constructor
		/// </summary>
		public CandleElementSerializer()
		{
		}
		#endregion
		
		#region XML constants
		/// <summary>
		/// Gets the XML tag for this element. It's an error to call this method if an XML
		/// tag is not defined for this element.
		/// </summary>
		public override string XmlTagName
		{
			// An empty tag means this class has no XML form of its own. Only derived classes are
			// written and recognised by tag.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Gets the tag name for the moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Gets the attribute name used for serializing Monikers when the Id cannot be resolved.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion

		#region Deserialization methods

		/// <summary>
		/// Read from XML and build the model.  This overload is the entry point for the
		/// serializer framework.  It should not be used except at the root of a serialization
		/// tree.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The element is never a serialization root, so reading and writing start only through
			// derived serializers.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Read all attributes from XML encoding. This overload is useful when refactoring
		/// the schema.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			CandleElement instance = element as CandleElement;
			if (!serializationContext.Result.Failed)
			{
				string propertyValue;
				
				
				// A missing attribute leaves RootName unchanged. A value that cannot be converted
				// is reported and ignored, and reading continues.
				propertyValue = reader.GetAttribute("rootName");
				if (propertyValue != null)
				{
					string typedValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(propertyValue), out typedValue))
					{
						instance.RootName = typedValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "rootName", typeof(string), propertyValue);
					}
				}
			}
		}
		
		/// <summary>
		/// Read all data stored in child elements into the model. This overload is useful when
		/// refactoring the schema.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			
			CandleElement instance = element as CandleElement;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
					ReadChildElements(serializationContext, instance, reader);
			}
		}
		
		private static void ReadChildElements(SerializationContext serializationContext, CandleElement element, XmlReader reader)
		{
			// Only a child named "dependencyProperties" is consumed here. Any other tag leaves the
			// reader where it is for other code to handle.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element && string.Compare(reader.LocalName, "dependencyProperties", StringComparison.CurrentCulture) == 0)
			{
				if (reader.IsEmptyElement)
				{
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// Move inside the wrapper, read all children, then skip past the closing tag.
					// An empty wrapper has no children and is only skipped.
					SerializationUtilities.SkipToFirstChild(reader);
					ReadElementHasDependencyPropertiesInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
				}
			}
		}
		
		private static void ReadElementHasDependencyPropertiesInstances(SerializationContext serializationContext, CandleElement element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Create an instance of DependencyProperty
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
				// Short form: the child tag names a DependencyProperty itself. It is added to the
				// collection, which creates the link, and then it is read by the serializer of its
				// actual domain class.
				DependencyProperty classInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DependencyProperty;
				if (classInstance != null)
				{
					element.DependencyProperties.Add(classInstance);
					DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(classInstance.GetDomainClass().Id);
					classSerializer.Read(serializationContext, classInstance, reader);
				}
				else
				{
					// Create an instance of ElementHasDependencyProperties
					Type baseType = typeof(ElementHasDependencyProperties);
					DomainRelationshipXmlSerializer serializer2 = serializationContext.Directory.GetSerializer(ElementHasDependencyProperties.DomainClassId) as DomainRelationshipXmlSerializer;
					ElementHasDependencyProperties relInstance = serializer2.TryCreateInstance(serializationContext, reader, element.Partition) as ElementHasDependencyProperties;
					if (relInstance != null)
					{
						// A plain ElementHasDependencyProperties written in long form is reported
						// as unexpected, because the writer only emits it in short form. It is
						// still linked and read, so the data is not lost.
						if (relInstance.GetType() == baseType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ElementHasDependencyProperties));
						}
						// The parent role is set before Read so that the relationship is already
						// attached to this element when its own serializer fills in the rest.
						DomainRoleInfo.SetRolePlayer(relInstance, ElementHasDependencyProperties.ParentDomainRoleId, element);
						DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						relSerializer.Read(serializationContext, relInstance, reader);
					}
					else
					{
						// The tag is neither a known property nor a known relationship. It is
						// skipped so that the loop advances instead of stopping on the same node
						// forever.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		
		/// <summary>
		/// Attempts to create an instance of the element type serialized as the next
		/// element in XML. If the instance cannot be created (including a fatal
		/// reading error), this method should return null.
		/// </summary>
		/// <remarks>Intermediate DomainModels (such as this one) need to override this
		/// method to recognize the tags strings from all of the derived classes.
		/// <para/>
		/// Note that there is no point overriding this when the file format is a
		/// flat file structure, as ugly as that is.
		/// <para/>
		/// On entry: reader should be positioned at the outer tag of the element
		/// to be deserialized.
		/// 
		/// </remarks>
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
				string xmlTagName = reader.LocalName;
				
				// See if this tag represents a derived class instance
				if (derivedClasses == null)
				{
					// Lazily allocate the derivedClasses dictionary
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				DomainClassInfo derivedClass = null;
				// A tag missing from the table returns null, so the caller can try another
				// serializer.
				if (derivedClasses.TryGetValue(xmlTagName, out derivedClass) &&
					null != derivedClass)
				{
					//	Found. Use the derived class serializer to create an instance
					CandleElementSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CandleElementSerializer;
					// The derived serializer must override CreateInstance, because this class's
					// version throws.
					element = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of the element type serialized as the current
		/// element in XML.
		/// </summary>
		/// <remarks>On entry: reader should be positioned at the outer tag of the element
		/// to be deserialized.<para/>
		/// This overload only works for element serializers.
		/// </remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instances are always created through the serializer of the concrete class found in
			// TryCreateInstance.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Builds the derived classes dictionary that map XML tags into DomainClassInfo
		/// references for any derived class of CandleElement
		/// </summary>
		/// <remarks>
		/// An intermediate domain model class probably will override this method.
		/// </remarks>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tags are matched case-sensitively under the current culture. Add throws if two
			// descendants declare the same tag.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(CandleElement.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (null != allDescendants)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					// Not for the abstract case
					if (!descendant.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (null != serializer)
						{
							string tag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tag))
							{
								derivedClasses.Add(tag, descendant);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Moniker deserialization methods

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
				// See if this tag represents a derived class instance
				string xmlTagName = reader.LocalName;
				if (derivedClassMonikers == null)
				{
					// Lazily allocate the derivedClasses dictionary
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				DomainClassInfo derivedClass = null;
				if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClass) &&
					null != derivedClass)
				{
					//	Found. Use the derived class serializer to create an instance
					CandleElementSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CandleElementSerializer;
					moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates an instance of the moniker that should be serialized as the current element in XML.
		/// The caller is responsible for checking that the current element looks like a moniker (e.g. by
		/// checking for the MonikerTagName and resolving any namespace) before calling this method.
		/// </summary>
		/// <remarks>There is no need to check the current node as its already done by TryCreateMonikerInstance.
		/// On entry: reader should be positioned at the outer tag of the element to be deserialized.
		/// </remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// MonikerAttributeName is empty in this class, so this only yields an id when a
			// derived serializer supplies its own attribute name.
			string monikerId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (monikerId == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(
					serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// The id is normalised to the "D" format, 32 hex digits in 8-4-4-4-12 groups, so
				// that a braced or unhyphenated id in the file produces the same key as
				// CalculateQualifiedName.
				Guid monikerGuid = new Guid(monikerId);
				monikerId = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				return null;
			}
			// The key uses the CandleElement class id rather than the derived one, so references
			// to any descendant resolve against the same key space.
			Moniker moniker = new Moniker(new MonikerKey(monikerId, relDomainClassId, CandleElement.DomainClassId, partition.Store), partition.Store);
			moniker.Location = serializationContext.Location;
			
			// Line and column are recorded only when the reader tracks positions. They let an
			// unresolved reference be reported at its place in the file.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (null != lineInfo)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition; 
			}
			return moniker;
		}
		
		/// <summary>
		/// Builds the derived classes monikers dictionary that map XML tags into DomainClassInfo
		/// references for any derived class of CandleElement
		/// </summary>
		/// <remarks>
		/// An intermediate domain model class may choose to override this method.
		/// </remarks>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the instance table, abstract descendants are included here, because a
			// reference may name an element through any class that declares a moniker tag.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(CandleElement.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (null != allDescendants)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (null != serializer)
					{
						string tag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							derivedClassMonikers.Add(tag, descendant);
						}
					}
				}
			}
		}
		#endregion
		
		#region Serialization methods
		/// <summary>
		/// Serialize an element that is being used as the target of a relationship to XML
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// References to this element are not written. Only a message is added to the
			// serialization result.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "CandleElement");
		}
		
		/// <summary>
		/// Write a model element to XML.  This overload is the entry point for the
		/// serializer framework.  It should not be used except at the root of a serialization
		/// tree.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Write all attributes to a model element's XML encoding. This overload is useful when
		/// refactoring the schema.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			CandleElement instance = element as CandleElement;
			if (!serializationContext.Result.Failed)
			{
				string propertyValue = instance.RootName;
				// An empty or null RootName writes no attribute, so on reading the property keeps
				// its default value.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
				{
					writer.WriteAttributeString("rootName", propertyValue);
				}
			}
		}

		/// <summary>
		/// Write child elements out. This overload is useful when refactoring the doc format
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			
			CandleElement instance = element as CandleElement;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instance, writer);
			}
		}
		
		private static void WriteChildElements(SerializationContext serializationContext, CandleElement element, XmlWriter writer)
		{
			// Without links no wrapper element is written, which the reader accepts because the
			// wrapper is optional.
			ReadOnlyCollection<ElementHasDependencyProperties> links = ElementHasDependencyProperties.GetLinksToDependencyProperties(element);
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				writer.WriteStartElement("dependencyProperties");

				Type baseType = typeof(ElementHasDependencyProperties);
				foreach (ElementHasDependencyProperties relInstance in links)
				{
					// If an error occurred, skip the rest of the elements
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// A relationship of a derived type is written in full, with its own tag, so
					// that its extra data survives. A plain ElementHasDependencyProperties link is
					// written in short form, meaning only the target DependencyProperty is
					// written. This matches the reader, which first tries each child as a
					// DependencyProperty and only then as a relationship.
					if (relInstance.GetType() != baseType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						serializer.Write(serializationContext, relInstance, writer);
					}
					else
					{
						ModelElement modelElement = relInstance.DependencyProperty;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(modelElement.GetDomainClass().Id);
						serializer.Write(serializationContext, modelElement, writer);
					}
				}
				writer.WriteEndElement();
			}
		}
		#endregion

		#region Serialization helper methods
		
		/// <summary>
		/// Calculate the name that this element will have in a
		/// fully qualified reference.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element to qualify</param>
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
			CandleElement model = element as CandleElement;
			// The qualified name is the element id in "D" format, the same form
			// CreateMonikerInstance builds from the file.
			return model.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Get moniker scoping qualifier
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element to qualify</param>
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
			// Ids are globally unique, so no scoping qualifier is needed.
			return string.Empty;
		}
		#endregion
	}
}
