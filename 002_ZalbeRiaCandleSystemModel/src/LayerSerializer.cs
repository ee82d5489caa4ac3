#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	#region LayerSerializer
	/// <summary>
	/// Provides a way to serialize/deserialize instances of the <see cref="Layer"/> domain model.
	/// </summary>
	public class LayerSerializer : SoftwareLayerSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Initializes a new instance of the <see cref="LayerSerializer"/> class.
		/// </summary>
		public LayerSerializer()
			: base()
		{
		}

		/// <summary>
		/// Returns the XML tag name that is used to serialize an instance of the "Layer" domain class.
		/// </summary>
		public override string XmlTagName
		{
			// An empty tag name means no element is ever read or written under this class's own
			// name.
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Returns the XML tag name that is used to serialize monikers of the "Layer" domain class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Returns the name of the XML attribute that is used to serialize the moniker of a type/element.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		#region Read methods
		/// <summary>
		/// Called to deserialize an instance of the "Layer" domain class.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="element">The instance of the domain model.</param>
		/// <param name="reader">The instance from which the instance is deserialized.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Layer is read only through the serializer of a concrete descendant; this entry point
			// is not meant to be called directly.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Deserializes properties that are XML attributes.
		/// <seealso cref="Layer"/>
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="element">The instance of the domain model.</param>
		/// <param name="reader">The instance from which the instance is deserialized.</param>
		[CLSCompliant(false)]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Layer instanceOfLayer = (Layer)element;
			// The base class reads inherited attributes first and may fail; nothing of this class
			// is read after a failure.
			if (!serializationContext.Result.Failed)
			{
				// Deserialize property: Candle.SystemModel.Layer.HostingContext
				string hostingContextString = reader.GetAttribute("hostingContext");
				// A missing attribute leaves the property as it is; only a value that is present
				// but cannot be parsed is reported, and it is then ignored rather than failing the
				// load.
				if(hostingContextString != null)
				{
					HostingContext hostingContextValue;
					if(SerializationUtilities.TryGetValue<HostingContext>(SerializationUtilities.UnescapeXmlString(hostingContextString), out hostingContextValue))
					{
						instanceOfLayer.HostingContext = hostingContextValue;
					}
					else
					{
						// Reports the raw, still escaped text as it appeared in the file.
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "hostingContext", typeof(HostingContext), hostingContextString);
					}
				}
			}
			// Checked again because the HostingContext step can mark the result as failed, and
			// later properties must not be read after a failure.
			if (!serializationContext.Result.Failed)
			{
				// Deserialize property: Candle.SystemModel.Layer.StartupProject
				string startupProjectString = reader.GetAttribute("startupProject");
				if(startupProjectString != null)
				{
					bool startupProjectValue;
					if(SerializationUtilities.TryGetValue<bool>(SerializationUtilities.UnescapeXmlString(startupProjectString), out startupProjectValue))
					{
						instanceOfLayer.StartupProject = startupProjectValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "startupProject", typeof(bool), startupProjectString);
					}
				}
			}
		}

		/// <summary>
		/// Recursively deserializes zero or more instances of a domain class that is an implementation
		/// of a domain relationship, or an explicit role of a domain relationship, or a child element of
		/// a containment relationship.
		/// <seealso cref="Layer"/>
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="element">The instance of the domain model from which the domain class instances are deserialized.</param>
		/// <param name="reader">The instance from which the instance is deserialized.</param>
		[CLSCompliant(false)]
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			Layer instanceOfLayer = (Layer)element;
			if (!serializationContext.Result.Failed)
			{
				// Child elements are read only when the reader is positioned on an element; end of
				// input or an end tag means the layer has no children.
				if(!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadChildElements(serializationContext, instanceOfLayer, reader);
				}
			}
		}

		/// <summary>
		/// Recursively reads/gets all immediate child instances of domain classes that implement domain relationships
		/// (or any of its subclasses) associated with the specified instance, as well as all instances of domain
		/// classes that represent children on the other end of parent-child, half-owned by its parent.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="element">The instance of the domain model from which to read child instances.</param>
		/// <param name="reader">Container for xml data.</param>
		private static void ReadChildElements(SerializationContext serializationContext, Layer element, XmlReader reader)
		{
			// Only a child named "classes" is handled; any other element is left in place for
			// whoever reads next.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element && string.Compare(reader.LocalName, "classes", StringComparison.CurrentCulture) == 0)
			{
				// An empty "classes" element has no children and no end tag, so it is skipped in
				// one step rather than stepping into it.
				if( reader.IsEmptyElement )
				{
					SerializationUtilities.Skip(reader);
				}
				else
				{
					SerializationUtilities.SkipToFirstChild(reader);
					ReadLayerHasClassImplementationsInstances(serializationContext, element, reader);
					// Consumes the closing tag after all class entries have been read.
					SerializationUtilities.Skip(reader); // </classes>
				}
			}
		}

		/// <summary>
		/// Recursively deserializes zero or more instances of domain classes that represent implementations of the
		/// <see cref="LayerHasClassImplementations"/> relationship
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="element">The instance of the domain model from which instances are deserialized.</param>
		/// <param name="reader">The instance from which the instance is deserialized.</param>
		[CLSCompliant(false)]
		private static void ReadLayerHasClassImplementationsInstances(SerializationContext serializationContext, Layer element, XmlReader reader)
		{
			// Loops over the children of "classes" until the end tag, a failure or end of input;
			// every branch either consumes one element or skips it, so the loop always advances.
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				#region Deserialize explicit roles
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ClassImplementation.DomainClassId);
					ClassImplementation instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassImplementation;
					if( instance != null )
					{
						// The class is attached to the layer before its own content is read, so
						// anything its serializer resolves during the read already sees it inside
						// this layer.
						element.Classes.Add(instance);
						// The serializer is looked up again by the created instance's actual
						// class, so a subclass of ClassImplementation is read by its own
						// serializer.
						DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						instanceSerializer.Read(serializationContext, instance, reader);
						continue; // keep reading
					}
				}
				#endregion
				#region Deserialize parent as embedding element
				{
					System.Type expectedType = typeof(LayerHasClassImplementations);
					DomainRelationshipXmlSerializer ls = serializationContext.Directory.GetSerializer(LayerHasClassImplementations.DomainClassId) as DomainRelationshipXmlSerializer;
					LayerHasClassImplementations instance = ls.TryCreateInstance(serializationContext, reader, element.Partition) as LayerHasClassImplementations;
					if( instance != null )
					{
						// A plain link read in the long form is still accepted, but the user is
						// told the short form was expected; subclasses of the link are read
						// without a message.
						if (instance.GetType() == expectedType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(LayerHasClassImplementations));
						}
						// The layer end of the link is set here because the embedding element in
						// the XML is what identifies the parent, not anything inside the link
						// element.
						DomainRoleInfo.SetRolePlayer(instance, LayerHasClassImplementations.LayerDomainRoleId, element);
						DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						instanceSerializer.Read(serializationContext, instance, reader);
						continue;
					}
				}
				#endregion
				// Neither a class implementation nor a relationship matched this element, so it is
				// skipped whole to keep the loop moving instead of spinning on the same node.
				SerializationUtilities.Skip(reader);
			} // end of while loop
		}

		/// <summary>
		/// Creates an instance of the "Layer" class or one of its subclasses deserializing that instance
		/// from xml.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="reader">Container for xml data.</param>
		/// <param name="partition">Container for the element being deserialized.</param>
		/// <returns>An instance of the "Layer" class or one of its subclasses.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// All three arguments are required; each null is rejected before anything is read.
			if( serializationContext == null ) {
				throw new ArgumentNullException("serializationContext");
			}
			if( reader == null ) {
				throw new ArgumentNullException("reader");
			}
			if( partition == null ) {
				throw new ArgumentNullException("partition");
			}
			ModelElement newElementInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string typeName = reader.LocalName;
				// The lookup table is built once per serializer instance, on first use, from the
				// partition's domain data directory.
				if(derivedClasses == null)
				{
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				// Get derived class and get its serializer to create instance. 
				DomainClassInfo derivedClass = null;
				// Only tag names registered by a non-abstract descendant are found here, so an
				// unknown tag or a tag of this abstract class leaves the result null and the
				// caller moves on to other serializers.
				if (derivedClasses.TryGetValue(typeName, out derivedClass) && derivedClass != null)
				{
					LayerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as LayerSerializer;
					newElementInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return newElementInstance;
		}

		[CLSCompliant(false)]
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instances are created by descendant serializers chosen in TryCreateInstance, never
			// by this one.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Populates delegates used to create elements of this class or one of its subclasses.
		/// <seealso cref="TryCreateInstance"/>
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Maps each concrete descendant's XML tag name to its class info so a tag can be
			// turned into the matching serializer.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Layer.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type classType = descendant.ImplementationClass;
					// Abstract descendants are left out because they can never be instantiated
					// from XML.
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (derivedSerializer != null)
						{
							string xmlTagName = derivedSerializer.XmlTagName;
							// Descendants whose serializer has no tag name cannot appear as
							// elements, so they are not registered; two descendants with the same
							// tag name would make Add throw.
							if( !string.IsNullOrEmpty( xmlTagName ) )
							{
								derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Create Moniker methods
		/// <summary>
		/// Creates a moniker instance.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="reader">Container for xml data.</param>
		/// <param name="sourceRolePlayer">The source model element in the relationship that requires a moniker.</param>
		/// <param name="relDomainClassId">The identifier of the relationship between the source and the target model.</param>
		/// <param name="partition">Container for the element being deserialized.</param>
		/// <returns>An instance of the "Layer" class or one of its subclasses.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if( serializationContext == null ) {
				throw new ArgumentNullException("serializationContext");
			}
			if( reader == null ) {
				throw new ArgumentNullException("reader");
			}
			if( sourceRolePlayer == null ) {
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if( partition == null ) {
				throw new ArgumentNullException("partition");
			}
			Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string typeName = reader.LocalName;
				if(derivedClassMonikers == null)
				{
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				// Get derived class and get its serializer to create the moniker instance. 
				DomainClassInfo derivedClass = null;
				if (derivedClassMonikers.TryGetValue(typeName, out derivedClass) && derivedClass != null)
				{
					LayerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as LayerSerializer;
					monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return monikerInstance;
		}

		/// <summary>
		/// Creates a moniker instance.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="reader">Container for xml data.</param>
		/// <param name="sourceRolePlayer">The source model element in the relationship that requires a moniker.</param>
		/// <param name="relDomainClassId">The identifier of the relationship between the source and the target model.</param>
		/// <param name="partition">Container for the element being deserialized.</param>
		/// <returns>An instance of the "Layer" class or one of its subclasses.</returns>
		[CLSCompliant(false)]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The moniker attribute must hold a Guid; a missing attribute is reported as a missing
			// moniker and no moniker is made.
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (monikerString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					Guid monikerGuid = new Guid(monikerString);
					// Normalises the Guid to the "D" form, for example 32 hex digits in groups
					// 8-4-4-4-12 with hyphens, so the key matches the identifier written by
					// CalculateQualifiedName whatever form the file used.
					monikerString = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
					Moniker moniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, Layer.DomainClassId, partition.Store), partition.Store);
					// Keeps the file location, line and column so an unresolved reference can be
					// reported at the spot where it appeared.
					moniker.Location = serializationContext.Location;
					IXmlLineInfo lineInfo = reader as IXmlLineInfo;
					if (lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					return moniker;
				}
				catch (System.FormatException)
				{
					CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
					return null;
				}
				catch (System.OverflowException)
				{
					CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
					return null;
				}
			}
		}

		/// <summary>
		/// Populates delegates used to create monikers of this class or one of its subclasses.
		/// <seealso cref="CreateMonikerInstance"/>
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Same as the element table, but keyed by moniker tag name; abstract classes are kept,
			// since a reference may name any descendant.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Layer.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if( !string.IsNullOrEmpty( monikerTagName ) )
						{
							derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
		#endregion

		#region Write methods
		/// <summary>
		/// Writes the moniker of an instance of the "Layer" domain class.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the serialization process.</param>
		/// <param name="element">The instance of the domain model.</param>
		/// <param name="writer">The instance to which the instance is serialized.</param>
		/// <param name="sourceRolePlayer">The source model element in the relationship that requires a moniker.</param>
		/// <param name="relSerializer">The relationship serializer responsible for the target role player.</param>
		[CLSCompliant(false)]
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Layers cannot be referenced by moniker, so writing one only records an error in the
			// serialization context.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Layer");
		}

		/// <summary>
		/// Called to serialize an instance of the "Layer" domain class.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the serialization process.</param>
		/// <param name="element">The instance of the domain model.</param>
		/// <param name="writer">The instance to which the instance is serialized.</param>
		/// <param name="rootElementSettings">Container for information on how the root element is to be serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing is likewise left to the serializer of the concrete descendant.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Serializes properties that are XML attributes.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the serialization process.</param>
		/// <param name="element">The instance of the domain model.</param>
		/// <param name="writer">The instance to which the instance is serialized.</param>
		[CLSCompliant(false)]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Layer instanceOfLayer = (Layer)element;
			if (!serializationContext.Result.Failed)
			{
				// Serialize property: Candle.SystemModel.Layer.HostingContext
				HostingContext hostingContext = instanceOfLayer.HostingContext;
				{
					string hostingContextString = SerializationUtilities.GetString<HostingContext>(serializationContext, hostingContext);
					if(!serializationContext.Result.Failed)
					{
						// HostingContext is written only when it differs from its default "None",
						// unless the context asks for defaults too, so default values keep the
						// file smaller; reading a file without the attribute leaves the property
						// at its default.
						if(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(hostingContextString, "None") != 0 ) // Default Value is: None
						{
							writer.WriteAttributeString("hostingContext", hostingContextString);
						}
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Serialize property: Candle.SystemModel.Layer.StartupProject
				bool startupProject = instanceOfLayer.StartupProject;
				{
					string startupProjectString = SerializationUtilities.GetString<bool>(serializationContext, startupProject);
					if(!serializationContext.Result.Failed)
					{
						// StartupProject is always written, whether true or false, since it has no
						// default check here.
						writer.WriteAttributeString("startupProject", startupProjectString);
					}
				}
			}
		}

		/// <summary>
		/// Serializes the child elements for a certain element.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the deserialization process.</param>
		/// <param name="element">The instance of the domain model from which to serialize child instances.</param>
		/// <param name="writer">The instance to which the instance is serialized.</param>
		[CLSCompliant(false)]
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			Layer instanceOfLayer = (Layer) element;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instanceOfLayer, writer);
			}
		}

		/// <summary>
		/// Recursively writes all immediate child instances of domain classes that implement domain relationships
		/// (or any of its subclasses) associated with the specified instance, as well as all instances of domain
		/// classes that represent children on the other end of parent-child, half-owned by its parent.
		/// </summary>
		/// <param name="serializationContext">Container for information related to the serialization process.</param>
		/// <param name="element">The instance of the domain model from which to serialize child instances.</param>
		/// <param name="writer">The instance to which the instances are serialized.</param>
		[CLSCompliant(false)]
		private static void WriteChildElements(SerializationContext serializationContext, Layer element, XmlWriter writer)
		{
			#region LayerHasClassImplementations children
			ReadOnlyCollection<LayerHasClassImplementations> hasClassImplementationsColl = LayerHasClassImplementations.GetLinksToClasses(element);
			// With no links the "classes" wrapper is left out entirely; the reader treats a
			// missing wrapper and an empty one the same.
			if (!serializationContext.Result.Failed && hasClassImplementationsColl.Count > 0)
			{
				writer.WriteStartElement("classes");
				System.Type expectedType = typeof(LayerHasClassImplementations);
				foreach (LayerHasClassImplementations relInstance in hasClassImplementationsColl)
				{
					// Stops writing children at the first failure, but still closes the "classes"
					// element below so the output stays well formed.
					if(serializationContext.Result.Failed)
					{
						break;
					}
					// Subclasses of the link carry data of their own, so they are written in long
					// form by their own serializer; a plain link is written in short form as just
					// the class implementation it embeds.
					if (relInstance.GetType() != expectedType)
					{
						DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						relSerializer.Write(serializationContext, relInstance, writer);
						continue;
					}
					ModelElement rolePlayer = relInstance.ClassImplementation;
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					serializer.Write(serializationContext, rolePlayer, writer);
				}
				writer.WriteEndElement();
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Computes the qualified name for the given element. The qualified name is a string representation of the instance
		/// that is unique across all instances of this domain model.
		/// </summary>
		/// <param name="directory">Container that holds an association between xml tags and serializers that can read and write the xml markup.</param>
		/// <param name="element">The model element being qualified.</param>
		/// <returns>The qualified name in a CultureInfo.CurrentCulture format.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if ( directory == null ) {
				throw new ArgumentNullException("directory");
			}
			if ( element == null ) {
				throw new ArgumentNullException("element");
			}
			Layer elementTyped = (Layer) element;
			// The element's Guid in "D" form serves as its qualified name, the same form that
			// CreateMonikerInstance produces when reading.
			return elementTyped.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Computes a qualifier that must be used with a moniker if this model element might be referenced outside
		/// a specific context of a partition. The qualified name uniquely identifies this instance across all the domain
		/// models that share the xml tree that references this instance. The default implementation returns string.Empty.
		/// </summary>
		/// <param name="directory">Container that holds an association between xml tags and serializers that can read and write the xml markup.</param>
		/// <param name="element">The model element that needs to be monikerized.</param>
		/// <returns>The qualifier in a CultureInfo.InvariantCulture format.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if ( directory == null ) {
				throw new ArgumentNullException("directory");
			}
			if ( element == null ) {
				throw new ArgumentNullException("element");
			}
			// Layers are identified only within their partition, so no extra qualifier is added.
			return string.Empty;
		}

	}
	#endregion
}
#pragma warning restore 1591
