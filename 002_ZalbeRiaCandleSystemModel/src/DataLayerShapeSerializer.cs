using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer for DataLayerShape. It writes the shape as "modelsLayerShape" and references to
	/// it as "modelsLayerShapeMoniker", keyed by the element's Guid. On read it dispatches unknown
	/// tags to serializers of non-abstract derived shape classes.
	/// </summary>
	public class DataLayerShapeSerializer : NodeShapeSerializer
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the SDK-style serializer.
		/// </summary>
		public DataLayerShapeSerializer()
		{
			// The lookup tables start null and are built lazily on the first tag that does not
			// match this class directly.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region PropertiesMethods

		/// <summary>
		/// The name of the XML element to read/write for an instance of this class.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "modelsLayerShape"; }
		}

		/// <summary>
		/// The name of the moniker element to read/write for an instance of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "modelsLayerShapeMoniker"; }
		}

		/// <summary>
		/// The name of the attribute that is used to persist the identifier of instances of this class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion

		#region Reading
		#region ReadMethods

		/// <summary>
		/// Populates a model element instance with properties and child elements read from an
		/// Xml reader. The reader should be currently positioned on the starting element.
		/// </summary>
		/// <param name="serializationContext">A serialization context object containing serialization settings.</param>
		/// <param name="element">An existing non-null model element instance to be populated.</param>
		/// <param name="reader">A non-null Xml reader to read the class instance's properties and child elements from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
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
			// Attribute errors and self-closing elements skip child processing. The final Skip
			// still runs either way, so the reader always ends past this element.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Move to first child element
				SerializationUtilities.SkipToFirstChild(reader);

				// Process child elements until we reach the end of the element we're serializing, an error happens, or the file ends
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					// We finished processing an element without the reader advancing - skip it.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// This moves the reader past the end tag, leaving it on the sibling the caller expects
			// next.
			SerializationUtilities.Skip(reader);
			return;
		}
		#endregion

		#region CreateElementMethods

		/// <summary>
		/// Attempts to create a new instance of <see cref="DataLayerShape"/> from an Xml reader,
		/// initializing it with properties read from the reader if successful.
		/// </summary>
		/// <param name="serializationContext">A serialization context object containing serialization settings.</param>
		/// <param name="reader">An Xml reader to read the class instance's properties and child elements from.</param>
		/// <param name="partition">A partition that the class instance is to be a member of.</param>
		/// <returns>A new <see cref="DataLayerShape"/> instance if successful; null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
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
			ModelElement newElement = null;

			//If an element of this type found, attempt to instantiate a matching domain model element
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string readerLocalName = reader.LocalName;

				// Check if reader is positioned at an element of this type
				DataLayerShapeSerializer customSerializer;
				// Tag names are compared case-sensitively with current-culture rules. An exact
				// match creates this class; anything else is looked up among descendants.
				if (string.Compare(readerLocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					//Check if any of the descendants can be created.
					if (this.derivedClasses == null)
					{
						// The table is built once, on first miss, from the partition's domain
						// data. Later calls reuse it even if a different directory or partition is
						// passed.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass;
					// A tag missing from the table or mapped to null yields a null result, so the
					// caller can try another serializer. The "as" cast assumes every registered
					// descendant serializer derives from this class; if one does not,
					// customSerializer is null and the next line throws.
					if (this.derivedClasses.TryGetValue(readerLocalName, out derivedClass) && derivedClass != null)
					{
						customSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DataLayerShapeSerializer;
						newElement = customSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			// Return the new instance
			return newElement;
		}

        /// <summary>
        /// Created an element of this instance type with the properties set to their default values.
        /// Assumes the serialization behavior of this class is the default SDK serializer and returns
        /// an element of the managed domain class type.
        /// </summary>
        /// <param name="serializationContext">A serialization context object containing serialization settings.</param>
        /// <param name="reader">An Xml reader to read the class instance's properties and child elements from.</param>
        /// <param name="partition">A partition that the class instance is to be a member of.</param>
        /// <returns><see cref="DataLayerShape"/>.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string attributeValue = reader.GetAttribute("Id");
			try
			{
				Guid idAttrValue;
				// A missing Id is not fatal: a fresh Guid is generated and a warning is logged, so
				// the shape still loads but under a new identity. Monikers in the file that
				// pointed to it will no longer match.
				if (attributeValue == null)
				{
					idAttrValue = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idAttrValue);
				}
				else
				{
					// A malformed Id is reported through the catch blocks below, and the method
					// returns null rather than throwing.
					idAttrValue = new Guid(attributeValue);
				}
				// The parsed Id is passed at construction, so the element keeps the identity that
				// monikers in the file refer to.
				return new DataLayerShape(partition, new PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idAttrValue));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValue);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValue);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValue);
			}
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are XML tag names compared with the current culture, the same rule as the
			// direct tag check in TryCreateInstance. Add throws if two descendants report the same
			// tag name, which stops the build.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DataLayerShape.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> collection = domainClassInfo.AllDescendants;
			if (collection != null)
			{
				foreach (DomainClassInfo descendant in collection)
				{
					Type domainClass = descendant.ImplementationClass;
					// Abstract descendants are skipped because no instance of them can be created.
					// Every remaining descendant with a serializer and a non-empty tag name
					// becomes a lookup entry.
					if (!domainClass.IsAbstract)
					{
						DomainClassXmlSerializer customSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (customSerializer != null)
						{
							string descendantXmlTagName = customSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(descendantXmlTagName))
							{
								this.derivedClasses.Add(descendantXmlTagName, descendant);
							}
						}
					}
				}
			}
		}
		#endregion
		#region ReadMonikerMethods

		/// <summary>
		/// Attempts to create a new instance of a moniker from an Xml reader,
		/// initializing it with properties read from the reader if successful.
		/// </summary>
		/// <param name="serializationContext">A serialization context object containing serialization settings.</param>
		/// <param name="reader">An Xml reader to read the class instance's properties and child elements from.</param>
		/// <param name="sourceRolePlayer">This model element indicates the parent of the moniker element.</param>
		/// <param name="relDomainClassId">This is the domain Id of the relationship holding this moniker.</param>
		/// <param name="partition">A partition that the created instance is to be a member of.</param>
		/// <returns></returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer,
				Guid relDomainClassId, Partition partition)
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

			//If an element of this type found, attempt to instantiate a matching domain model element
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string readerLocalName = reader.LocalName;

				// Check if reader is positioned at an element of this type
				DataLayerShapeSerializer customSerializer;
				if (string.Compare(readerLocalName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					//Check if any of the descendants can be created.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass;
					// An unknown moniker tag returns null rather than reporting an error. The same
					// cast assumption as in TryCreateInstance applies.
					if (this.derivedClassMonikers.TryGetValue(readerLocalName, out derivedClass) && derivedClass != null)
					{
						customSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DataLayerShapeSerializer;
						moniker = customSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			// Return the new instance
			return moniker;
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, 
				Guid relDomainClassId, Partition partition)
		{
			string attributeValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// A missing attribute is reported and yields null instead of a moniker keyed on
			// nothing.
			if (attributeValue == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				// The Id is parsed and written back in "D" form so that differently formatted Guid
				// text in the file resolves to the same key. For example, braces or uppercase hex
				// become 8-4-4-4-12 lowercase with hyphens. That is the form Write and
				// CalculateQualifiedName produce.
				Guid guid = new Guid(attributeValue);
				attributeValue = guid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key names DataLayerShape.DomainClassId even when the moniker was reached
				// through a derived tag, because CreateMonikerInstance is not overridden here.
				MonikerKey monikerKey = new MonikerKey(attributeValue, relDomainClassId, DataLayerShape.DomainClassId, partition.Store);
				Moniker moniker = new Moniker(monikerKey, partition.Store);
				// Location, line and column are recorded so that a moniker that later fails to
				// resolve can be reported at its place in the file. Line info is only available
				// when the reader implements IXmlLineInfo.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), attributeValue);
				return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are kept here. A moniker only refers
			// to an existing element, so it needs no concrete type. Duplicate moniker tag names
			// make Add throw.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DataLayerShape.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> collection = domainClassInfo.AllDescendants;
			if (collection != null)
			{
				foreach (DomainClassInfo descendant in collection)
				{
					DomainClassXmlSerializer customSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (customSerializer != null)
					{
						string descendantMonikerTagName = customSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(descendantMonikerTagName))
						{
							this.derivedClassMonikers.Add(descendantMonikerTagName, descendant);
						}
					}
				}
			}
		}
		#endregion
		#endregion
		#region WritingMethods
		#region WriteMonikerMethods

		/// <summary>
		/// This Writes the Moniker Xml element and attributes for a 
		/// ModelElement Id onto an XmlWriter.
		/// The calling method is responsible for verifying that the 
		/// current Xml element is the parent of the Moniker Xml
		/// element before calling this method.
		/// </summary>
		/// <param name="serializationContext">A serialization context object containing serialization settings.</param>
		/// <param name="element">The model element instance to be serialized.</param>
		/// <param name="writer">The XmlWriter to write the element to.</param>
		/// <param name="sourceRolePlayer">The model element instance representing the parent of this moniker.</param>
		/// <param name="relSerializer">The relationship serializer for a symbol relationship that will hold the moniker.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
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
			// The moniker value is the plain Guid string. No qualifier is ever added, because
			// GetMonikerQualifier always returns an empty string.
			string monikerIdValue = CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, monikerIdValue);
			writer.WriteEndElement();
		}
		#endregion
		#region WriteMethods

		/// <summary>
		/// Writes an Xml element and attributes and child elements describing an instance of this class.
		/// </summary>
		/// <param name="serializationContext">A serialization context object containing serialization settings.</param>
		/// <param name="element">The model element instance to be serialized.</param>
		/// <param name="writer">An Xml writer to write the class instance's properties and child elements to.</param>
		/// <param name="rootElementSettings">Settings that can be applied only to root (non-nested) elements.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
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
			// The namespace and dslVersion are written only for root elements, which are the only
			// ones that receive settings. Nested shapes get a bare tag.
			bool hasNamespace = rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace);
			if (hasNamespace)
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
			{
				// ToString(4) writes all four version parts, for example 1.0.0.0.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is written before the other attributes in "D" form, matching what
			// CreateInstance and CreateMonikerInstance parse back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// If writing attributes failed, child elements are skipped, but the end tag is still
			// written to keep the XML well formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The cast result is used without a check. Any element that is not a DataLayerShape
			// throws NullReferenceException here.
			DataLayerShape mappedElement = element as DataLayerShape;
			return mappedElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Returns the string to use as a qualifier for a moniker being written.
		/// Shapes of this class are never qualified, so this always returns an empty string.
		/// </summary>
		/// <param name="directory">Serializer directory to use for serializing elements.</param>
		/// <param name="element">The target element whose model is to be used to determine the qualifier.</param>
		/// <returns>Always string.Empty.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, ModelElement element)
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
		#endregion
		#endregion
		#region Private Fields
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
	}
}
