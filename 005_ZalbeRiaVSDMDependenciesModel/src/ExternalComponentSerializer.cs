using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region ExternalComponentSerializerBase

	/// <summary>
	/// Base class for ExternalComponentSerializer.
	/// This class extends the default Serializers with logic for the various moniker types, etc.
	/// </summary>
	public abstract partial class ExternalComponentSerializerBase : ExternalElementSerializer
	{
		#region Fields

		/// <summary>
		/// Cache of XML tag name to concrete descendant domain class. It is built lazily on the
		/// first tag that is not this serializer's own, then reused for the life of the serializer
		/// instance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Cache of moniker tag name to descendant domain class. It is kept apart from
		/// derivedClasses because it is keyed by MonikerTagName and also admits abstract
		/// descendants.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructors

		/// <summary>
		/// ExternalComponentSerializerBase constructor.
		/// </summary>
		protected ExternalComponentSerializerBase() : base()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The fully-qualified name of the Xml element used to serialize an instance 
		/// of the class.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "externalComponent"; }
		}

		/// <summary>
		/// The name of the Xml element used to serialize an occurrence of a Moniker 
		/// targeting an instance of the class.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "externalComponentMoniker"; }
		}

		/// <summary>
		/// The name of the Xml attribute that stores Moniker data for the class. Normally, the value 
		/// of this attribute is expected to be a string representation of a Guid.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion
		#region Methods

		#region Read

		/// <summary>
		/// Recursive method for deserialization of a model element hierarchy from a reader positioned at a specific element. ModelElement subclasses
		/// may choose to override this recursive internalization step as necessary to perform their own state initialization using DomainProperties or register 
		/// themselves for element fixup. ModelElement subclasses may always choose to add additional elements to the input stream by directly
		/// delegating responsibiltes to a Serialization strategy not associated with the default serialization mechanism.
		/// </summary>
		/// <remarks>Overrides will need to call the base implementation to handle the serialization of child elements.</remarks>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The element being deserialized. May not be null.</param>
		/// <param name="reader">Active XmlReader positioned at the start of a model element. May not be null.</param>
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
			// Attributes are read before any child element. If an attribute read sets
			// Result.Failed, the children are never visited, but the reader is still skipped past
			// the whole element at the end.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Moves from the start tag onto the first child element, so the loop below sees
				// element nodes only.
				SerializationUtilities.SkipToFirstChild(reader);
				// Each pass lets ReadElements consume every child it recognises. Whatever element
				// is still current afterwards is unknown to this serializer.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// This is an element that we don't recognize. Add an error.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						// An unknown element is reported and skipped rather than failing the load,
						// so that later siblings can still be read.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Moves the reader past the end of this element, and past an empty element too.
			// Callers rely on this, since their loops restart on the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the element's properties from their corresponding XML attribute representations.
		/// Override this method to read any custom serialized DomainProperties that cannot be done 
		/// through the default pattern.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The element being deserialized. May not be null.</param>
		/// <param name="reader">Active XmlReader positioned at the corresponding container element. May not be null.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class reads the inherited attributes first. Each block below then checks
			// Failed, so a failure there stops further attribute reads.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			ExternalComponent instance = element as ExternalComponent;
			Debug.Assert(instance != null);
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute leaves the property at its current value. A value that
				// cannot be parsed is only reported as ignored, and the load goes on.
				string attrValue = reader.GetAttribute("modelMoniker");
				if (attrValue != null)
				{
					Guid value;
					if (SerializationUtilities.TryGetValue<Guid>(SerializationUtilities.UnescapeXmlString(attrValue), out value))
						instance.ModelMoniker = value;
					else
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "modelMoniker", typeof(Guid), attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attrValue = reader.GetAttribute("location");
				if (attrValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(attrValue), out value))
						instance.Location = value;
					else
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "location", typeof(string), attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attrValue = reader.GetAttribute("version");
				if (attrValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(attrValue), out value))
						instance.Version = value;
					else
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(string), attrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Parsed as bool. A value such as "yes" fails TryGetValue, leaves IsSubComponent
				// unchanged and adds an ignored-value message.
				string attrValue = reader.GetAttribute("isSubComponent");
				if (attrValue != null)
				{
					bool value;
					if (SerializationUtilities.TryGetValue<bool>(SerializationUtilities.UnescapeXmlString(attrValue), out value))
						instance.IsSubComponent = value;
					else
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isSubComponent", typeof(bool), attrValue);
				}
			}
		}

		/// <summary>
		/// Method for deserialization child elements from a reader 
		/// positioned at a specific element. Handles the serialization child relationships.
		/// </summary>
		/// <remarks>should not need to call the base implementation.</remarks>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The element being deserialized. May not be null.</param>
		/// <param name="reader">Active XmlReader positioned at the start of a model element. May not be null.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			ExternalComponent instance = element as ExternalComponent;
			Debug.Assert(instance != null);
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Only the ports container is handled here. Any other element stays current, and
				// the Read loop reports it as unexpected.
				ReadChildElements(serializationContext, instance, reader);
			}
		}

		private static void ReadChildElements(SerializationContext serializationContext, ExternalComponent element, XmlReader reader)
		{
			if (
				!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element &&
				string.Compare(reader.LocalName, "ports", StringComparison.CurrentCulture) == 0)
			{
				// An empty <ports/> has no children to read, so it is only skipped.
				if (reader.IsEmptyElement)
				{
					SerializationUtilities.Skip(reader);
				}
				else
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Reads the port entries until the first non-element node. The Skip that
					// follows then leaves the ports container.
					ReadExternalComponentHasPortsInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
				}
			}
		}

		private static void ReadExternalComponentHasPortsInstances(SerializationContext serializationContext, ExternalComponent element, XmlReader reader)
		{
			// Each pass must consume one element, either through a child Read or a Skip, or the
			// loop would spin on the same node.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ExternalComponentPort.DomainClassId);
				// This first tries the short form, where a port element sits directly under ports
				// and the relationship link is created implicitly by the Add below.
				var childInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExternalComponentPort;
				if (childInstance != null)
				{
					// The port is added to the collection before its own Read, so the link already
					// exists while the port's contents are being read.
					element.Ports.Add(childInstance);
					// Looks up the serializer by the created instance's actual domain class, so a
					// derived port type is read by its own serializer.
					DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					childSerializer.Read(serializationContext, childInstance, reader);
				}
				else
				{
					Type shortFormInfo = typeof(ExternalComponentHasPorts);
					var relSerializer = serializationContext.Directory.GetSerializer(ExternalComponentHasPorts.DomainClassId) as DomainRelationshipXmlSerializer;
					// The fallback is the long form, an explicit relationship element, possibly of
					// a derived relationship type.
					var relInst = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExternalComponentHasPorts;
					if (relInst != null)
					{
						// The exact base relationship type is expected in short form. A long-form
						// one is reported but still accepted, so the file loads either way.
						if (relInst.GetType() == shortFormInfo)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ExternalComponentHasPorts));
						}
						// Only the source role is set here. The relationship serializer's Read
						// fills in the target port from the element's contents.
						DomainRoleInfo.SetRolePlayer(relInst, ExternalComponentHasPorts.ExternalComponentDomainRoleId, element);
						DomainClassXmlSerializer relInstancSerializer = serializationContext.Directory.GetSerializer(relInst.GetDomainClass().Id);
						relInstancSerializer.Read(serializationContext, relInst, reader);
					}
					else
					{
						// An element that is neither a port nor a relationship is skipped
						// silently, with no message, unlike unknown elements at the component
						// level.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		#endregion
		#region TryCreateInstance

		/// <summary>
		/// Tries to create a ModelElement instance (of a concrete type supported by this serializer) from an Xml element which is 
		/// appropriate for a given serializer.
		/// </summary>
		/// <remarks>Generated serializers do not support creation of references or instances with Id's, so in common scenarios 
		/// subclasses of <see cref="DomainXmlSerializer"/> will override this method and return null.</remarks>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Active XmlReader positioned at the start of a model element. May not be null.</param>
		/// <param name="partition">The Partition to create a ModelElement within</param>
		/// <returns>A new ModelElement instance of a class supported by this serializer, or null if a 
		/// ModelElement instance could not be created from the input stream.</returns>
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlElementName = reader.LocalName;
				// A match on this serializer's own tag creates the element directly. Any other tag
				// is routed to a derived class's serializer.
				if (string.Compare(xmlElementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check to see if the Element name is mapped to one of the derived classes If so
					// find the correct serializer and let it take responsibility
					if (derivedClasses == null)
					{
						// Building the table needs the partition's DomainDataDirectory, so it
						// cannot be done in the constructor.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClassInfo = null;
					// An unknown tag leaves instance null. That null is how callers such as the
					// ports loop learn that the element belongs to a different serializer.
					if (derivedClasses.TryGetValue(xmlElementName, out domainClassInfo) && domainClassInfo != null)
					{
						// Every descendant registered in the table is expected to have an
						// ExternalComponentSerializerBase-derived serializer. The result of the
						// cast is used without a null check.
						var derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ExternalComponentSerializerBase;
						instance = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Create a new ModelElement instance from an Xml element.
		/// </summary>
		/// <remarks>Generated serializers do not support creation of references or instances with Id's, so in common scenarios 
		/// subclasses of <see cref="DomainXmlSerializer"/> will override this method and return null.</remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader positioned at the beginning of the Xml element corresponding to the 
		/// instance to load, or at the beginning of the Xml element corresponding to the moniker used to reference the instance to load.</param>
		/// <param name="partition">The Partition to create a ModelElement within.</param>
		/// <returns>A new ModelElement instance, or null if the element could not be created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The Id attribute gives the element a stable identity, so that monikers written
			// elsewhere in the file resolve back to it.
			string qualifiedName = reader.GetAttribute("Id");
			try
			{
				Guid elementID;
				if (string.IsNullOrEmpty(qualifiedName))
				{
					// With no Id, a fresh Guid keeps the load going, but any moniker that pointed
					// at the old element will then find no match.
					elementID = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementID); // No id specified, generate one and report missing Id
				}
				else
				{
					// A malformed Id such as "abc" throws FormatException. That is caught below,
					// reported as an invalid value, and the method returns null.
					elementID = new Guid(qualifiedName);
				}
				// The Id is assigned at construction through PropertyAssignment, because an
				// element's Id cannot be changed once it has been created.
				return new ExternalComponent(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementID));
			}
			catch (ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifiedName);
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifiedName);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifiedName);
			}
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Starts from the ExternalComponentBase class, not ExternalComponent, so sibling
			// subclasses of that base are also reachable through this serializer.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			var domainClass = domainDataDirectory.GetDomainClass(ExternalComponentBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (var descendantDomainClass in descendants)
				{
					Type implementationClass = descendantDomainClass.ImplementationClass;
					// Abstract classes are left out because CreateInstance cannot instantiate
					// them. The moniker table keeps them, since it only resolves references.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendantDomainClass.Id);
						if (descendantSerializer != null)
						{
							string xmlElementName = descendantSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlElementName))
							{
								// Dictionary.Add throws if two descendants share a tag name, so
								// XmlTagName must be unique across the hierarchy.
								derivedClasses.Add(xmlElementName, descendantDomainClass);
							}
						}
					}
				}
			}
		}

		#endregion

		#region TryCreateMonikerInstance

		/// <summary>
		/// Tries to create a Moniker instance (of a concrete type supported by this serializer) from an Xml element which is 
		/// appropriate for a given serializer.
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Active XmlReader positioned at the start of a model element. May not be null.</param>
		/// <param name="sourceRolePlayer">The element playing the source role of the relationship
		/// being considered. Only used for relationships, should be null for model elements.</param>
		/// <param name="relDomainClassId">The relationship that the moniker was instantiated for.
		/// Only used for relationships, should be empty for model elements.</param>
		/// <param name="partition">The Partition to create a Moniker within.</param>
		/// <returns>A new Moniker instance, or null if the element could not be created.</returns>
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
			// sourceRolePlayer is required to be non-null here, even though the parameter text
			// says it should be null for model elements.
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// see if this Xml Element maps to one of the derived classes
				string xmlElementName = reader.LocalName;
				if (string.Compare(xmlElementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClassInfo = null;
					if (derivedClassMonikers.TryGetValue(xmlElementName, out domainClassInfo) && domainClassInfo != null)
					{
						var derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as ExternalComponentSerializerBase;
						monikerInstance = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}

		/// <summary>
		/// Create a new Moniker instance from an Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Active XmlReader positioned at the beginning of a moniker Xml element.</param>
		/// <param name="sourceRolePlayer">The element playing the source role of the relationship
		/// being considered. Only used for relationships, should be null for model elements.</param>
		/// <param name="relDomainClassId">The relationship that the moniker was instantiated for.
		/// Only used for relationships, should be empty for model elements.</param>
		/// <param name="partition">The Partition to create a Moniker within.</param>
		/// <returns>A new Moniker instance, or null if the element could not be created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerAttributeValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// Unescaping is done before the empty check, so a missing attribute and an empty one
			// are reported in the same way, as a missing moniker.
			if (string.IsNullOrEmpty(monikerAttributeValue))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid monikerKeyGuid = new Guid(monikerAttributeValue);
				// Normalises the key to the "D" form, for example 8-4-4-4-12 lowercase hex with
				// hyphens. A key written in braces or uppercase then matches the Id written by
				// CalculateQualifiedName.
				monikerAttributeValue = monikerKeyGuid.ToString("D", CultureInfo.CurrentCulture);
				// The key's domain class is ExternalComponentBase, so monikers for any subclass
				// resolve against the shared base class.
				Moniker instance = new Moniker(new MonikerKey(monikerAttributeValue, relDomainClassId, ExternalComponentBase.DomainClassId, partition.Store), partition.Store);
				// Location, line and column are stored so that a moniker that cannot be resolved
				// can be reported at its place in the file.
				instance.Location = serializationContext.Location;
				var lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					instance.Line = lineInfo.LineNumber;
					instance.Column = lineInfo.LinePosition;
				}
				return instance;
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			var domainClass = domainDataDirectory.GetDomainClass(ExternalComponentBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (var descendantDomainClass in descendants)
				{
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendantDomainClass.Id);
						if (descendantSerializer != null)
						{
							string xmlElementName = descendantSerializer.MonikerTagName;
							if (!string.IsNullOrEmpty(xmlElementName))
							{
								derivedClassMonikers.Add(xmlElementName, descendantDomainClass);
							}
						}
					}
				}
			}
		}

		#endregion

		#region WriteMoniker

		/// <summary>
		/// Write out a moniker targeting an instance of the type supported by this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to write a moniker for.</param>
		/// <param name="writer">XmlWriter</param>
		/// <param name="sourceRolePlayer">The element playing the source role of the relationship
		/// being considered. Only used for relationships, should be null for model elements.</param>
		/// <param name="relSerializer">The serializer for the relationship that the
		/// moniker targets. Only used for relationships, should be null for model elements.</param>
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
			// The moniker body is only the element's Guid, in the same "D" form that
			// CreateMonikerInstance normalises to when it reads.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		#endregion
		#region Write

		/// <summary>
		/// Recursive method for serialization of a model element to a writer. ModelElement subclasses may choose to override
		/// this recursive serialization step as necessary and are responsible for handling the serialization of DomainProperties and 
		/// child elements. Additional elements may always directly delegate themselves to a Serialization strategy.
		/// </summary>
		/// 
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">ModelElement to write out. May not be null.</param>
		/// <param name="writer">XmlWriter. May not be null.</param>
		/// <param name="rootElementSettings">Additional information pertaining to the serialization. Null for all elements except root elements.</param>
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
			// A namespace is written only for root elements that have a non-empty schema
			// namespace. Nested elements inherit it from their parent.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// ToString(4) writes all four version parts, for example 1.0.0.0.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The Id is always written, so that monikers elsewhere in the file can refer to this
			// element.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once writing has failed, but the end tag is still written
			// so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the model element's properties. Override
		/// this method to serialize any custom serialized DomainProperties that cannot be done 
		/// through the default pattern.
		/// </summary>
		/// 
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">ModelElement to write out. May not be null.</param>
		/// <param name="writer">XmlWriter. May not be null.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			ExternalComponent instance = element as ExternalComponent;
			Debug.Assert(instance != null);
			if (!serializationContext.Result.Failed)
			{
				Guid value = instance.ModelMoniker;
				// modelMoniker is always written, even when it holds an empty Guid.
				string xmlAttrValue = SerializationUtilities.GetString<Guid>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("modelMoniker", xmlAttrValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = instance.Location;
				// A null or empty Location or Version is left out entirely. When read back, it
				// therefore leaves the property at its default value.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
				{
					writer.WriteAttributeString("location", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = instance.Version;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
				{
					writer.WriteAttributeString("version", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// NOTE: We only write down optional properties if their value is not the default (or we are 
				// asked to write it unconditionally)
				bool value = instance.IsSubComponent;
				string xmlAttrValue = SerializationUtilities.GetString<bool>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					// With default settings, isSubComponent="false" is omitted, so reading the
					// file back relies on false being the property's default.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(xmlAttrValue, "false") != 0)
					{
						writer.WriteAttributeString("isSubComponent", xmlAttrValue);
					}
				}
			}
		}

		/// <summary>
		/// Method for serializing child elements to a writer. 
		/// </summary>
		/// 
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">ModelElement to write out. May not be null.</param>
		/// <param name="writer">XmlWriter. May not be null.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			ExternalComponent instance = element as ExternalComponent;
			Debug.Assert(instance != null);

			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instance, writer);
			}
		}

		private static void WriteChildElements(SerializationContext serializationContext, ExternalComponent element, XmlWriter writer)
		{
			ReadOnlyCollection<ExternalComponentHasPorts> links = ExternalComponentHasPorts.GetLinksToPorts(element);
			// A component with no ports writes no ports container at all, which the reader
			// accepts.
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				writer.WriteStartElement("ports");
				Type shortFormInfo = typeof(ExternalComponentHasPorts);
				foreach (var link in links)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Derived relationship types are written in long form so that their own data
					// is kept. The exact base type is written in short form as just the port
					// element.
					if (link.GetType() != shortFormInfo)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						var relElem = link.Port;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relElem.GetDomainClass().Id);
						serializer.Write(serializationContext, relElem, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		#endregion

		#region Qualified names

		/// <summary>
		/// Calculate the fully qualified name of the ModelElement.
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">ModelElement to calculate the qualified for.</param>
		/// <returns>The qualified name.</returns>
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
			ExternalComponent instance = element as ExternalComponent;
			// Qualified names are the bare Guid with no qualifier prefix, which is why
			// GetMonikerQualifier returns an empty string.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// The qualifier is the chunk of text preceding the final '/' in the qualified name. 
		/// We had a case where we wanted to find monikers for a merged codegen model. 
		/// When we retargeted the moniker, we didn't know how to map referencees from a 
		/// qualified output model to a qualified model that was being merged, because codegen 
		/// models are routinely persisted only partially-qualified (e.g. an Entity class may 
		/// be qualified so we know what ERModel it belongs to, but the ERModel itself is a root
		/// and hence does not need to be qualified. Thus in that scenario, an Entity moniker
		/// within an ERModel moniker had to be re-usable.
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">ModelElement to get the moniker qualifier for.</param>
		/// <returns>The moniker qualifier.</returns>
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
			// Elements are identified by Guid alone, so there is no qualifier text for a moniker
			// to carry.
			return string.Empty;
		}
		#endregion
		#endregion
	}
	#endregion

	/// <summary>
	/// Internalization of Code elements. Thin veneer that supports fixed up model elements. 
	/// Delegates to the default serializers to serialize child elements.
	/// </summary>
	public partial class ExternalComponentSerializer : ExternalComponentSerializerBase
	{

	}
}
