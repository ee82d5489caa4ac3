using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using MsSerializationUtilities = Microsoft.VisualStudio.Modeling.SerializationUtilities;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Serializer SubModelSerializer for Domain Class SubModel.
	/// </summary>
	public class SubModelSerializer : ExternalComponentSerializer
	{
		#region Constructor, State
		/// <summary>
		/// SubModelSerializer Constructor
		/// </summary>
		public SubModelSerializer() : base()
		{
		}

		/// <summary>
		/// Derived Class's Serializers for this Base Class.  XmlTagName to Serializer map.
		/// </summary>
		private Dictionary<string,DomainClassInfo> derivedClasses;

		/// <summary>
		/// Derived Class's Serializers for this Base Class.  Moniker XmlTagName to Serializer map.
		/// </summary>
		private Dictionary<string,DomainClassInfo> derivedClassMonikers;

		#endregion // Constructor, State

		#region Overridden Properties

		/// <summary>
		/// Gets the name of this XmlTag
		/// </summary>
		/// <value>Contains "subModel"</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "subModel";
			}
		}

		/// <summary>
		/// Gets the name of this tag's moniker.  Returns "subModelMoniker"
		/// </summary>
		/// <value>Contains "subModelMoniker"</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "subModelMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the single attribute to read to create a reference to a different model.  Returns "Id"
		/// </summary>
		/// <value>Contains "Id"</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion // Overridden Properties

		#region Overridden Read Methods

		/// <summary>
		/// Reads an instance of the SubModel element
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The SubModel element to be read.</param>
		/// <param name="reader">The <see cref="XmlReader"/>.</param>
		/// <remarks>Typically, the next step is to read the domain properties.</remarks>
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
			// Read property values from attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// An empty element has no children to visit; the closing Skip still runs so the reader
			// always ends past this element, even after a failure.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					// If the reader is still on an element after ReadElements, nothing consumed
					// it, so it is reported and skipped; without the skip the loop would revisit
					// the same element forever.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Unknown element type encountered
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader); // Ignore children
					}
				}
			}
			// Moves past the end tag of this 'subModel' element so the caller's reader is
			// positioned on the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads all the child elements of the SubModel tag that contains an element for each domain class property.
		/// </summary>
		/// <param name="serializationContext">Context in which serialization proceeds.</param>
		/// <param name="element">The SubModel element for which properties are to be populated.</param>
		/// <param name="reader">The <see cref="XmlReader"/>.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			SubModel myElement = element as SubModel;
			
			// base.ReadElements may have consumed or failed; child elements are only attempted
			// while the reader is still on an element and no error has been recorded.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, myElement, reader);
			}
		}

		/// <summary>
		/// Expects to read the child elements of the 'subModel' tag.
		/// A 'source' child element wraps the <see cref="SubModelReference"/> links whose source is this sub model.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">SubModel element</param>
		/// <param name="reader">The <see cref="XmlReader"/>.</param>
		private static void ReadChildElements(SerializationContext serializationContext, SubModel element, XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				/* Example:
					<source><reference1.../><reference2.../></source> 
				*/
				if (string.Compare(reader.LocalName, "source", System.StringComparison.CurrentCulture) == 0)
				{
					// An empty <source/> holds no references; skipping it avoids stepping into the
					// following sibling as if it were a child.
					if (reader.IsEmptyElement)
					{
						SerializationUtilities.Skip(reader);
					}
					else
					{
						SerializationUtilities.SkipToFirstChild(reader);
						// Read the SubModelReference instances ...
						ReadSubModelReferenceInstances(serializationContext, element, reader);
						// Consumes the closing </source> tag after the references have been read.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			}

		/// <summary>
		/// Reads the children of the SubModel element's source element; each child is either a moniker to a target sub model
		/// or a full form relationship of a type derived from <see cref="SubModelReference"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context within which sources are to be de-serialized</param>
		/// <param name="element">The <see cref="SubModel"/> element which is to play the role of sources in the context of the de-serializes links.</param>
		/// <param name="reader">The <see cref="XmlReader"/>.</param>
		private static void ReadSubModelReferenceInstances(SerializationContext serializationContext, SubModel element, XmlReader reader)
		{
			// Each branch advances the reader past the current element, which is what lets this
			// loop end; it stops at the first non-element node, normally the closing tag of
			// 'source'.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				/* Example:
					<ModelReference id="SomeId"/> 
				*/

				// Serializer used for creating Moniker instances.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(SubModel.DomainClassId);
				// The moniker attempt comes first: an element that matches the sub-model moniker
				// tag (or a derived moniker tag) becomes a short-form link whose target is
				// resolved later through the moniker; only when that yields null is the element
				// tried as a full-form relationship.
				Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, SubModelReference.DomainClassId, element.Partition);
				if (moniker != null)
				{
					SubModelReference link 
						= new SubModelReference(element.Partition, new RoleAssignment(SubModelReference.SourceSubModelDomainRoleId, element), new RoleAssignment(SubModelReference.TargetSubModelDomainRoleId, moniker));
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// Element is not a moniker, check to see if it is a derived type moniker ...
					Type def = typeof(SubModelReference);
					DomainRelationshipXmlSerializer relationshipSerializer 
						= serializationContext.Directory.GetSerializer(SubModelReference.DomainClassId) as DomainRelationshipXmlSerializer;
					SubModelReference derivedSubModelReference = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as SubModelReference;
					if (derivedSubModelReference != null)
					{
						System.Type derivedType = derivedSubModelReference.GetType();
						// A full-form element that turns out to be exactly SubModelReference is
						// reported, since that type is expected in short (moniker) form, but it is
						// still attached and read rather than dropped.
						if (derivedType == def) 
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(SubModelReference));
						}
						// The source role is set from the enclosing sub-model before the derived
						// serializer reads the link, so the relationship has its source player
						// while its own properties and target are read.
						DomainRoleInfo.SetRolePlayer(derivedSubModelReference, SubModelReference.SourceSubModelDomainRoleId, element);

						DomainClassInfo domainClass = derivedSubModelReference.GetDomainClass();
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						derivedSerializer.Read(serializationContext, derivedSubModelReference, reader);
					}
					else // This element is not a moniker ...
					{
						// Neither a moniker nor a known relationship tag: the element is skipped
						// without a message so the loop can move to the next sibling.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		#endregion // Overridden Read Methods

		#region Create Methods

		/// <summary>
		/// Attempt to create a new, empty (just created) domain model instance if the passed in <paramref name="reader">passed in XML Reader</paramref> 
		/// is at the start of a type with this serializer's tag name, which is the same as the XML element tag name.
		/// </summary>
		/// <param name="serializationContext">Context to use for serialization</param>
		/// <param name="reader">The <see cref="XmlReader"/>.</param>
		/// <param name="partition">The partition in which the model element will be added</param>
		/// <returns>Constructed model element, or <c>null</c> if this serializer does not process the element upon which the XmlReader is currently positioned.</returns>
		/// <remarks>
		/// The element name in the XmlReader will not include the domain model name.
		/// </remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			ModelElement instance = null;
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Tag comparison is case-sensitive and culture-based; an element whose tag differs
				// only in case goes to the derived-class lookup instead.
				if (String.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Serializer of derived type, if any exists
					DomainClassInfo derivedClass;
					// The derived-tag table is built lazily on first use and then kept for the
					// life of this serializer instance.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// An unknown tag returns null, letting the caller try another serializer; the
					// derived serializer must be a SubModelSerializer for the cast to yield a
					// usable object.
					if (this.derivedClasses.TryGetValue(elementName, out derivedClass) && (derivedClass != null))
					{
						// NOTE: Work with concrete type serializer instead of this BASE type serializer.
						SubModelSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as SubModelSerializer;
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Create an empty (newly created) instance of a <see cref="SubModel"/> element
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader"></see>.</param>
		/// <param name="partition">The partition in which the model element will be added.</param>
		/// <returns>A new, empty instance of a SubModel element or <see langword="null"/> on an exception.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string valueRead = reader.GetAttribute("Id");
			try 
			{
				Guid idValue;
				// A missing or empty Id does not stop loading: a fresh Guid is assigned and a
				// MissingId message records it, so every loaded sub-model has an identity.
				if (String.IsNullOrEmpty(valueRead))
				{
					idValue = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idValue);
				}
				else
				{
					// The Guid constructor accepts the usual textual Guid formats; malformed text
					// raises FormatException, which is turned into an InvalidPropertyValue message
					// and a null result.
					idValue = new Guid(valueRead);
				}
				return new SubModel(partition, new PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idValue));
			}
			catch (ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), valueRead);
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), valueRead);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), valueRead);
			}

			// Reached only after one of the catch blocks; a null return means the element was not
			// created and the message already explains why.
			return null;
		}
		
		#endregion // Create Methods

		#region Utility Methods

		/// <summary>
		/// Construct derived class's serializers for this base class.  XmlTagName to Serializer map.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(SubModel.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesList = domainClass.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					System.Type implementationType = derivedClass.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from XML.
					if (!implementationType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string tag = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(tag))
							{
								// Dictionary.Add throws if two descendants share the same tag, so
								// derived tag names must be unique.
								this.derivedClasses.Add(tag, derivedClass);
							}
						}
					}
				}
			}
		}
	
		#endregion // Utility Methods

		#region Overridden Moniker Methods

		/// <summary>
		/// Attempt to create a new moniker when the passed in XmlReader is at the start of a type with this serializer's tag name, which is the same as the XML element name.
		/// </summary>
		/// <param name="serializationContext">The context to use for serialization.</param>
		/// <param name="reader">The <see cref="XmlReader"/>.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The Relationships Domain Class's Id.</param>
		/// <param name="partition">The partition in which the moniker model element will be added.</param>
		/// <returns>Constructed moniker model element, or <see langword="null"/> if this serializer does not process the element upon which the XmlReader is currently positioned.</returns>
		/// <remarks>The element name in the XmlReader will not include the model name.</remarks>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext, 
			System.Xml.XmlReader reader, 
			ModelElement sourceRolePlayer, 
			Guid relDomainClassId, 
			Partition partition)
		{
			Moniker moniker = null;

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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				if (String.Compare(name, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Generate the moniker for the derived class, if any exists
					DomainClassInfo derivedClass;
					// Built lazily, separate from the element-tag table because moniker tags
					// differ from element tags and abstract classes are kept here.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					if (derivedClassMonikers.TryGetValue(name, out derivedClass) && (derivedClass != null))
					{
						// NOTE: Work with concrete type serializer instead of this BASE type serializer.
						SubModelSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as SubModelSerializer;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create a moniker to a SubModel element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader"/>.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The Relationships DomainClass Id.</param>
		/// <param name="partition">The partition in which the moniker model element will be added.</param>
		/// <returns><see cref="Moniker"/> to a <see cref="SubModel"/> element, or <c>null</c> if could not create.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(
			SerializationContext serializationContext, 
			XmlReader reader, 
			ModelElement sourceRolePlayer, 
			Guid relDomainClassId, 
			Partition partition)
		{
			// The Id attribute is unescaped before parsing; a missing attribute gives null here,
			// which the empty check below reports.
			string monikerString = MsSerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));

			// Handle null or empty name ...
			if (String.IsNullOrEmpty(monikerString))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try 
			{
				// The moniker value must be a GUID; it is normalized to its "D" format.
				Guid monikerAsGuid = new Guid(monikerString);
				// Normalizing to "D" form lets references written with other Guid layouts resolve
				// to the same key; for example "{0A1B...}" with braces becomes the 36-character
				// hyphenated form without braces.
				monikerString = monikerAsGuid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the Guid text, the relationship id and the SubModel class id,
				// so only SubModel elements under that relationship can satisfy it.
				Moniker moniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, SubModel.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader provides them, so
				// unresolved-moniker messages can point at the source position.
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
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Utility function to construct derived class monikers serializers for this base class.
		/// XmlTagName to Serializer map.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(SubModel.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassesList = domainClass.AllDescendants;
			if (derivedClassesList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesList)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string tag = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tag))
						{
							this.derivedClassMonikers.Add(tag, derivedClass);
						}
					}
				}
			}
		}
	
		
		#endregion // Overridden Moniker methods

		#region Overridden Write Methods

		/// <summary>
		/// Write a DomainClassMoniker
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Moniker element being written</param>
		/// <param name="writer">XmlWriter to write to</param>
		/// <param name="sourceRolePlayer">ModelElement that is the source domain role for the embedding relationship. Always non-null.</param>
		/// <param name="relSerializer">DomainRelationshipXmlSerializer serializer for relationship to the target domain class</param>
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
			// The qualified name is the target's Id in "D" form, matching the normalized text
			// CreateMonikerInstance produces when reading it back.
			string qualifiedNameAsString = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedNameAsString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write a SubModel (ExternalComponent)
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">The SubModel element to be written</param>
		/// <param name="writer">XmlWriter to write to</param>
		/// <param name="rootElementSettings">Root element settings, or null, if the xml is not for the root element.</param>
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
			// The schema namespace is applied only when writing the root element with a namespace
			// set; nested sub-models are written unqualified.
			if (rootElementSettings != null  && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version.ToString(4) requires all four version components to be defined; a
				// version with fewer parts throws ArgumentException.
				writer.WriteAttributeString("dslVersion",
				                            rootElementSettings.Version.ToString(4));
			}
			// The Id is always written, so reading back restores the same element identity instead
			// of taking the MissingId path.
			writer.WriteAttributeString("Id",
			                            element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			// Property values are written as attributes.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped after a failure, but the end tag below is still written
			// to keep the XML well formed.
			if (!serializationContext.Result.Failed)
			{
				// Write the imbedded domain class elements.
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
			}

		/// <summary>
		/// Expects to write out the child elements of the SubModel tag.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="writer"></param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			SubModel myElement = element as SubModel;
			
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, myElement, writer);
			}
		}

		/// <summary>
		/// Expects to write out each of the child elements of the SubModel tag;  Additionally, a 'source' 
		/// tag is written to wrap the <see cref="SubModelReference"/> links whose source is this sub model.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="writer"></param>
		private static void WriteChildElements(SerializationContext serializationContext, SubModel element, XmlWriter writer)
		{
			// Links are fetched with the sub-model as source; when there are none no 'source'
			// wrapper is written, which reading treats the same as an empty one.
			ReadOnlyCollection<SubModelReference> subModelReferences = SubModelReference.GetLinksToSource(element);
			if (!serializationContext.Result.Failed)
			{
				if (subModelReferences.Count > 0)
				{
					DomainRelationshipXmlSerializer subModelReferenceSerializer = serializationContext.Directory.GetSerializer(SubModelReference.DomainClassId) as DomainRelationshipXmlSerializer;
					writer.WriteStartElement("source");
					Type typeSubModelReference = typeof(SubModelReference);
					foreach (SubModelReference subModelReference in subModelReferences)
					{
						// Stops at the first failure, but the 'source' end tag below is still
						// written.
						if (serializationContext.Result.Failed)
						{
							break;
						}
						// Only derived link types are written in full form through their own
						// serializer; exact SubModelReference links are written as a moniker to
						// the target, the short form the reader expects first.
						if (subModelReference.GetType() != typeSubModelReference)
						{
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subModelReference.GetDomainClass().Id);
							serializer.Write(serializationContext, subModelReference, writer);
						}
						else
						{
							ModelElement targetRolePlayer = subModelReference.TargetSubModel;
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
							serializer.WriteMoniker(serializationContext, targetRolePlayer, writer, element, subModelReferenceSerializer);
						}
					}
					writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Determine the qualifiedname to use as an enclosing term in constructing monikers to 
		/// potentially <paramref name="element">qualified instances of a <see cref="SubModel"/> element</paramref>.
		/// </summary>
		/// <param name="directory">Serializer directory</param>
		/// <param name="element">element to calculate qualified name for</param>
		/// <returns>qualified name for <paramref name="element"/></returns>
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
			SubModel instance = element as SubModel;
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Determine the brace-enclosed prefix qualifier to put in front of any moniker identifier ...
		/// </summary>
		/// <param name="directory">Serializer directory</param>
		/// <param name="element">element to construct a moniker qualifier for</param>
		/// <returns>moniker qualifier</returns>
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
			// Sub-model monikers are plain Guids, so no qualifier prefix is used.
			return string.Empty;
		}
		#endregion
	}
}
