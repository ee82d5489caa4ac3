using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using ServiceContract = global::ZalbeRia.Candle.SystemModel.ServiceContract;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer for ClassImplementation
	/// </summary>
	public class ClassImplementationSerializer : TypeWithOperationsSerializer
	{
		/// <summary>
		/// Lazily filled on first use by ConstructDerivedClassesLookupTable; maps each concrete
		/// descendant's XmlTagName to its DomainClassInfo so a derived element found in the XML is
		/// created by its own serializer.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lazily filled on first use by ConstructDerivedClassMonikersLookupTable; maps descendant
		/// MonikerTagNames to their DomainClassInfo, abstract classes included.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// ClassImplementationSerializer Constructor
		/// </summary>
		public ClassImplementationSerializer()
			: base()
		{
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Gets the XmlTagName from the class.
		/// If the class is serialized using a different serializer (e.g. derived class is serialized as the base class), this needs to be overridden to return a different result for each derived class.
		/// </summary>
		/// <value></value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Tag written by Write and matched by TryCreateInstance; changing it makes files
				// saved earlier unreadable, since a mismatched tag yields null rather than an
				// element.
				return "classImplementation";
			}
		}

		/// <summary>
		/// Gets the MonikerTagName from the class.
		/// If the class is serialized using a different serializer (e.g. derived class is serialized as the base class), this needs to be overridden to return a different result for each derived class.
		/// </summary>
		/// <value></value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Tag of a reference to this element; TryCreateMonikerInstance recognises a
				// reference only by this exact name.
				return "classImplementationMoniker";
			}
		}

		/// <summary>
		/// Gets the MonikerAttributeName from the class.
		/// </summary>
		/// <value></value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The moniker attribute shares its name with the "Id" attribute Write puts on the
				// full element, so a reference carries the same GUID text as the element it points
				// to.
				return "Id";
			}
		}

		/// <summary>
		/// Reads the model or list of models or sub tree from the xml using the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for reading</param>
		/// <param name="element">ModelElement that corresponds to the XmlTag at the current position in the reader</param>
		/// <param name="reader">XmlReader</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			// First deserialize all the properties that the user opted to serialize as attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Now serialize properties that the user opted to serialize as elements.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Moves the reader onto the first child so the loop below sees child elements
				// rather than the parent's start tag.
				SerializationUtilities.SkipToFirstChild(reader);
				// The loop ends on the first non-element node, such as the parent's end tag, or as
				// soon as any step has marked the result failed.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// ReadElements returns as soon as it meets a tag it does not handle, which
					// leaves the reader on that tag for the check below.
					ReadElements(serializationContext, element, reader);
					// Check for more than we can read
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Unexpected tag.  Tag is ignored.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(
							serializationContext, reader);
						// Skipping the unknown tag is what lets the loop move on; without it the
						// same tag would be read again and again.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Moves past this element's end tag, or past the whole element when it was empty or
			// reading failed, so the caller resumes on the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read the elements within an extension element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The current model element being read.</param>
		/// <param name="reader">The XmlReader.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base-type child elements are read first, so the "contract" and "associatedEntity"
			// tags are expected after them.
			base.ReadElements(serializationContext, element, reader);
			ClassImplementation classImplementation = element as ClassImplementation;
			// Only reads on if the base left the reader on an element; otherwise the parent's end
			// tag has been reached.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{	
				// Read child elements
				ReadChildElements(serializationContext, classImplementation, reader);
			}
		}

		/// <summary>
		/// Recursively reads child elements of an element.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext for reading</param>
		/// <param name="element">The element to read the child elements into</param>
		/// <param name="reader">The XmlReader for reading the child elements</param>
		private static void ReadChildElements(
			SerializationContext serializationContext,
			ClassImplementation element,
			XmlReader reader)
		{
			// Tags may come in any order and may repeat; a tag other than the two handled here
			// ends the loop and is left for Read to report.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
					switch (reader.LocalName)
					{
						case "contract":
							// An empty wrapper such as <contract/> has no link inside, so it is
							// passed over and no relationship is created.
							if (reader.IsEmptyElement)
							{
								SerializationUtilities.Skip(reader);
							}
							else
							{
								SerializationUtilities.SkipToFirstChild(reader);
								// The reader now sits on the single child of the wrapper, which is
								// either a full link element or a bare moniker.
								ReadImplementationInstance(serializationContext, element, reader);
								// Leaves the wrapper element; any further children inside the
								// wrapper are skipped along with it.
								SerializationUtilities.Skip(reader);
							}
							break;
						case "associatedEntity":
							if (reader.IsEmptyElement)
							{
								SerializationUtilities.Skip(reader);
							}
							else
							{
								SerializationUtilities.SkipToFirstChild(reader);
								// Same wrapper pattern as "contract": exactly one link or moniker
								// is expected inside "associatedEntity".
								ReadClassImplementationReferencesAssociatedEntityInstance(serializationContext, element, reader);
								SerializationUtilities.Skip(reader);
							}
							break;
						default:
							return;
					}
			}
		}
		
		/// <summary>
		/// Reads the instance of the Implementation relationship from the reader.
		/// </summary>
		/// <param name="serializationContext">The serialization context for reading</param>
		/// <param name="element">ClassImplementation from which the Implementation relationship is generated</param>
		/// <param name="reader">XmlReader for reading</param>
		private static void ReadImplementationInstance(
			SerializationContext serializationContext,
			ClassImplementation element,
			XmlReader reader)
		{
			// A class implementation has at most one contract link; if one already exists, a
			// second "contract" entry is skipped, so the first one read is kept.
			if (DomainRoleInfo.GetElementLinks<Implementation>(element, Implementation.ClassImplementationDomainRoleId).Count > 0)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Always try to create an instance of the actual class we need. For example, if we need
				// an instance of class B, and encountered an instance of class D that derives from B, the
				// instance of D should be returned instead of null.
				DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Implementation.DomainClassId);
				// The full link form comes first; TryCreateInstance gives null when the tag is not
				// a known link tag.
				Implementation implementation = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Implementation;				
				if (implementation != null)
				{
					// The owning role is set before the link's own attributes and children are
					// read, so that reading happens with this element already attached.
					DomainRoleInfo.SetRolePlayer(implementation, Implementation.ClassImplementationDomainRoleId, element);
					// First read any attributes and then serialize all the domain properties as elements.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(implementation.GetDomainClass().Id);						
					// Reads through the serializer of the link's actual class, which may be a
					// subclass of Implementation.
					serializer.Read(serializationContext, implementation, reader);
					return;
				}
				else
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ServiceContract.DomainClassId);
					// A moniker naming a ServiceContract is accepted as the short form, although
					// Implementation is written in full form.
					Moniker sourceMoniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, Implementation.DomainClassId, element.Partition);
					if (sourceMoniker != null)
					{
						// short form relationships are not allowed when they have domain properties, as they would be lost.
						CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(
							serializationContext, reader, typeof(Implementation));

						// The link is created against an unresolved moniker; the framework binds
						// the contract role once the named element is loaded, so the contract may
						// appear later in the file.
						new Implementation(element.Partition,
							new RoleAssignment(Implementation.ClassImplementationDomainRoleId, element),
							new RoleAssignment(Implementation.ContractDomainRoleId, sourceMoniker));
						// The error reported above does not stop the read; the link is kept and
						// the reader moves on.
						SerializationUtilities.Skip(reader);
						return;
					}
					else
					{
						// unknown element. try the next element in this sequence.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		
		/// <summary>
		/// Reads the instance of the ClassImplementationReferencesAssociatedEntity relationship from the reader.
		/// </summary>
		/// <param name="serializationContext">The serialization context for reading</param>
		/// <param name="element">ClassImplementation from which the ClassImplementationReferencesAssociatedEntity relationship is generated</param>
		/// <param name="reader">XmlReader for reading</param>
		private static void ReadClassImplementationReferencesAssociatedEntityInstance(
			SerializationContext serializationContext,
			ClassImplementation element,
			XmlReader reader)
		{
			// Only one associated entity link is kept; a duplicate "associatedEntity" entry is
			// skipped whole.
			if (DomainRoleInfo.GetElementLinks<ClassImplementationReferencesAssociatedEntity>(element, ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId).Count > 0)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			// Unrecognised children are skipped one at a time until a moniker or a link element is
			// found.
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Entity.DomainClassId);
				// The short moniker form comes first here, which is the reverse of the order used
				// for "contract" and matches what WriteChildElements writes for the plain
				// relationship type.
				Moniker referredElement = serializer.TryCreateMonikerInstance(serializationContext, reader, element, ClassImplementationReferencesAssociatedEntity.DomainClassId, element.Partition);
				if (referredElement != null)
				{
					// The entity role is held by moniker until the framework resolves it, so
					// forward references to entities defined later in the file are allowed.
					new ClassImplementationReferencesAssociatedEntity(element.Partition,
						new RoleAssignment(ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId, element),
						new RoleAssignment(ClassImplementationReferencesAssociatedEntity.EntityDomainRoleId, referredElement));
					SerializationUtilities.Skip(reader);
					return;
				}
				else
				{
					Type expectedType = typeof(ClassImplementationReferencesAssociatedEntity);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ClassImplementationReferencesAssociatedEntity.DomainClassId) as DomainRelationshipXmlSerializer;
					ClassImplementationReferencesAssociatedEntity element2 = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassImplementationReferencesAssociatedEntity;
					if (element2 != null)
					{
						// The full form is only expected for subclasses of this relationship; the
						// exact base type should have been written as a moniker, so a warning is
						// raised, yet the link is still read.
						if (element2.GetType() == expectedType)
						{
							// expecting short form relationships only if they are determined to be expected at runtime
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(
								serializationContext, reader, typeof(ClassImplementationReferencesAssociatedEntity));
						}
						// Attaches the link to this element before its own content is read, as in
						// ReadImplementationInstance.
						DomainRoleInfo.SetRolePlayer(element2, ClassImplementationReferencesAssociatedEntity.ClassImplementationDomainRoleId, element);
						// First read any attributes and then serialize all the domain properties as elements.
						DomainClassXmlSerializer serializer2 = serializationContext.Directory.GetSerializer(element2.GetDomainClass().Id);						
						serializer2.Read(serializationContext, element2, reader);
						return;
					}
					else
					{
						// unknown element. try the next element in this sequence.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		
		/// <summary>
		/// Tries to retrieve/instantiate a model element from a XmlReader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for reading</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">The partition in which the model element is to be created.</param>
		/// <returns>Instance of ModelElement if read succeeds, null otherwise</returns>
		[SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "Generated code.")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			
			ModelElement element = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					// If localname is the same as the class's XmlTagName, create an instance
					if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						element = this.CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// Check whether localname is the XmlTagName for any of our derived classes
						if (this.derivedClasses == null)
						{
							// derivedClasses is a Dictionary of derived class, whose keys are the XmlTagNames of those classes.
							ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}
						DomainClassInfo derivedClass = null;
						// An unknown tag is not an error here: null is returned and the caller
						// decides, usually by skipping the tag.
						if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
						{
							// Each derived class must be registered with a
							// ClassImplementationSerializer; any other serializer type gives null
							// here and a NullReferenceException on the next line.
							ClassImplementationSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassImplementationSerializer;
							element = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			
			return element;
		}

		/// <summary>
		/// Creates an instance of the model element from the reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for reading</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">The partition in which the model element is to be created.</param>
		/// <returns>An instance of a ModelElement, null if no instance was returned.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Generated code.")]
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing Id still produces an element with a new random GUID and a warning, but
			// references to it from elsewhere in the file cannot resolve.
			string idAttribute = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (idAttribute == null)
				{
					id = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Accepts only Guid text forms, for example
					// "d3b07384-d9a0-4f5c-9b3e-1a2b3c4d5e6f"; malformed text raises
					// FormatException and is caught below.
					id = new Guid(idAttribute);
				}
				return new ClassImplementation(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, "Id", typeof(Guid), idAttribute);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, "Id", typeof(Guid), idAttribute);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, "Id", typeof(Guid), idAttribute);
			}

			// Reached only after an invalid Id has been reported; the caller then treats the tag
			// as unrecognised.
			return null;
		}		
		
		/// <summary>
		/// Constructs a Dictionary of derived classes and their XmlTagNames.
		/// Keys are the XmlTagNames of the derived classes and the values are the DomainClassInfo objects of the corresponding 
		/// derived class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for reading</param>
		/// <param name="domainDataDirectory">DomainDataDirectory containing the domain class that has the rule.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Built once per serializer instance and not refreshed, so descendants added to the
			// domain directory afterwards are never seen.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo info = domainDataDirectory.GetDomainClass(ClassImplementation.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = info.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type type = derivedClass.ImplementationClass;
					// We need to ignore abstract classes
					if (!type.IsAbstract)
					{			
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two descendants with the same tag make Add throw an
								// ArgumentException.
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to retrieve/instantiate a moniker from a XmlReader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for reading</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The source of the relationship pointing to this moniker</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship "associated" with the Moniker</param>
		/// <param name="partition">The partition in which the model element is to be created.</param>
		/// <returns>Instance of Moniker if read succeeds, null otherwise</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			
			if(sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			
			Moniker moniker = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					// If localname is the same as the class's MonikerTagName, create an instance
					if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
					{
						moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						// Check whether localname is the MonikerTagName for any of our derived classes
						if (this.derivedClassMonikers == null)
						{
							// DerivedClassMonikers is a Dictionary where keys are the MonikerTagNames of derived classes
							ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						}
						DomainClassInfo derivedClass = null;
						if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
						{
							ClassImplementationSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassImplementationSerializer;
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			
			return moniker;
		}
		
		/// <summary>
		/// Creates a moniker instance from the reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for reading</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The source of the relationship pointing to this moniker</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship "associated" with the Moniker</param>
		/// <param name="partition">The partition in which the model element is to be created.</param>
		/// <returns>An instance of a Moniker, null if no instance was returned.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute is reported and yields null rather than a moniker; the caller
			// then skips the element.
			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (value == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(
					serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// The Id property of type System.Guid, has Serialize=False. Hence using guid to get the moniker value.
				Guid id = new Guid(value);
				// The "D" form ("xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx", lower case) makes the key
				// match CalculateQualifiedName, whatever case or braces the file used.
				value = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the Id, the relationship class and this domain class, so the
				// same Id used through different relationships gives distinct keys.
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, ClassImplementation.DomainClassId, partition.Store), partition.Store);
				// Fixup Error Reporting Information.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					moniker.Line = info.LineNumber;
					moniker.Column = info.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, MonikerAttributeName, typeof(Guid), value);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, MonikerAttributeName, typeof(Guid), value);
				return null;
			}
		}
		
		/// <summary>
		/// Constructs a Dictionary where
		/// Keys are the MonikerTagNames of the derived classes and the values are the DomainClassInfo objects of the corresponding 
		/// derived class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for reading</param>
		/// <param name="domainDataDirectory">DomainDataDirectory containing the domain class that has the rule.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo info = domainDataDirectory.GetDomainClass(ClassImplementation.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = info.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTag))
						{
							// Unlike the tag table, abstract descendants are included here, since
							// a reference may name any subclass; a duplicate moniker tag makes Add
							// throw.
							this.derivedClassMonikers.Add(monikerTag, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a simple moniker representation of a model element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for writing.</param>
		/// <param name="element">The model element for which the moniker is to be created.</param>
		/// <param name="writer">XmlWriter for writing.</param>
		/// <param name="sourceRolePlayer">The source of the relationship pointing to this moniker.</param>
		/// <param name="relSerializer">The serializer for the relationship "associated" with the Moniker</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			if(writer == null)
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
			
			// The value written is the element's Id GUID, which CreateMonikerInstance parses back.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			// Write the Moniker value
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
	
		/// <summary>
		/// Writes an element to the Xml.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for writing.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <param name="writer">XmlWriter</param>
		/// <param name="rootElementSettings">RootElementSettings object containing settings for writing the root element</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			if(writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// The namespace is set only when a root element setting asks for it, that is, when
			// this element is the root of the file.
			if(rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if(rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			
			// Write the Id property of Guid type
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			
			// Write optionally either all properties or those identified by user as attributes
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Once writing has failed, child elements are left out, but the end tag is still
			// written so that the XML stays well-formed.
			if (!serializationContext.Result.Failed)
			{
				// Serialize all the domain properties as elements.
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes the elements within an extension element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for writing.</param>
		/// <param name="element">The current model element being written.</param>
		/// <param name="writer">The XmlWriter.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			
			ClassImplementation targetElement = element as ClassImplementation;
			
			if (!serializationContext.Result.Failed)
			{
				// Write Child elements
				WriteChildElements(serializationContext, targetElement, writer);
			}
		}

		/// <summary>
		/// Instructs the serializer to write all child elements to the writer.
		/// </summary>
		/// <param name="serializationContext">For writing.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter</param>
		private static void WriteChildElements(
			SerializationContext serializationContext,
			ClassImplementation element,
			XmlWriter writer)
		{
			// serialize relationships in full fidelity. Relationships
			// with element semantics are mandated by the SchemaLogic class.
			Implementation instance = Implementation.GetLinkToContract(element);
			// The contract link is always written in full form inside "contract", so its own
			// properties are kept.
			if (!serializationContext.Result.Failed && instance != null)
			{
				writer.WriteStartElement("contract");
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
				serializer.Write(serializationContext, instance, writer);
				writer.WriteEndElement();
			}

			// serialize relationships in full fidelity. Relationships
			// with element semantics are mandated by the SchemaLogic class.
			ClassImplementationReferencesAssociatedEntity instance2 = ClassImplementationReferencesAssociatedEntity.GetLinkToAssociatedEntity(element);
			if (!serializationContext.Result.Failed && instance2 != null)
			{
				DomainRelationshipXmlSerializer currentRelationshipSerializer = serializationContext.Directory.GetSerializer(ClassImplementationReferencesAssociatedEntity.DomainClassId) as DomainRelationshipXmlSerializer;

				writer.WriteStartElement("associatedEntity");
				Type expectedType = typeof(ClassImplementationReferencesAssociatedEntity);
				// A subclass of the link may carry properties of its own, so it is written in
				// full; the exact base type is written as a moniker to the entity.
				if (instance2.GetType() != expectedType)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance2.GetDomainClass().Id);
					serializer.Write(serializationContext, instance2, writer);
				}
				else
				{
					ModelElement referencedElement = instance2.Entity;
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(referencedElement.GetDomainClass().Id);
					// The entity's own serializer writes the reference, so the moniker tag name
					// matches the entity's actual class.
					serializer.WriteMoniker(serializationContext, referencedElement, writer, element, currentRelationshipSerializer);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Qualifies the ID of the element against the root namespace as necessary and returns the name.
		/// </summary>
		/// <param name="directory">The directory for obtaining serializers if required.</param>
		/// <param name="element">The model element for which the qualified name is to be calculated.</param>
		/// <returns>The qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			ClassImplementation classImplementation = element as ClassImplementation;

			// No qualification is applied: the moniker is the bare Id in "D" form, which is unique
			// on its own.
			return classImplementation.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Gets the scope Id for the monikers.
		/// </summary>
		/// <param name="directory">The directory for obtaining serializers if required.</param>
		/// <param name="element">The model element that holds the scope Id.</param>
		/// <returns>The scope Id for monikers</returns>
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
	
			// An empty qualifier means monikers are not scoped to any container.
			return string.Empty;
		}
		
		#endregion
	}
}
