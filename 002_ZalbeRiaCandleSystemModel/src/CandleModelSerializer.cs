using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Xml;
using System.Xml.Schema;
// Suppress compiler warning on unused variable "e" in many places in this file
#pragma warning disable 168

namespace ZalbeRia.Candle.SystemModel
{
	#region CandleModelSerializer
	/// <summary>
	/// Serializer/deserializer for the root element in the Candle Domain Model.
	/// </summary>
	public partial class CandleModelSerializer : CandleElementSerializer
	{
		#region Private Data
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
		
		/// <summary>
		/// Reads the root element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Root element.</param>
		/// <param name="reader">Reader for the serialized XML.</param>
		/// <param name="schemaResolver">Schema resolver.</param>
		public override void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Check the serialized file version.
			CheckVersion(serializationContext, reader);
			// A failed version check, such as an unparsable dslVersion reported as an error, stops
			// the read here and leaves the element unpopulated.
			if (!serializationContext.Result.Failed)
			{
				// Validate against XML schema.
				if (schemaResolver != null)
				{
					string targetNamespace = reader.NamespaceURI;
					if (!string.IsNullOrEmpty(targetNamespace))
					{
						IList<string> schemaLocations = schemaResolver.ResolveSchema(targetNamespace);
						if (schemaLocations != null && schemaLocations.Count > 0)
						{
							// When several schemas match, only the first is used and the ambiguity
							// is reported; reading still goes on.
							if (schemaLocations.Count > 1)
							{
								// Multiple schema files found!
								CandleSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, targetNamespace, schemaLocations[0]);
							}
						
							// Sharing the reader's name table lets the schema set compare names
							// with the reader's names by reference.
							XmlSchemaSet schemaSet = new XmlSchemaSet(reader.NameTable);
							schemaSet.Add(targetNamespace, schemaLocations[0]);
						
							XmlReaderSettings readerSettings = new XmlReaderSettings();
							// Auto conformance lets the wrapper start on the reader's current
							// element instead of needing a full document from the start.
							readerSettings.ConformanceLevel = ConformanceLevel.Auto;
							readerSettings.ValidationType = ValidationType.Schema;
							readerSettings.Schemas = schemaSet;
						
							CandleSerializationBehaviorSchemaValidationCallback schemaValidationCallback = new CandleSerializationBehaviorSchemaValidationCallback(serializationContext);
							readerSettings.ValidationEventHandler += new ValidationEventHandler(schemaValidationCallback.Handler);
						
							// The validating reader wraps the caller's reader, so reading through
							// it advances the same stream; returning afterwards keeps the
							// unvalidated Read below from running a second time.
							using (XmlReader validatingReader = XmlReader.Create(reader, readerSettings))
							{
								// The callback needs the validating reader so that each schema
								// error is reported with that reader's position.
								schemaValidationCallback.Reader = validatingReader;
								this.Read(serializationContext, element, validatingReader);
							}
							return;
						}
						else
						{
							// No schema file could be found for this namespace.
							CandleSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, targetNamespace);
						}
					}
				}
				// Reached when there is no resolver, no namespace, or no schema for the namespace;
				// the file is then read without validation rather than rejected.
				this.Read(serializationContext, element, reader);
			}
		}

		/// <summary>
		/// Check the version of the file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader.</param>
		private static void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			// Check the serialized file version.
			Version currentVersion = new Version("1.0.0.0");
			// A missing dslVersion attribute is accepted with no message; only a present but
			// different or unparsable value is reported.
			string dslVersionString = reader.GetAttribute("dslVersion");
			if (dslVersionString != null)
			{
				// The Version constructor throws ArgumentException for fewer than two or more than
				// four parts or negative parts, FormatException for non-numeric parts and
				// OverflowException for parts beyond Int32; each is reported the same way.
				try
				{
					Version dslVersionValue = new Version(dslVersionString);
					if (dslVersionValue != currentVersion)
					{
						CandleSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, currentVersion, dslVersionValue);
					}
				}
				catch (ArgumentException)
				{
					CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionString);
				}
				catch (FormatException)
				{
					CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionString);
				}
				catch (OverflowException)
				{
					CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(Version), dslVersionString);
				}
			}
		}

		/// <summary>
		/// Writes the root element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Root element.</param>
		/// <param name="writer">Writer for the serialized XML.</param>
		public override void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");

			RootElementSettings settings = new RootElementSettings();
			settings.SchemaTargetNamespace = "http://schemas.microsoft.com/dsltools/Candle";
			// This must match the version CheckVersion expects on reading, or files written here
			// would be reported as mismatched when loaded again.
			settings.Version = new Version("1.0.0.0");
			this.Write(serializationContext, element, writer, settings);
		}
		
		#region Constructors
		/// <summary>
		/// Creates a CandleModelSerializer.
		/// </summary>
		public CandleModelSerializer() : base()
		{
		}
		#endregion

		#region Reading

		/// <summary>
		/// The name of the XML tag to be used when reading/writing the class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough] get { return "componentModel"; }
		}

		/// <summary>
		/// The name of the XML tag used for monikers of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough] get { return "modelRootMoniker"; }
		}

		/// <summary>
		/// The name of the XML attribute holding the moniker value.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough] get { return "Id"; }
		}

		/// <summary>
		/// Reads a root element.
		/// Recursively reads an entire XML document and creates a model with all of its instances.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Root element of the model being read.</param>
		/// <param name="reader">XML reader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read the abstraction properties, which are stored as XML attributes.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Read the abstraction child elements, which are the embedded elements and links.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// This moves past the start tag onto the first child element; any leftover element
				// that ReadElements does not claim is reported and skipped, so the loop always
				// progresses.
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
				{
					this.ReadElements(serializationContext, element, reader);
					// ReadElements returns on the first tag it does not know; reaching here on an
					// element means that tag is unexpected, and skipping it lets the remaining
					// siblings still be read.
					if(!(serializationContext.Result.Failed || reader.EOF || (reader.NodeType != XmlNodeType.Element)))
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
			// Consumes the end tag, or the whole empty element, so the caller's reader rests on
			// the next sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads properties which are serialized as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="reader">Reader.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class attributes are read first; each later attribute is read only while no
			// earlier step has failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// If element is not a CandleModel this is null and the first property assignment below
			// throws.
			CandleModel modelElement = element as CandleModel;
			if (!serializationContext.Result.Failed)
			{
				string path = reader.GetAttribute("path");
				if (path != null)
				{
					string pathValue;
					// A value that cannot be converted is reported as ignored, and the property
					// keeps its current value instead of failing the load.
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(path), out pathValue))
					{
						modelElement.Path = pathValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "path", typeof(string), path);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string url = reader.GetAttribute("url");
				if (url != null)
				{
					string urlValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(url), out urlValue))
					{
						modelElement.Url = urlValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "url", typeof(string), url);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string version = reader.GetAttribute("version");
				if (version != null)
				{
					ZalbeRia.Candle.SystemModel.VersionInfo versionValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(version), out versionValue))
					{
						modelElement.Version = versionValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(ZalbeRia.Candle.SystemModel.VersionInfo), version);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string strategyTemplate = reader.GetAttribute("strategyTemplate");
				if (strategyTemplate != null)
				{
					string strategyTemplateValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(strategyTemplate), out strategyTemplateValue))
					{
						modelElement.StrategyTemplate = strategyTemplateValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "strategyTemplate", typeof(string), strategyTemplate);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string dotNetFrameworkVersion = reader.GetAttribute("dotNetFrameworkVersion");
				if (dotNetFrameworkVersion != null)
				{
					ZalbeRia.Candle.SystemModel.VersionInfo dotNetFrameworkVersionValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(dotNetFrameworkVersion), out dotNetFrameworkVersionValue))
					{
						modelElement.DotNetFrameworkVersion = dotNetFrameworkVersionValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "dotNetFrameworkVersion", typeof(ZalbeRia.Candle.SystemModel.VersionInfo), dotNetFrameworkVersion);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string visibility = reader.GetAttribute("visibility");
				if (visibility != null)
				{
					ZalbeRia.Candle.SystemModel.Visibility visibilityValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(visibility), out visibilityValue))
					{
						modelElement.Visibility = visibilityValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "visibility", typeof(ZalbeRia.Candle.SystemModel.Visibility), visibility);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string isLibrary = reader.GetAttribute("isLibrary");
				if (isLibrary != null)
				{
					bool isLibraryValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(isLibrary), out isLibraryValue))
					{
						modelElement.IsLibrary = isLibraryValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isLibrary", typeof(bool), isLibrary);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string baseAddress = reader.GetAttribute("baseAddress");
				if (baseAddress != null)
				{
					string baseAddressValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(baseAddress), out baseAddressValue))
					{
						modelElement.BaseAddress = baseAddressValue;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "baseAddress", typeof(string), baseAddress);
					}
				}
			}
		}

		/// <summary>
		/// Reads child elements of the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="reader">Reader.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			CandleModel modelElement = element as CandleModel;
			// Child elements are read in one pass; any tag other than externalComponents or
			// component ends it and is left for the caller to report.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				CandleModelSerializer.ReadChildElements(serializationContext, modelElement, reader);
			}
		}

		/// <summary>
		/// Reads child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="reader">Reader.</param>
		private static void ReadChildElements(SerializationContext serializationContext, CandleModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Names are matched by local name only, so the namespace prefix on a child element
				// is not checked.
				switch (reader.LocalName)
				{
					case "externalComponents":
						// An empty container holds no children, and SkipToFirstChild would move
						// past its end, so it is just skipped.
						if (reader.IsEmptyElement)
						{
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						else
						{
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							CandleModelSerializer.ReadCandleModelHasExternalComponentsInstances(serializationContext, ((CandleModel)element), reader);
							// Consumes the rest of the container, including its end tag, after its
							// children have been read.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						break;
					case "component":
						if (reader.IsEmptyElement)
						{
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						else
						{
							Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
							CandleModelSerializer.ReadModelRootHasComponentInstance(serializationContext, ((CandleModel)element), reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						break;
					default:
					    return;
				}
			}
		}

		/// <summary>
		/// Each child is read first as a bare ExternalComponent (short form); only if that fails is
		/// it tried as a full link element, which is then attached to this model as the CandleModel
		/// role player.
		/// </summary>
		private static void ReadCandleModelHasExternalComponentsInstances(SerializationContext serializationContext, CandleModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ZalbeRia.Candle.SystemModel.ExternalComponent.DomainClassId);
				ExternalComponent relationshipTargetInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExternalComponent;
				if (relationshipTargetInstance != null)
				{
					element.ExternalComponents.Add(relationshipTargetInstance);
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(relationshipTargetInstance.GetDomainClass().Id);
					domainClassSerializer.Read(serializationContext, relationshipTargetInstance, reader);
				}
				else
				{
					Type serializerExpectedType = typeof(CandleModelHasExternalComponents);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(CandleModelHasExternalComponents.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					CandleModelHasExternalComponents relationshipInstance = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CandleModelHasExternalComponents;
					if (relationshipInstance != null)
					{
						// A link of exactly the base relationship type should have been written in
						// short form, so a message is reported, though the link is still read.
						if (relationshipInstance.GetType() == serializerExpectedType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CandleModelHasExternalComponents));
						}
						DomainRoleInfo.SetRolePlayer(relationshipInstance, CandleModelHasExternalComponents.CandleModelDomainRoleId, element);
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relationshipSerializer2 = serializationContext.Directory.GetSerializer(relationshipInstance.GetDomainClass().Id);
						relationshipSerializer2.Read(serializationContext, relationshipInstance, reader);
					}
					else
					{
						// A child that is neither a component nor a link is skipped so the loop
						// can move on.
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// The model holds at most one component: if a link already exists, the whole section is
		/// skipped, and otherwise reading stops after the first component or link that is created.
		/// </summary>
		private static void ReadModelRootHasComponentInstance(SerializationContext serializationContext, CandleModel element, XmlReader reader)
		{
			// Checking existing links prevents a second component section from replacing the
			// first.
			if (DomainRoleInfo.GetElementLinks<ModelRootHasComponent>(element, ModelRootHasComponent.CandleModelDomainRoleId).Count > 0)
			{
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ZalbeRia.Candle.SystemModel.Component.DomainClassId);
				Component relationshipTargetInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Component;
				if (relationshipTargetInstance != null)
				{
					element.Component = relationshipTargetInstance;
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(relationshipTargetInstance.GetDomainClass().Id);
					domainClassSerializer.Read(serializationContext, relationshipTargetInstance, reader);
					return;
				}
				else
				{
					Type serializerExpectedType = typeof(ModelRootHasComponent);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(ModelRootHasComponent.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					ModelRootHasComponent relationshipInstance = relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ModelRootHasComponent;
					if (relationshipInstance != null)
					{
						if (relationshipInstance.GetType() == serializerExpectedType)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ModelRootHasComponent));
						}
						DomainRoleInfo.SetRolePlayer(relationshipInstance, ModelRootHasComponent.CandleModelDomainRoleId, element);
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relationshipSerializer2 = serializationContext.Directory.GetSerializer(relationshipInstance.GetDomainClass().Id);
						relationshipSerializer2.Read(serializationContext, relationshipInstance, reader);
						return;
					}
					else
					{
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Creates a diagram element if the tag matches the XML tag name for
		/// the element type, or one of its concrete subclasses.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">
		/// The reader must be positioned on the "start tag" of an element.
		/// </param>
		/// <param name="partition">Partition containing the element being read.</param>
		/// <returns>
		/// New diagram element instance if the node could be read, or <see langword="null"/>.
		/// </returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");

			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;
				// A tag that matches this class's own name takes the fast path; others are looked
				// up among concrete derived classes.
				if (String.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Lazily construct this lookup table only in the rare cases when an actual
					// tag name does not match the preferred tag name.
					if(this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo actualDerivedClassType = null;
					// Tags unknown to the table leave element null, so the caller can try other
					// serializers or skip the node.
					if(this.derivedClasses.TryGetValue(xmlTagName, out actualDerivedClassType) && actualDerivedClassType != null)
					{
						object actualSerializer = serializationContext.Directory.GetSerializer(actualDerivedClassType.Id);

						CandleModelSerializer actualDerivedClassSerializer = actualSerializer as CandleModelSerializer;
						element = actualDerivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates a CandleModel instance.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing Id still creates the element with a fresh Guid so loading can continue,
			// but it is reported as an error.
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid idValue;
				if (idString == null)
				{
					idValue = Guid.NewGuid();
					// Missing ID is an error.
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idValue);
				}
				else
				{
					// A malformed Id throws FormatException or OverflowException; it is reported
					// and null is returned so no element is created.
					idValue = new Guid(idString);
				}
				return new CandleModel(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, idValue));
			}
			catch (ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			// Element creation failed due to an error.
			return null;
		}

		/// <summary>
		/// Since the preferred XML tag name does not match the actual tag name, lazily construct
		/// a lookup table of XML tag name to DomainClassInfo.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The table is filled only on the first mismatch and is kept for this serializer's
			// lifetime; a duplicate tag name among the descendants makes Add throw.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CandleModel.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
			if(descendants != null)
			{
				foreach(DomainClassInfo derivedDomainClass in descendants)
				{
					Type derivedImplementationClass = derivedDomainClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they are never entered as
					// targets.
					if(!derivedImplementationClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer actualSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (actualSerializer != null)
						{
							string xmlTagName = actualSerializer.XmlTagName;
							if(!string.IsNullOrEmpty(xmlTagName))
							{
								this.derivedClasses.Add(xmlTagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a moniker if the tag matches the XML tag name for
		/// the element type or one of its dervied classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">
		/// The reader must be positioned on the "start tag" of a moniker. The reader
		/// must also be positioned within the scope of the list/structure property which
		/// contains the monikers.
		/// </param>
		/// <param name="sourceRolePlayer">
		/// Element that contains the role plaing element referenced by the moniker.
		/// May not be <see langword="null" />
		/// </param>
		/// <param name="relDomainClassId">
		/// Identifier for the relationship domain class that contains the role that the moniker is being read for.
		/// May not be <see langword="null" />
		/// </param>
		/// <param name="partition">Partition containing the element being read.</param>
		/// <returns>
		/// New moniker instance.
		/// </returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string xmlTagName = reader.LocalName;
				if (String.Compare(xmlTagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Lazily construct this lookup table only in the rare cases when an actual
					// tag name does not match the preferred tag name.
					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo actualDerivedClassType = null;
					if (derivedClassMonikers.TryGetValue(xmlTagName, out actualDerivedClassType) && actualDerivedClassType != null)
					{
						object actualSerializer = serializationContext.Directory.GetSerializer(actualDerivedClassType.Id);

						CandleModelSerializer actualDerivedClassSerializer = actualSerializer as CandleModelSerializer;
						moniker = actualDerivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Method used to create a moniker based on serialized data.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing attribute gives null, which is reported as a missing moniker, not an
			// invalid one.
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (monikerString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid g = new Guid(monikerString);
				// Normalising to the "D" form, for example "{0A1B...}" to "0a1b...", lets monikers
				// written in any Guid layout resolve to the same key as the element Id, which
				// Write also emits in "D" form.
				monikerString = g.ToString("D", CultureInfo.CurrentCulture); // normalize the string representation of GUID
				Moniker moniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, CandleModel.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				// Position is recorded only when the reader exposes line information, for use in
				// later resolution error messages.
				if(xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Since the preferred XML tag name does not match the actual tag name, lazily construct
		/// a lookup table of XML tag name to DomainClassInfo.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CandleModel.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach(DomainClassInfo derivedDomainClass in descendants)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer actualSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (actualSerializer != null)
					{
						string monikerTagName = actualSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							derivedClassMonikers.Add(monikerTagName, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion
		
		#region Writing
		/// <summary>
		/// Writes an moniker for this element in the model file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write the moniker for.</param>
		/// <param name="writer">XmlWriter to write the moniker to.</param>
		/// <param name="sourceRolePlayer">
		/// Element that contains the role plaing element referenced by the moniker.
		/// May not be <see langword="null" />.
		/// </param>
		/// <param name="relSerializer">
		/// The serializer for the relationship whose role player is being serialized.
		/// May not be <see langword="null" />.
		/// </param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
	
			// Monikers for this class are the element's Guid; an empty string is written if no
			// name can be computed.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element) ?? String.Empty;
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the root element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Root element.</param>
		/// <param name="rootElementSettings">Settings for the root element.</param>
		/// <param name="writer">Writer for the serialized XML.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are written only if writing the attributes did not fail; the end tag
			// is written regardless so the XML stays balanced.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes properties to XML as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="writer">Writer.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			CandleModel modelElement = element as CandleModel;
			if (!serializationContext.Result.Failed)
			{
				string outPath = modelElement.Path;
				// Null or empty strings are not written; on reading, an absent attribute leaves
				// the property untouched.
				if (!serializationContext.Result.Failed && outPath != null && outPath != string.Empty)
				{
					writer.WriteAttributeString("path", outPath);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string outUrl = modelElement.Url;
				if (!serializationContext.Result.Failed && outUrl != null && outUrl != string.Empty)
				{
					writer.WriteAttributeString("url", outUrl);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				global::ZalbeRia.Candle.SystemModel.VersionInfo propertyValue = modelElement.Version;
				string outVersion = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// The version is always written, even when it holds its default value.
					writer.WriteAttributeString("version", outVersion);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string outStrategyTemplate = modelElement.StrategyTemplate;
				if (!serializationContext.Result.Failed && outStrategyTemplate != null && outStrategyTemplate != string.Empty)
				{
					writer.WriteAttributeString("strategyTemplate", outStrategyTemplate);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				global::ZalbeRia.Candle.SystemModel.VersionInfo propertyValue = modelElement.DotNetFrameworkVersion;
				string outDotNetFrameworkVersion = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(outDotNetFrameworkVersion, "2.0.0.0") != 0)
					{
						writer.WriteAttributeString("dotNetFrameworkVersion", outDotNetFrameworkVersion);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				global::ZalbeRia.Candle.SystemModel.Visibility propertyValue = modelElement.Visibility;
				string outVisibility = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// "Internal" is omitted as the default unless the context asks for defaults to
					// be written.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(outVisibility, "Internal") != 0)
					{
						writer.WriteAttributeString("visibility", outVisibility);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool propertyValue = modelElement.IsLibrary;
				string outIsLibrary = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// "false" is omitted as the default; reading treats an absent isLibrary as
					// leaving the property unchanged.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(outIsLibrary, "false") != 0)
					{
						writer.WriteAttributeString("isLibrary", outIsLibrary);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string outBaseAddress = modelElement.BaseAddress;
				if (!serializationContext.Result.Failed && outBaseAddress != null && outBaseAddress != string.Empty)
				{
					writer.WriteAttributeString("baseAddress", outBaseAddress);
				}
			}
		}

		/// <summary>
		/// Write child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="writer">Writer.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			CandleModel modelElement = element as CandleModel;
			if (!serializationContext.Result.Failed)
			{
				CandleModelSerializer.WriteChildElements(serializationContext, modelElement, writer);
			}
		}

		private static void WriteChildElements(SerializationContext serializationContext, CandleModel element, XmlWriter writer)
		{
			{
								System.Collections.ObjectModel.ReadOnlyCollection<CandleModelHasExternalComponents> links = ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents.GetLinksToExternalComponents(element);
								// No container element is written when there are no external
								// components.
								if (!serializationContext.Result.Failed && links.Count > 0)
								{
									writer.WriteStartElement("externalComponents");
									Type linkType = typeof(ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents);
									foreach(ZalbeRia.Candle.SystemModel.CandleModelHasExternalComponents link in links)
									{
										if (serializationContext.Result.Failed)
										{
											break;
										}
										// Links of a derived relationship type carry more than the
										// target, so the whole link is written; the plain link
										// type is written in short form as just its target
										// element, which is the form the reader expects.
										if (link.GetType() != linkType)
										{
											Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
											serializer.Write(serializationContext, link, writer);
										}
										else
										{
											ZalbeRia.Candle.SystemModel.ExternalComponent targetInstance = link.ExternalComponent;
											Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetInstance.GetDomainClass().Id);
											targetSerializer.Write(serializationContext, targetInstance, writer);
									
										}
									}
									writer.WriteEndElement();
								}
							}
								{
					ZalbeRia.Candle.SystemModel.ModelRootHasComponent link = ZalbeRia.Candle.SystemModel.ModelRootHasComponent.GetLinkToComponent(element);
					{
						{
							{
								{
									// The component container is written only when a component
									// link exists, which matches the reader's single-component
									// rule.
									if (!serializationContext.Result.Failed && link != null)
									{
										writer.WriteStartElement("component");
										Type linkType = typeof(ZalbeRia.Candle.SystemModel.ModelRootHasComponent);
										if (link.GetType() != linkType)
										{
											Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
											serializer.Write(serializationContext, link, writer);
										}
										else
										{
											ZalbeRia.Candle.SystemModel.Component targetInstance = link.Component;
											Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetInstance.GetDomainClass().Id);
											targetSerializer.Write(serializationContext, targetInstance, writer);
									
										}
										writer.WriteEndElement();
									}
								}
							}
						}
					}
			}
		}

		/// <summary>
		/// Determines the qualified name for an element.
		/// </summary>
		/// <param name="directory">XML serializer directory.</param>
		/// <param name="element">Element for which to determine a qualified name.</param>
		/// <returns>A qualified name for the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			CandleModel modelElement = element as CandleModel;
			// Uses the "D" Guid form, the same normalisation the moniker reader applies, so
			// written references resolve on load.
			return modelElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Determines a qualifier to be used with the qualified name to look up an element
		/// during a forwards check for deserialization.
		/// </summary>
		/// <param name="directory">XML serializer directory.</param>
		/// <param name="element">Element for which to determine a qualified name.</param>
		/// <returns>In most cases the Id of the principal domain class instance.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			// Ids are unique by themselves, so no qualifier is needed.
			return String.Empty;
		}

		#endregion
		#region CandleSerializationBehavior
		/// <summary>
		/// Nested class that is the callback method for the .NET framework XML
		/// parser to perform XML validation against the DSL XSD file.
		/// </summary>
		private sealed class CandleSerializationBehaviorSchemaValidationCallback
		{
			private SerializationContext serializationContext;
			private XmlReader reader;

			internal CandleSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				this.serializationContext = serializationContext;
			}

			internal XmlReader Reader
			{
				[DebuggerStepThrough] set { this.reader = value; }
			}

			internal void Handler(Object sender, ValidationEventArgs e)
			{
				// Each validation problem is added to the context's results rather than thrown, so
				// reading continues through the whole file.
				if (serializationContext != null)
					CandleSerializationBehaviorSerializationMessages.SchemaValidationError(serializationContext, this.reader, e.Message);
			}
		}
		#endregion
	}
	#endregion
}
