using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design.Serialization;

namespace ZalbeRia.Candle.SystemModel
{
	#region DataAccessLayerShapeSerializerBase
	/// <summary>
	/// The base class for the DataAccessLayerShape serializer. Enables shape type inheritance.
	/// </summary>
	public abstract class DataAccessLayerShapeSerializerBase : NodeShapeSerializer
	{
		/// <summary>
		/// Cache of derived class serializers
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClasses;
		
		/// <summary>
		/// Cache of derived class monikers. Required for relationships.
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		#region MonikerTagName, XmlTagName, MonikerAttributeName
		/// <summary>
		/// The XML element tag name.
		/// </summary>
		public override string XmlTagName
		{
			get { 
                
				// These tag and attribute names are what the model file contains. Renaming any of
				// them stops existing files from loading.
				return "dataAccessLayerShape"; 
                
            } // XmlTagName
		} // property

		/// <summary>
		/// The moniker XML element tag name.
		/// </summary>
		public override string MonikerTagName
		{
			get { return "dataAccessLayerShapeMoniker"; }
		} // property
		
		/// <summary>
		/// The moniker XML attribute tag name.
		/// </summary>
		public override string MonikerAttributeName
		{
			// The same attribute name is used for the element's own Id and for the Id in its
			// moniker.
			get { return "Id"; }
		} // property
		#endregion
		
		#region Read and TryCreateInstance
		/// <summary>
		/// Invokes the Reader to read the attributes and elements of an XML element representing this model element.
		/// </summary>
		/// <param name="serializationContext">The context used for convert type and for storing any error messages when reading the XML representation.</param>
		/// <param name="element">The model element to apply the values to.</param>
		/// <param name="reader">An Xml Reader, from which the element XML should be read.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "The base mehtod will generate a suitable exception.")]
		[SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.Equals(System.String,System.StringComparison)", Justification = "Cannot call base method with Id.")]
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Validate Paramters
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion
						
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			#region Read Elements
			// An empty element such as <dataAccessLayerShape Id="..."/> has no child content, so
			// SkipToFirstChild must not be called on it.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Skip upto first child element
				SerializationUtilities.SkipToFirstChild(reader);
				// Each pass either consumes the known child elements in ReadElements or reports
				// and skips one unknown element, so the loop always moves forward. It stops at the
				// parent's end tag, at end of file, or once a failure has been recorded.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					
					// If the reader is still on an element here, ReadElements did not recognise
					// it. It is reported and skipped rather than failing the whole load.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					} // if
				} // while
			} // if
			
			#endregion

			// This runs whether or not the element had children. It moves the reader past the end
			// tag, or past the empty element, so the caller's next read starts at the following
			// sibling.
			SerializationUtilities.Skip(reader);
		} // method
		#endregion
		
		#region TryCreateInstance
		/// <summary>
		/// Called from the serializer resolution/cache and creates a serializer that matches the data in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The context used for convert type and for storing any error messages when reading the XML representation.</param>
		/// <param name="reader">An Xml Reader, from which the element XML should be read.</param>
		/// <param name="partition">The partition that should contain this model element.</param>
		/// <returns>The created instance or null if the element couldn't be created.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "The CreateInstance() method does the parameter validation.")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Validate Parameters (extra parameters checked by CreateInstance())
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion
			
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact tag match creates this shape type directly. Any other tag may belong to
				// a subtype and is looked up in the derived-class table.
				if ( 0 == String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture))
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on the first unmatched tag, because the domain
					// data directory is only reachable through the partition passed in here. After
					// that it is reused for the life of this serializer.
					if (this.derivedClasses == null)
					{
						// The directory comes from the partition of this call. The table built
						// from it is then cached and used for all later calls.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					} // if
					
					DomainClassInfo derivedClass = null;
					// A tag that is neither this class's tag nor a known subtype tag leaves
					// element null, so the caller can try other serializers.
					if (null != derivedClasses &&
						derivedClasses.TryGetValue(localName,out derivedClass) &&
						null != derivedClass)
					{
						// The derived class's own serializer creates the instance, so each
						// subtype's CreateInstance decides how its element is constructed.
						DataAccessLayerShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DataAccessLayerShapeSerializerBase;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		} // TryCreateInstance()
		#endregion
		#region CreateInstance
		/// <summary>
		/// Creates the actual instance of the root element
		/// </summary>
		/// <param name="serializationContext">The context used for convert type and for storing any error messages when reading the XML representation.</param>
		/// <param name="reader">An Xml Reader, from which the element XML should be read.</param>
		/// <param name="partition">The partition that should contain this model element.</param>
		/// <returns></returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The Id attribute is read here, before any other attribute, because the element's
			// identity must be fixed at construction; Write puts it on the same element, so the
			// two must keep the same attribute name.
			string guidAttr = reader.GetAttribute("Id");
			try
			{
				Guid guid;
				// A missing Id is not fatal: a fresh Guid is generated and a MissingId message is
				// recorded, so the shape still loads, but links that referred to the old identity
				// will not resolve to it.
				if (guidAttr == null)
				{
					guid = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					// Text that does not parse as a Guid falls into the catch blocks below, which
					// record an InvalidPropertyValue message and return null instead of a shape.
					guid = new Guid(guidAttr);
				} // if
				
				return new DataAccessLayerShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, (object)guid));
			}
			catch(ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidAttr);
			}
			catch(FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidAttr);
			}
			catch(OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidAttr);
			}
			return null;
		} // CreateInstance()
		#endregion
		
		#region ConstructDerivedClassesLookupTable
		/// <summary>
		/// Cache all serializers for classes that derive from DataAccessLayerShapeBase.
		/// </summary>
		/// <param name="serializationContext">The context used for stroing any error messages when reading the XML representation.</param>
		/// <param name="domainDataDirectory">The directory from which to get domain class information.</param>
		/// <remarks>
		/// We can't cache a serializer until the domain model directory is available.
		/// We can get the domain model directory from TryCreateInstance(), so we can't
		/// create this cache until then either.
		/// </remarks>
		[SuppressMessage("Microsoft.Globalization", "CA1301:AvoidDuplicateAccelerators", Justification = "The accelerators are not duplicate within the scope of the methods parameter.")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid", Justification = "'guid' is a valid C# type.")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Xml.XmlConvert.ToString(System.Guid)", Justification = "The method is GUID xml attribute canonicalizer.")]
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are XML tag names compared with the current culture, the same comparison
			// TryCreateInstance uses for its own tag.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
	
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DataAccessLayerShapeBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClassInfo.AllDescendants;
			if (null != derivedDomainClasses)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Type derivedType = derivedDomainClass.ImplementationClass;
					// Abstract subtypes are left out because no instance of them can be created
					// from a tag.
					if (!derivedType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (null != serializer)
						{
							string xmlName = serializer.XmlTagName;
							// Subtypes whose serializer has no tag name cannot appear as elements,
							// so they get no entry.
							if (!string.IsNullOrEmpty(xmlName))
							{
								// Add throws if two concrete subtypes share a tag name, so each
								// subtype's tag must be unique.
								derivedClasses.Add(xmlName, derivedDomainClass);
							}
						}
					}
				}
			}
		}
		#endregion // ConstructDerivedClassesLookupTable
		
		#region TryCreateMonikerInstance
		/// <summary>
		/// Invoked for relationship monikers - called from the serializer resolution/cache and creates a serializer that matches the data in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The context used for convert type and for storing any error messages when reading the XML representation.</param>
		/// <param name="reader">An Xml Reader, from which the element XML should be read.</param>
		/// <param name="sourceRolePlayer">The element at the source role of the relationship, which may be used by the moniker to resolve itself.</param>
		/// <param name="relDomainClassId">The relationship type. We need this on the class that implements our moniker interface, so we can serialize shape derived types.</param>
		/// <param name="partition">The partition that should contain the created moniker.</param>
		/// <returns>The created instance or null if the moniker couldn't be created.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "The CreateMonikerInstance() method validates the parameters.")]
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Validate Parameters (extra parameters checked by CreateMonikerInstance())
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion
			
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Same dispatch as TryCreateInstance, but keyed on moniker tag names, for example
				// dataAccessLayerShapeMoniker.
				if ( 0 == string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture))
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily for the same reason as the instance table: the domain data
					// directory comes from the partition.
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					} // if
					
					DomainClassInfo derivedClass = null;
					if (null != derivedClassMonikers &&
						derivedClassMonikers.TryGetValue(localName,out derivedClass) &&
						null != derivedClass)
					{
						// The derived class's serializer builds the moniker, so each subtype
						// controls how its reference is read.
						DataAccessLayerShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DataAccessLayerShapeSerializerBase;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		} // TryCreateMonikerInstance()
		#endregion
		#region CreateMonikerInstance
		/// <summary>
		/// Called by the serializer resolution/cache and creates a moniker instance that matches the data in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The context used for convert type and for storing any error messages when reading the XML representation.</param>
		/// <param name="reader">An Xml Reader, from which the element XML should be read.</param>
		/// <param name="sourceRolePlayer">The element at the source role of the relationship, which may be used by the moniker to resolve itself.</param>
		/// <param name="relDomainClassId">The relationship type.</param>
		/// <param name="partition">The partition that should contain this model element.</param>
		/// <returns></returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute value is unescaped before parsing. A missing attribute is reported and
			// yields null rather than throwing.
			string monikerId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (monikerId == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// We probably don't need this test - just here to catch an invalid Guid for the moniker attribute.
				Guid guid = new Guid(monikerId);
				// Convert moniker to canonical format so that serialize/reload cycle works.
				monikerId = guid.ToString("D", CultureInfo.CurrentCulture);
				// The key uses the base shape class id, not the concrete subtype, so references to
				// any derived shape resolve under the same key space.
				Moniker moniker = new Moniker(new MonikerKey(monikerId, relDomainClassId, DataAccessLayerShapeBase.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are copied only when the reader tracks positions, so
				// unresolved-moniker messages can point into the file.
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
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				return null;
			}
			catch(OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				return null;
			}
		} // CreateMonikerInstance()
		#endregion
		
		#region ConstructDerivedClassMonikersLookupTable
		/// <summary>
		/// Cache all serializers for monikers that derive from DataAccessLayerShapeBase.
		/// </summary>
		/// <param name="serializationContext">The context used for stroing any error messages when reading the XML representation.</param>
		/// <param name="domainDataDirectory">The directory from which to get domain class information.</param>
		/// <remarks>
		/// We can't cache a serializer until the domain model directory is available.
		/// We can get the domain model directory from TryCreateMonikerInstance(), so we can't
		/// create this cache until then either.
		/// </remarks>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
	
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(DataAccessLayerShapeBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClassInfo.AllDescendants;
			if (null != derivedDomainClasses)
			{
				// Unlike the instance table, abstract subtypes are not filtered out here. A
				// moniker only names a key and never instantiates the class.
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (null != serializer)
					{
						string xmlName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlName))
						{
							derivedClassMonikers.Add(xmlName, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion // ConstructMonikerDerivedClassesLookupTable
		#region Write and TryWriteMoniker
		/// <summary>
		/// Writes the moniker element and attributes for this element
		/// </summary>
		/// <param name="serializationContext">The context used for convert type and for storing any error messages when reading the XML representation.</param>
		/// <param name="element">A dsl shape element to write.</param>
		/// <param name="writer">An xml writer used to write the dsl shape element.</param>
		/// <param name="sourceRolePlayer">The source role player element - if we need any attributes to uniquely identifier this instance to then regenerate it, this is the class to find it on</param>
		/// <param name="relSerializer">The relationship serializer - implemented on the diagram class. Enables us to serialize types derived from DataAccessLayerShapeBase.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "The base method validates the parameters.")]
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Validate Parameters
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			#endregion
			
			// The value written comes from CalculateQualifiedName, the same "D" formatted Id that
			// Write puts on the shape element, so a saved reference and its target match on
			// reload.
			string fullName = CalculateQualifiedName(serializationContext.Directory, element);
			
			// A reference is written as an empty element carrying only the Id, for example
			// <dataAccessLayerShapeMoniker Id="..."/>. CreateMonikerInstance reads it back through
			// the same tag and attribute names.
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, fullName);
			writer.WriteEndElement();
		} // method
		#endregion
		
		#region Write, CalculateQualifiedName and GetMonikerQualifier
		/// <summary>
		/// Writes an element and all its contained properties and elements to Xml.
		/// </summary>
		/// <param name="serializationContext">The context used for convert type and for storing any error messages when reading the XML representation.</param>
		/// <param name="element">An element to write.</param>
		/// <param name="writer">An xml writer used to write the element.</param>
		/// <param name="rootElementSettings">Optional settings providing the target namespace and version.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "The base method validates the parameters.")]
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Validate Parameters
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion
						
			// We need to drop to a lower level to write the XML tag because we want to 
			// include a namespace - as we now derive from DataAccessLayerShapeBase - in the tag.
			if ( rootElementSettings != null  &&
				!String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
					writer.WriteStartElement(XmlTagName,
					   rootElementSettings.SchemaTargetNamespace);
			} // if
			else
			{
				writer.WriteStartElement(XmlTagName);
			} // if
			if ( rootElementSettings != null  &&
				rootElementSettings.Version != null)
			{
				// The version is written with four components, for example 1.0.0.0.
				writer.WriteAttributeString("dslVersion",
					rootElementSettings.Version.ToString(4));
			} // if
			// The Id is written before the other attributes in "D" format: 32 hex digits in
			// 8-4-4-4-12 groups with hyphens, and no braces.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));			
			WritePropertiesAsAttributes(serializationContext, element, writer);		
			
			#region Write Elements
			// Child elements are not written once a failure is recorded, but the end tag below is
			// always written so the XML stays balanced.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			#endregion // Write Elements
			
			writer.WriteEndElement();			
		} // method
		
		/// <summary>
		/// Calculates the qualified name of a shape, which is its Id.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element to calculate the name for.</param>
		/// <returns>Only valid for shapes that derive from DataAccessLayerShapeBase.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "The base method validates the parameters.")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)", Justification = "Not used in serialization.")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)", Justification = "Not used in serialization.")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Guid.ToString", Justification = "Not used in serialization.")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.ToString", Justification = "Not used in serialization.")]
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate Parameters
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion
						
			// Monikers for this shape are the bare Id. No name path or qualifier is involved.
			DataAccessLayerShape shape = element as DataAccessLayerShape; // Only serialize with IdRef.
			return shape.Id.ToString("D", CultureInfo.CurrentCulture);
		} // method
		
		/// <summary>
		/// Shapes are serialized by Id only, so no moniker qualifier is needed.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The dsl shape element to calculate the name for.</param>
		/// <returns>Always an empty string.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "The base method validates the parameters.")]
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate Parameters
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion
						
			// The empty qualifier goes with the Id-only monikers produced by
			// CalculateQualifiedName.
			return string.Empty;
		} // method
		#endregion

	} // class
	#endregion // DataAccessLayerShapeSerializerBase
	
	#region DataAccessLayerShapeSerializer
	/// <summary>
	/// The class for the DataAccessLayerShape serializer
	/// </summary>
	public class DataAccessLayerShapeSerializer : DataAccessLayerShapeSerializerBase
	{
	} // class
	#endregion // DataAccessLayerShapeSerializer
} // namespace
