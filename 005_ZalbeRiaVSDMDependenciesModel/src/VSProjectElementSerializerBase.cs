using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Provides serialization services for the VSProjectElement domain class.
	/// </summary>
	[DebuggerStepThrough]
	public abstract class VSProjectElementSerializerBase : InternalElementSerializer
	{
		/// <summary>
		/// Lookup table of derived classes, keyed by their XML tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived classes, keyed by their moniker tag name.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region XmlTagName property

		/// <summary>
		/// Returns the tag name.
		/// </summary>
		/// <value>This property implements InternalElementSerializer members.</value>
		/// <remarks>The default implementation returns 'xyz' where xyz is the simple name of the serialized DomainClass.</remarks>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "project";
			}
		}

		#endregion

		#region MonikerTagName property

		/// <summary>
		/// Provides the tag name of the nested element container.
		/// </summary>
		/// <value>This properties implements InternalElementSerializer members.</value>
		/// <remarks>The default implementation returns 'xyzMoniker' where xyz is the simple name of the referenced DomainClass.</remarks>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "projectMoniker"; }
		}

		#endregion

		#region MonikerAttributeName property

		/// <summary>
		/// Provides the name of the attribute that contains the reference element's qualified name.
		/// </summary>
		/// <value>This property implements InternalElementSerializer members.</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		#endregion

		#region Read(), ReadProperties(), CreateInstance(), private ConstructDerivedClassesLookupTable(),

		/// <summary>
		/// Reads a VSProjectElement instance from the XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element that should be populated with deserialized data.</param>
		/// <param name="reader">The XML reader from which the model element's data should be read.</param>
		/// <remarks>The reader is tolerant to the localName or namespace postfix being different than that used by the serializer. When namespaces are used, all the namespaces specified in the default namespace directory are understood.</remarks>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Param checking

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

			#endregion

			// Read this element's attributes (i.e. properties of this DomainClass).
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// When the context has already failed, or the element is self-closing, no children are
			// read. The final Skip below still runs, so the reader always moves past this element.
			if (serializationContext.Result.Failed || reader.IsEmptyElement)
			{
				// Nothing to do.
				// This is not an error condition (for XML deserialization).
			}
			else
			{
				// Skip to the elements of this DomainClass.
				SerializationUtilities.SkipToFirstChild(reader);

				// Read this element's nested elements
				// (i.e. relationships in which this DomainClass is the target).
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// Read the element.
					ReadElements(serializationContext, element, reader);
					// ReadElements returns without moving the reader when it does not recognize
					// the current child. Without this report and skip, the loop would keep landing
					// on the same element and never end.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// We should be positioned on the end element or on an element
						// unrecognized within this context.  Issue an error and skip the
						// element.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						// Only the unrecognized element is skipped. The loop then carries on with
						// the next sibling, so one stray element does not stop the rest from
						// loading.
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Node is positioned on end tag at this point.
			// Skip to first node after end tag.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads attribute values of a VSProjectElement instance from the XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element that should be populated with deserialized data.</param>
		/// <param name="reader">The XML reader from which the model element's data should be read.</param>
		/// <remarks>This method is called from ReadToFollow().  Overrides should always call the base implementation in order to ensure that everything is read properly.</remarks>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base attributes are read first. Each block below checks Result.Failed, so
			// nothing more is read once any earlier read has failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			VSProjectElement instance = element as VSProjectElement;

			// Read 'projectGuid' property.
			if (!serializationContext.Result.Failed)
			{
				// If the attribute is absent, ProjectGuid keeps whatever value it already had.
				// Only a present attribute is parsed.
				string propertyValueString = reader.GetAttribute("projectGuid");
				if (propertyValueString != null)
				{
					// NOTE: For encoding-sensitive data types,
					// encoding should be unescaped before passing to object constructors.

					// XML representation is not in the documented default string format.
					// Try converting.
					Guid propertyValue;
					// The value is unescaped before conversion. If it does not parse as a Guid,
					// the value is reported as ignored and the property is left unchanged.
					if (SerializationUtilities.TryGetValue<Guid>(SerializationUtilities.UnescapeXmlString(propertyValueString), out propertyValue))
					{
						instance.ProjectGuid = propertyValue;
					}
					else
					{
						// Failed to convert property value.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "projectGuid", typeof(Guid), propertyValueString);
					}
				}
			}
			// Read 'template' property.
			if (!serializationContext.Result.Failed)
			{
				string propertyValueString = reader.GetAttribute("template");
				if (propertyValueString != null)
				{
					// NOTE: For encoding-sensitive data types,
					// encoding should be unescaped before passing to object constructors.

					// XML representation is not in the documented default string format.
					// Try converting.
					string propertyValue;
					// A string attribute goes through the same unescape and TryGetValue path. An
					// empty attribute is a present value, unlike an absent one.
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(propertyValueString), out propertyValue))
					{
						instance.Template = propertyValue;
					}
					else
					{
						// Failed to convert property value.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "template", typeof(string), propertyValueString);
					}
				}
			}
			// Read 'defaultNamespace' property.
			if (!serializationContext.Result.Failed)
			{
				string propertyValueString = reader.GetAttribute("defaultNamespace");
				if (propertyValueString != null)
				{
					// NOTE: For encoding-sensitive data types,
					// encoding should be unescaped before passing to object constructors.

					// XML representation is not in the documented default string format.
					// Try converting.
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(propertyValueString), out propertyValue))
					{
						instance.DefaultNamespace = propertyValue;
					}
					else
					{
						// Failed to convert property value.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "defaultNamespace", typeof(string), propertyValueString);
					}
				}
			}
			// Read 'solutionFolder' property.
			if (!serializationContext.Result.Failed)
			{
				string propertyValueString = reader.GetAttribute("solutionFolder");
				if (propertyValueString != null)
				{
					// NOTE: For encoding-sensitive data types,
					// encoding should be unescaped before passing to object constructors.

					// XML representation is not in the documented default string format.
					// Try converting.
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(propertyValueString), out propertyValue))
					{
						instance.SolutionFolder = propertyValue;
					}
					else
					{
						// Failed to convert property value.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "solutionFolder", typeof(string), propertyValueString);
					}
				}
			}
			// Read 'outputFolder' property.
			if (!serializationContext.Result.Failed)
			{
				string propertyValueString = reader.GetAttribute("outputFolder");
				if (propertyValueString != null)
				{
					// NOTE: For encoding-sensitive data types,
					// encoding should be unescaped before passing to object constructors.

					// XML representation is not in the documented default string format.
					// Try converting.
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(propertyValueString), out propertyValue))
					{
						instance.OutputFolder = propertyValue;
					}
					else
					{
						// Failed to convert property value.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "outputFolder", typeof(string), propertyValueString);
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance of this DomainClass based on information determined by the serializer
		/// </summary>
		/// <param name="serializationContext">Current SerializationContext</param>
		/// <param name="reader">XmlReader from which to read</param>
		/// <param name="partition">Partition in which to create this instance</param>
		/// <returns>The newly created ModelElement instance</returns>
		/// <remarks>Returns null if no instance could be created based on the current state of the reader.</remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Param check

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

			#endregion

			ModelElement newInstance = null;
			// If the context has already failed, no instance is created and null is returned.
			if (!serializationContext.Result.Failed)
			{
				string localName = null;
				// A match is only attempted when the reader sits on an element node. End tags,
				// text and end of file all give null.
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					localName = reader.LocalName;
					// An exact tag match with XmlTagName ("project") creates a VSProjectElement
					// directly. Any other name is looked up among the derived classes.
					if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						// Matching LocalName.
						// Create this instance from this instance's serializer.
						newInstance = CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// LocalName does not match this element's LocalName.
						// Check if the element read is derived from this DomainClass.

						// Derived DomainClasses are checked in two ways:
						// 1. 'Chameleon' substitution - this is when the substitute DomainClass has TagName property that refers to the base tag name.
						// This is done in SchemaWriter.CreateElementType for derived domain classes with no specified TagName in the domain model.
						// 2. XSI:Type substitution - this is when XSI indicates that the element's DomainClass type is different
						// than what the containing DomainRelationshipInfo DomainRoleInfo indicates, but the types are compatible.
						// This is now generalized below to read a derived DomainClass even without the use of the XSD.
						// [But as of 10/7/2005, we still generate XSI:TYPE into the documents and if the reader is validating (which it is not),
						// it will discover the XSI information and use that to instantiate.]

						if (derivedClasses == null)
						{
							// Create the LocalName-to-DomainClassInfo hashtable only if necessary.
							ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}

						// Look for the derived DomainClassInfo
						DomainClassInfo derivedClassInfo = null;
						// An unknown tag name leaves newInstance null. The caller can then try
						// other serializers.
						if (derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
						{
							// The derived class's own serializer creates the instance, so that
							// class's CreateInstance is used.
							VSProjectElementSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VSProjectElementSerializerBase;
							newInstance = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return newInstance;
		}

		/// <summary>
		/// Creates an instance of this DomainClass based on information determined by the serializer
		/// </summary>
		/// <param name="serializationContext">Current SerializationContext</param>
		/// <param name="reader">Reader being serialized</param>
		/// <param name="partition">Partition in which to create this instance</param>
		/// <returns>The newly created ModelElement instance</returns>
		/// <remarks>This is a protected method that the XmlSchemaSerializationBehaviorSerializer.GetElementReader method will call 
		/// when only in the context of recursive GetElementReader calls have returned a non empty string.</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Read the instance id.
			string instanceId = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing or empty Id does not reject the element. A fresh Guid is generated and
				// the MissingId message is issued, so links to this element by its old id cannot
				// resolve.
				if (String.IsNullOrEmpty(instanceId))
				{
					// Generate a new instance id.
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Use the serialized instance id.
					id = new Guid(instanceId);
				}
				// The id is assigned at construction through the property assignment, so the
				// element never has a different id within the store.
				return new VSProjectElement(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), instanceId);
			}
			catch (FormatException)
			{
				// A malformed Id string is reported as an invalid value, and the method returns
				// null instead of creating an element.
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), instanceId);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), instanceId);
			}
			return null;
		}

		/// <summary>
		/// Builds the lookup table that maps the XML tag names of concrete derived classes to their DomainClassInfo.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to be used to discover all derived classes.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Each concrete descendant's XML tag name maps to its class. Add throws if two
			// descendants share a tag name.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(VSProjectElementBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendents = thisClass.AllDescendants;
			if (descendents != null)
			{
				foreach (DomainClassInfo descendent in descendents)
				{
					Type descendentType = descendent.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be
					// created. The moniker table below keeps them.
					if (!descendentType.IsAbstract)
					{
						DomainClassXmlSerializer descendentSerializer = serializationContext.Directory.GetSerializer(descendent.Id);
						if (descendentSerializer != null)
						{
							string descendentXmlTagName = descendentSerializer.XmlTagName;
							// A descendant whose serializer has no tag name cannot be matched by
							// name, so it is not added.
							if (!string.IsNullOrEmpty(descendentXmlTagName))
							{
								derivedClasses.Add(descendentXmlTagName, descendent);
							}
						}
					}
				}
			}
		}

		#endregion

		#region Read moniker(s), ReadMonikerProperties(), CreateMonikerInstance(), private ConstructDerivedClassMonikersLookupTable()

		/// <summary>
		/// Creates a moniker instance based on information determined by the serializer.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader from which to read</param>
		/// <param name="sourceRolePlayer">The rolePlayer for the relationship role targeting the current DomainClass in its containing relationship.</param>
		/// <param name="relDomainClassId">The guid of the DomainClass of the relationship in which the current DomainClass is target.</param>
		/// <param name="partition">Partition in which to create this instance.</param>
		/// <returns>Moniker</returns>
		/// <remarks>Returns null if no instance could be created based on the current state of the reader.</remarks>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Param check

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

			#endregion

			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed)
			{
				string localName = null;
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					localName = reader.LocalName;
					// Reference elements are matched on MonikerTagName ("projectMoniker"), not on
					// the element tag.
					if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
					{
						// Matching LocalName.
						// Create this instance from this instance's serializer.
						newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						// LocalName does not match this element's LocalName.
						// Check if the element read is derived from this DomainClass.

						// Derived DomainClasses are checked in two ways:
						// 1. 'Chameleon' substitution - this is when the substitute DomainClass has TagName property that refers to the base tag name.
						// This is done in SchemaWriter.CreateElementType for derived domain classes with no specified TagName in the domain model.
						// 2. XSI:Type substitution - this is when XSI indicates that the element's DomainClass type is different
						// than what the containing DomainRelationshipInfo DomainRoleInfo indicates, but the types are compatible.
						// This is now generalized below to read a derived DomainClass even without the use of the XSD.
						// [But as of 10/7/2005, we still generate XSI:TYPE into the documents and if the reader is validating (which it is not),
						// it will discover the XSI information and use that to instantiate.]

						if (derivedClassMonikers == null)
						{
							// Create the LocalName-to-DomainClassInfo hashtable only if necessary.
							ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						}

						// Look for the derived DomainClassInfo
						DomainClassInfo derivedClassInfo = null;
						// If no derived class has this moniker tag name, null is returned and the
						// reference is not read by this serializer.
						if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
						{
							VSProjectElementSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VSProjectElementSerializerBase;
							newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return newMoniker;
		}

		/// <summary>
		/// Creates a moniker instance based on information determined by the serializer.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader from which to read</param>
		/// <param name="sourceRolePlayer">The rolePlayer for the relationship role targeting the current DomainClass in its containing relationship.</param>
		/// <param name="relDomainClassId">The guid of the DomainClass of the relationship in which the current DomainClass is target.</param>
		/// <param name="partition">Partition in which to create this instance.</param>
		/// <returns>Moniker</returns>
		/// <remarks>This is a protected method that the XmlSchemaSerializationBehaviorSerializer.TryCreateMonikerInstance method will call 
		/// only in the context of recursive TryCreateMonikerInstance calls returned a non empty string.</remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The reference target is taken from the "Id" attribute (MonikerAttributeName) and
			// unescaped before parsing.
			string instanceId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// A missing or empty reference id is reported as a missing moniker, and no moniker is
			// created.
			if (String.IsNullOrEmpty(instanceId))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// The id is parsed and rewritten in D format, so that any accepted Guid spelling
				// yields the same key. For example, 32 bare hex digits or a braced form both
				// become the hyphenated 8-4-4-4-12 text. That is the form CalculateQualifiedName
				// writes for the element's Id.
				Guid guid = new Guid(instanceId);
				// Reserializing will always render the guid in D format
				instanceId = guid.ToString("D", CultureInfo.CurrentCulture);

				// The key combines the normalized id, the relationship class and this domain
				// class. The moniker is only a key here; it is resolved to an element elsewhere.
				Moniker moniker = new Moniker(new MonikerKey(instanceId, relDomainClassId, VSProjectElementBase.DomainClassId, partition.Store), partition.Store);
				// Location, line and column are stored so that a later failure to resolve this
				// reference can point at its place in the file.
				moniker.Location = serializationContext.Location;
				// Line and column are only set when the reader supplies line information;
				// otherwise they keep their defaults.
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
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), instanceId);
				return null;
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), instanceId);
				return null;
			}
		}

		/// <summary>
		/// Builds the lookup table that maps the moniker tag names of derived classes to their DomainClassInfo.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to be used to discover all derived classes.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, this one includes abstract descendants, because a
			// reference may name any class without creating it. Add throws on a duplicate moniker
			// tag name.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(VSProjectElementBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendents = thisClass.AllDescendants;
			if (descendents != null)
			{
				foreach (DomainClassInfo descendent in descendents)
				{
					DomainClassXmlSerializer descendentSerializer = serializationContext.Directory.GetSerializer(descendent.Id);
					if (descendentSerializer != null)
					{
						string descendentMonikerTagName = descendentSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(descendentMonikerTagName))
						{
							derivedClassMonikers.Add(descendentMonikerTagName, descendent);
						}
					}
				}
			}
		}

		#endregion

		#region WriteMoniker(s)

		/// <summary>
		/// Called by the framework when this element is written out as a moniker (i.e. part of its parent element).
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element that should be written.</param>
		/// <param name="writer">The XmlWriter to be used.</param>
		/// <param name="sourceRolePlayer">The rolePlayer for the relationship role targeting the current DomainClass in its containing relationship.</param>
		/// <param name="relSerializer">The serializer for the relationship in which the current DomainClass is target.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Param checking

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

			#endregion

			// Write the qualified name of the reference element (e.g., the guid).
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		#endregion

		#region Write(), WritePropertiesAsAttributes()

		/// <summary>
		/// Writes VSProjectElement element data to XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element that should be wwritten.</param>
		/// <param name="writer">The XmlWriter to be used.</param>
		/// <param name="rootElementSettings">Settings if an element is written at the root of an xml document so that xsi and syntactic validation can work.</param>
		/// <remarks>The rolePlayer parameter will be null in the case that the root element of the tree being serialized is of this type.</remarks>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Param checking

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

			#endregion

			// A namespace is written only when root settings provide one. Nested elements are
			// written without it.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			// dslVersion appears only when root settings with a version are given. ToString(4)
			// always writes all four components, for example 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// The element's own id is written in D format. CreateInstance reads this attribute to
			// recreate the element with the same id, which keeps monikers that point at it valid.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Children are skipped if writing the attributes failed. The end tag below is written
			// either way, so the open element is always closed.
			if (!serializationContext.Result.Failed)
			{
				// Serialize the child elements.
				WriteElements(serializationContext, element, writer);
			}

			// End the element.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the attribute values of a VSProjectElement instance.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element containing the data to be serialized.</param>
		/// <param name="writer">The XML writer to which the attributes should be written.</param>
		/// <remarks>This method is called from Serialize().  Overrides should always call the base implementation in order to ensure that everything is wrote properly.</remarks>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Serialize 'projectGuid' custom property.
			VSProjectElement instance = element as VSProjectElement;
			// projectGuid is written even when it holds an empty Guid. The string properties below
			// are omitted when null or empty, so on reading they are simply left unset.
			if (!serializationContext.Result.Failed)
			{
				Guid propertyValue = instance.ProjectGuid;
				string xmlString = SerializationUtilities.GetString<Guid>(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("projectGuid", xmlString);
				}
			}
			// Serialize 'template' property.

			if (!serializationContext.Result.Failed)
			{
				string propertyValue = instance.Template;
				// Template is written without escaping here, while ReadPropertiesFromAttributes
				// unescapes it on load.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
				{
					writer.WriteAttributeString("template", propertyValue);
				}
			}
			// Serialize 'defaultNamespace' property.

			if (!serializationContext.Result.Failed)
			{
				string propertyValue = instance.DefaultNamespace;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
				{
					writer.WriteAttributeString("defaultNamespace", propertyValue);
				}
			}
			// Serialize 'solutionFolder' property.

			if (!serializationContext.Result.Failed)
			{
				string propertyValue = instance.SolutionFolder;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
				{
					writer.WriteAttributeString("solutionFolder", propertyValue);
				}
			}
			// Serialize 'outputFolder' property.

			if (!serializationContext.Result.Failed)
			{
				string propertyValue = instance.OutputFolder;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
				{
					writer.WriteAttributeString("outputFolder", propertyValue);
				}
			}
		}

		#endregion

		#region GetQualifiedName()

		/// <summary>
		/// Returns the qualified name for the current element to be used during serialization.
		/// Overrides InternalElementSerializer.CalculateQualifiedName.
		/// </summary>
		/// <param name="directory">Directory of serializers for all domain classes.</param>
		/// <param name="element">Element for which the qualified name is required.</param>
		/// <returns>Qualified name that can be associated with the given reference element in the current calling context.</returns>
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

			VSProjectElement instance = element as VSProjectElement;
			// The qualified name is the element's id in D format. It must match the normalized
			// form used for moniker keys in CreateMonikerInstance.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		#endregion

		#region GetMonikerQualifier

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="element"></param>
		/// <returns></returns>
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

			// No qualifier is used, so references rely on the id alone.
			return string.Empty;
		}

		#endregion
	}
}
