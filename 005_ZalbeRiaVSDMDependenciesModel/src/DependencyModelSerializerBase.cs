/*
 * Converts a DependencyModel to and from XML through the Visual Studio modeling SDK serializer
 * directory. On load, ReadRootElement checks the dslVersion attribute and may wrap the reader in a
 * schema-validating reader. It then calls Read, which copies attributes into properties and walks
 * the child sections: components, externalComponents and installers hold embedded elements, while
 * publicationRoot holds a reference written as a moniker. Writing mirrors this. WriteRootElement
 * fixes the namespace and version, and Write emits the start tag, Id, attributes and the same
 * sections. Nearly every step first checks serializationContext.Result.Failed, so one failure
 * stops further work. Each instance also keeps two lazily built tag-to-class lookup tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Abstract base for the DependencyModel serializer. Subclasses can change attribute and child
	/// handling by overriding the virtual hooks ReadPropertiesFromAttributes, ReadElements,
	/// WritePropertiesAsAttributes, WriteElements and CheckVersion, while the public entry points
	/// keep their argument checks and reader positioning.
	/// </summary>
	public abstract class DependencyModelSerializerBase : DomainClassXmlSerializer
	{
		/// <summary>
		/// Maps an XML tag name to a concrete descendant of DependencyModelBase. It stays null
		/// until TryCreateInstance first meets a tag other than XmlTagName, and is then built once
		/// and reused for the life of this serializer instance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same kind of table as derivedClasses, but keyed by each descendant serializer's
		/// MonikerTagName; it is built lazily by TryCreateMonikerInstance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		protected DependencyModelSerializerBase()
		{
		}
		/// <summary>
		/// Element name for the full, embedded form. TryCreateInstance compares incoming tags
		/// against it with a current-culture, case-sensitive comparison, and Write emits it as the
		/// start tag.
		/// </summary>
		public override string XmlTagName
		{
		    [global::System.Diagnostics.DebuggerStepThrough]
			get { return "dependencyModel";}
		}
		/// <summary>
		/// Element name used when a DependencyModel is referenced rather than embedded;
		/// WriteMoniker writes it and TryCreateMonikerInstance recognises it.
		/// </summary>
		public override string MonikerTagName
		{
		    [global::System.Diagnostics.DebuggerStepThrough]
			get { return "dependencyModelMoniker";}
		}
		/// <summary>
		/// Attribute inside the moniker element that carries the reference value, which is the
		/// model's GUID as produced by CalculateQualifiedName.
		/// </summary>
		public override string MonikerAttributeName
		{
		    [global::System.Diagnostics.DebuggerStepThrough]
			get { return "Id";}
		}
		/// <summary>
		/// Expects the reader on this model's start element. Attributes are read first, because
		/// GetAttribute works only while the reader sits on that start tag. The children are then
		/// consumed, and the final Skip leaves the reader after the whole element so the caller
		/// continues with the next sibling.
		/// </summary>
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
					// Moves off the start tag into the content; an empty element such as
					// <dependencyModel/> has no children, so this step is guarded.
					SerializationUtilities.SkipToFirstChild(reader);
					// Each pass lets ReadElements consume every child it recognises. The loop ends
					// when the reader reaches a non-element node, normally the closing tag.
					while (!serializationContext.Result.Failed)
					{
						if (reader.EOF || reader.NodeType != XmlNodeType.Element)
						{
							break;
						}
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed)
						{
							// ReadChildElements returns without moving when it sees an unknown
							// tag. Reporting and skipping that element here is what lets the loop
							// progress; without the Skip the same element would be seen again on
							// every pass.
							if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
							{
								// If the node was not handled previously then this is an unknown element!
								VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
								SerializationUtilities.Skip(reader);
							}
						}
					}
				}
			}
			// Runs even after a failure, so the reader is still moved past this element.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Every attribute is optional. An absent attribute leaves the property as it is. A value
		/// that cannot be converted is reported through IgnoredPropertyValue, and the property
		/// keeps its current value while the remaining attributes are still read. Each block is
		/// separately guarded by Result.Failed, so a failure stops the rest.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			DependencyModel currentDependencyModel = (element as DependencyModel);
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("name");
				if (valueAsString != null)
				{
					string value;
					// The raw attribute text is unescaped before conversion; for string properties
					// the conversion step only passes the text through TryGetValue<string>.
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.Name = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("version");
				if (valueAsString != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.Version = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(string), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("description");
				if (valueAsString != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.Description = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("repositoryPath");
				if (valueAsString != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.RepositoryPath = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "repositoryPath", typeof(string), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("docUrl");
				if (valueAsString != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.DocUrl = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "docUrl", typeof(string), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Converted to the ComponentKind enum. Text that does not match the enum is
				// reported and ignored, and Kind keeps its previous value.
				string valueAsString = reader.GetAttribute("kind");
				if (valueAsString != null)
				{
					ComponentKind value;
					if (SerializationUtilities.TryGetValue<ComponentKind>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.Kind = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "kind", typeof(ComponentKind), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("visibility");
				if (valueAsString != null)
				{
					Visibility value;
					if (SerializationUtilities.TryGetValue<Visibility>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.Visibility = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "visibility", typeof(Visibility), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Parsed as an int. For example, modelVersion="3" sets ModelVersion to 3, while
				// modelVersion="abc" fails to convert, is reported, and leaves ModelVersion
				// unchanged.
				string valueAsString = reader.GetAttribute("modelVersion");
				if (valueAsString != null)
				{
					int value;
					if (SerializationUtilities.TryGetValue<int>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.ModelVersion = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "modelVersion", typeof(int), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("template");
				if (valueAsString != null)
				{
					bool value;
					if (SerializationUtilities.TryGetValue<bool>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						// Unlike the other attributes, Template is set through the
						// DomainPropertyInfo looked up by TemplateDomainPropertyId and its
						// SetValue, rather than through a CLR property setter.
						DomainPropertyInfo property = currentDependencyModel.Partition.DomainDataDirectory.GetDomainProperty(DependencyModelBase.TemplateDomainPropertyId);
						property.SetValue(currentDependencyModel, value);
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "template", typeof(bool), valueAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueAsString = reader.GetAttribute("defaultNamespace");
				if (valueAsString != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out value))
					{
						currentDependencyModel.DefaultNamespace = value;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "defaultNamespace", typeof(string), valueAsString);
					}
				}
			}
		}

		/// <summary>
		/// Hook for child content. By default it hands over to ReadChildElements only when the
		/// reader is on an element, so a subclass override can consume its own tags before or
		/// instead of these.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			DependencyModel currentDependencyModel = (element as DependencyModel);
			// If the node was not handled previously then this is a local element!
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, currentDependencyModel, reader);
			}
		}
		/// <summary>
		/// Dispatches on the current tag name. Each known wrapper is either skipped when empty or
		/// entered, its children read, and the wrapper then skipped past. Wrappers may appear in
		/// any order and may repeat, and each occurrence is processed. An unknown tag makes the
		/// method return with the reader still on it, so Read can report it.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, DependencyModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed)
			{
				if (reader.EOF || reader.NodeType != XmlNodeType.Element)
					break;
				switch (reader.LocalName)
				{
					case "components":
						// An empty wrapper such as <components/> has no children to enter, so it
						// is skipped as one node.
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							// Returns with the reader on the first non-element node inside the
							// wrapper, normally its end tag; the next Skip moves past that end
							// tag.
							ReadDependencyModelHasInternalElementsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "externalComponents":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDependencyModelHasExternalElementsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "installers":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDependencyModelHasInstallerInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "publicationRoot":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDependencyModelHasPublicationRootInstance(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					default:
						return;
				}
			}
		}
		/// <summary>
		/// Reads the children of components. It first tries the short form, where the child tag
		/// names an InternalElement class. Otherwise it tries the long form, where the tag names
		/// the DependencyModelHasInternalElements relationship itself. A child matching neither
		/// form is skipped without a message.
		/// </summary>
		private static void ReadDependencyModelHasInternalElementsInstances(SerializationContext serializationContext, DependencyModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed)
			{
				if (reader.EOF || reader.NodeType != XmlNodeType.Element)
					break;
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(InternalElement.DomainClassId);
				InternalElement createdElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as InternalElement;
				if (createdElement != null)
				{
					// The new element joins the InternalElements collection before its content is
					// read, so the nested Read already sees it embedded in this model.
					element.InternalElements.Add(createdElement);
					// The serializer is looked up by the created element's actual domain class, so
					// a subclass's serializer reads its own extra attributes and children.
					DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(createdElement.GetDomainClass().Id);
					subTypeSerializer.Read(serializationContext, createdElement, reader);
				}
				else
				{
					Type expectedType = typeof(DependencyModelHasInternalElements);
					DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(DependencyModelHasInternalElements.DomainClassId) as DomainRelationshipXmlSerializer;
					DependencyModelHasInternalElements createdLink = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DependencyModelHasInternalElements;
					if (createdLink != null)
					{
						// A long-form entry whose link is exactly the base relationship type could
						// have been written in short form. A message is reported, but the link is
						// still read.
						if (createdLink.GetType() == expectedType)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DependencyModelHasInternalElements));
						}
						// The nested link XML does not name its parent, so the DependencyModel
						// role is set to this model before the link's own serializer reads the
						// other end.
						DomainRoleInfo.SetRolePlayer(createdLink, DependencyModelHasInternalElements.DependencyModelDomainRoleId, element);
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(createdLink.GetDomainClass().Id);
						subTypeSerializer.Read(serializationContext, createdLink, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Same short-form then long-form pattern as the components reader, applied to
		/// externalComponents with ExternalElement and DependencyModelHasExternalElements.
		/// </summary>
		private static void ReadDependencyModelHasExternalElementsInstances(SerializationContext serializationContext, DependencyModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed)
			{
				if (reader.EOF || reader.NodeType != XmlNodeType.Element)
					break;
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ExternalElement.DomainClassId);
				ExternalElement createdElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExternalElement;
				if (createdElement != null)
				{
					element.ExternalElements.Add(createdElement);
					DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(createdElement.GetDomainClass().Id);
					subTypeSerializer.Read(serializationContext, createdElement, reader);
				}
				else
				{
					Type expectedType = typeof(DependencyModelHasExternalElements);
					DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(DependencyModelHasExternalElements.DomainClassId) as DomainRelationshipXmlSerializer;
					DependencyModelHasExternalElements createdLink = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DependencyModelHasExternalElements;
					if (createdLink != null)
					{
						if (createdLink.GetType() == expectedType)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DependencyModelHasExternalElements));
						}
						DomainRoleInfo.SetRolePlayer(createdLink, DependencyModelHasExternalElements.DependencyModelDomainRoleId, element);
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(createdLink.GetDomainClass().Id);
						subTypeSerializer.Read(serializationContext, createdLink, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Same short-form then long-form pattern, applied to installers with Installer and
		/// DependencyModelHasInstaller.
		/// </summary>
		private static void ReadDependencyModelHasInstallerInstances(SerializationContext serializationContext, DependencyModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed)
			{
				if (reader.EOF || reader.NodeType != XmlNodeType.Element)
					break;
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Installer.DomainClassId);
				Installer createdElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Installer;
				if (createdElement != null)
				{
					element.Installers.Add(createdElement);
					DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(createdElement.GetDomainClass().Id);
					subTypeSerializer.Read(serializationContext, createdElement, reader);
				}
				else
				{
					Type expectedType = typeof(DependencyModelHasInstaller);
					DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(DependencyModelHasInstaller.DomainClassId) as DomainRelationshipXmlSerializer;
					DependencyModelHasInstaller createdLink = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DependencyModelHasInstaller;
					if (createdLink != null)
					{
						if (createdLink.GetType() == expectedType)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DependencyModelHasInstaller));
						}
						DomainRoleInfo.SetRolePlayer(createdLink, DependencyModelHasInstaller.DependencyModelDomainRoleId, element);
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(createdLink.GetDomainClass().Id);
						subTypeSerializer.Read(serializationContext, createdLink, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads the 0..1 publicationRoot reference. The target InternalElement is written as a
		/// moniker rather than embedded, so a link is built whose InternalElement role is given by
		/// that moniker.
		/// </summary>
		private static void ReadDependencyModelHasPublicationRootInstance(SerializationContext serializationContext, DependencyModel element, XmlReader reader)
		{
			// If the model already has a publication root link, the content is skipped rather than
			// creating a second link.
			if (DomainRoleInfo.GetElementLinks<DependencyModelHasPublicationRoot>(element, DependencyModelHasPublicationRoot.DependencyModelDomainRoleId).Count > 0)
			{
				// The relationship allows 0..1 relationship AND the "other" element of the relationship is an Ancestor, not a Descendent.
				// This means there can be only one child in the XML AND the "other" element will be an ancestor of "this" element!
				// NOTE: It's not valid to respond to this by creating the "other" element since this could cause an infinite recursion.
				SerializationUtilities.Skip(reader);
				return;
			}
			while (!serializationContext.Result.Failed)
			{
				if (reader.EOF || reader.NodeType != XmlNodeType.Element)
					break;
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(InternalElement.DomainClassId);
				// The InternalElement serializer decides whether the current tag is one of its
				// moniker tags; a null result means the tag is not a moniker and the long form is
				// tried next.
				Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, DependencyModelHasPublicationRoot.DomainClassId, element.Partition);
				if (moniker != null)
				{
					// The constructor's role assignments attach the link to the model; the object
					// is not kept in a variable because creating it in the partition is enough.
					new DependencyModelHasPublicationRoot(element.Partition, new RoleAssignment[] {
						new RoleAssignment(DependencyModelHasPublicationRoot.DependencyModelDomainRoleId, element),
						new RoleAssignment(DependencyModelHasPublicationRoot.InternalElementDomainRoleId, moniker),
					});
					SerializationUtilities.Skip(reader);
					// Only the first reference is taken, matching the 0..1 multiplicity. Any later
					// children are left for the caller's Skip of the wrapper.
					break;
				}
				else
				{
					Type expectedType = typeof(DependencyModelHasPublicationRoot);
					DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(DependencyModelHasPublicationRoot.DomainClassId) as DomainRelationshipXmlSerializer;
					DependencyModelHasPublicationRoot createdLink = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DependencyModelHasPublicationRoot;
					if (createdLink != null)
					{
						if (createdLink.GetType() == expectedType)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DependencyModelHasPublicationRoot));
						}
						DomainRoleInfo.SetRolePlayer(createdLink, DependencyModelHasPublicationRoot.DependencyModelDomainRoleId, element);
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(createdLink.GetDomainClass().Id);
						subTypeSerializer.Read(serializationContext, createdLink, reader);
						// Also stops after one full-form link, for the same 0..1 reason.
						break;
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Returns a new element only when the current tag is this class's tag or a registered
		/// descendant's tag; otherwise it returns null so callers can try another form. For
		/// example, in the components reader a null here sends the tag on to the relationship
		/// serializer.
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
			ModelElement element = null;
			// If the XML processing was successful so far!
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Uses the current culture with case sensitivity, matching the comparer given to
				// the lookup table at construction.
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Only create the derivedClasses lookup table once per instance of the DependencyModelSerializerBase!
					if (derivedClasses == null)
					{
						// Built on first need only, from the domain data directory of the
						// partition being loaded.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Initialize the derivedClass of the strong typed DependencyModelBase
					DomainClassInfo derivedClass = null;
					// Find the DomainClassInfo of the DependencyModelBase subclass based on the element name in the serialized XML!
					if (derivedClasses.TryGetValue(localName, out derivedClass) && (derivedClass != null))
					{
						// The descendant's own CreateInstance builds the element, so its concrete
						// class is the one created.
						DependencyModelSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependencyModelSerializerBase;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Uses the Id attribute as the new element's GUID. A missing or empty Id gets a fresh GUID
		/// and a MissingId message, and the element is still created. An Id that does not parse is
		/// reported through InvalidPropertyValue, and null is returned; for example, Id="abc"
		/// raises FormatException and returns null.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// If the XML element has an Id attribute, then it is used as the element's GUID.
			string valueAsString = reader.GetAttribute("Id");
			try
			{
				Guid value;
				// However if it doesn't exist then a new GUID is created!
				if (String.IsNullOrEmpty(valueAsString))
				{
					value = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, value);
				}
				else
				{
					value = new Guid(valueAsString);
				}
				// The Id is given at construction through ElementFactory.IdPropertyAssignment, so
				// the element takes the GUID from the file, and moniker references written in the
				// same "D" form can match it.
				return new DependencyModel(partition, new PropertyAssignment[]{new PropertyAssignment(ElementFactory.IdPropertyAssignment, value)});
			}
			catch (ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), valueAsString);
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), valueAsString);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), valueAsString);
			}
			return null;
		}
		/// <summary>
		/// Scans all descendants of DependencyModelBase and maps each concrete one's XmlTagName to
		/// its DomainClassInfo. Descendants without a serializer or with an empty tag are left out.
		/// Dictionary.Add throws when two descendants report the same tag name.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Note: The XmlTagName is not part of the DomainClassInfo so use a direct lookup table to speed up searching!
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DependencyModelBase.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedclasses = domainClass.AllDescendants;
			if (derivedclasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedclasses)
				{
					// Skip over abstract subclasses!
					Type type = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags never lead to
					// CreateInstance.
					if (type.IsAbstract)
						continue;
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string localName = derivedSerializer.XmlTagName;
						if (!String.IsNullOrEmpty(localName))
						{
							derivedClasses.Add(localName, derivedClass);
						}
					}
				}
			}
		}
		/// <summary>
		/// Reference-side counterpart of TryCreateInstance. An exact MonikerTagName match builds
		/// the moniker here, a descendant's moniker tag is handed to that descendant's serializer,
		/// and any other tag returns null.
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
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Only create the derivedClassMonikers lookup table once per instance of the DependencyModelSerializerBase!
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Initialize the derivedClass of the strong typed DependencyModelBase
					DomainClassInfo derivedClass = null;
					// Find the DomainClassInfo of the DependencyModelBase subclass based on the element name in the serialized XML!
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && (derivedClass != null))
					{
						DependencyModelSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DependencyModelSerializerBase;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Builds a moniker keyed on the referenced model's GUID. The Id must be present and must
		/// parse as a GUID. It is then rewritten in "D" form, so "{...}" with braces becomes the
		/// plain hyphenated lowercase text that CalculateQualifiedName produces, and both sides of
		/// the reference compare equal.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string valueAsString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// A missing or empty attribute is reported through MissingMoniker and no moniker is
			// produced.
			if (String.IsNullOrEmpty(valueAsString))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				Guid value = new Guid(valueAsString);
				// NOTE: From the previous test, "valueAsString" is NOT NULL and contained a non-zero length string which was a valid GUID!
				valueAsString = value.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the GUID text, the relationship's domain class and
				// DependencyModelBase as the target class, all within this store.
				Moniker moniker = new Moniker(new MonikerKey(valueAsString, relDomainClassId, DependencyModelBase.DomainClassId, partition.Store), partition.Store);
				// Records where the reference came from in the source document.
				moniker.Location = serializationContext.Location;
				// Line and column are filled only when the reader supports IXmlLineInfo; otherwise
				// they are left unset.
				System.Xml.IXmlLineInfo xmlLineInfo = reader as System.Xml.IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), valueAsString);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), valueAsString);
			}
			return null;
		}
		/// <summary>
		/// Same construction as the element table, but keyed by MonikerTagName. Unlike that table,
		/// abstract descendants are not filtered out here.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Note: The MonikerTagName is not part of the DomainClassInfo so use a direct lookup table to speed up searching!
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DependencyModelBase.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedclasses = domainClass.AllDescendants;
			if (derivedclasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedclasses)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string localName = derivedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(localName))
						{
							derivedClassMonikers.Add(localName, derivedClass);
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes a reference as &lt;dependencyModelMoniker Id="guid"/&gt;. The GUID text comes
		/// from CalculateQualifiedName. sourceRolePlayer and relSerializer are only checked for
		/// null.
		/// </summary>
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
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the full element. The start tag carries the target namespace only when
		/// rootElementSettings supplies a non-empty one. dslVersion is written only when a version
		/// is supplied, and ToString(4) requires all four version components to be defined.
		/// </summary>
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
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Id is written ahead of every property attribute in "D" form; CreateInstance reads it
			// back as the element's GUID.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				// Children are skipped after a failure in the attributes, but the end tag is still
				// written so the open element is closed.
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			DependencyModel currentModel = (element as DependencyModel);
			if (!serializationContext.Result.Failed)
			{
				string attr = currentModel.Name;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attr))
				{
					writer.WriteAttributeString("name", attr);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attr = currentModel.Version;
				if (!serializationContext.Result.Failed && attr != null)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(attr, "1.0.0.0") != 0)
					writer.WriteAttributeString("version", attr);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attr = currentModel.Description;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attr))
				{
					writer.WriteAttributeString("description", attr);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attr = currentModel.RepositoryPath;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attr))
				{
					writer.WriteAttributeString("repositoryPath", attr);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attr = currentModel.DocUrl;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attr))
				{
					writer.WriteAttributeString("docUrl", attr);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				ComponentKind value = currentModel.Kind;
				// GetString<ComponentKind> turns the enum into text; a conversion failure is
				// recorded in the context and stops the write of this attribute.
				string valueAsString = SerializationUtilities.GetString<ComponentKind>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("kind", valueAsString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				Visibility value = currentModel.Visibility;
				string valueAsString = SerializationUtilities.GetString<Visibility>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueAsString, "Public") != 0)
					writer.WriteAttributeString("visibility", valueAsString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				int value = currentModel.ModelVersion;
				string valueAsString = SerializationUtilities.GetString<int>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					// For example, a ModelVersion of -1 gives "-1" and is omitted, while 5 writes
					// modelVersion="5".
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueAsString, "-1") != 0)
					writer.WriteAttributeString("modelVersion", valueAsString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool value = currentModel.Template;
				string valueAsString = SerializationUtilities.GetString<bool>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("template", valueAsString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attr = currentModel.DefaultNamespace;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(attr))
				{
					writer.WriteAttributeString("defaultNamespace", attr);
				}
			}
		}

		/// <summary>
		/// Hook for child content; by default it delegates to WriteChildElements unless a failure
		/// has already occurred.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			DependencyModel currentDependencyModel = (element as DependencyModel);
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, currentDependencyModel, writer);
			}
		}
		/// <summary>
		/// Emits the sections in a fixed order: components, externalComponents, installers, then
		/// publicationRoot. A wrapper appears only when it has at least one link. A link of exactly
		/// the base relationship type is written in short form as the embedded element itself. A
		/// link of a derived relationship type is written in full by its own serializer, which the
		/// readers accept through their relationship branch.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, DependencyModel element, XmlWriter writer)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<DependencyModelHasInternalElements> internalElementslinks = DependencyModelHasInternalElements.GetLinksToInternalElements(element);
			if (!serializationContext.Result.Failed && internalElementslinks.Count > 0)
			{
				writer.WriteStartElement("components");
				Type expectedType = typeof(DependencyModelHasInternalElements);
				foreach (DependencyModelHasInternalElements linkElement in internalElementslinks)
				{
					// Stops at the first failure but still closes the wrapper after the loop, so
					// the output keeps a matching end tag.
					if (serializationContext.Result.Failed)
						break;
					if (linkElement.GetType() != expectedType)
					{
						// If the link is NOT exactly DependencyModelHasInternalElements then it is written in full by its own serializer.
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(linkElement.GetDomainClass().Id);
						subTypeSerializer.Write(serializationContext, linkElement, writer);
					}
					else
					{
						ModelElement linkedElement = linkElement.InternalElement;
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
						subTypeSerializer.Write(serializationContext, linkedElement, writer);
					}
				}
				writer.WriteEndElement();
			}
			System.Collections.ObjectModel.ReadOnlyCollection<DependencyModelHasExternalElements> externalElementslinks = DependencyModelHasExternalElements.GetLinksToExternalElements(element);
			if (!serializationContext.Result.Failed && externalElementslinks.Count > 0)
			{
				writer.WriteStartElement("externalComponents");
				Type expectedType = typeof(DependencyModelHasExternalElements);
				foreach (DependencyModelHasExternalElements linkElement in externalElementslinks)
				{
					if (serializationContext.Result.Failed)
						break;
					if (linkElement.GetType() != expectedType)
					{
						// If the link is NOT exactly DependencyModelHasExternalElements then it is written in full by its own serializer.
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(linkElement.GetDomainClass().Id);
						subTypeSerializer.Write(serializationContext, linkElement, writer);
					}
					else
					{
						ModelElement linkedElement = linkElement.ExternalElement;
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
						subTypeSerializer.Write(serializationContext, linkedElement, writer);
					}
				}
				writer.WriteEndElement();
			}
			System.Collections.ObjectModel.ReadOnlyCollection<DependencyModelHasInstaller> installerslinks = DependencyModelHasInstaller.GetLinksToInstallers(element);
			if (!serializationContext.Result.Failed && installerslinks.Count > 0)
			{
				writer.WriteStartElement("installers");
				Type expectedType = typeof(DependencyModelHasInstaller);
				foreach (DependencyModelHasInstaller linkElement in installerslinks)
				{
					if (serializationContext.Result.Failed)
						break;
					if (linkElement.GetType() != expectedType)
					{
						// If the link is NOT exactly DependencyModelHasInstaller then it is written in full by its own serializer.
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(linkElement.GetDomainClass().Id);
						subTypeSerializer.Write(serializationContext, linkElement, writer);
					}
					else
					{
						ModelElement linkedElement = linkElement.Installer;
						DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
						subTypeSerializer.Write(serializationContext, linkedElement, writer);
					}
				}
				writer.WriteEndElement();
			}
			// The publication root is a single reference, so there is no loop: at most one link is
			// written inside publicationRoot.
			DependencyModelHasPublicationRoot link = DependencyModelHasPublicationRoot.GetLinkToPublicationRoot(element);
			if (!serializationContext.Result.Failed && link != null)
			{
				DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(DependencyModelHasPublicationRoot.DomainClassId) as DomainRelationshipXmlSerializer;
				writer.WriteStartElement("publicationRoot");
				Type expectedType = typeof(DependencyModelHasPublicationRoot);
				if (link.GetType() != expectedType)
				{
					// If the link is NOT exactly DependencyModelHasPublicationRoot then it is written in full by its own serializer.
					DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
					subTypeSerializer.Write(serializationContext, link, writer);
				}
				else
				{
					ModelElement linkedElement = link.InternalElement;
					DomainClassXmlSerializer subTypeSerializer = serializationContext.Directory.GetSerializer(linkedElement.GetDomainClass().Id);
					// Writes the target InternalElement as a moniker rather than embedding it; the
					// publicationRoot reader turns that moniker back into a link.
					subTypeSerializer.WriteMoniker(serializationContext, linkedElement, writer, element, relationshipSerializer);
				}
				writer.WriteEndElement();
			}
		}
		
		/// <summary>
		/// The qualified name is the model's GUID in "D" format. WriteMoniker writes it as the
		/// reference, and CreateMonikerInstance normalises incoming Ids to the same form.
		/// </summary>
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
			// Assumes the element is a DependencyModel, since the GUID is read through that type.
			DependencyModel currentDependencyModel = (element as DependencyModel);
			return currentDependencyModel.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// No qualifier is added, because the GUID alone identifies the model; directory and
		/// element are only checked for null.
		/// </summary>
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
			return String.Empty;
		}
		/// <summary>
		/// Load entry point for a document whose root is a DependencyModel. The version check runs
		/// first, and a failure it records stops the read. With a schema resolver and a namespaced
		/// root, the first schema the resolver returns validates the content. With no resolver, no
		/// namespace, or no schema found, the model is read without validation; the last case is
		/// reported through NoSchema.
		/// </summary>
		public override void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			CheckVersion(serializationContext, reader);
			if (!serializationContext.Result.Failed)
			{
				// Enable schema validation as long as the resolver is not null!
				if (schemaResolver != null)
				{
					string namespaceUri = reader.NamespaceURI;
					if (!String.IsNullOrEmpty(namespaceUri))
					{
						IList<string> values = schemaResolver.ResolveSchema(namespaceUri);
						if (values != null && values.Count > 0)
						{
							// When more than one schema matches, AmbiguousSchema is reported and
							// the first entry is used anyway.
							if (values.Count > 1)
							{
								VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, namespaceUri, values[0]);
							}
							// The schema set shares the reader's NameTable, so names resolved by
							// the schema use the same atomised strings as the reader.
							System.Xml.Schema.XmlSchemaSet xmlSchemaSet = new XmlSchemaSet(reader.NameTable);
							xmlSchemaSet.Add(namespaceUri, values[0]);
							XmlReaderSettings readerSettings = new XmlReaderSettings();
							// ConformanceLevel.Auto lets the validating wrapper start on the
							// current element rather than at a document start.
							readerSettings.ConformanceLevel = System.Xml.ConformanceLevel.Auto;
							readerSettings.ValidationType = System.Xml.ValidationType.Schema;
							readerSettings.Schemas = xmlSchemaSet;
							// The callback object must exist before XmlReader.Create so its
							// handler can be attached to the settings. Its Reader is filled in
							// afterwards because the wrapper exists only once Create returns.
							VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback data = new VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback(serializationContext);
							readerSettings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(data.Handler);
							using (XmlReader subReader = XmlReader.Create(reader, readerSettings))
							{
								data.Reader = subReader;
								// Reading goes through the wrapper so every node is validated.
								// Disposing the wrapper at the end of the using block ends
								// validation.
								Read(serializationContext, element, subReader);
							}
							// Returns so the model is not read a second time by the unvalidated
							// Read below.
							return;
						}
						else
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, namespaceUri);
						}
					}
				}
				Read(serializationContext, element, reader);
			}
		}
		/// <summary>
		/// Verify that the DSL version number is equal to the version number of the DSLDefinition
		/// which is compiled into DSL.
		/// </summary>
		/// <param name="serializationContext"> Serialization Context </param>
		/// <param name="reader"> XML Reader </param>
		protected virtual void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			Version toolVersion = new Version(ModelConstants.ModelVersion);
			string valueAsString = reader.GetAttribute("dslVersion");
			if (valueAsString != null)
			{
				try
				{
					Version serializedVersion = new Version(valueAsString);
					if (serializedVersion != toolVersion)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, toolVersion, serializedVersion);
					}
				}
				catch (ArgumentException)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), valueAsString);
				}
				catch (FormatException)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), valueAsString);
				}
				catch (OverflowException)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), valueAsString);
				}
			}
		}
		/// <summary>
		/// Writes the root element with the fixed schema namespace and the ModelConstants version;
		/// Write then emits that version as the four-part dslVersion attribute.
		/// </summary>
		public override void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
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
			RootElementSettings settings = new RootElementSettings();
			settings.SchemaTargetNamespace = "http://schemas.microsoft.com/dsltools/VisualStudioDependenciesManager";
			settings.Version = new Version(ModelConstants.ModelVersion);
			Write(serializationContext, element, writer, settings);
		}
		
		
		/// <summary>
		/// Carries the serialization context into the schema ValidationEventHandler, so each
		/// validation event becomes a SchemaValidationError message together with the reader for
		/// position information.
		/// </summary>
		private sealed class VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback
		{
			SerializationContext serializationContext;
			private System.Xml.XmlReader reader;
			internal VisualStudioDependenciesManagerSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				this.serializationContext = serializationContext;
			}
			/// <summary>
			/// Set-only; ReadRootElement assigns the validating wrapper just after creating it.
			/// </summary>
			internal System.Xml.XmlReader Reader
			{
			    [global::System.Diagnostics.DebuggerStepThrough]
				set { reader = value; }
			}
			/// <summary>
			/// Runs once per validation event; a null context means there is nowhere to report the
			/// error, so the event is dropped.
			/// </summary>
			internal void Handler(object sender, System.Xml.Schema.ValidationEventArgs e)
			{
				if (serializationContext != null)
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.SchemaValidationError(serializationContext, reader, e.Message);
				}
			}
		}
	}
}
