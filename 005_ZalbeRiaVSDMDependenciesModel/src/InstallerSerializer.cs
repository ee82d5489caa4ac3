using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

using Microsoft.VisualStudio.Modeling;

using DslModeling = global::Microsoft.VisualStudio.Modeling;
using StringComparer = System.StringComparer;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region InstallerSerializer class

	/// <summary>
	/// Serializer Installer.
	/// </summary>
	public class InstallerSerializer : global::ZalbeRia.VSDM.DependenciesModel.ElementSerializer
	{
		#region Fields
		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="InstallerSerializer"/> class.
		/// </summary>
		public InstallerSerializer()
		{
		}
		#endregion

		#region Overrides ...

		/// <summary>
		/// Gets the name of the tag.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "installer"; } }
		/// <summary>
		/// Gets the name of the moniker tag.
		/// </summary>
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "installerMoniker"; } }
		/// <summary>
		/// Gets the name of the moniker attribute.
		/// </summary>
		public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }

		/// <summary>
		/// Reads the specified reader and loads properties and elements of the specified element instance.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use to load the element.</param>
		/// <param name="element">The element instance to load.</param>
		/// <param name="reader">The XmlReader that contains the properties and elements for the specified element instance.</param>
		public override void Read(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{

			#region Sanity checks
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

			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Child elements are read only when attribute reading left the context without failure
			// and the element has content; a self-closing tag has no children to walk.
			if (!serializationContext.Result.Failed
				&& !reader.IsEmptyElement)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// We need to loop through all children even if we fail to create
				// an element or if we encounter an unexpected element, so that we continue
				// reading and loading the model, i.e. we report back as many errors
				// as possible.
				while (
					!serializationContext.Result.Failed
					&& !reader.EOF
					&& reader.NodeType == XmlNodeType.Element)
				{

					// ReadElements consumes the child elements it recognises and leaves the reader
					// on the first one it does not, which the check below then reports.
					ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed
						&& !reader.EOF
						&& reader.NodeType == XmlNodeType.Element)
					{
						// An element still sitting under the reader here was not consumed, so it
						// is reported as unexpected and skipped, and the loop moves on to the next
						// sibling instead of stopping.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}

			// This final skip moves the reader past the end of this element, so the caller
			// continues at the next sibling whether or not the children were read.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);

		}

		/// <summary>
		/// Reads the properties (that should be) serialized as XML attributes from the 
		/// specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use to load the property.</param>
		/// <param name="element">The element instance on which to set the property values.</param>
		/// <param name="reader">
		/// The XmlReader to read the property values from.
		/// </param>
		/// <remarks>
		/// If you are overriding this method in the derived class, you should
		/// be sure to call the base implementation, since the base implementation 
		/// will take care of reading the properties and elements stored in the base
		/// classes, and their base class, and so on.
		/// </remarks>
		protected override void ReadPropertiesFromAttributes(
			SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			XmlReader reader)
		{
			// The base class reads its own attributes first; if it marks the context as failed,
			// every attribute block below is skipped.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			
			// The cast yields null for an element that is not an Installer, so any attribute found
			// on such an element would fail on the property assignment.
			global::ZalbeRia.VSDM.DependenciesModel.Installer instance = ((object)element) as global::ZalbeRia.VSDM.DependenciesModel.Installer;
			if (!serializationContext.Result.Failed )
			{
				// A missing attribute leaves the property at its current value; only a value that
				// is present but cannot be converted is reported, and that report ignores it
				// rather than failing the load.
				string valueAsString = reader.GetAttribute("command");
				if (valueAsString != null )
				{
					string valueToSet;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out valueToSet))
					{
						instance.Command = valueToSet ;
					}
					
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "command", typeof(string), valueAsString);
					}
				}
			}

			if (!serializationContext.Result.Failed )
			{
				string valueAsString = reader.GetAttribute("description");
				if (valueAsString != null )
				{
					string valueToSet;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out valueToSet))
					{
						instance.Description = valueToSet ;
					}
					
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), valueAsString);
					}
				}
			}

			if (!serializationContext.Result.Failed )
			{
				string valueAsString = reader.GetAttribute("condition");
				if (valueAsString != null )
				{
					string valueToSet;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out valueToSet))
					{
						instance.Condition = valueToSet ;
					}
					
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "condition", typeof(string), valueAsString);
					}
				}
			}

			if (!serializationContext.Result.Failed )
			{
				string valueAsString = reader.GetAttribute("arguments");
				if (valueAsString != null )
				{
					string valueToSet;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(valueAsString), out valueToSet))
					{
						instance.Arguments = valueToSet ;
					}
					
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "arguments", typeof(string), valueAsString);
					}
				}
			}

			if (!serializationContext.Result.Failed )
			{
				// The order attribute must convert to a short, from -32768 to 32767; text such as
				// "40000" or "abc" is reported as ignored and Order keeps its value.
				string valueAsString = reader.GetAttribute("order");
				if (valueAsString != null )
				{
					short valueToSet;
					if (SerializationUtilities.TryGetValue<short>(SerializationUtilities.UnescapeXmlString(valueAsString), out valueToSet))
					{
						instance.Order = valueToSet ;
						// Order is the last attribute handled, so this return leaves nothing
						// unread.
						return;
					}
					
					else
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "order", typeof(short), valueAsString);
					}
				}
			}

		}

		/// <summary>
		/// Attempts to create an instance of an element that has the same root XmlTag
		/// as the one contained in the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">
		/// The SerializationContext used while loading a model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader that contains the definition of the element to create.
		/// </param>
		/// <param name="partition">
		/// The partition in which to create the element.
		/// </param>
		/// <returns>
		/// Returns an instance of an element if the element definition in the XmlReader
		/// has the same root XML tag, if a moniker is being used then the
		/// monikerTag is compared instead.  Returns false if with out errors if
		/// the root tag does not match.  Throws an ArgumentNullException if any of
		/// the parameters are null.
		/// </returns>
		public override DslModeling::ModelElement TryCreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition
		)
		{
			#region Sanity checks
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

			DslModeling::ModelElement retVal = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// A tag that matches exactly creates an Installer; any other tag may belong to a
				// derived class and is looked up by its own tag name.
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The derived-class table is built on first use and kept for the life of this
					// serializer, so derived classes are fixed by the first partition's domain
					// data.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					// A tag that is neither this class's nor a registered derived tag returns null
					// without an error, so the caller can offer the element to other serializers.
					if (this.derivedClasses.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						// The serializer registered for a derived class is expected to derive from
						// InstallerSerializer; if it does not, the as-cast yields null and the
						// next call throws.
						InstallerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as InstallerSerializer;
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				
				}
			}

			return retVal;
		}


		/// <summary>
		/// Creates a new instance of an element to store the data loaded from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext used while loading a model.</param>
		/// <param name="reader">The XmlReader that contains the definition of the element to create.</param>
		/// <param name="partition">The partition in which to create the element.</param>
		/// <returns>An instance of the element defined in the Xml.</returns>
		protected override DslModeling::ModelElement CreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition
		)
		{
			// The Id attribute supplies the element's identity so that monikers written elsewhere
			// in the file can resolve to it.
			string attributeValueAsString = reader.GetAttribute("Id");

			try
			{
				Guid elementId;
				// A missing or empty Id gets a fresh Guid and a warning; the element loads, but
				// references written against its old identity will not find it.
				if (String.IsNullOrEmpty(attributeValueAsString))
				{
					elementId = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// Text that does not parse as a Guid throws FormatException, which is caught
					// below and reported as an invalid Id; the method then returns null and no
					// element is created.
					elementId = new Guid(attributeValueAsString);
				}
				return new global::ZalbeRia.VSDM.DependenciesModel.Installer(partition,
					new DslModeling::PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, elementId)
				);
			}
			catch (ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), attributeValueAsString);
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), attributeValueAsString);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), attributeValueAsString);
			}
			return null;
		}


		/// <summary>
		/// Builds a lookup table containing all the Xml tag names of generalized (derived) classes
		/// and maps them to the domain class.
		/// </summary>
		/// <param name="serializationContext">The current SerializationContext.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The comparer here must agree with the string.Compare check in TryCreateInstance, so
			// both use the current culture.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.VSDM.DependenciesModel.Installer.DomainClassId);
			// This local hides the field of the same name; entries are added through
			// this.derivedClasses.
			ReadOnlyCollection<DomainClassInfo> derivedClasses = rootClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					Type impClass = derivedClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from XML.
					if (!impClass.IsAbstract)
					{
						DomainClassXmlSerializer specializedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (specializedSerializer != null)
						{
							string classXmlTag = specializedSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(classXmlTag))
							{
								// Add throws if two derived serializers report the same tag name,
								// so tag names must be unique across the hierarchy.
								this.derivedClasses.Add(classXmlTag, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to create an instance of an moniker that has the same root XmlTag
		/// as the one contained in the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">
		/// The SerializationContext used while loading a model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader that contains the definition of the element to create.
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The ModelElement that will play the source role in the relationship
		/// that can store this moniker.
		/// </param>
		/// <param name="relDomainClassId">
		/// The Guid contains the domain class id of the relationship that will
		/// point at this moniker.
		/// </param>
		/// <param name="partition">
		/// The partition in which to create the element.
		/// </param>
		/// <returns>
		/// Returns an instance of an moniker if the element definition in
		/// the XmlReader has the same root XML tag, Returns false with out
		/// errors if the root tag does not match.  Throws an ArgumentNullException
		/// if any of the parameters are null.
		/// </returns>
		public override DslModeling::Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, DslModeling::ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Sanity checks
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
			DslModeling::Moniker retVal = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Moniker tags are matched the same way as element tags, but against
				// MonikerTagName and a separate lookup table.
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The moniker table is built lazily, once per serializer, as the element table
					// is.
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo domainClass = null;
					// An unknown moniker tag returns null without reporting an error.
					if (this.derivedClassMonikers.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						InstallerSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as InstallerSerializer;
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}

				}
			}

			return retVal;
		}

		/// <summary>
		/// Create an instance of the Moniker.
		/// </summary>
		/// <param name="serializationContext">The srialization context.</param>
		/// <param name="reader">The xml reader.</param>
		/// <param name="sourceRolePlayer">The element for which to map the moniker.</param>
		/// <param name="relDomainClassId">The domain class Id of the relationship.</param>
		/// <param name="partition">The current partition.</param>
		/// <returns>A moniker with the information retreived from the xml.</returns>
		protected override DslModeling::Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, DslModeling::ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The Id is unescaped before parsing, matching how attribute values are read
			// elsewhere.
			string attributeValueAsString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// A reference with no Id cannot be resolved, so it is reported as a missing moniker
			// and no moniker is created.
			if (string.IsNullOrEmpty(attributeValueAsString))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid elementId = new Guid(attributeValueAsString);
				// The parsed Guid is written back in "D" form, for example
				// 0f8fad5b-d9cb-469f-a165-70867728950e, so the key matches the Id that
				// CalculateQualifiedName writes whatever format the file used.
				attributeValueAsString = elementId.ToString("D", CultureInfo.CurrentCulture);
				// The moniker is keyed by this class's domain class id and the relationship id; it
				// is resolved against the element with that Id once loading is complete.
				Moniker monikerInstance = new Moniker(new MonikerKey(attributeValueAsString, relDomainClassId, global::ZalbeRia.VSDM.DependenciesModel.Installer.DomainClassId, partition.Store), partition.Store);
				monikerInstance.Location = serializationContext.Location;
				// Line and column are recorded only when the reader supplies them, so an
				// unresolved reference can be traced back to its place in the file.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					monikerInstance.Line = lineInfo.LineNumber;
					monikerInstance.Column = lineInfo.LinePosition;
				}

				return monikerInstance;
			}
			catch (FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), attributeValueAsString);
			}
			catch (OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), attributeValueAsString);
			}
			return null;
		}


		/// <summary>
		/// Builds a lookup table containing all the Xml tag names of generalized (derived) classes
		/// and maps them to the domain class.
		/// </summary>
		/// <param name="serializationContext">The current SerializationContext.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, this one does not leave out abstract classes, because a
			// reference may point at any concrete descendant that is declared as an abstract type.
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(global::ZalbeRia.VSDM.DependenciesModel.Installer.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClasses = rootClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					DomainClassXmlSerializer specializedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (specializedSerializer != null)
					{
						string classXmlTag = specializedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(classXmlTag))
						{
							// A duplicate moniker tag among the derived classes makes Add throw.
							derivedClassMonikers.Add(classXmlTag, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the moniker for the specified model element to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use to write the element.</param>
		/// <param name="element">The element whose moniker is being written.</param>
		/// <param name="writer">The XmlWriter to write the moniker to.</param>
		/// <param name="sourceRolePlayer">
		/// The ModelElement that will play the source role in the relationship
		/// that can store this moniker.
		/// </param>
		/// <param name="relSerializer">
		/// The relationship serializer that is used to serializer the reference.
		/// </param>
		public override void WriteMoniker(SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer, DslModeling::ModelElement sourceRolePlayer, DslModeling::DomainRelationshipXmlSerializer relSerializer)
		{
			#region Sanity checks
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

			// A reference is written as only the target's Id; the other attributes are written
			// once, on the element itself.
			string elementQualifier = CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, elementQualifier);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the specified element and its contained elements and properties to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use to write the element.</param>
		/// <param name="element">The element to write.</param>
		/// <param name="writer">The XmlWriter to write the element to.</param>
		/// <param name="rootElementSettings">The root element settings to use, or null if there are
		/// no root element settings to use.</param>
		public override void Write(SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer, DslModeling::RootElementSettings rootElementSettings)
		{
			#region Sanity checks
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

			// The namespace is written only when root settings give a non-empty one, so nested
			// elements inherit the default namespace.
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
				// version is typically the same since it's from the same source as the schema targetNamespace
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// The Id is always written, so the element can be the target of monikers when the
			// model is read back.
			writer.WriteAttributeString("Id",
			element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Attributes must be written before any child element; XmlWriter does not accept
			// attributes once element content has started.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Child elements are skipped if writing attributes marked the context as failed, but
			// the end tag is still written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the properties (that should be) serialized as XML attributes of the
		/// specified element to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use to write the properties.</param>
		/// <param name="element">The element whose properties are being written.</param>
		/// <param name="writer">The XmlWriter to write the properties to.</param>
		/// <remarks>
		/// If you are overriding this method in the derived class, you should
		/// be sure to call the base implementation, since the base implementation 
		/// will take care of writing the properties and elements stored in the base
		/// classes, and their base class, and so on.
		/// </remarks>
		protected override void WritePropertiesAsAttributes(
			SerializationContext serializationContext,
			DslModeling::ModelElement element,
			XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			global::ZalbeRia.VSDM.DependenciesModel.Installer instance = ((object)element) as global::ZalbeRia.VSDM.DependenciesModel.Installer;
			#region Write property: Command
			if (!serializationContext.Result.Failed )
			{
				string valueToSerialize = instance.Command;
				// An empty command is not written, and since reading leaves an absent attribute
				// alone, a null value and an empty value load the same way.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueToSerialize))
				{
					writer.WriteAttributeString("command", valueToSerialize);
				}
			}
			#endregion
			#region Write property: Description
			if (!serializationContext.Result.Failed )
			{
				string valueToSerialize = instance.Description;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueToSerialize))
				{
					writer.WriteAttributeString("description", valueToSerialize);
				}
			}
			#endregion
			#region Write property: Condition
			if (!serializationContext.Result.Failed )
			{
				string valueToSerialize = instance.Condition;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueToSerialize))
				{
					writer.WriteAttributeString("condition", valueToSerialize);
				}
			}
			#endregion
			#region Write property: Arguments
			if (!serializationContext.Result.Failed )
			{
				string valueToSerialize = instance.Arguments;
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueToSerialize))
				{
					writer.WriteAttributeString("arguments", valueToSerialize);
				}
			}
			#endregion
			#region Write property: Order
			if (!serializationContext.Result.Failed )
			{
				short valueToSerialize = instance.Order;
				// GetString converts through the context and may mark it as failed, hence the
				// check that follows.
				string valueToWriteAsString = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<short>(serializationContext, valueToSerialize);
				if (!serializationContext.Result.Failed)
				{
					// Write the property value if we are writing all properties OR
					// if the property value is not the same as it's default value.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueToWriteAsString, "0") != 0)
					{
						writer.WriteAttributeString("order", valueToWriteAsString);
					}
				}
			}
			#endregion
		}

		#region Custom code

		/// <summary>
		/// Generates the qualified name of the element that is being written, which is the element's Id.
		/// </summary>
		/// <param name="directory">The domain XML serializer directory to use to find serializers for element types or domain property types.</param>
		/// <param name="element">The element whose fully qualified (scoped) name is being returned.</param>
		/// <returns>The fully qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory,
			DslModeling::ModelElement element)
		{
			#region Sanity Checks
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
			global::ZalbeRia.VSDM.DependenciesModel.Installer instance = ((object)element) as global::ZalbeRia.VSDM.DependenciesModel.Installer;
			// The qualified name is the Id in "D" form, the same form CreateMonikerInstance
			// produces, so a written reference matches the Id when it is read back.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets the moniker qualifier of the element, which is always empty.
		/// </summary>
		/// <param name="directory">The domain XML serializer directory to use to find serializers for element types or domain property types.</param>
		/// <param name="element">The element whose fully qualified (scoped) name is being returned.</param>
		/// <returns>An empty string.</returns>
		public override String GetMonikerQualifier(DomainXmlSerializerDirectory directory,
		DslModeling::ModelElement element)
		{
			#region Sanity Checks
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion
			// Returning an empty qualifier means each moniker key is the bare Guid, with no scope
			// before it.
			return string.Empty;
		}
		#endregion

		#endregion

	}
	#endregion

}
