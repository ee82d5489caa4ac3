using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using ZalbeRia.Candle.SystemModel.Dependencies;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// XmlSerializer for DataLayerReferencesExternalComponent relationship.
	/// </summary>
	public class DataLayerReferencesExternalComponentSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor and match methods
		/// <summary>
		/// Constructor.
		/// </summary>
		public DataLayerReferencesExternalComponentSerializer()
			: base() {}

		/// <summary>
		/// Tag name is as specified in the domain model.
		/// </summary>
		public override string XmlTagName { get { return @"modelsLayerReferencesExternalComponent"; } }

		/// <summary>
		/// Instance-specific information for derived classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of the moniker tag names of derived classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// MonikerTagName
		/// </summary>
		public override string MonikerTagName { get { return string.Empty; } }

		/// <summary>
		/// MonikerAttributeName
		/// </summary>
		public override string MonikerAttributeName { get { return string.Empty; } }

		#endregion
		
		#region Reader methods
	
		/// <summary>
		/// Read our relationship.
		/// The reader is positioned on our node.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				{ throw new ArgumentNullException("serializationContext"); }
			if (element == null)
				{ throw new ArgumentNullException("element"); }
			if (reader == null)
				{ throw new ArgumentNullException("reader"); }

			// Attributes must be read while the reader is still on the start tag; moving to the
			// children would lose them.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// The first child element must be the reference to the target, so it is read
					// before any other child elements.
					SerializationUtilities.SkipToFirstChild(reader);
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					while ((!serializationContext.Result.Failed)
							&& (!reader.EOF)
							&& (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						if ((!serializationContext.Result.Failed)
							&& (!reader.EOF)
							&& (reader.NodeType == XmlNodeType.Element))
						{
							// ReadElements reads nothing by default, so any element still left
							// here is reported and skipped to keep the loop moving forward.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{	// Reference relationship will not be processed below if the node is empty
					// An empty element cannot hold the target reference, so the link cannot be
					// resolved.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataLayerReferencesExternalComponent");
				}
			}
			// The reader always moves past this element, even after a failure, so the caller's
			// read continues at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the child node containing the link to the target.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				{ throw new ArgumentNullException("serializationContext"); }
			if (element == null)
				{ throw new ArgumentNullException("element"); }
			if (reader == null)
				{ throw new ArgumentNullException("reader"); }

			Moniker moniker = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ExternalComponent.DomainClassId);
			while ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
			{
				// Each child element is offered to the ExternalComponent serializer, which builds
				// a moniker for the component from the tag. The data layer is passed as the
				// source, so relative monikers are resolved against it.
				moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, ((DataLayerReferencesExternalComponent)element).DataLayer, DataLayerReferencesExternalComponent.DomainClassId, element.Partition);
				if (moniker != null)
				{
					// Only the target role is set from the moniker; the data layer role is filled
					// in by the caller that owns this link. After the first match, the rest of the
					// loop is skipped.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId, moniker);
					SerializationUtilities.Skip(reader);
					break;
				}
				else
				{	// Serializer does not understand the node, send a message about it.
					// A child element that no serializer recognizes is reported and skipped, and
					// the search moves on to the next sibling.
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// No element produced a moniker, or the reader ran out of elements, so the link has no
			// target and is reported as dangling.
			if (moniker == null)
			{
				// did not find the reference relationship, send a message about it
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataLayerReferencesExternalComponent");
			}
		}

		/// <summary>
		/// Reads the properties from attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element.</param>
		/// <param name="reader">The reader.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			DataLayerReferencesExternalComponent instance = element as DataLayerReferencesExternalComponent;	// Can never return null.  If so, that indicates a bug in the infrastructure.

			// ConfigurationMode property
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute(@"configurationMode");
				if (valueAsString != null)
				{
					string value;
					// Values are unescaped before parsing. A value that cannot be parsed is
					// reported and ignored, so the property keeps its current value instead of
					// failing the load.
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						instance.ConfigurationMode = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, @"configurationMode", typeof(string), valueAsString);
					}
				}
			}
			// Scope property
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute(@"scope");
				if (valueAsString != null)
				{
					ReferenceScope value;
					// A scope text that does not parse as a ReferenceScope is reported and
					// ignored, leaving the current value in place.
					if (SerializationUtilities.TryGetValue<ReferenceScope>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						instance.Scope = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, @"scope", typeof(ReferenceScope), valueAsString);
					}
				}
			}
		}

		/// <summary>
		/// Read any child elements or the XML.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Ignore empty by default
		}

		/// <summary>
		/// Try to create an instance of this relationship, one of its derived
		/// classes, or an element that can be instantiated from the given XML context.
		/// </summary>
		/// <remarks>Create a new instance with a correctly assigned Id.</remarks>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="partition">The model partition.</param>
		/// <returns>The created model element, or null if the create failed.</returns>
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Try to create an instance of the elements that can be derived from this relationship from the given XML context.
		/// </summary>
		/// <remarks>Create a new instance with a correctly assigned Id.</remarks>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="partition">The model partition.</param>
		/// <returns>The created instance.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// The exact tag of this relationship creates this class directly. For any other
				// tag, or when only derived types are wanted, the lookup of derived tags is used
				// instead.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// initialize the lookup tables if necessary
					if (null == this.derivedClasses) {
						// The table is built once on first use and reused for later reads by this
						// serializer instance.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClassInfo = null;
					// An unknown tag leaves the result null, so the caller can try other
					// serializers.
					if (derivedClasses.TryGetValue(localName, out domainClassInfo) && null != domainClassInfo)
					{
						DataLayerReferencesExternalComponentSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DataLayerReferencesExternalComponentSerializer;
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Creates an instance of the Element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="partition">The model partition.</param>
		/// <returns>The created model element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both role players start as placeholders; the target is set later from the moniker
			// read in ReadTargetRolePlayer.
			return new DataLayerReferencesExternalComponent(partition, new RoleAssignment[]{RoleAssignment.CreatePlaceholderRoleAssignment(DataLayerReferencesExternalComponent.DataLayerDomainRoleId),RoleAssignment.CreatePlaceholderRoleAssignment(DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId)});
		}

		/// <summary>
		/// Constructs the derived classes lookup table.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Only concrete descendants whose serializer has a non-empty tag are listed. Two
			// descendants with the same tag would make Add throw.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass =
			  domainDataDirectory.GetDomainClass(
				DataLayerReferencesExternalComponent.DomainClassId);
			if (null != domainClass.AllDescendants)
			{
				foreach (DomainClassInfo derivedClass in domainClass.AllDescendants)
				{
					Type implClass = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they are left out of the table.
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (null != serializer)
						{
							string derivedClassXmlTag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedClassXmlTag))
							{
								this.derivedClasses.Add(derivedClassXmlTag, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker methods
		/// <summary>
		/// Tries to create the instance of the basic moniker class or any of its derived moniker classes corresponding to the ones defined on the link class      
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="sourceRolePlayer">The source role player for the link.</param>
		/// <param name="relDomainClassId">DomainClassId of the link for which the moniker is being created.</param>
		/// <param name="partition">The model partition.</param>
		/// <returns></returns>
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

			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty here, so a real element tag reaches this branch only if
				// it equals that empty name; otherwise it goes on to the derived-moniker lookup.
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// initialize the lookup tables if necessary
					if (null == this.derivedClassMonikers)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo monikerClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out monikerClassInfo) && null != monikerClassInfo)
					{
						DataLayerReferencesExternalComponentSerializer serializer = serializationContext.Directory.GetSerializer(monikerClassInfo.Id) as DataLayerReferencesExternalComponentSerializer;
						newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}	
			}
			return newMoniker;
		}

		/// <summary>
		/// Creates the instance of the moniker class (the serialized link is not moniker serializable).
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="sourceRolePlayer">The source role player for the link.</param>
		/// <param name="relDomainClassId">DomainClassId of the link for which the moniker is being created.</param>
		/// <param name="partition">The model partition.</param>
		/// <returns>Never returns; always throws NotSupportedException.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This link is never written or read as a moniker; the base tag path therefore always
			// throws.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Constructs the derived class monikers lookup table.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Monikers are matched by MonikerTagName. Descendants with an empty moniker tag,
			// including this class, are left out, and abstract classes are not filtered here.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass =
			  domainDataDirectory.GetDomainClass(
				DataLayerReferencesExternalComponent.DomainClassId);
			if (null != domainClass.AllDescendants)
			{
				foreach (DomainClassInfo derivedClass in domainClass.AllDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (null != serializer)
					{
						string derivedClassXmlTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedClassXmlTag))
						{
							this.derivedClassMonikers.Add(derivedClassXmlTag, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports that this relationship cannot be written as a moniker.
		/// </summary>
		/// <param name="serializationContext">The serializationContext</param>
		/// <param name="element">The element to be serialized.</param>
		/// <param name="writer">XmlWriter to write XmlElements with.</param>
		/// <param name="sourceRolePlayer">The element that is source role player for this element instance.</param>
		/// <param name="relSerializer">The xml serializer for the current relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// This only reports a message through the context and writes no XML.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DataLayerReferencesExternalComponent");
		}
		#endregion
		#region Writer methods
		/// <summary>
		/// Write this serializer's EmbeddedRelationship.
		/// </summary>
		/// <remarks>Write the element preceded by a correctly named XmlElement and followed by an XmlEndElement</remarks>
		/// <param name="serializationContext">The serializationContext</param>
		/// <param name="element">The element to be serialized.</param>
		/// <param name="writer">XmlWriter to write XmlElements with.</param>
		/// <param name="rootElementSettings">Xml settings for non embedded links.</param>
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
			
			// The schema namespace is used only when one is given; otherwise the element is
			// written without a namespace.
			if(rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) {
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			} else {
				writer.WriteStartElement(this.XmlTagName);
			}

			if(rootElementSettings != null && rootElementSettings.Version != null) {
				writer.WriteAttributeString("dslVersion",rootElementSettings.Version.ToString(4));
			}

			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			DataLayerReferencesExternalComponent dataLayerReferencesExternalComponent = element as DataLayerReferencesExternalComponent;      

			#region WriteElements
			// This assumes the link has a referenced component; a null target here would throw
			// when its domain class is looked up.
			ModelElement targetElement = dataLayerReferencesExternalComponent.ReferencedExternalComponent;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			// The target is written through its own serializer's WriteMoniker, with the data layer
			// as the source, so the reference is written in the target's moniker form. Child
			// elements are written only if that step did not fail the context.
			serializer.WriteMoniker(serializationContext, targetElement, writer, dataLayerReferencesExternalComponent.DataLayer, this);
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			#endregion
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write all this relationship's properties as XmlAttributes.
		/// Derived classes should implement this if the relationship has named XML attributes.
		/// </summary>
		/// <param name="serializationContext">The serializationContext</param>
		/// <param name="element">The element to be serialized.</param>
		/// <param name="writer">XmlWriter to write XmlElements with.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			DataLayerReferencesExternalComponent instance = element as DataLayerReferencesExternalComponent;	// Can never return null.  If so, that indicates a bug in the infrastructure.
			// ConfigurationMode property
			if (!serializationContext.Result.Failed)
			{
				string propValue = instance.ConfigurationMode;
				// The Result is checked again here because the property getter runs between the
				// two checks.
				if (!serializationContext.Result.Failed && propValue != null)
				{
					// The attribute is left out when it equals the default "*", unless the context
					// asks for defaults to be written. A null value is never written.
					if(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propValue, (@"*")) != 0)
					{
						writer.WriteAttributeString(@"configurationMode", propValue);
					}
				}
			}
			// Scope property
			if (!serializationContext.Result.Failed)
			{
				ReferenceScope enumValue = instance.Scope;
				// The enum is turned into text through the serialization utilities, and the Result
				// is checked afterward because that conversion can record a failure in the
				// context.
				string propValue = SerializationUtilities.GetString<ReferenceScope>(serializationContext, enumValue);
				if (!serializationContext.Result.Failed)
				{
					// The attribute is left out when it equals the default text
					// "Compilation,Runtime", unless the context asks for defaults to be written.
					// On reading, a missing scope attribute leaves the property untouched, so the
					// omitted default relies on the property starting at that same value.
					if(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propValue, (@"Compilation,Runtime")) != 0)
					{
						writer.WriteAttributeString(@"scope", propValue);
					}
				}
			}	

		}

		/// <summary>
		/// Write child elements.
		/// </summary>
		/// <param name="serializationContext">The serializationContext</param>
		/// <param name="element">The element to be serialized.</param>
		/// <param name="writer">XmlWriter to write XmlElements with.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Ignore by default
		}
		/// <summary>
		/// Get the qualified name for an element.
		/// </summary>
		/// <param name="directory">XmlSerializer directory for looking up domain classes.</param>
		/// <param name="element">The element to serialize.</param>
		/// <returns>A string containing the qualified form of the element name.</returns>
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

			DataLayerReferencesExternalComponent instance = element as DataLayerReferencesExternalComponent;	// Can never return null.  If so, that indicates a bug in the infrastructure.
			ModelElement sourceRolePlayer = instance.DataLayer;
			// A link with no data layer has no qualified name, so an empty string is returned.
			if (null != sourceRolePlayer)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets unique string qualifier of the moniker object formed by the instance of this relationship class.
		/// </summary>
		/// <param name="directory">XmlSerializer directory for looking up domain classes.</param>
		/// <param name="element">The element to serialize.</param>
		/// <returns>String qualifier</returns>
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

			DataLayerReferencesExternalComponent instance = element as DataLayerReferencesExternalComponent;	// Can never return null.  If so, that indicates a bug in the infrastructure.
			ModelElement sourceRolePlayer = instance.DataLayer;
			// The qualifier is taken from the data layer, so links under the same layer share one
			// qualifier.
			if (null != sourceRolePlayer)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceSerializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Create a moniker of the given string. 
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="sourceElement">The source role player for the link.</param>
		/// <param name="domainClassId">The domain class Id of the element the moniker is to be created for.</param>
		/// <param name="monikerString">The serialized form of the moniker to be created.</param>
		/// <param name="store">The store.</param>
		/// <returns>Moniker for target.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}

			// An empty string is rejected here as well, under the same argument name as null.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}

			if (store == null)
			{
				throw new ArgumentNullException("store");
			}

			MonikerKey monikerKey = null;
			// A moniker that is already fully qualified is used as the key unchanged, without
			// adding the source qualifier.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				monikerKey = new MonikerKey(monikerString, DataLayerReferencesExternalComponent.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// A short moniker is resolved relative to the source element by prefixing the
				// source's qualifier. For example, a qualifier "Model/Layer" and a moniker "Comp"
				// give the key "Model/Layer/Comp". This is the reverse of the shortening done in
				// SerializeReference.
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), DataLayerReferencesExternalComponent.DomainClassId, domainClassId, store);
			}
			return new Moniker(monikerKey, store);
		}
		
		/// <summary>
		/// Serialize the target element to a Moniker Element.
		/// </summary>
		/// <remarks>WriteMoniker for the Target element should have run first to write this moniker element.</remarks>
		/// <param name="serializationContext">The serializationContext</param>
		/// <param name="sourceElement">The source role player for the link.</param>
		/// <param name="targetElement">The target role player for the link.</param>
		/// <returns>Serialized form of Moniker for target that is suitable for an XML Id Attribute.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}

			if (targetElement == null)
			{
				throw new ArgumentNullException("targetElement");
			}

			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string qualifiedName = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string qualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(qualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// If the Qualifier of the SourceElement and the TargetElement are same, then we need to serialize only the last part of the qualified name.
				if (string.Compare(qualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// The source and target qualifiers match, so the qualified name begins with
					// the qualifier plus one separator; dropping both leaves the local part. For
					// example, a qualifier "Model/Layer" and a name "Model/Layer/Comp" give
					// "Comp". The short form is kept only while it is not itself fully qualified,
					// so that reading it back cannot mistake it for an absolute reference.
					string remainingName = qualifiedName.Substring(qualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(remainingName))
					{
						qualifiedName = remainingName;
					}
				}
			}
			return qualifiedName;
		}

		/// <summary>
		/// SerializesId = false: This relationship does not require an XmlId.
		/// </summary>
		public override bool SerializesId { get { return false; } }

		/// <summary>
		/// UsesFullForm = true: QualifiedName and MonikerQualifier used directly.
		/// </summary>
		public override bool UsesFullForm { get { return true; } }

		#endregion
	}
}
