/*
 * Reads and writes UiViewShape elements as XML, and creates and writes the monikers that refer to
 * them. Read takes the attributes first and then walks the child elements up to the end tag,
 * reporting and skipping any child that ReadElements leaves unread. TryCreateInstance and
 * TryCreateMonikerInstance first compare the current tag with this serializer's own tag names. If
 * that fails, they look the tag up in tables of descendant domain classes keyed by the tags of
 * those classes' serializers, and pass creation to the matching serializer. Each of the two tables
 * is built on the first lookup that needs it and kept on the instance, and both carry an element's
 * identity as a Guid in the "Id" attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// During dispatch a descendant class's serializer is cast to this type, so that serializer's
	/// own CreateInstance or CreateMonikerInstance override builds the element.
	/// </summary>
	public class UiViewShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// Used to create instances of any non-abstract domain classes which derive from 
		/// 'UiViewShape'.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Used to create instances of any non-abstract monikers for domain classes which derive from 
		/// 'UiViewShape'.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		public UiViewShapeSerializer()
		{
		}

		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// TryCreateInstance compares this tag with the reader's local name using a
				// case-sensitive current-culture comparison, and Write emits it as the element
				// name.
				return "uiViewShape";
			}
		}

		public override string MonikerTagName 
		{
			[DebuggerStepThrough]
			get
			{
				// WriteMoniker writes this element name, and TryCreateMonikerInstance matches on
				// it before falling back to the descendant table.
				return "uiViewShapeMoniker";
			}
		}

		public override string MonikerAttributeName 
		{
			[DebuggerStepThrough]
			get
			{
				// This is the same attribute name that Write uses for the element's own Guid, so a
				// moniker and its target carry the same text.
				return "Id"; 
			}
		}

		/// <summary>
		/// Expects the reader on this element's start tag, with the element already created by
		/// TryCreateInstance.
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If there are any child elements for this element, read them if they are defined in the 
			// Domain Model's [XmlSchema] customization.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Runs only when the element has content, because an empty element such as one
				// ending in "/>" has no child nodes to step into.
				SerializationUtilities.SkipToFirstChild(reader);

				// Walk all of the child elements until the end of the file or until we encounter
				// an XmlNodeType.EndElement node.
				while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
				{
					this.ReadElements(serializationContext, element, reader);
					// In case one of the child element serializers did not read to the end
					// of its element, move to the next element, or the element's EndElement.
					if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Runs on every path, including an empty element or a failed result, and moves past
			// the current node so the caller goes on at the following node.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Returns null and leaves the reader alone if the result has already failed, the reader is
		/// at EOF or it is not on an element; in any other case an unmatched tag is reported and
		/// skipped.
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
			
			ModelElement newInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;

				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newInstance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built from the partition's domain directory on the first tag
					// that does not match, and later calls reuse it.
					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
		
					// See if the rule type we're reading in derives from UiViewShape and can be created/returned
					// from this serializer.
					DomainClassInfo derivedClassInfo = null;
					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						UiViewShapeSerializer derivedTypeSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as UiViewShapeSerializer;
						newInstance = derivedTypeSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}

				// This also covers a matched tag whose Id could not be parsed, because
				// CreateInstance then returns null, so that element is reported and skipped as
				// well.
				if (newInstance == null)
				{
					// No type element matched the bit of XML we found
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Reads the Guid from the "Id" attribute but does not advance the reader. Read is called
		/// later to fill in properties and children.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			try
			{
				Guid newId;
				// A missing Id does not stop loading: a fresh Guid is assigned and a MissingId
				// message records it.
				if (id == null)
				{
					newId = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
				}
				else
				{
					// Malformed text such as "abc" throws FormatException, which is reported as an
					// invalid Id; the method then returns null.
					newId = new Guid(id);
				}
				return new UiViewShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, newId));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			return null;
		}

		/// <summary>
		/// Maps each descendant's XML tag to its class info, using the same current-culture
		/// comparer as the lookup.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo currentClassInfo = domainDataDirectory.GetDomainClass(UiViewShape.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = currentClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo classInfo in allDescendants)
				{
					System.Type classType = classInfo.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from XML.
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;	// Only store rules which do not use the 'replacesXmlTagName'
							if (!string.IsNullOrEmpty(xmlTagName))			// custom attribute on the [XmlClassSerializer] attribute.
							{
								derivedClasses.Add(xmlTagName, classInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Unlike TryCreateInstance, an unmatched tag gives null with no message and no skip, so
		/// the reader stays on that element for the caller.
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

			Moniker newMonikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;

				if (string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMonikerInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Like the element table, this is built once per serializer instance on the
					// first moniker tag that does not match.
					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// See if the rule type we're reading in derives from UiViewShape and can be created/returned
					// from this serializer.
					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						UiViewShapeSerializer derivedTypeSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as UiViewShapeSerializer;
						newMonikerInstance = derivedTypeSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMonikerInstance;
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute text is unescaped before parsing; a missing attribute gives null here
			// and is reported as a missing moniker.
			string monikerText = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (monikerText == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// Parsing and then formatting as "D" means that braced "B" or plain "N" text
					// in the file yields the same key text that CalculateQualifiedName produces.
					Guid monikerId = new Guid(monikerText);
					monikerText = monikerId.ToString("D", CultureInfo.CurrentCulture);
					// The key combines the Guid text, the relationship class id, the UiViewShape
					// class id and the store.
					Moniker newMonikerInstance = new Moniker(new MonikerKey(monikerText, relDomainClassId, UiViewShape.DomainClassId, partition.Store), partition.Store);
					// The moniker keeps the file location and, when the reader provides line info,
					// the line and column of its tag.
					newMonikerInstance.Location = serializationContext.Location;
					IXmlLineInfo fileReader = reader as IXmlLineInfo;
					if (fileReader != null)
					{
						newMonikerInstance.Line = fileReader.LineNumber;
						newMonikerInstance.Column = fileReader.LinePosition;
					}
					return newMonikerInstance;
				}
				catch (FormatException)
				{
					CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerText);
					return null;
				}
				catch (OverflowException)
				{
					CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerText);
					return null;
				}
			}
		}

		/// <summary>
		/// Unlike the element table, this one keeps abstract descendants too, since a moniker
		/// refers to an existing element rather than creating one.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo currentClassInfo = domainDataDirectory.GetDomainClass(UiViewShape.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = currentClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;	  // Only store monikers which do not use the 'replacesMonikerTagName'
						if (!string.IsNullOrEmpty(monikerTagName))				// custom attribute on the [XmlMonikerSerializer] attribute.
						{
							derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a single empty element, for example uiViewShapeMoniker with an Id attribute
		/// holding the target's Guid; sourceRolePlayer and relSerializer are only checked for null.
		/// </summary>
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

			string monikerText = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, monikerText);
			writer.WriteEndElement(); // Name for element
		}

		/// <summary>
		/// Writes the start tag, a version attribute, the Id attribute, property attributes and
		/// then child elements, in that order; attributes must come before any child content in
		/// XmlWriter.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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

			// Write the opening of the element tag; taking into account any needed namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The target namespace is used only when settings are given and the namespace is
				// not empty; otherwise the tag has no namespace.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Write out the version of this serializer used to produce the underlying XML.
			if (rootElementSettings != null && rootElementSettings.Version != default(System.Version))
			{
				// ToString(4) needs all four version components to be defined; a Version with only
				// major and minor throws ArgumentException here.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write out the id of the element.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Write out any element properties which should appear as part of the XML element 
			// tag attributes.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write out any elements which should be serialized as XML child elements.
			if (!serializationContext.Result.Failed)
			{
				// Child elements are skipped once writing the attributes has failed, but the end
				// tag below is still written so the start tag is closed.
				this.WriteElements(serializationContext, element, writer);
			}

			// End the element.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Produces the element's Guid in "D" form: 32 hex digits in hyphen-separated groups of
		/// 8-4-4-4-12, with the same text CreateMonikerInstance builds keys from.
		/// </summary>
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

			UiViewShape uiViewShape = element as UiViewShape;
			return uiViewShape.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// No qualifier is added to monikers for this class, so the Guid text alone identifies the
		/// target.
		/// </summary>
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

			return string.Empty;
		}
	}
}
