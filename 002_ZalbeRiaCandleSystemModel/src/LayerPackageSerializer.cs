namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Xml;
	using System.Xml.Schema;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	public class LayerPackageSerializer : NamedElementSerializer
	{
		private Dictionary<string,DomainClassInfo> derivedClasses;
		private Dictionary<string,DomainClassInfo> derivedClassMonikers;
		public LayerPackageSerializer()
		{
		}
		/// <summary>
		/// Gets the element local name or moniker in the custom serialization XML.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "layerPackage";
			}
		}
		/// <summary>
		/// Gets the nested element name used for monikers in the custom serialization XML.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "layerPackageMoniker";
			}
		}
		/// <summary>
		/// Gets the moniker attribute name used in the custom serialization XML.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}
		/// <summary>
		/// Reads the content of an element from XML content.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element into which the XML content is being read.</param>
		/// <param name="reader">The XmlReader containing the XML serialization data.</param>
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
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Each pass lets ReadElements consume the children it knows; anything left on
					// an element start is reported and skipped so the loop always advances and
					// cannot spin on the same node.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Moves past the end tag (or the empty element) so the caller's reader is left on the
			// next sibling, whether or not reading succeeded.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Read property values from attributes into the specified element.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="element">The element into which the content is being read.</param>
		/// <param name="reader">The XmlReader containing the XML serialization data.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Assumes element is a LayerPackage; any other type gives a null here and a
			// NullReferenceException at the assignment below.
			LayerPackage layerpackage = element as LayerPackage;
			if (!serializationContext.Result.Failed)
			{
				string value = reader.GetAttribute("level");
				if (value != null)
				{
					short newValue;
					// The attribute is unescaped, then parsed as a 16-bit value; for example "5"
					// sets Level to 5, while "70000" or "abc" fails and leaves Level unchanged
					// with a warning.
					if (SerializationUtilities.TryGetValue<short>(SerializationUtilities.UnescapeXmlString(value), out newValue))
					{
						layerpackage.Level = newValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "level", typeof(short), value);
					}
				}
			}
		}
		/// <summary>
		/// Read child element values from XML data into the specified element.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="element">The element into which the content is being read.</param>
		/// <param name="reader">The XmlReader containing the XML serialization data.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			LayerPackage layerpackage = element as LayerPackage;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, layerpackage, reader);
			}
		}
		private static void ReadChildElements(SerializationContext serializationContext, LayerPackage element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "layers":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							// Non-empty container: step inside, read its children, then Skip
							// closes the container element.
							SerializationUtilities.SkipToFirstChild(reader);
							ReadLayerPackageContainsLayersInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "interfaceLayer":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadLayerPackageReferencesInterfaceLayerInstance(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					default:
						// Stops at the first unknown child name and leaves the reader on it, so
						// the outer Read loop reports it as unexpected.
						return;
				}
			}
		}
		private static void ReadLayerPackageContainsLayersInstances(SerializationContext serializationContext, LayerPackage element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Try to read rel rolePlayer1 as a DomainClass attribute.
				DomainClassXmlSerializer rolePlayer1Serializer = serializationContext.Directory.GetSerializer(Layer.DomainClassId);
				Moniker monikerRolePlayer1 = rolePlayer1Serializer.TryCreateMonikerInstance(serializationContext, reader, element, LayerPackageContainsLayers.DomainClassId, element.Partition);
				if (monikerRolePlayer1 != null)
				{
					// The layer end is given as a moniker, so the target may appear later in the
					// file; the store resolves it after loading, and the link exists now only with
					// a pending role player.
					new LayerPackageContainsLayers(element.Partition, new RoleAssignment(LayerPackageContainsLayers.LayerPackageDomainRoleId, element), new RoleAssignment(LayerPackageContainsLayers.LayerDomainRoleId, monikerRolePlayer1));
					SerializationUtilities.Skip(reader);
					continue;
				}
 
				// Try to read rel rolePlayer1 as a DomainClass element.
				Type linkLayerPackageContainsLayersExpectedType = typeof(LayerPackageContainsLayers);
				DomainRelationshipXmlSerializer linkLayerPackageContainsLayersRelSerializer = serializationContext.Directory.GetSerializer(LayerPackageContainsLayers.DomainClassId) as DomainRelationshipXmlSerializer;
				LayerPackageContainsLayers linkLayerPackageContainsLayers = linkLayerPackageContainsLayersRelSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as LayerPackageContainsLayers;
				if (linkLayerPackageContainsLayers != null)
				{
					// If the actual link instance type is different from the expect type, then we should expecting a short-form relationship.
					if (linkLayerPackageContainsLayers.GetType() == linkLayerPackageContainsLayersExpectedType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(LayerPackageContainsLayers));
					}
					// The source role must be set before Read so the link serializer reads into a
					// link that already has its package end; the serializer is looked up by the
					// link's actual domain class so derived links read their own properties.
					DomainRoleInfo.SetRolePlayer(linkLayerPackageContainsLayers, LayerPackageContainsLayers.LayerPackageDomainRoleId, element); DomainClassXmlSerializer linkLayerPackageContainsLayerslinkLayerPackageContainsLayersSerializer = serializationContext.Directory.GetSerializer(linkLayerPackageContainsLayers.GetDomainClass().Id);
					linkLayerPackageContainsLayerslinkLayerPackageContainsLayersSerializer.Read(serializationContext, linkLayerPackageContainsLayers, reader);
				}
				else
				{
					// An element that is neither a moniker nor a link is skipped without a
					// message, so unknown children under layers are silently dropped.
					SerializationUtilities.Skip(reader);	
				}
			}
		}
		private static void ReadLayerPackageReferencesInterfaceLayerInstance(SerializationContext serializationContext, LayerPackage element, XmlReader reader)
		{//check to see if we have already created the default interface layer
			// A package holds at most one interface-layer link; if one already exists on this
			// element (created before reading), the whole interfaceLayer element is skipped so a
			// second link is never added.
			if (DomainRoleInfo.GetElementLinks<LayerPackageReferencesInterfaceLayer>(element, LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId).Count > 0)
			{
				SerializationUtilities.Skip(reader); return;
			}
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Try to read rel rolePlayer1 as a DomainClass attribute.
				DomainClassXmlSerializer rolePlayer1Serializer = serializationContext.Directory.GetSerializer(InterfaceLayer.DomainClassId);
				Moniker monikerRolePlayer1 = rolePlayer1Serializer.TryCreateMonikerInstance(serializationContext, reader, element, LayerPackageReferencesInterfaceLayer.DomainClassId, element.Partition);
				if (monikerRolePlayer1 != null)
				{
					new LayerPackageReferencesInterfaceLayer(element.Partition, new RoleAssignment(LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId, element), new RoleAssignment(LayerPackageReferencesInterfaceLayer.InterfaceLayerDomainRoleId, monikerRolePlayer1));
					SerializationUtilities.Skip(reader);
					// Only the first recognised child is used; any further children inside
					// interfaceLayer are passed over by the caller's Skip of the enclosing
					// element.
					return;
				}
 
				// Try to read rel rolePlayer1 as a DomainClass element.
				Type linkLayerPackageReferencesInterfaceLayerExpectedType = typeof(LayerPackageReferencesInterfaceLayer);
				DomainRelationshipXmlSerializer linkLayerPackageReferencesInterfaceLayerRelSerializer = serializationContext.Directory.GetSerializer(LayerPackageReferencesInterfaceLayer.DomainClassId) as DomainRelationshipXmlSerializer;
				LayerPackageReferencesInterfaceLayer linkLayerPackageReferencesInterfaceLayer = linkLayerPackageReferencesInterfaceLayerRelSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as LayerPackageReferencesInterfaceLayer;
				if (linkLayerPackageReferencesInterfaceLayer != null)
				{
					// If the actual link instance type is different from the expect type, then we should expecting a short-form relationship.
					if (linkLayerPackageReferencesInterfaceLayer.GetType() == linkLayerPackageReferencesInterfaceLayerExpectedType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(LayerPackageReferencesInterfaceLayer));
					}
					DomainRoleInfo.SetRolePlayer(linkLayerPackageReferencesInterfaceLayer, LayerPackageReferencesInterfaceLayer.LayerPackageDomainRoleId, element); DomainClassXmlSerializer linkLayerPackageReferencesInterfaceLayerlinkLayerPackageReferencesInterfaceLayerSerializer = serializationContext.Directory.GetSerializer(linkLayerPackageReferencesInterfaceLayer.GetDomainClass().Id);
					linkLayerPackageReferencesInterfaceLayerlinkLayerPackageReferencesInterfaceLayerSerializer.Read(serializationContext, linkLayerPackageReferencesInterfaceLayer, reader);
					// Same rule as the short form: after one long-form link is read the method
					// returns, keeping the single-link invariant.
					return;
				}
				else
				{
					SerializationUtilities.Skip(reader);
				}
			}
		}
		/// <summary>
		/// Create a new LayerPackage element and attach it to the Partition.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="reader">The XmlReader containing the XML serialization data.</param>
		/// <param name="partition">The Partition to associate with the new ModelElement.</param>
		/// <returns>The created ModelElement</returns>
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
			ModelElement createdElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localElementName = reader.LocalName;
				// An exact tag match creates a LayerPackage; any other tag is looked up among
				// concrete derived classes so a derived element in the file is created by its own
				// serializer.
				if (string.Compare(localElementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built once, on first need, and reused by this serializer
					// instance.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					// Unknown tags leave createdElement null, which tells the caller this
					// serializer does not handle the element.
					if (this.derivedClasses.TryGetValue(localElementName, out domainClass) && domainClass != null)
					{
						LayerPackageSerializer layerpackageSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as LayerPackageSerializer;
						createdElement = layerpackageSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return createdElement;
		}
		/// <summary>
		/// Create a new LayerPackage element.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="reader">The XmlReader containing the XML serialization data.</param>
		/// <param name="partition">The Partition to associate with the new ModelElement.</param>
		/// <returns>The created ModelElement</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			try
			{
				// A missing Id gets a fresh Guid with a warning, so the element still loads but
				// any monikers pointing at the old identity will not resolve to it.
				Guid newElementId = id != null ? new Guid(id) : Guid.NewGuid();
				// The message is the only statement under the if; the return runs whether or not
				// an Id was present.
				if (id == null) CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newElementId); return new LayerPackage(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, newElementId));
			}
			catch (ArgumentNullException)
			{ CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id); }
			catch (FormatException)
			{ CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id); }
			catch (OverflowException)
			{ CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id); }
			// Reached only when the Id attribute is present but not a valid Guid; the caller gets
			// no element.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string,DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(LayerPackage.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerived = domainClass.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerived)
				{
					Type derivedType = derivedDomainClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from a tag.
					if (!derivedType.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (derivedSerializer != null)
						{
							string xmlTag = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTag))
							{
								// Add throws if two derived serializers share a tag name, so tags
								// must be unique among descendants.
								this.derivedClasses.Add(xmlTag, derivedDomainClass);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Create and read a moniker from an XmlReader. The XmlReader should be located on the XmlElement which
		/// represents the moniker. This method is used when reading short-form roles.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="sourceRolePlayer">The element at the other end of the relationship from this element.</param>
		/// <param name="relDomainClassId">The serializer for the XML element at the other end of the link from this moniker.</param>
		/// <param name="partition">The partition in which to create any referenced model elements.</param>
		/// <returns>The moniker.</returns>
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
				string localElementName = reader.LocalName;
				if (string.Compare(localElementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(localElementName, out domainClass) && domainClass != null)
					{
						LayerPackageSerializer layerpackageSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as LayerPackageSerializer;
						moniker = layerpackageSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Create and read a moniker from an XmlReader. The XmlReader should be located on the XmlElement which
		/// represents the moniker. This method is used when reading short-form roles.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="sourceRolePlayer">The element at the other end of the relationship from this element.</param>
		/// <param name="relDomainClassId">The serializer for the XML element at the other end of the link from this moniker.</param>
		/// <param name="partition">The partition in which to create any referenced model elements.</param>
		/// <returns>The moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string qualifiedNameString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (qualifiedNameString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				// Parsing and reformatting in "D" form makes the moniker key the same text that
				// CalculateQualifiedName writes, for example braces or upper case in the file
				// still match the element's Id.
				Guid qualifiedName = new Guid(qualifiedNameString);
				qualifiedNameString = qualifiedName.ToString("D", CultureInfo.CurrentCulture);
				// Location, line and column are stored so an unresolved moniker can be reported at
				// its place in the file.
				Moniker moniker = new Moniker(new MonikerKey(qualifiedNameString, relDomainClassId, LayerPackage.DomainClassId, partition.Store), partition.Store); moniker.Location = serializationContext.Location; IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo; if (xmlLineInfo != null) { moniker.Line = xmlLineInfo.LineNumber; moniker.Column = xmlLineInfo.LinePosition; } 
				return moniker;
			}
			catch (FormatException)
			{ CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedNameString); return null;
			}
			catch (OverflowException)
			{ CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedNameString); return null;
			}
		}
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string,DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(LayerPackage.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerived = domainClass.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerived)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedSerializer != null)
					{
						string xmlTag = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTag))
						{
						// Unlike the element table, abstract classes are included here, since a
						// moniker only names an existing element and never creates one.
						this.derivedClassMonikers.Add(xmlTag, derivedDomainClass);
						}
					}
				}
			}
		}
		/// <summary>
		/// Write a short-form moniker to XML. This is referred to as a moniker because the containment
		/// is the primary serialization mechanism. However, we also serialize crosslinks if two objects
		/// do not have a containment relationship between them. A moniker is written where this object
		/// is at the target end of the link.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="element">The element being written.</param>
		/// <param name="writer">The XmlWriter into which content is being written.</param>
		/// <param name="sourceRolePlayer">The element at the other end of the relationship from this element.</param>
		/// <param name="relSerializer">The serializer for the relationship to the source object.</param>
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
			// The moniker text is the element's Guid in "D" form, which CreateMonikerInstance
			// normalises to on reading.
			string qualifiedNameString = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedNameString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the content of an element or as an XML fragment.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="element">The element being written.</param>
		/// <param name="writer">The XmlWriter into which content is being written.</param>
		/// <param name="rootElementSettings">Information about the containing DocData and the namespaces being used.</param>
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
			} // root element (null rootElementSettings is valid when writing fragments) 
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);
			// ToString(4) writes all four version parts, for example 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null) { writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); }
			// The Id is always written so CreateInstance can recreate the element with the same
			// identity and monikers to it resolve.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped after a failure, but the end tag below is still written
			// so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Written property values to attributes.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="element">The element being written.</param>
		/// <param name="writer">The XmlWriter into which content is being written.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			LayerPackage layerpackage = element as LayerPackage;
			if (!serializationContext.Result.Failed)
			{
				short newValue = layerpackage.Level;
				string value = SerializationUtilities.GetString<short>(serializationContext, newValue);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("level", value);
				}
			}
		}
		/// <summary>
		/// Writes child element values to XML.
		/// </summary>
		/// <param name="serializationContext">The context for the serialization.</param>
		/// <param name="element">The element being written.</param>
		/// <param name="writer">The XmlWriter into which content is being written.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			LayerPackage layerpackage = element as LayerPackage;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, layerpackage, writer);
			}
		}
		private static void WriteChildElements(SerializationContext serializationContext, LayerPackage element, XmlWriter writer)
		{
			ReadOnlyCollection<LayerPackageContainsLayers> layerPackageContainsLayersCollection = LayerPackageContainsLayers.GetLinksToLayers(element);
			// The layers wrapper is written only when links exist, so an empty collection produces
			// no element and reads back as no links.
			if (!serializationContext.Result.Failed && layerPackageContainsLayersCollection.Count > 0)
			{
				DomainRelationshipXmlSerializer layerPackageContainsLayersRelSerializer = serializationContext.Directory.GetSerializer(LayerPackageContainsLayers.DomainClassId) as DomainRelationshipXmlSerializer;
				writer.WriteStartElement("layers");
				Type expectedLayerPackageContainsLayersType = typeof(LayerPackageContainsLayers);
				foreach (LayerPackageContainsLayers layerPackageContainsLayers in layerPackageContainsLayersCollection)
				{
					// Stops writing further links once any failure is recorded; the wrapper is
					// still closed below.
					if (serializationContext.Result.Failed) break;
					// Use long-form serialization if actual link instance type is different from the expected type.
					if (layerPackageContainsLayers.GetType() != expectedLayerPackageContainsLayersType)
					{
						DomainClassXmlSerializer layerPackageContainsLayerslinkLayerPackageContainsLayersSerializer = serializationContext.Directory.GetSerializer(layerPackageContainsLayers.GetDomainClass().Id);
						layerPackageContainsLayerslinkLayerPackageContainsLayersSerializer.Write(serializationContext, layerPackageContainsLayers, writer);
					}
					else
					{
						ModelElement rolePlayer1 = layerPackageContainsLayers.Layer;
						DomainClassXmlSerializer rolePlayer1Serializer = serializationContext.Directory.GetSerializer(rolePlayer1.GetDomainClass().Id);
						rolePlayer1Serializer.WriteMoniker(serializationContext, rolePlayer1, writer, element, layerPackageContainsLayersRelSerializer);
					}
				}
				writer.WriteEndElement();
			}
			LayerPackageReferencesInterfaceLayer layerPackageReferencesInterfaceLayer = LayerPackageReferencesInterfaceLayer.GetLinkToInterfaceLayer(element);
			// With no interface-layer link nothing is written, which on reading leaves any already
			// existing link untouched.
			if (!serializationContext.Result.Failed && layerPackageReferencesInterfaceLayer != null)
			{
				DomainRelationshipXmlSerializer layerPackageReferencesInterfaceLayerRelSerializer = serializationContext.Directory.GetSerializer(LayerPackageReferencesInterfaceLayer.DomainClassId) as DomainRelationshipXmlSerializer;
				writer.WriteStartElement("interfaceLayer");
				Type expectedLayerPackageReferencesInterfaceLayerType = typeof(LayerPackageReferencesInterfaceLayer);
				{
				// Use long-form serialization if actual link instance type is different from the expected type.
				if (layerPackageReferencesInterfaceLayer.GetType() != expectedLayerPackageReferencesInterfaceLayerType)
				{
					DomainClassXmlSerializer layerPackageReferencesInterfaceLayerlinkLayerPackageReferencesInterfaceLayerSerializer = serializationContext.Directory.GetSerializer(layerPackageReferencesInterfaceLayer.GetDomainClass().Id);
					layerPackageReferencesInterfaceLayerlinkLayerPackageReferencesInterfaceLayerSerializer.Write(serializationContext, layerPackageReferencesInterfaceLayer, writer);
				}
				else
				{
					ModelElement rolePlayer1 = layerPackageReferencesInterfaceLayer.InterfaceLayer;
					DomainClassXmlSerializer rolePlayer1Serializer = serializationContext.Directory.GetSerializer(rolePlayer1.GetDomainClass().Id);
					rolePlayer1Serializer.WriteMoniker(serializationContext, rolePlayer1, writer, element, layerPackageReferencesInterfaceLayerRelSerializer);
				}
				}
				writer.WriteEndElement();
			}
		}
		/// <summary>
		/// Calculate the qualified name used to identify the element in a moniker.
		/// </summary>
		/// <param name="directory">The domain model directory.</param>
		/// <param name="element">The element being identified.</param>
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
			LayerPackage layerpackage = element as LayerPackage;
			// Assumes element is a LayerPackage; the qualified name is only its Id, so it is
			// unique across the store.
			return layerpackage.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Calculate the qualifier used when creating a new moniker. The qualifier can limit the scope of
		/// the moniker namespace by, for example, adding the name of the containing element.
		/// An empty string is valid.
		/// </summary>
		/// <param name="directory">The domain model directory.</param>
		/// <param name="element">The element being identified.</param>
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
			// An empty qualifier is enough because the Guid-based name is already unique.
			return string.Empty;
		}
	}
}
