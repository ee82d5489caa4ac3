/*
 * Reads and writes Operation model elements as XML for a Microsoft.VisualStudio.Modeling store,
 * including each operation's arguments. On load, Read takes attributes through
 * ReadPropertiesFromAttributes, then child elements through ReadElements, ReadChildElements and
 * ReadOperationHasArgumentsInstances. Each step checks serializationContext.Result.Failed and
 * stops once an error has been recorded. TryCreateInstance and TryCreateMonikerInstance pick a
 * factory by XML tag name, and fall back to lookup tables of descendant classes that are built
 * lazily and kept in this serializer's fields. On save, Write mirrors the load path, and monikers
 * name an operation by its Id GUID in "D" format.
 */
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System;
using Microsoft.VisualStudio.Modeling;
using System.IO;
using System.Xml.XPath;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Adds the customAttributes attribute and the nested "arguments" element to what the
	/// TypeMemberSerializer base reads and writes.
	/// </summary>
	public class OperationSerializer : TypeMemberSerializer
	{
		/// <summary>
		/// Maps the XML tag of each non-abstract descendant of Operation to its class info. Stays
		/// null until TryCreateInstance first meets a tag other than "operation".
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag of each descendant of Operation to its class info. Built lazily
		/// like derivedClasses, but abstract classes are not filtered out.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		public OperationSerializer()
		{
		}

		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Compared with reader.LocalName in TryCreateInstance, using a case-sensitive
				// current-culture comparison.
				return "operation";
			}
		}

		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "operationMoniker";
			}
		}

		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Attribute that carries the element GUID on moniker elements.
				// CreateMonikerInstance reads it and WriteMoniker writes it.
				return "Id";
			}
		}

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
			// Attributes are read while the reader still sits on the start element, because
			// GetAttribute only sees the current element.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				// ReadElements consumes the children it recognises. If the reader is still on an
				// element afterwards, that element is unknown, so it is reported and skipped to
				// let the loop advance. For example, an unrecognised <foo/> before <arguments> is
				// reported, and the next pass reads <arguments>.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Moves past the end tag of this operation, or past the empty element itself, so the
			// caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Operation instance = element as Operation;
			if (!serializationContext.Result.Failed)
			{
				// If the attribute is absent, the property keeps its current value. A value that
				// cannot be converted is reported as ignored, and the load does not fail.
				string customAttributesStr = reader.GetAttribute("customAttributes");
				if (customAttributesStr != null)
				{
					string customAttributes;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(customAttributesStr), out customAttributes))
					{
						instance.CustomAttributes = customAttributes;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "customAttributes", typeof(string), customAttributesStr);
					}
				}
			}
		}

		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base reads its own child elements first, so in the file the "arguments" element
			// must follow them to be picked up in the same pass.
			base.ReadElements(serializationContext, element, reader);
			Operation instance = element as Operation;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				OperationSerializer.ReadChildElements(serializationContext, instance, reader);
			}
		}

		private static void ReadChildElements(SerializationContext serializationContext, Operation element, XmlReader reader)
		{
			// Handles at most one "arguments" element per call. The name match is case-sensitive.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element && (string.Compare(reader.LocalName, "arguments", StringComparison.CurrentCulture) == 0))
			{
				// An empty <arguments/> is simply skipped. Otherwise the reader descends into it,
				// reads the children, and Skip then moves past </arguments>.
				if (reader.IsEmptyElement)
				{
					SerializationUtilities.Skip(reader);
				}
				else
				{
					SerializationUtilities.SkipToFirstChild(reader);
					OperationSerializer.ReadOperationHasArgumentsInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Each child is either a short-form Argument element or a full-form OperationHasArguments
		/// relationship element. The loop ends at the first non-element node, such as the closing
		/// tag.
		/// </summary>
		private static void ReadOperationHasArgumentsInstances(SerializationContext serializationContext, Operation element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Tries the short form first: the tag must match Argument or one of its
				// descendants.
				DomainClassXmlSerializer serializer0 = serializationContext.Directory.GetSerializer(Argument.DomainClassId);
				Argument relationship1 = serializer0.TryCreateInstance(serializationContext, reader, element.Partition) as Argument;
				if (relationship1 != null)
				{
					// Adding to Arguments creates the link before the child is read, so the
					// Argument already belongs to this operation while its own properties and
					// children load.
					element.Arguments.Add(relationship1);
					// The serializer is looked up by the created element's actual class, so a
					// derived Argument reads its own extra properties.
					DomainClassXmlSerializer serializer1 = serializationContext.Directory.GetSerializer(relationship1.GetDomainClass().Id);
					serializer1.Read(serializationContext, relationship1, reader);
				}
				else
				{
					// Full form: a relationship element wrapping the link.
					System.Type expectedTypeOfRelationship = typeof(OperationHasArguments);
					DomainRelationshipXmlSerializer serializer2 = serializationContext.Directory.GetSerializer (OperationHasArguments.DomainClassId) as DomainRelationshipXmlSerializer;
					OperationHasArguments relationship2 = serializer2.TryCreateInstance(serializationContext, reader, element.Partition) as OperationHasArguments;
					if (relationship2 != null)
					{
						// An exact OperationHasArguments in full form draws a warning that the
						// short form was expected, but it is still read. Derived relationship
						// types are accepted silently.
						if (relationship2.GetType() == expectedTypeOfRelationship)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(OperationHasArguments));
						}
						// The operation side is set before Read, so the relationship serializer
						// only has to resolve the argument side.
						DomainRoleInfo.SetRolePlayer(relationship2, OperationHasArguments.OperationDomainRoleId, element);
						DomainClassXmlSerializer serializer3 = serializationContext.Directory.GetSerializer(relationship2.GetDomainClass().Id);
						serializer3.Read(serializationContext, relationship2, reader);
					}
					else
					{
						// Children matching neither form are skipped without a message, which
						// keeps the loop moving.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Returns null, without moving the reader, when the context has failed, the reader is not
		/// on an element, or the tag matches neither "operation" nor a known descendant tag.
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
			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string name = reader.LocalName;
				if (string.Compare(name, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once per serializer instance and then reused for every
					// later lookup.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedDomainClass = null;
					if(this.derivedClasses.TryGetValue(name, out derivedDomainClass) && derivedDomainClass != null)
					{
						// A descendant tag is handed to that class's own serializer, so the
						// created element has the derived type.
						OperationSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as OperationSerializer;
						instance = serializer.CreateInstance(serializationContext, reader, partition); 
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// A missing Id gets a fresh GUID plus a MissingId message, and the element is still
		/// created. An Id that does not parse is reported as an invalid value, and null is
		/// returned.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idstr = reader.GetAttribute("Id");
			
			try
			{
				System.Guid id;
				if (idstr == null)
				{
					id = System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new System.Guid(idstr);
				}
				// The GUID is assigned at construction, so links and monikers elsewhere in the
				// file that name this Id resolve to this element.
				return new Operation(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idstr);
			}
			catch (FormatException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idstr);
			}
			catch (OverflowException )
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idstr);
			}
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
		  // Uses the same current-culture comparison as the tag check in TryCreateInstance.
		  this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
		  DomainClassInfo derivedFromDomainClass = domainDataDirectory.GetDomainClass(Operation.DomainClassId);
		  ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = derivedFromDomainClass.AllDescendants;
		  if (derivedDomainClasses != null)
		  {
			  foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
			  {
				  System.Type implementationType = derivedDomainClass.ImplementationClass;
				  // Abstract classes are left out because no element of them can be created from a
				  // tag.
				  if (!implementationType.IsAbstract)
				  {
					  DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					  if (serializer != null)
					  {
						  string tag = serializer.XmlTagName;
						  if (!string.IsNullOrEmpty(tag))
						  {
							  // Dictionary.Add throws if two descendants share a tag, so tags
							  // among non-abstract descendants must be distinct.
							  this.derivedClasses.Add(tag, derivedDomainClass);
						  }
					  }
				  }
			  }
		  }
		}

		/// <summary>
		/// Mirrors TryCreateInstance for reference elements: it returns a moniker to be resolved
		/// later, not a new element.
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
			Moniker instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string name = reader.LocalName;
				if (string.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedDomainClass = null;
					if(this.derivedClassMonikers.TryGetValue(name, out derivedDomainClass) && derivedDomainClass != null)
					{
						OperationSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as OperationSerializer;
						instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition); 
					}
				}
			}
			return instance;
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string qualifiedName = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// With no Id attribute, a missing-moniker message is recorded and no moniker is
			// created.
			if (qualifiedName == null)
			{
			  CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
			  return null;
			}
			
			// Get the element guid from the qualified name
			try
			{
				// Parsing and reformatting in "D" form makes braced or uppercase GUID text match
				// the lowercase hyphenated string produced by CalculateQualifiedName, which the
				// moniker key is compared with.
				Guid id = new Guid(qualifiedName);
				qualifiedName = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the name, the relationship class, the Operation class and the
				// store, so the same Id used through different relationships gives separate keys.
				Moniker moniker = new Moniker(new MonikerKey(qualifiedName, relDomainClassId, Operation.DomainClassId, partition.Store), partition.Store);

				// Tag it with location info
				moniker.Location = serializationContext.Location;
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
				  moniker.Line = info.LineNumber;
				  moniker.Column = info.LinePosition;
				}

				return moniker;
			}
			catch (FormatException )
			{
			  CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedName);
			  return null;
			}
			catch (OverflowException )
			{
			  CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedName);
			  return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
		  // Unlike the element table, abstract descendants are included here, since a moniker only
		  // refers to an existing element.
		  this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
		  DomainClassInfo derivedFromDomainClass = domainDataDirectory.GetDomainClass(Operation.DomainClassId);
		  ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = derivedFromDomainClass.AllDescendants;
		  if (derivedDomainClasses != null)
		  {
			  foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
			  {
				  DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
				  if (serializer != null)
				  {
					  string tag = serializer.MonikerTagName;
					  if (!string.IsNullOrEmpty(tag))
					  {
						  this.derivedClassMonikers.Add(tag, derivedDomainClass);
					  }
				  }
			  }
		  }
		}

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

			
			// The written name is the element Id in "D" form, which is the same string
			// CreateMonikerInstance builds when reading it back.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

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

			// A namespace is written only when settings are supplied with a non-empty target
			// namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
			  writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
			  writer.WriteStartElement(this.XmlTagName); // No namespace
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version.ToString(4) throws if the version does not define all four components.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id attribute is written before the other attributes and is read back by
			// CreateInstance.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once an error is recorded, but the end element is still
			// written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
                this.WriteElements(serializationContext, element, writer);
			}
			
			writer.WriteEndElement();
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			
			Operation instance = element as Operation;
			if (!serializationContext.Result.Failed)
			{
				string customAttributes = instance.CustomAttributes;
				// A null or empty value is omitted, so on reload the property keeps whatever value
				// it had before reading.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(customAttributes))
				{
					writer.WriteAttributeString("customAttributes", customAttributes);
				}
			}
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			Operation instance = element as Operation;
			if (!serializationContext.Result.Failed)
			{

				OperationSerializer.WriteChildElements(serializationContext, instance, writer);

			}
			
		}

		
		// Write of single child "Arguments" element
		// with relationships "OperationHasArguments" and target "Argument"
		private static void WriteChildElements(SerializationContext serializationContext, Operation element, XmlWriter writer)
		{
			// An operation with no links writes no "arguments" element at all, which
			// ReadChildElements treats as having no arguments.
			ReadOnlyCollection<OperationHasArguments> links1 = OperationHasArguments.GetLinksToArguments(element);
			if (!serializationContext.Result.Failed && links1.Count > 0)
			{
				writer.WriteStartElement("arguments");
				
				System.Type expectedType1 = typeof(OperationHasArguments);
				foreach(OperationHasArguments relationship1 in links1)
				{
					// Stops writing links after a failure, but the "arguments" element is still
					// closed below.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					
					// Derived relationship types are written in full form by their own serializer.
					// Exact OperationHasArguments links are written in short form as the bare
					// Argument element, which is the form the reader expects without a warning.
					if (relationship1.GetType() != expectedType1)
					{
						DomainClassXmlSerializer relationshipSerializer1 = serializationContext.Directory.GetSerializer(relationship1.GetDomainClass().Id);
						relationshipSerializer1.Write(serializationContext, relationship1, writer);
					}
					else
					{
						ModelElement child1 = relationship1.Argument;
						DomainClassXmlSerializer childSerializer1 = serializationContext.Directory.GetSerializer(child1.GetDomainClass().Id);
						childSerializer1.Write(serializationContext, child1, writer);
					}
				}
			
				writer.WriteEndElement();
			}
		}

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

			Operation instance = element as Operation;
			// The qualified name is just the Id, so it does not change when the element is renamed
			// or moved.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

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
			// An empty qualifier means moniker names are not scoped by any parent element.
			return string.Empty;
		}
	}
}
