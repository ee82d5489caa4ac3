/*
 * Converts Artifact model elements to and from XML for a modeling store, and creates the monikers
 * that refer to artifacts by Id. Reading checks the arguments, copies five attributes onto the
 * element's properties, then walks the child elements; this class consumes none of them, so each
 * child is reported as unexpected and skipped. TryCreateInstance and TryCreateMonikerInstance
 * first match the current tag against this class's own tag names. If that fails, they hand off to
 * a descendant's serializer found through lookup tables, which are built on first use and kept for
 * the life of the instance. Writing emits the element with its Id and the attributes, and a
 * moniker writes just the Id; both use the Guid "D" format that moniker reading normalizes to.
 * Most steps check serializationContext.Result.Failed, so once a failure is recorded the remaining
 * reads and writes are skipped.
 */
using Microsoft.VisualStudio.Modeling;
using ZalbeRia.Candle.SystemModel.Dependencies;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.Candle.SystemModel
{
	#region ArtifactSerializer

	/// <summary>
	/// Tags it owns are "artifact" and "artifactMoniker". It also routes tags belonging to
	/// descendants of Artifact to their own serializers, as long as those serializers derive from
	/// this class.
	/// </summary>
	public class ArtifactSerializer : DomainClassXmlSerializer
	{
		#region Fast derived class lookup support

		/// <summary>
		/// Dictionary for the quick lookup of derived classes by tag name. We need this dictionary to avoid
		/// expensive lookup of derived classes from DomainXmlSerializerDirectory for any child tag name
		/// encountered in the XML stream.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Dictionary for the quick lookup of derived classes by moniker tag name. We need this dictionary to avoid
		/// expensive lookup of derived classes from DomainXmlSerializerDirectory for any child moniker tag name
		/// encountered in the XML stream.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion Fast derived class lookup support

		#region Constructor

		/// <summary>
		/// Both lookup dictionaries stay null here and are filled the first time an unknown tag is
		/// met, so the domain data directory is not scanned unless a derived tag actually appears.
		/// </summary>
		public ArtifactSerializer()
		{
			
		}
		#endregion Constructor

		#region Public members

		/// <summary>
		/// Used as the start tag by Write and compared by TryCreateInstance. Descendant serializers
		/// report their own value here, which is what becomes the keys of derivedClasses.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "artifact";
			}
		}

		/// <summary>
		/// Element name written by WriteMoniker and matched by TryCreateMonikerInstance;
		/// descendants' values become the keys of derivedClassMonikers.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "artifactMoniker";
			}
		}

		/// <summary>
		/// The same "Id" attribute name is used for the element's identity and for the moniker, so
		/// a moniker's value can be resolved against the Ids written by Write.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}
		#endregion Public members

		#region Reading members

		/// <summary>
		/// Expects the reader to be positioned on this element's start tag; CreateInstance has
		/// already set the Id, so only the other properties and the children are read here.
		/// Whatever happens, it finishes with the reader moved past the element.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			
			//Read attributes into properties
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			//Read sub elements
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Moves onto the first child. The loop then runs only while the reader sits on an
				// element, so text, comments or the end tag stop it.
				SerializationUtilities.SkipToFirstChild(reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					//Read element
					this.ReadElements(serializationContext, element, reader);
					// ReadElements is expected to consume every child it knows. Anything still
					// positioned on an element afterwards is reported and skipped, so the loop
					// always advances; with the empty ReadElements in this class, every child
					// takes this path.
					if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						//Unexpected element to be encountered; skip it and continue parsing
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
		
			//Skip to the next node
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Each of the five attributes is optional. If an attribute is absent, the property keeps
		/// the value the new Artifact already has. Each block runs only while no failure has been
		/// recorded.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			Artifact modelElement = element as Artifact;
			
		    if(!serializationContext.Result.Failed)
		    {
				string attributeValue = reader.GetAttribute("fileName");
				if (attributeValue != null)
				{
					string value;
					// The raw value is unescaped before conversion. If conversion fails, for
					// example a type value that does not convert to ArtifactType, the original
					// text is reported as ignored and the property stays unchanged instead of
					// failing the read.
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(attributeValue), out value))
					{
						modelElement.FileName = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "fileName", typeof(string), attributeValue);
					}
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
				string attributeValue = reader.GetAttribute("type");
				if (attributeValue != null)
				{
					ArtifactType value;
					if (SerializationUtilities.TryGetValue<ArtifactType>(SerializationUtilities.UnescapeXmlString(attributeValue), out value))
					{
						modelElement.Type = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(ArtifactType), attributeValue);
					}
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
				string attributeValue = reader.GetAttribute("initialFileName");
				if (attributeValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(attributeValue), out value))
					{
						modelElement.InitialFileName = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "initialFileName", typeof(string), attributeValue);
					}
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
				string attributeValue = reader.GetAttribute("scope");
				if(attributeValue != null)
				{
					ReferenceScope value;
					if(SerializationUtilities.TryGetValue<ReferenceScope>(SerializationUtilities.UnescapeXmlString(attributeValue), out value))
					{
						modelElement.Scope = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "scope", typeof(ReferenceScope), attributeValue);
					}
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
				string attributeValue = reader.GetAttribute("configurationMode");
				if (attributeValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(attributeValue), out value))
					{
						modelElement.ConfigurationMode = value;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "configurationMode", typeof(string), attributeValue);
					}
				}
		    }
		}
		/// <summary>
		/// No child elements belong to an artifact at this level. Derived serializers override this
		/// to consume theirs; Read's loop reports any children that are left.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			return;
		}
	   	/// <summary>
	   	/// Returns null without consuming input when the reader is not on an element, when a
	   	/// failure is already recorded, or when the tag matches neither "artifact" nor any
	   	/// registered descendant tag. A null result lets the caller try other serializers.
	   	/// </summary>
	   	public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
       	{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
		
			ModelElement component = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string elementLocalName = reader.LocalName;
				// The exact tag goes to this class's own CreateInstance, which always builds a
				// plain Artifact.
				if (string.Compare(elementLocalName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					component = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Built once per serializer instance. Later calls reuse the table, so
					// descendants registered after the first lookup are not seen.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue(elementLocalName, out derivedClass) && derivedClass != null)
					{
						// The descendant's own CreateInstance is used, so the new element has the
						// derived class's concrete type.
						ArtifactSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ArtifactSerializer;
						component = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return component;
		}
		/// <summary>
		/// Builds only the element and its identity; properties are filled later by Read. A missing
		/// Id gets a fresh Guid and a MissingId message; an unparsable Id is reported and null is
		/// returned, so no element is created.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			string attributeValue = reader.GetAttribute("Id");
			try
			{
				System.Guid id;
				if (attributeValue == null)
				{
					// A generated Id keeps the element usable, but any moniker elsewhere in the
					// file cannot match it.
					id = System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor accepts the standard text forms; for example "abc"
					// throws FormatException, which is reported as an invalid Id below.
					id = new System.Guid(attributeValue);
				}
				return new Artifact(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
					);
			}
			catch (System.ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValue);
			}
			catch (System.FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValue);
			}
			catch (System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attributeValue);
			}
			return null;
		}
		#region Fast lookup support

		/// <summary>
		/// Construct a dictionary of derived classes with their tag names.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory for the meta model.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are XML tag names compared with the current culture, matching the comparison
			// used in TryCreateInstance.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Artifact.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if(allDescendants != null)
			{
				foreach (DomainClassInfo derived in allDescendants)
				{
					System.Type implementationClass = derived.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (implementationClass.IsAbstract)
					{
						continue;
					}
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derived.Id);
					if (derivedClassSerializer != null)
					{
						string derivedTagName = derivedClassSerializer.XmlTagName;
						if (!string.IsNullOrEmpty(derivedTagName))
						{
							// Descendants whose serializer is missing or has an empty tag name are
							// not reachable. Two descendants sharing a tag name would make Add
							// throw ArgumentException.
							derivedClasses.Add(derivedTagName, derived);
						}
					}
				}
			}
		}
		#endregion Fast lookup support




		/// <summary>
		/// Determines whether the given reader contains a moniker that this DomainClassXmlSerializer instance can deserialize.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Reader</param>
		/// <param name="sourceRolePlayer">Source of the relationship which references this moniker</param>
		/// <param name="relDomainClassId">Unique Id of the relationship that is being deserialized</param>
		/// <param name="partition">Partition to create the instance</param>
		/// <returns>null if the moniker cannot be deserialized by this DomainClassXmlSerializer instance</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string elementLocalName = reader.LocalName;
				// Mirrors TryCreateInstance, but keyed on moniker tag names, and it builds a
				// reference instead of an element.
				if (string.Compare(elementLocalName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						// Built once per serializer instance and reused afterwards, like the
						// element table.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(elementLocalName, out derivedClass) && derivedClass != null)
					{
						ArtifactSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ArtifactSerializer;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create a moniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Reader</param>
		/// <param name="sourceRolePlayer">Source of the relationship</param>
		/// <param name="relDomainClassId">Unique Id of the relationship</param>
		/// <param name="partition">Partiton</param>
		/// <returns>Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			// The qualifier is the moniker's Id attribute, unescaped.
			string qualifier = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			
			//Return null if there is no moniker
			if (qualifier == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			
			try
			{
				//Normalize the qualifier string
				System.Guid id = new System.Guid(qualifier);
				// Parsing and reformatting make every spelling of the same Guid compare equal. For
				// example "{0F8FAD5B-D9CB-469F-A165-70867728950E}" becomes
				// "0f8fad5b-d9cb-469f-a165-70867728950e", the same form that
				// CalculateQualifiedName writes.
				qualifier = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);

				// The key combines the qualifier, the relationship being read and Artifact's
				// domain class id, so the moniker resolves only against artifacts in this store.
				Moniker newMoniker = new Moniker(
					new MonikerKey(
						//serializer assumes uncased qualifier for user-defined domain classes
						qualifier,
						//sourceRolePlayer is the one which has the reference, for fwd relationship it doesn't hold the instance state - we need to know the relationship class
						relDomainClassId,
						Artifact.DomainClassId,
						partition.Store),
					partition.Store
					);
			
				// Set source location
				newMoniker.Location = serializationContext.Location;

				// Set line and column
                System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
                // Line and column are recorded only when the reader exposes position information,
                // so that resolution errors can point back into the file.
                if (lineInfo != null)
                {
					newMoniker.Line = lineInfo.LineNumber;
					newMoniker.Column = lineInfo.LinePosition;
                }

                return newMoniker;
			}
			catch (System.FormatException)
			{
				// A qualifier that is not a Guid is reported against the Id attribute, and the
				// moniker is dropped.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName,
					typeof(System.Guid), qualifier);
				return null;
			}
			catch (System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName,
					typeof(System.Guid), qualifier);
				return null;
			}
		}
		
		#region Fast moniker lookup support

		/// <summary>
		/// Construct a dictionary of derived classes with their tag names.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory for the meta model.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Artifact.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				// Unlike the element table, abstract descendants are kept here; only a missing
				// serializer or an empty moniker tag excludes a descendant.
				foreach (DomainClassInfo derived in allDescendants)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derived.Id);
					if (derivedClassSerializer != null)
					{
						string derivedTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedTagName))
						{
							// As with the element table, duplicate moniker tag names would make
							// Add throw.
							derivedClassMonikers.Add(derivedTagName, derived);
						}
					}
				}
			}
		}
		#endregion Fast moniker lookup support
		#endregion Reading members

		#region Writing members

		/// <summary>
		/// Writes moniker for an element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Serialized element</param>
		/// <param name="writer">XmlWriter</param>
		/// <param name="sourceRolePlayer">Source of the relationship</param>
		/// <param name="relSerializer">Serializer for the relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer,
			ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new System.ArgumentNullException("relSerializer");
			}
			// Produces an empty element such as <artifactMoniker Id="…"/>, where the value is the
			// element's Id in "D" format, which is what CreateMonikerInstance expects back.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
		
			// The target namespace and dslVersion are added only when settings are passed in,
			// normally for a root element.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version.ToString(4) writes all four parts, for example 1.0.0.0. It throws
				// ArgumentException if the version was created with fewer than four parts.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Written before the other attributes so that CreateInstance can restore the same
			// identity on reading.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Children are skipped if writing an attribute recorded a failure; the end tag is
			// still written, so the XML stays balanced.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Attributes whose value is empty or equal to the default are omitted. Reading leaves an
		/// omitted property at the value the new Artifact starts with.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			Artifact modelElement = element as Artifact;
			
		    string stringRepresentation;
		    if(!serializationContext.Result.Failed)
		    {
				string propertyValue = modelElement.FileName;
				// fileName and initialFileName are written only when they are non-empty; an empty
				// string is treated the same as null.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
				{
						writer.WriteAttributeString("fileName", propertyValue);
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
				ArtifactType propertyValue = modelElement.Type;
				// type is always written once GetString succeeds; it has no default-value check.
				stringRepresentation = SerializationUtilities.GetString<ArtifactType>(serializationContext, propertyValue);
				if(!serializationContext.Result.Failed)
				{
						writer.WriteAttributeString("type", stringRepresentation);
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
				string propertyValue = modelElement.InitialFileName;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
				{
						writer.WriteAttributeString("initialFileName", propertyValue);
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
			    	ReferenceScope propertyValue = modelElement.Scope;
			    	stringRepresentation = SerializationUtilities.GetString<ReferenceScope>(serializationContext, propertyValue);
				if(!serializationContext.Result.Failed)
				{
					// scope is left out when it is "Runtime", unless the context asks for default
					// values to be written as well.
					if(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringRepresentation, "Runtime") != 0)
					{
						writer.WriteAttributeString("scope", stringRepresentation);
					}
				}
		    }
		    if(!serializationContext.Result.Failed)
		    {
				string propertyValue = modelElement.ConfigurationMode;
				if (!serializationContext.Result.Failed && propertyValue != null)
				{
					// configurationMode is written when it is non-null. The value "*" is dropped
					// unless default values are requested; an empty string is still written.
					if(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propertyValue, "*") != 0)
					{
						writer.WriteAttributeString("configurationMode", propertyValue);
					}
				}
		    }
		}
		/// <summary>
		/// Artifacts have no child elements; derived serializers override this to write theirs.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{			
			return;
		}
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			Artifact modelElement = element as Artifact;
			// The element's Id in lowercase "D" format, for example
			// 0f8fad5b-d9cb-469f-a165-70867728950e, is the moniker value written by WriteMoniker.
			return modelElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			// Artifacts are identified by Guid alone, so this always returns an empty qualifier.
			return string.Empty;
		}


		#endregion Writing members
	}
	#endregion ArtifactSerializer

}
