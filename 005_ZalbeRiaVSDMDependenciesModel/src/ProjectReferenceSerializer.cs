using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// XML serializer for domain relationship ProjectReference.
	/// </summary>
	public class ProjectReferenceSerializer : ReferenceSerializer
	{
		#region Variables for custom serialization

		/// <summary>
		/// Derived classes lookup table.
		/// Maps from Xml Tag Name to DomainClassInfo
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Derived classes lookup table.
		/// Maps from Xml Moniker Name to DomainClassInfo
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion //Variables for custom serialization

		#region Constructor

		/// <summary>
		/// ProjectReferenceSerializer Constructor
		/// </summary>
		/// <returns>ProjectReferenceSerializer instance</returns>
		public ProjectReferenceSerializer()
			: base()
		{
		}
		#endregion // Constructor
 
		#region Required methods
		/// <summary>
		/// ProjectReference XmlName
		/// 
		/// </summary>
		/// <value>ProjectReference XmlName</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "projectReference"; }
		}

		/// <summary>
		/// ProjectReference MonikerTagName
		/// 
		/// </summary>
		/// <value>ProjectReference MonikerTagName</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// ProjectReference MonikerAttributeName
		/// 
		/// </summary>
		/// <value>ProjectReference MonikerAttributeName</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Read a ProjectReference from the given XML reader.
		/// 
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="element">element- ModelElement to read into.</param>
		/// <param name="reader">reader- XmlReader containing at least the element.</param>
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
 
			// Type and property serializers are responsible for
			// acquiring the value from the reader and storing it
			// in the element.
 
			ReadPropertiesFromAttributes(serializationContext, element, reader);
 
			// Children are read only if the attributes parsed without failure. Whatever happens,
			// the final Skip still moves the reader past this element, so the caller's loop keeps
			// moving forward.
			if (!serializationContext.Result.Failed)
			{
				// An empty element cannot contain the target moniker, so it is reported as a
				// dangling relationship rather than read.
				if (!reader.IsEmptyElement)
				{
					// The target role-player moniker must be the first child. Only after it has
					// been read are any remaining child elements read as content.
					SerializationUtilities.SkipToFirstChild(reader);
 
					ReadTargetRolePlayer(serializationContext, element, reader);
					// ReadElements consumes the children it recognises. If the reader still stands
					// on an element afterwards, that element is unexpected: it is reported and
					// skipped, and reading resumes. The loop ends on a non-element node, at EOF,
					// or when the result has failed.
					while (!serializationContext.Result.Failed)
					{
						if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							ReadElements(serializationContext, element, reader);
							if (!serializationContext.Result.Failed)
							{
								if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
								{
									VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
									SerializationUtilities.Skip(reader);
								}
								else
								{
									break;
								}
							}
						}
						else
						{
							break;
						}
					}
				}
				else
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ProjectReference");
				}
			}
 
			// Skip past the end tag of the element
			SerializationUtilities.Skip(reader);
		}
 
		/// <summary>
		/// Read the target role-players from the given XML reader.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="element">element- ModelElement to read into.</param>
		/// <param name="reader">reader- XmlReader positioned at the first child of the relationship element.</param>
		protected override void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
 
			Moniker rolePlayerMoniker = null;
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(VSProjectElementBase.DomainClassId);
			// Child elements that cannot be turned into a role-player moniker are reported and
			// skipped one at a time. The first one that succeeds is consumed and ends the search.
			while (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// The moniker is created through the serializer for the VSProjectElementBase
					// domain class, with the ReferencedBy side as the source role player.
					rolePlayerMoniker = rolePlayerSerializer.TryCreateMonikerInstance(serializationContext, reader, 
								((ProjectReference)(element)).ReferencedBy, ProjectReference.DomainClassId, element.Partition);
 
					if (rolePlayerMoniker != null)
					{
						// Only a moniker is recorded here. It sets the Reference role, whose
						// placeholder was created in CreateInstance.
						DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, ProjectReference.ReferenceDomainRoleId, rolePlayerMoniker);
						SerializationUtilities.Skip(reader);
						break;
					}
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
				else
				{
					break;
				}
			}
 
			// Also reached when there were no child elements or reading failed early. Either way
			// the link is left without a Reference role player.
			if (rolePlayerMoniker == null)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ProjectReference");
			}
		}
 
		/// <summary>
		/// Read properties of the element from XML attributes.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="element">element- ModelElement to read into.</param>
		/// <param name="reader">reader- XmlReader positioned at the attributes.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// This cast assumes the element is a ProjectReference; any other type gives null and
			// the property assignment below throws.
			ProjectReference domainElem = element as ProjectReference;
 
 
			// InternalsVisible property serialization
			if (!serializationContext.Result.Failed)
			{
				string internalsVisibleValue = reader.GetAttribute("internalsVisible");
				// A missing attribute leaves InternalsVisible unchanged. A value that cannot be
				// parsed as bool is reported and ignored rather than failing the read.
				if( internalsVisibleValue != null)
				{
					bool internalsVisibleConverted;
					if (SerializationUtilities.TryGetValue<bool> (SerializationUtilities.UnescapeXmlString(internalsVisibleValue), out internalsVisibleConverted))
					{
						domainElem.InternalsVisible = internalsVisibleConverted;
					}
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "internalsVisible", typeof(bool), internalsVisibleValue);
					}
				}
			}
		}
 
		/// <summary>
		/// Try to create a new ProjectReference instance from the given XML reader.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="reader">reader- XmlReader positioned at the element.</param>
		/// <returns>Returns a ModelElement if the element can be handled. Returns null if the element cannot be handled.</returns>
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
 
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// The ProjectReference is derived from something else - see if the element matches one of the derived parts.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="reader">reader- XmlReader positioned at the element.</param>
		/// <returns>Returns an element link if the element can be handled. Returns null if the element cannot be handled.</returns>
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
 
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Try to create a new ProjectReference instance from the given XML reader.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="reader">reader- XmlReader positioned at the element.</param>
		/// <param name="derivedTypesOnly">Only look for derived domain classes, not this one.</param>
		/// <returns>Returns a ModelElement if the element can be handled. Returns null if the element cannot be handled.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string currentLocalName = reader.LocalName;
					// The exact tag is matched culture-sensitively and case-sensitively. When
					// derivedTypesOnly is set, the element is matched only against the tag names
					// of derived classes, never against this class's own tag.
					if (!derivedTypesOnly && String.Compare(currentLocalName, XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						element = CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// The table is built lazily on first use and cached for the life of this
						// serializer instance. Domain classes added to the directory later are not
						// picked up.
						if (derivedClasses == null)
						{
							ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}
 
						DomainClassInfo derivedDomainClass = null;
						if (derivedClasses.TryGetValue(currentLocalName, out derivedDomainClass))
						{
							if (derivedDomainClass != null)
							{
								// This assumes every serializer registered for a derived class
								// also derives from ProjectReferenceSerializer. Any other
								// serializer type gives null here.
								ProjectReferenceSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ProjectReferenceSerializer;
								element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
							}
						}
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Create a ProjectReference instance. Do not add it to the partition or set any property values.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="reader">reader- XmlReader positioned at the element.</param>
		/// <returns>Returns a ProjectReference instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both role players start as placeholders. The Reference role is filled from the
			// moniker in ReadTargetRolePlayer, and the ReferencedBy side is not set by this class.
			return new ProjectReference
			(
				partition, new RoleAssignment[]
				{
					RoleAssignment.CreatePlaceholderRoleAssignment(ProjectReference.ReferencedByDomainRoleId),
					RoleAssignment.CreatePlaceholderRoleAssignment(ProjectReference.ReferenceDomainRoleId),
				}
			);
		}

		/// <summary>
		/// Construct the derived classes table.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ProjectReference.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract descendants are left out because they cannot be instantiated from a
					// tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string derivedXmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedXmlTagName))
							{
								// Dictionary.Add throws if two descendants share a tag name.
								derivedClasses.Add(derivedXmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion // Required methods

		#region Required Relationship methods

		/// <summary>
		/// Try to create a moniker instance from the given XmlReader.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="reader">reader- XmlReader positioned at the moniker element.</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer- role player for the inverse traversal (for relationship monikers).</param>
		/// <param name="relDomainClassId">relDomainClassId- id for the ProjectReference.</param>
		/// <returns>Returns a Moniker if the element can be handled. Returns null if the element cannot be handled.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, 
 										ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
 
			Moniker ret = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					String currentLocalName = reader.LocalName;
					// MonikerTagName is empty here, and XmlReader.LocalName is not empty for an
					// element, so this branch is not taken for elements. Matching therefore goes
					// through derived classes' moniker tags.
					if (String.Compare(currentLocalName, MonikerTagName, StringComparison.CurrentCulture) == 0)
					{
						ret = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						if (derivedClassMonikers == null)
						{
							ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						}
 
						DomainClassInfo derivedDomainClass = null;
						if (derivedClassMonikers.TryGetValue(currentLocalName, out derivedDomainClass))
						{
							if (derivedDomainClass != null)
							{
								ProjectReferenceSerializer derivedSerializer = 
										serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ProjectReferenceSerializer;
								ret = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
							}
						}
					}
				}
			}
			return ret;
		}
 
		/// <summary>
		/// Create a ProjectReferenceMonikerInstance instance.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="reader">reader- XmlReader positioned at the moniker element.</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer- role player for the inverse traversal (for relationship monikers).</param>
		/// <param name="relDomainClassId">relDomainClassId- id for the ProjectReference.</param>
		/// <returns>Returns a Moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, 
										ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship is never written as a moniker; see WriteMoniker.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct the derived classes table.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ProjectReference.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string derivedMonikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedMonikerTagName))
						{
							// Unlike the element-tag table, abstract descendants are not filtered
							// out here. Duplicate moniker tag names make Add throw.
							derivedClassMonikers.Add(derivedMonikerTagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write the given ProjectReference instance to the XML writer as a moniker.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="element">element- ModelElement to write.</param>
		/// <param name="writer">writer- XmlWriter to write into.</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer- For relationships: the role player that is navigated from.</param>
		/// <param name="relSerializer">relSerializer- the relationship that is being serialized.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, 
										ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing a ProjectReference as a moniker only records an error in the context;
			// nothing is written.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ProjectReference");
		}

		#endregion

		#region Required Element methods
 
		/// <summary>
		/// Write the given ProjectReference instance to the given XML writer.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="element">element- ModelElement to write.</param>
		/// <param name="writer">writer- XmlWriter to write into.</param>
		/// <param name="rootElementSettings">rootElementSettings- Root element settings.</param>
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
			// The namespace and dslVersion are applied only when root settings are passed. A
			// nested write passes null and gets the plain tag.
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
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			WritePropertiesAsAttributes(serializationContext, element, writer);
			ProjectReference elem = element as ProjectReference;
			// Reference must be set, because its domain class selects the serializer. A null
			// Reference throws here.
			ModelElement target = elem.Reference;
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(
								target.GetDomainClass().Id);
			// The target is written as a moniker before the child elements, matching the order
			// Read expects: moniker first, then elements.
			rolePlayerSerializer.WriteMoniker(serializationContext, target, writer, 
								elem.ReferencedBy, this);
			// Child elements are skipped if writing the moniker or the attributes recorded a
			// failure, but the end tag is still written.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write properties of the given ProjectReference instance as XML attributes.
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="element">element- ModelElement to write.</param>
		/// <param name="writer">writer- XmlWriter positioned before writing an element.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			ProjectReference domainElem = element as ProjectReference;
 
			// InternalsVisible property
			if (!serializationContext.Result.Failed)
			{
				bool internalsVisibleValue = domainElem.InternalsVisible;
				// The attribute is always written, even when its value is false, and only if
				// conversion to a string succeeded.
				string internalsVisibleSerializedValue = SerializationUtilities.GetString<bool>(serializationContext, internalsVisibleValue);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("internalsVisible", internalsVisibleSerializedValue);
				}
			}
		}
		 /// <summary>
		/// Calculate the qualified name for this element.
		/// The qualified name from the parent data tag round tripped.
		/// </summary>
		/// <param name="directory">directory- DomainModelXmlSerializerDirectory containing the serializers.</param>
		/// <param name="element">element- ModelElement to write.</param>
		/// <returns>qualified name</returns>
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
 
			ProjectReference projectReferenceElement = element as ProjectReference;
			// The link takes its qualified name from the ReferencedBy role player. With no such
			// player the name is empty.
			ModelElement parent = projectReferenceElement.ReferencedBy;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, parent);
			}
			return string.Empty;
		}

		/// <summary>
		/// Get the context of this monikerized element.
		/// The qualified name of the parent data tag round tripped.
		/// </summary>
		/// <param name="directory">directory- DomainModelXmlSerializerDirectory containing the serializers.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <returns>qualified name of the parent data element</returns>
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
 
			ProjectReference projectReferenceElement = element as ProjectReference;
			// Like CalculateQualifiedName, the qualifier comes from the ReferencedBy role player,
			// or is empty without one.
			ModelElement parent = projectReferenceElement.ReferencedBy;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, parent);
			}
			return string.Empty;
		}
		#endregion // Required Element methods

		#region Required Reference methods.

		/// <summary>
		/// Construct a Moniker from a ModelElement de-serialized reference
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="sourceElement">sourceElement- ModelElement that contains the xml reference.</param>
		/// <param name="domainClassId">domainClassId- domain class id.</param>
		/// <param name="monikerString">monikerString- the serialized string for the reference.</param>
		/// <param name="store">store- store for the referenced element.</param>
		/// <returns>A new Moniker instance for this reference or null if none can be created.</returns>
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
			// An empty string is rejected here as well as null, although the exception type
			// reports a null argument.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
 
			MonikerKey moniker = null;
			// A fully qualified string is used as it is. A relative one is prefixed with the
			// source element's qualifier and a "/", which is the reverse of the shortening in
			// SerializeReference.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				moniker = new MonikerKey(monikerString, ProjectReference.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string parent = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				moniker = new MonikerKey(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parent, monikerString), ProjectReference.DomainClassId, domainClassId, store);
			}
			return new Moniker(moniker, store);
		}
 
		/// <summary>
		/// Serialize a reference to ModelElement
		/// </summary>
		/// <param name="serializationContext">serializationContext- Serialization context.</param>
		/// <param name="sourceElement">sourceElement- ModelElement that contains the reference to serialize.</param>
		/// <param name="targetElement">targetElement- ModelElement to serialize as a moniker.</param>
		/// <returns>A string with the xml serialized string of the reference, i.e. partially qualified moniker.</returns>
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
			DomainClassXmlSerializer targetElementSerializer = serializationContext.Directory.GetSerializer(
											targetElement.GetDomainClass().Id);
			string qualifiedName = targetElementSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetElementQualifier = targetElementSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetElementQualifier))
			{
				DomainClassXmlSerializer sourceElementSerializer = serializationContext.Directory.GetSerializer(
												sourceElement.GetDomainClass().Id);
				string sourceElementQualifier = sourceElementSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (String.Compare(targetElementQualifier, sourceElementQualifier, StringComparison.CurrentCulture) == 0)
				{
					// Only reached when both qualifiers are non-empty and equal, so the qualified
					// name is assumed to start with the qualifier plus one separator. For example,
					// qualifier "A" and name "A/B" give the tail "B". A name no longer than the
					// qualifier would make Substring throw.
					string tail = qualifiedName.Substring(targetElementQualifier.Length + 1);
					// The shortened form is used only if it still reads as relative. Otherwise the
					// full qualified name is kept, so that MonikerizeReference resolves it the
					// same way on load.
					if (!SimpleMonikerResolver.IsFullyQualified(tail))
					{
						qualifiedName = tail;
					}
				}
			}
			return qualifiedName;
		}

		#endregion // Required Reference methods.
 
		#region Attribute status properties
 
		/// <summary>
		/// true if an xml id will be used for this element; false if a moniker will be used.
		/// For relationship: Is the xml id for the relationship or the moniker for the relationship to be used.
		/// </summary>
		public override bool SerializesId
		{
			// The link is identified through its moniker, not through an XML id.
			get { return false; }
		}
 
		/// <summary>
		/// true if the full form of the moniker will always be used.
		/// For relationship: Is the full form of the relationship moniker to be used (with the _Refers_ qualifier).
		/// </summary>
		public override bool UsesFullForm
		{
			get { return true; }
		}
 
		#endregion // Attribute status properties
	}
}
