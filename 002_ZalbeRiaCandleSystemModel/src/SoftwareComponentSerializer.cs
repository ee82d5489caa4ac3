namespace ZalbeRia.Candle.SystemModel
{
	#region SoftwareComponentSerializer

	/// <summary>
	/// Serializer for SoftwareComponent.
	/// </summary>
	public class SoftwareComponentSerializer : ComponentSerializer
	{
		#region Fields
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructors
		/// <summary>
		/// SoftwareComponentSerializer Constructor.
		/// </summary>
		public SoftwareComponentSerializer()
			: base()
		{
		}
		#endregion

		#region Properties

		#region XmlTagName Property

		/// <summary>
		/// The tag name used to serialize and deserialize a SoftwareComponent element.
		/// </summary>
		public override string XmlTagName { [global::System.Diagnostics.DebuggerStepThrough] get { return "softwareComponent"; } }
		#endregion

		#region MonikerTagName Property

		/// <summary>
		/// The tag name used to serialize and deserialize a SoftwareComponent moniker.
		/// </summary>
		public override string MonikerTagName { [global::System.Diagnostics.DebuggerStepThrough] get { return "softwareComponentMoniker"; } }
		#endregion
		#region MonikerAttributeName Property

		/// <summary>
		/// The attribute name used to serialize and deserialize a SoftwareComponent moniker.
		/// </summary>
		public override string MonikerAttributeName { [global::System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }
		#endregion

		#endregion

		#region Methods

		#region Read

		/// <summary>
		/// Populate an instance of the SoftwareComponent class using the XmlReader.
		/// </summary>
		/// <remarks>Call Read() on the XmlReader until the whole element is read.</remarks>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="element">The instance that will be populated.</param>
		/// <param name="reader">XmlReader positioned on the open tag of the instance.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			// Attributes are read first. Child elements are then read only if attribute reading
			// did not mark the context as failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Serialize child elements and elements with non-simple QN's
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Only reached for a non-empty element, because SkipToFirstChild needs content to
				// move into.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// The loop stops at the first non-element node, which is normally the parent's end
				// tag. Any failure recorded in the context also stops it.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					// ReadElements hands back an element it did not recognise. The element is
					// reported and skipped, and reading goes on with its next sibling.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // In case of error, advance to next Element
					}
				}
			}
			// Consumes the end tag, or the whole element when it was empty or reading failed, so
			// the caller's reader always ends up just past this element.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read the child elements and non simple properties of SoftwareComponent.
		/// </summary>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="element">The instance of the element being serialized.</param>
		/// <param name="reader">XmlReader positioned on the open tag of the first child element.</param>
		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// The base class reads its own child elements before this one. This class only sees
			// what the base left unread.
			base.ReadElements(serializationContext, element, reader);

			// The cast gives null when the element is not a SoftwareComponent. The rest of the
			// reading assumes the caller passes one.
			SoftwareComponent instance = element as SoftwareComponent;

			// The base may have consumed every child, or may have failed, so the current node is
			// checked again.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
			    ReadChildElements(serializationContext, instance, reader);
			}
		}

		private static void ReadChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, SoftwareComponent element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				System.String localNameOfChildElement = reader.LocalName;
				switch (localNameOfChildElement)
				{
					case "layers":
					{
						// An empty container such as <layers/> has no children to step into. It is
						// skipped whole, and the loop goes on to the next sibling.
						if (reader.IsEmptyElement)
						{
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // Advance read in case of empty element
							continue;
						}
						// Steps inside the container, so the helper starts on its first child.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadSoftwareComponentHasLayersInstances(serializationContext, element, reader);
						// Leaves the container's end tag behind, so the loop resumes on the next
						// sibling.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // Advance read after subelements
						break;
					}
					case "layerPackages":
					{
						// An empty <layerPackages/> is skipped whole, in the same way as an empty
						// layers container.
						if (reader.IsEmptyElement)
						{
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // Advance read in case of empty element
							continue;
						}
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadComponentHasLayerPackagesInstances(serializationContext, element, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // Advance read after subelements
						break;
					}
					
					default:
						// An unknown tag ends this reader without consuming it. Read then reports
						// it as unexpected and skips it.
						return;
				}
			}
		}

		private static void ReadSoftwareComponentHasLayersInstances(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, SoftwareComponent element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(SoftwareLayer.DomainClassId);
				// First tries the short form, where the child is written directly as a layer
				// element. Null means the tag is not a SoftwareLayer tag or one of its subclasses.
				SoftwareLayer layersInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as SoftwareLayer;
				if (layersInstance != null)
				{
					// The link to this component is created before the layer's own content is
					// read, so the layer already has its parent while its children are read.
					element.Layers.Add(layersInstance);
					// Reading goes through the serializer of the instance's actual class, so a
					// subclass of SoftwareLayer reads its own extra data.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(layersInstance.GetDomainClass().Id);
					derivedSerializer.Read(serializationContext, layersInstance, reader);
				}
				else
				{
		            global::System.Type implClass = typeof(SoftwareComponentHasLayers);

					global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(SoftwareComponentHasLayers.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					// Otherwise the child may be the relationship written in full form. Null here
					// means the tag is neither form.
					SoftwareComponentHasLayers relationshipInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as SoftwareComponentHasLayers;
					if (relationshipInstance != null)
					{
						// The exact link class is always written in short form, so reading it in
						// full form is reported. The link is still read and kept.
						if (relationshipInstance.GetType() == implClass)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(SoftwareComponentHasLayers));
						}

						// The component role is set before Read, so the link already has this
						// component as its source when its other end is resolved.
						global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relationshipInstance, SoftwareComponentHasLayers.SoftwareComponentDomainRoleId, element);

						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(relationshipInstance.GetDomainClass().Id);
						derivedSerializer.Read(serializationContext, relationshipInstance, reader);
					}
					else
					{
						// Unknown subelement of :SoftwareComponent
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // In case of error, advance to next Element
					}
				}
			}
		}

		private static void ReadComponentHasLayerPackagesInstances(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, SoftwareComponent element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(LayerPackage.DomainClassId);
				// Short form: the child is written directly as a layer package element. Null means
				// the tag is not LayerPackage or one of its subclasses.
				LayerPackage layerPackagesInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as LayerPackage;
				if (layerPackagesInstance != null)
				{
					// The package is linked to the component before its content is read.
					element.LayerPackages.Add(layerPackagesInstance);
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(layerPackagesInstance.GetDomainClass().Id);
					derivedSerializer.Read(serializationContext, layerPackagesInstance, reader);
				}
				else
				{
		            global::System.Type implClass = typeof(ComponentHasLayerPackages);

					global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ComponentHasLayerPackages.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					// Full-form fallback for the ComponentHasLayerPackages relationship. Null
					// means the tag matches neither form.
					ComponentHasLayerPackages relationshipInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ComponentHasLayerPackages;
					if (relationshipInstance != null)
					{
						// As for layers, the exact link class is expected in short form. The link
						// is still read after the report.
						if (relationshipInstance.GetType() == implClass)
						{
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ComponentHasLayerPackages));
						}

						// The component end of the link is set before the link's own data is read.
						global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relationshipInstance, ComponentHasLayerPackages.ComponentDomainRoleId, element);

						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(relationshipInstance.GetDomainClass().Id);
						derivedSerializer.Read(serializationContext, relationshipInstance, reader);
					}
					else
					{
						// Unknown subelement of :SoftwareComponent
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // In case of error, advance to next Element
					}
				}
			}
		}

		#endregion
		#region TryCreateInstance

		/// <summary>
		/// If the element being deserialized can be a Microsoft.VisualStudio.Modeling.RootElement, creates the root element to be returned along with a link establishing the root element as the parent of the returned element.
		/// </summary>
		/// <remarks>
		/// Returns null if element being serialized cannot be a root element.
		/// </remarks>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="reader">XmlReader positioned on the open tag of the instance being created.</param>
		/// <param name="partition">The partition the created <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> should belong to.</param>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			global::Microsoft.VisualStudio.Modeling.ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localNameOfInstance = reader.LocalName;
                // The tag is matched exactly, case included, under the current culture. An exact
                // match creates a SoftwareComponent directly.
                if (System.String.Compare(localNameOfInstance, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
                {
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The subclass tag table is built once, on first use, and then cached in this
					// serializer instance.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					// A tag that matches neither this class nor any concrete subclass leaves
					// instance null. The caller then treats the element as some other kind.
					if (derivedClasses.TryGetValue(localNameOfInstance, out derivedClassInfo) && derivedClassInfo != null)
					{
						SoftwareComponentSerializer classSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as SoftwareComponentSerializer;
						// Creation is passed on to the subclass's own serializer. That serializer
						// may use a different Id attribute or constructor.
						instance = classSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}
		/// <summary>
		/// Creates a SoftwareComponent.
		/// </summary>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="reader">XmlReader positioned on the open tag of the instance being created.</param>
		/// <param name="partition">The Partition the element should belong to. Use Element.Partition = ... to set.</param>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Resolve GUID Id
			System.String guidIdValue = reader.GetAttribute("Id");
			try
			{
				System.Guid newElementId;
				// A missing Id is not fatal. A fresh Guid is made and a message is reported, so
				// the element is loaded with a new identity.
				if (guidIdValue == null)
				{
					newElementId = System.Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newElementId);
				}
				else
				{
					// The text must be a form System.Guid can parse, for example the 32 hex digits
					// in hyphenated "D" form. Anything else ends in the catch blocks below.
					newElementId = new System.Guid(guidIdValue);
				}
				return new SoftwareComponent(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, newElementId));
			}
			catch (global::System.ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), guidIdValue);
			}
			catch (global::System.FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), guidIdValue);
			}
			catch (global::System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), guidIdValue);
			}
			// Null here tells TryCreateInstance's caller that no element was created. The reason
			// has already been recorded through the messages.
			return null;
		}
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Keys are compared by the current culture, the same rule TryCreateInstance uses to
			// match tags.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo sourceClass = domainDataDirectory.GetDomainClass(SoftwareComponent.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> subclasses;
			subclasses = sourceClass.AllDescendants;
			if (subclasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo in subclasses)
				{
					global::System.Type implementationClass = domainClassInfo.ImplementationClass;
					// Abstract classes are left out because no element of them can be created from
					// a tag.
					if (!implementationClass.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Subclasses whose serializer has no tag name cannot appear as
							// elements, so they are not listed.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Dictionary.Add throws if two concrete subclasses share a tag
								// name. Tag names must therefore be unique across the hierarchy.
								this.derivedClasses.Add(tagName, domainClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#region TryCreateMonikerInstance

		/// <summary>
		/// If the element being deserialized can be a Moniker, creates the Moniker to be returned.
		/// </summary>
		/// <remarks>
		/// Returns null if element being deserialized cannot be a Moniker.
		/// </remarks>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="reader">XmlReader positioned on the open tag of the moniker being created.</param>
		/// <param name="sourceRolePlayer">Role player of the associated relationship that owns the target of this moniker.</param>
		/// <param name="relDomainClassId">The domain class of the relationship that contains this role player.</param>
		/// <param name="partition">The partition the created <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> should belong to.</param>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			global::Microsoft.VisualStudio.Modeling.Moniker instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localNameOfInstance = reader.LocalName;
				// The moniker tag is matched first. For other tags, the moniker tags of subclasses
				// are looked up.
				if (string.Compare(localNameOfInstance, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This cache is built lazily and separately from the element table, because it
					// is keyed by moniker tag names.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					// An unknown moniker tag gives null, and the reference is then left for other
					// serializers.
					if (derivedClassMonikers.TryGetValue(localNameOfInstance, out derivedClassInfo) && derivedClassInfo != null)
					{
						SoftwareComponentSerializer classSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as SoftwareComponentSerializer;
						instance = classSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Creates a Moniker for SoftwareComponent.
		/// </summary>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="reader">XmlReader positioned on the open tag of the moniker being created.</param>
		/// <param name="sourceRolePlayer">Role player of the associated relationship that owns the target of this moniker.</param>
		/// <param name="relDomainClassId">The domain class of the relationship that contains this role player.</param>
		/// <param name="partition">The partition the created <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> should belong to.</param>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Resolve GUID Id                
			System.String monikerAttributeValue = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			// A reference without an Id attribute cannot be resolved. It is reported and dropped.
			if (monikerAttributeValue == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				System.Guid attributeGuid = new System.Guid(monikerAttributeValue);
				// The text is turned back into the "D" form, lowercase and hyphenated. A reference
				// written as "{...}" or in uppercase then gives the same key as the Id written by
				// WriteMoniker and Write.
				monikerAttributeValue = attributeGuid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
				// The key joins the Id with the relationship class and the target class. The same
				// Id used under another relationship therefore gives a separate moniker.
				global::Microsoft.VisualStudio.Modeling.Moniker monikerInstance = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerAttributeValue, relDomainClassId, SoftwareComponent.DomainClassId, partition.Store), partition.Store);
				monikerInstance.Location = serializationContext.Location;
				// The line and column are kept when the reader supplies them, so a reference that
				// cannot be resolved can be reported at its position in the file.
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					monikerInstance.Line = lineInfo.LineNumber;
					monikerInstance.Column = lineInfo.LinePosition;
				}
				return monikerInstance;
			}
			catch (global::System.FormatException)
			{
				// Text that does not parse as a Guid is reported under the moniker attribute name,
				// and no moniker is made.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttributeValue);
				return null;
			}
			catch (global::System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttributeValue);
				return null;
			}
		}
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo sourceClass = domainDataDirectory.GetDomainClass(SoftwareComponent.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> subclasses;
			subclasses = sourceClass.AllDescendants;
			if (subclasses != null)
			{
				// Unlike the element table, abstract subclasses are kept, because a reference may
				// name an element of any subclass.
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo in subclasses)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							// As with element tags, a duplicate moniker tag name among subclasses
							// makes Add throw.
							this.derivedClassMonikers.Add(tagName, domainClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region WriteMoniker

		/// <summary>
		/// Serializes the specified element to the given writer as a moniker.
		/// </summary>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">XmlWriter with current state to serialize the instance to.</param>
		/// <param name="sourceRolePlayer">Role player of the associated relationship that owns the target of this moniker.</param>
		/// <param name="relSerializer">The serializer for the relationship that contains this role player.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new global::System.ArgumentNullException("relSerializer");
			}
			// The value written is the element's Id in "D" form, which is the form
			// CreateMonikerInstance normalises to when reading.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		#endregion
		#region Write

		/// <summary>
		/// Serializes the specified element to the given writer.
		/// </summary>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">XmlWriter with current state to serialize the instance to.</param>
		/// <param name="rootElementSettings">The settings for this root element.</param>
		/// <remarks>Do not call WriteStartElement() without corresponding WriteEndElement() in this method.</remarks>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}
			// the TargetNamespace can be null if our DSL is not schema aware
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The namespace is written only when the settings give a non-empty one. Otherwise
				// the tag is written with no namespace.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version.ToString(4) needs all four parts to be defined. A version built from
				// only major and minor throws here.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Id is written first, ahead of the other attributes, in "D" form, so CreateInstance
			// can read it back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// After a failure no child elements are written. The end tag is still written below,
			// so the XML stays balanced.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes non-simple-property child elements.
		/// </summary>
		/// <param name="serializationContext">The context for this serialization.</param>
		/// <param name="element">The instance of the element being serialized.</param>
		/// <param name="writer">XmlWriter with current state to serialize the element to.</param>
		/// <remarks>Do not call WriteEndElement() without corresponding WriteStartElement() in this method.</remarks>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			// The cast gives null for an element that is not a SoftwareComponent.
			// WriteChildElements then relies on the caller passing one.
			SoftwareComponent instance = element as SoftwareComponent;

			if (!serializationContext.Result.Failed)
			{
                WriteChildElements(serializationContext, instance, writer);
            }
		}

		private static void WriteChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, SoftwareComponent element, global::System.Xml.XmlWriter writer)
		{
			{
				// SoftwareComponentHasLayers
                global::System.Collections.ObjectModel.ReadOnlyCollection<SoftwareComponentHasLayers> links = SoftwareComponentHasLayers.GetLinksToLayers(element);
				// No container is written when there are no links. Reading treats a missing
				// container the same as an empty one.
				if (!serializationContext.Result.Failed && links.Count > 0)
				{
					writer.WriteStartElement("layers");
		            global::System.Type implClass = typeof(SoftwareComponentHasLayers);

					foreach (SoftwareComponentHasLayers childInstance in links)
					{
						// Stops writing further links once a failure is recorded. The container is
						// still closed below.
						if (serializationContext.Result.Failed)
						{
							break;
						}
						// Links of a subclass carry their own data, so they are written in full
						// form through their own serializer.
						if (childInstance.GetType() != implClass)
						{
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
							serializer.Write(serializationContext, childInstance, writer);
						}
						else
						{
							// Links of the exact class are written in short form, as the layer
							// element alone. Reading recreates the link when it adds the layer to
							// Layers.
							global::Microsoft.VisualStudio.Modeling.ModelElement childInstanceElement = childInstance.SoftwareLayer;
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstanceElement.GetDomainClass().Id);
							serializer.Write(serializationContext, childInstanceElement, writer);
						}
					}
					writer.WriteEndElement();
				}
			}
			{
				// ComponentHasLayerPackages
                global::System.Collections.ObjectModel.ReadOnlyCollection<ComponentHasLayerPackages> links = ComponentHasLayerPackages.GetLinksToLayerPackages(element);
				// Layer packages follow the same rules as layers: nothing is written for zero
				// links, subclass links are written in full form, and exact links in short form.
				if (!serializationContext.Result.Failed && links.Count > 0)
				{
					writer.WriteStartElement("layerPackages");
		            global::System.Type implClass = typeof(ComponentHasLayerPackages);

					foreach (ComponentHasLayerPackages childInstance in links)
					{
						if (serializationContext.Result.Failed)
						{
							break;
						}
						if (childInstance.GetType() != implClass)
						{
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
							serializer.Write(serializationContext, childInstance, writer);
						}
						else
						{
							// Only the package itself is written for the exact link class.
							// ReadComponentHasLayerPackagesInstances rebuilds the link when
							// reading.
							global::Microsoft.VisualStudio.Modeling.ModelElement childInstanceElement = childInstance.LayerPackage;
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstanceElement.GetDomainClass().Id);
							serializer.Write(serializationContext, childInstanceElement, writer);
						}
					}
					writer.WriteEndElement();
				}
			}
		}
		#endregion

		#region CalculateQualifiedName

		/// <summary>
		/// Attempts to calculate element's qualified name in the package in which it is defined.
		/// </summary>
		/// <remarks>Returns null if element's qualified name is not unique or could not be determined.</remarks>
		/// <param name="directory">Serialization directory</param>
		/// <param name="element">The element to calculate the qualified name for.</param>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			SoftwareComponent instance = element as SoftwareComponent;
			// The element must be a SoftwareComponent, because the cast result is used without a
			// check. The name is simply its Id in "D" form, so it is always unique and never null.
			return instance.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}
		#endregion
		#region GetMonikerQualifier

		///<summary>
		/// Returns the qualifying data stored in the moniker serialization layer.
		///</summary>
		/// <remarks>If the serializer for <paramref name="element"/> serializes the moniker qualification data all of the domain classes for the element between the domain class reported by <paramref name="element"/>'s GetDomainClass and the Microsoft.VisualStudio.Modeling.ModelElement class implementing the moniker storage must derive from a common ancestor. This ancestor is the class that implements the moniker storage interface.</remarks>
		/// <param name="directory">Serialization directory</param>
		/// <param name="element">The element to get data from</param>
		/// <returns>The element's qualification data or null if this serializer does not store qualification data.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			// Monikers of this class are keyed by Id alone, so an empty string is returned as the
			// qualifier.
			return string.Empty;
		}
		#endregion

		#endregion
	}
	#endregion
}
