namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer for DataLayerHasPackages.
	/// This type is designed to be used by the DslDirectives and the DslSerializationMetaModel.
	/// It is not designed to be referenced from code.
	/// </summary>
	public class DataLayerHasPackagesSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Lookup table of derived classes by XML tag name.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived classes by moniker tag name.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
		#region Constructor
		/// <summary>
		/// DataLayerHasPackages serializer
		/// </summary>
		public DataLayerHasPackagesSerializer()
		{
		}
		#endregion
		#region Properties
		/// <summary>
		/// XML tag name for DataLayerHasPackages.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This tag identifies the link element when reading; it is compared
				// culture-sensitively in InternalTryCreateInstance.
				return "dataLayerHasPackages";
			}
		}
		/// <summary>
		/// Moniker element tag name for DataLayerHasPackages.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// DataLayerHasPackages doesn't support monikerization.
				return string.Empty;
			}
		}
		/// <summary>
		/// Moniker attribute name for DataLayerHasPackages.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// DataLayerHasPackages doesn't support monikerization.
				return string.Empty;
			}
		}
		/// <summary>
		/// Whether or not DataLayerHasPackages serializes an Id.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id attribute is written or read for this link, so nothing can refer to it by
				// Id.
				return false;
			}
		}
		/// <summary>
		/// Whether or not DataLayerHasPackages monikerization uses full form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion
		#region Read methods
		/// <summary>
		/// Read the XML and set properties on the DataLayerHasPackages instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The DataLayerHasPackages instance to be deserialized.</param>
		/// <param name="reader">XmlReader to be used for deserialization.</param>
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

			// Read the properties first.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once an earlier step has failed, the body is not read at all; the trailing Skip
			// below still runs so the reader ends past this element.
			if (!serializationContext.Result.Failed)
			{
				// An empty element cannot hold the target role player. It is reported as a
				// dangling relationship instead of leaving the link half built.
				if (!reader.IsEmptyElement)
				{
					// Skip to the first child element.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// The role player isn't contained in the parent element.
					// Read the target of DataLayerHasPackages.PackageDomainRoleId
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// After the target role player is read, any remaining sibling elements are
					// handed to ReadElements. ReadElements is empty here, so every extra element
					// is reported as unexpected and skipped. The loop ends on the first
					// non-element node, at end of file, or once the context records a failure.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);

						// This check only fires if ReadElements left the reader on an element.
						// Without the Skip below, the loop would revisit the same element forever.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataLayerHasPackages");
				}
			}

			// Skip past this subtree, so we don't upset our callers
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Read the XML and set properties on the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to be deserialized.</param>
		/// <param name="reader">XmlReader to be used for deserialization.</param>
		protected virtual void ReadTargetRolePlayer(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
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

			global::Microsoft.VisualStudio.Modeling.ModelElement rolePlayer1 = null;
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayer1Serializer = serializationContext.Directory.GetSerializer(global::ZalbeRia.Candle.SystemModel.Package.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Each child element is offered to the Package serializer in turn. Elements it
				// does not recognise are reported and skipped, and the first recognised one
				// becomes the only target; later children are left for the loop in Read.
				rolePlayer1 = rolePlayer1Serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (rolePlayer1 != null)
				{
					// The link was created with placeholder role assignments in CreateInstance.
					// This fills the Package role before the role player's properties are read, so
					// the link is bound even if that read later fails.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as global::Microsoft.VisualStudio.Modeling.ElementLink, global::ZalbeRia.Candle.SystemModel.DataLayerHasPackages.PackageDomainRoleId, rolePlayer1);

					// Now read the role player's element, as that may have property values, or a moniker that we want to resolve.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer1.GetDomainClass().Id);
					rolePlayerSerializer.Read(serializationContext, rolePlayer1, reader);

					// The role player's own Read has already consumed its subtree, so breaking
					// here without Skip leaves the reader on the next sibling. Skipping again
					// would swallow an element that belongs to the caller.
					break; // Don't skip, as this has already skipped past it.
				}

				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}

			// A null here means no child element produced a Package, either because there were
			// none or because every one was unrecognised. The link is then reported as dangling
			// rather than left with a placeholder role.
			if (rolePlayer1 == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataLayerHasPackages");
			}
		}


		/// <summary>
		/// Read the properties of the DataLayerHasPackages element instance that are serialized as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element that will have its properties set.</param>
		/// <param name="reader">XmlReader to be used for deserialization.</param>
		protected virtual void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Read child elements into the element instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element that will have its elements set.</param>
		/// <param name="reader">XmlReader to be used for deserialization.</param>
		protected virtual void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}
		#endregion
		#region TryCreateInstance methods
		/// <summary>
		/// Non-destructively examines near the current reader position to see if this relationship serializer recognizes the element. If so, returns a new element
		/// instance in the given parition loading from the serialized data.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get information from.</param>
		/// <param name="partition">Partition used in creating the element instance.</param>
		/// <returns>A new element instance if the serializer recognizes it or null otherwise.</returns>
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Non-destructively examines near the current reader position to see if this relationship serializer recognizes the element as a derived type of the relationship
		/// being serialized. If so, returns a new element instance in the given parition loading from the serialized data.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get information from.</param>
		/// <param name="partition">Partition used in creating the element instance.</param>
		/// <returns>An element link pointing to the created relationship if the serializer recognizes it as a derivative of the relationship or null otherwise.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}

		/// <summary>
		/// Internal version of TryCreateInstance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get information from.</param>
		/// <param name="partition">Partition used in creating the element instance.</param>
		/// <param name="derivedTypesOnly">Whether creation of this type should be allowed, or only derived types.</param>
		/// <returns></returns>
		private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			// Null means that we didn't create a root.
			global::Microsoft.VisualStudio.Modeling.ModelElement retVal = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// This class supports serialization of derived classes, so we must determine which class we are serializing.

				// Get the Tag name.
				string tagName = reader.LocalName;

				// Check whether or not we are serializing this type, rather than a derivative.
				if (!derivedTypesOnly && string.Compare(tagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					// We want to deserialize this type.
					retVal = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Lookup the derived class info by tag name.
					if (this.derivedClasses == null)
					{
						// Initialize the lookup table.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// Lookup the DomainClass of the element to be deserialized.
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					// Tags that are missing from the table, including this type's own tag when
					// derivedTypesOnly is true, produce null, and the reader is not advanced. That
					// lets the caller offer the element to other serializers.
					if (this.derivedClasses.TryGetValue(tagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// We've found the derived class, so ask it's serializer to do the work.
						DataLayerHasPackagesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DataLayerHasPackagesSerializer;

						// This sets up the state of reader past the serialized relationship, so that the caller can continue reading.
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Creates the model element instance.
		/// This can be overridden to return a model element that is derived from ModelElement, e.g. a diagram element used in a diagram.
		/// This element must already have the role assignments correctly placeholderized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to create the element instance from.</param>
		/// <param name="partition">Partition to create the element in.</param>
		/// <returns>This implementation creates a DataLayerHasPackages instance, which will not support diagram display (if it was used in a diagram in the domain model).</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both roles start as placeholders; the Package role is bound later in
			// ReadTargetRolePlayer. The Layer role is not set anywhere in this class.
			return new global::ZalbeRia.Candle.SystemModel.DataLayerHasPackages(partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::ZalbeRia.Candle.SystemModel.DataLayerHasPackages.LayerDomainRoleId), global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::ZalbeRia.Candle.SystemModel.DataLayerHasPackages.PackageDomainRoleId)});
		}

		/// <summary>
		/// Lookup the derived class info by tag name.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// A duplicate XmlTagName among descendants makes Add throw, so each non-abstract
			// descendant with a serializer must have a distinct tag.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainRelationshipInfo = domainDataDirectory.GetDomainClass(DataLayerHasPackages.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = rootDomainRelationshipInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)
				{
					global::System.Type derivedImplementationClass = derivedClass.ImplementationClass;
					// Abstract descendants cannot be instantiated, so they are never entered in
					// the table.
					if (!derivedImplementationClass.IsAbstract) // only proceed if it is a candidate for deserialization.
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedRelationshipSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedRelationshipSerializer != null) // we can deserialize it
						{
							string derivedXmlTagName = derivedRelationshipSerializer.XmlTagName;
							// Descendants with a null or empty tag are left out, so an empty
							// string can never be looked up as a match.
							if (!string.IsNullOrEmpty(derivedXmlTagName)) // it has an XmlTagName
							{
								this.derivedClasses.Add(derivedXmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#region TryCreateMonikerInstance methods
		/// <summary>
		/// Non-destructively examines near the current reader position to see if this relationship serializer recognizes the
		/// moniker and if so, it sets up to create a placeholder representing the relationship using the serialized moniker. Not all serializers
		/// support monikerized serialization.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get information from.</param>
		/// <param name="sourceRolePlayer">Source role player that will participate in the relationship.</param>
		/// <param name="relDomainClassId">Relationship domain class.</param>
		/// <param name="partition">Partition used in creating the moniker instance.</param>
		/// <returns>A moniker instance if the serializer recognizes it or null otherwise.</returns>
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

			global::Microsoft.VisualStudio.Modeling.Moniker retVal = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// This class supports serialization of derived classes, so we must determine which class we are serializing.

				// Get the Tag name.
				string tagName = reader.LocalName;

				// Check whether or not we are serializing this type, rather than a derivative.
				if (string.Compare(tagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					// We want to deserialize this type.
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Lookup the derived class info by tag name.
					if (this.derivedClassMonikers == null)
					{
						// Initialize the lookup table.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// Lookup the DomainClass of the element to be deserialized.
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// We've found the derived class, so ask it's serializer to do the work.
						DataLayerHasPackagesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DataLayerHasPackagesSerializer;

						// This sets up the state of reader past the serialized relationship, so that the caller can continue reading.
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Create a Moniker from the given sourceRolePlayer, moniker and partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get information from.</param>
		/// <param name="sourceRolePlayer">Source role player that will participate in the relationship.</param>
		/// <param name="relDomainClassId">Relationship domain class.</param>
		/// <param name="partition">Partition used in creating the moniker.</param>
		/// <returns>Moniker created.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Calling this for this type always throws, so moniker creation can only come from a
			// derived serializer that overrides it.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Lookup the derived class moniker info by tag name.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainRelationshipInfo = domainDataDirectory.GetDomainClass(DataLayerHasPackages.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = rootDomainRelationshipInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedRelationshipSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedRelationshipSerializer != null) // we can deserialize it
					{
						string derivedMonikerTagName = derivedRelationshipSerializer.MonikerTagName;
						// Unlike the element table, abstract descendants are not filtered out
						// here; only an empty moniker tag excludes a class. For this type's own
						// empty tag, nothing is added.
						if (!string.IsNullOrEmpty(derivedMonikerTagName)) // it has a MonikerTagName
						{
							// Duplicate moniker tags among descendants make Add throw.
							this.derivedClassMonikers.Add(derivedMonikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#region WriteMoniker methods
		/// <summary>
		/// Write the element as a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to create moniker from.</param>
		/// <param name="writer">Xml writer to write moniker to.</param>
		/// <param name="sourceRolePlayer">Source role player to be written.</param>
		/// <param name="relSerializer">Relationship serializer to be used to generate this moniker.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Monikers for this link are reported as a serialization error instead of being
			// written, consistent with the empty moniker names above.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DataLayerHasPackages");
		}
		#endregion
		#region Write methods
		/// <summary>
		/// Write an element to the xml writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to be serialized.</param>
		/// <param name="writer">XmlWriter to be used for serialization.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// This type is never written on its own; any attempt to do so throws.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Writes the properties of the element instance as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being serialized.</param>
		/// <param name="writer">XmlWriter to be used for serialization.</param>
		protected virtual void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes child elements of the element that are serialized as elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being serialized.</param>
		/// <param name="writer">XmlWriter to be used for serialization.</param>
		protected virtual void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}
		#endregion
		#region Qualified Name methods
		/// <summary>
		/// Calculate the qualification for an element as used in a serialized xml graph.
		/// </summary>
		/// <param name="directory">Directory used to find serializer for target type.</param>
		/// <param name="element">Element to Qualify.</param>
		/// <returns>Qualifier.</returns>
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

			// The cast yields null for an element of another type, and the next line would then
			// throw NullReferenceException. Callers must pass a DataLayerHasPackages.
			DataLayerHasPackages relationship = element as DataLayerHasPackages;

			// Qualify the relationship via its source role player.
			global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer = relationship.Layer;
			// The qualifier is delegated to the Layer's own serializer, so links under the same
			// layer share its qualified name. When the link has no layer, the result is an empty
			// string.
			if (sourceRolePlayer != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo sourceRolePlayerClassInfo = sourceRolePlayer.GetDomainClass();
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceRolePlayerClassSerializer = directory.GetSerializer(sourceRolePlayerClassInfo.Id);
				return sourceRolePlayerClassSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Calculate the qualification for an element as used in a serialized hyperlink expression -- i.e. a single
		/// href="x" or href="&lt;domainmonikername&gt;:nxasadasda" string.
		/// </summary>
		/// <param name="directory">Directory used to find target role serializer.</param>
		/// <param name="element">Element to Qualify.</param>
		/// <returns>Qualifier.</returns>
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

			DataLayerHasPackages relationship = element as DataLayerHasPackages;

			// Qualify the relationship via its source role player.
			global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer = relationship.Layer;
			// The same delegation to the Layer serializer as CalculateQualifiedName, applied to
			// hyperlink qualifiers. A link without a layer gets an empty qualifier.
			if (sourceRolePlayer != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo sourceRolePlayerClassInfo = sourceRolePlayer.GetDomainClass();
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceRolePlayerClassSerializer = directory.GetSerializer(sourceRolePlayerClassInfo.Id);
				return sourceRolePlayerClassSerializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return string.Empty;
		}
		#endregion
	}
}
