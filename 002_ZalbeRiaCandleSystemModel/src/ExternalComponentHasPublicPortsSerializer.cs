namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;

	/// <summary>
	/// Serializer for the link from an external component to one of its public ports. The link is
	/// read as an element containing its port, and it is never written as a moniker or by itself.
	/// </summary>
	public class ExternalComponentHasPublicPortsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Built the first time InternalTryCreateInstance needs to look past the link's own tag,
		/// then reused; null means not built yet.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same lazy rule as derivedClasses, but keyed by moniker tag names and filled only from
		/// TryCreateMonikerInstance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Initializes a new instance of ExternalComponentHasPublicPortsSerializer
		/// </summary>
		public ExternalComponentHasPublicPortsSerializer() : base()
		{
		}

		#region Properties

		/// <summary>
		/// Gets the name of the XML tag for class 'ExternalComponentHasPublicPorts'
		/// </summary>
		public override string XmlTagName
		{
            [DebuggerStepThrough]
			get { return @"externalComponentHasPublicPorts"; }
		}

		/// <summary>
		/// Gets the name of the moniker element for class 'ExternalComponentHasPublicPorts'
		/// </summary>
		public override string MonikerTagName
		{
            // Empty because the link is never written as a moniker; see WriteMoniker.
            [DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the name of the moniker attribute for this serializer
		/// </summary>
		public override string MonikerAttributeName
		{
            // Empty for the same reason as MonikerTagName; no attribute holds a reference to this
            // link.
            [DebuggerStepThrough]
			get { return String.Empty; }
		}

		#endregion

		#region Read Methods

		/// <summary>
		/// Read a ExternalComponentHasPublicPorts element and populate the caller supplied ModelElement accordingly
		/// </summary>
		/// <param name="serializationContext">SerializationContext for resolving qualified references during deserialization</param>
		/// <param name="element">ModelElement to populate with data in the serialized format</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			#region Preconditions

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

			// start reading at the beginning of the element
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// if no errors occurred while reading attributes
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no port child, so the link cannot be completed and is
				// reported as dangling instead.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// The port has to be the first child. It is read before the loop so that later
					// elements cannot be taken for the role player.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Each pass lets ReadElements consume the elements it recognises. The loop
					// stops at a failure, at end of input, or at the end tag of this element.
					while (!serializationContext.Result.Failed && !reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							// Whatever ReadElements left in place is reported and skipped, so
							// every pass moves the reader forward and the loop cannot stall on one
							// element.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing link tag carries no port, so the link is reported as
					// dangling.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ExternalComponentHasPublicPorts");
				}
			}

			// This runs even after a failure or an empty element, so the reader always ends up
			// past this element's end tag and the caller's loop can go on with the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads a TargetRolePlayer element (may actually be subclass of TargetRolePlayer) that is playing the Port role in an instance of ExternalComponentHasPublicPorts
		/// </summary>
		/// <param name="serializationContext">SerializationContext for resolving qualified references during deserialization</param>
		/// <param name="element">ModelElement to populate with data in the serialized format</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			#region Preconditions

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

			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(
				ExternalPublicPort.DomainClassId);

			// read in the TargetRolePlayer element
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Returns null when the current element is not a port tag, so the loop reports the
				// element as unexpected, skips it and tries the next sibling until a port is found
				// or the children run out.
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// set the role player in the Port Domain Role
					DomainRoleInfo.SetRolePlayer(
						element as ElementLink, ExternalComponentHasPublicPorts.PortDomainRoleId, targetRolePlayer);

					// The serializer is looked up from the created instance's own domain class,
					// not from ExternalPublicPort, so a subclass created by TryCreateInstance is
					// read with its own rules.
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					elementSerializer.Read(serializationContext, targetRolePlayer, reader);

					// Only the first port element becomes the role player. Any sibling elements
					// after it go back to the loop in Read, which hands them to ReadElements and
					// reports whatever is left as unexpected.
					break;
				}

				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}

			// targetRolePlayer stays null when no child element was a port, including when the
			// children ran out; the link is then reported as dangling, with its Port role still a
			// placeholder.
			if (targetRolePlayer == null)
			{
				CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ExternalComponentHasPublicPorts");
			}
		}

		/// <summary>
		/// Reads properties from element attributes
		/// </summary>
		/// <param name="serializationContext">SerializationContext for resolving qualified references during deserialization</param>
		/// <param name="element">ModelElement to populate with data in the serialized format</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext,
			ModelElement element, System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Reads nested elements
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during deserialization</param>
		/// <param name="element">ModelElement to populate with data in the serialized format</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element,
			System.Xml.XmlReader reader)
		{
		}

		#endregion

		#region Create Instance Methods

		/// <summary>
		/// Create an instance of ExternalComponentHasPublicPorts based on data in serialized format
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during deserialization</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		/// <param name="partition">Partition to create the new ModelElement in</param>
		/// <returns>An instance of ExternalComponentHasPublicPorts or null if the partition wasn't specified</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			#region Preconditions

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

			// derivedTypesOnly is false, so the link's own tag is accepted as well as the tags of
			// derived links.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Create an instance of ExternalComponentHasPublicPorts or a derived class based on data in serialized format
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during deserialization</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		/// <param name="partition">Partition to create the new ModelElement in</param>
		/// <returns>An instance of ExternalComponentHasPublicPorts or a derived class. Will return null if derived element is present, but corresponding derived class cannot be found.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			#region Preconditions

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

			// derivedTypesOnly is true, so only tags of derived link classes match; the link's own
			// tag yields null.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Creates an instance of ExternalComponentHasPublicPorts or a derived class (if present) based on data in serialized format
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during deserialization</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		/// <param name="partition">Partition to create the element and associated model in</param>
		/// <param name="derivedTypesOnly">true if derived classes are excluded from consideration</param>
		/// <returns></returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			// Stays null when the context has already failed, the reader is at end of input or not
			// on an element, or no known tag matches.
			ModelElement element = null;

			// possibility to encounter the placeholder
			// assumption: caller has read past starting tag of reader
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// this test will fail if an instance of ExternalComponentHasPublicPorts tries to read a derived class element
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// check the derived classes
					if (derivedClasses == null)
					{
						// first time
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// now check the table to see if ExternalComponentHasPublicPorts or a subclass is being instantiated
					DomainClassInfo derivedClass = null;
					// A tag that is not in the table leaves element null, which callers treat as
					// nothing created for this position.
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The serializer found for a derived class is used only through this
						// class's members, so it has to be an
						// ExternalComponentHasPublicPortsSerializer or a subclass of it.
						ExternalComponentHasPublicPortsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ExternalComponentHasPublicPortsSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of ExternalComponentHasPublicPorts element
		/// </summary>
		/// <param name="serializationContext">SerializationContext for resolving qualified references during deserialization</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		/// <param name="partition">The partition that the created element will reside in</param>
		/// <returns>ExternalComponentHasPublicPorts instance for the serialized data</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders so the link can exist before either end is known.
			// ReadTargetRolePlayer replaces the Port placeholder with the first port element it
			// reads.
			return new ExternalComponentHasPublicPorts(
				partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(ExternalComponentHasPublicPorts.ParentDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(ExternalComponentHasPublicPorts.PortDomainRoleId));
		}

		/// <summary>
		/// Builds a lookup table mapping element names to domain classes. The element names
		/// are derived by querying the serializer for each class for the appropriate XmlTagName
		/// and the exclusion of abstract and non-concrete classes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during deserialization</param>
		/// <param name="domainDataDirectory">The data directory owning the model info on which the lookup table is based</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The table is built with the culture in effect on first use and kept for this
			// serializer instance; later lookups compare using that same culture.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Enumerate derived classes
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ExternalComponentHasPublicPorts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = classInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					System.Type implClass = derivedClassInfo.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no entry and their tags
					// fall through to "not found".
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							// NOTE: the XmlTagName is calculated by the serializer and will take into account
							// any directives that may have been declared to redirect the element name
							string tagName = serializer.XmlTagName;
							// A descendant whose serializer has no tag name can only be written,
							// never read back by tag, so it is left out.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Dictionary.Add throws if two concrete descendants report the
								// same tag name, so every derived serializer needs a distinct
								// XmlTagName.
								this.derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}

		#region Monikers

		/// <summary>
		/// Create an instance of ExternalComponentHasPublicPorts based on moniker data in serialized format
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during deserialization</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		/// <param name="sourceRolePlayer">The element that hosts the link property</param>
		/// <param name="relDomainClassId">The relationship class</param>
		/// <param name="partition">The partition that the moniker is to resolve in</param>
		/// <returns>Embedding model element or global model element depending on where the future elements are to be created</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Preconditions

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

			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				// assume caller has advanced past starting tag of monikerTagName
				string localName = reader.LocalName;
				// MonikerTagName is empty here, and an element read by XmlReader always has a
				// non-empty local name, so this branch is not taken for element nodes and lookup
				// goes to the derived-moniker table.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// CreateMonikerInstance on this class throws NotSupportedException; only a
					// derived serializer's override can produce a moniker.
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// check the derived classes
					if (derivedClassMonikers == null)
					{
						// first time
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// now check the table to see if ExternalComponentHasPublicPorts or a subclass is being instantiated
					DomainClassInfo derivedClass = null;
					// An unknown moniker tag leaves moniker null rather than raising an error
					// here.
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						ExternalComponentHasPublicPortsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ExternalComponentHasPublicPortsSerializer;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create an instance of ExternalComponentHasPublicPorts based on moniker data in serialized format from a <paramref name="sourceRolePlayer"/>
		/// </summary>
		/// <param name="serializationContext">SerializationContext for resolving qualified references during deserialization</param>
		/// <param name="reader">XmlReader containing data in the serialized format</param>
		/// <param name="sourceRolePlayer">The element that hosts the link property</param>
		/// <param name="relDomainClassId">The relationship class</param>
		/// <param name="partition">The partition that the moniker is to resolve in</param>
		/// <returns>Embedding model element or global model element depending on where the future elements are to be created</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This should never be called because relationships cannot be monikerized
			throw new NotSupportedException();
		}

		/// <summary>
		/// Builds a lookup table mapping moniker names to domain relationship classes. The moniker names
		/// are derived by querying the serializer for each class for the appropriate MonikerTagName
		/// and the exclusion of abstract and non-concrete classes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during deserialization</param>
		/// <param name="domainDataDirectory">The data directory owning the model info on which the lookup table is based</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Enumerate derived classes
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ExternalComponentHasPublicPorts.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = classInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in descendants)
				{
					// Unlike the instance table, abstract descendants are not filtered out here;
					// only the serializer's moniker tag name decides inclusion.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						// NOTE: the MonikerTagName is calculated by the serializer and will take into account
						// any directives that may have been declared to redirect the element name
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// As with the instance table, a duplicate moniker tag among
							// descendants makes Add throw.
							this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}

		#endregion

		#endregion

		#region Write Methods

		#region Moniker Methods

		/// <summary>
		/// Write a single moniker to XML
		/// </summary>
		/// <param name="serializationContext">SerializationContext used for resolving qualified references during the serialization</param>
		/// <param name="element">ModelElement containing source data</param>
		/// <param name="writer">XmlWriter to write serialized data to</param>
		/// <param name="sourceRolePlayer">The element that hosts the link property</param>
		/// <param name="relSerializer">The serializer for the relationship containing the moniker</param>
		/// <remarks>It will be the first property on the first relationship reached when walking 
		/// depth first along relationships starting at the containing root element.
		/// If a metaclass doesn't explicitly override VerifyMonikerWriteTargetProperty
		/// and other moniker properties, the first moniker reached in walking ALL properties
		/// (not just the optimized set returned by GetOptimizedModelElements) depth first in
		/// any order though potentially ending with an element of a different metaclass
		/// than is on the other side of the relationship, is used.
		/// VerifyMonikerWriteTargetProperty is called on the element with its IMonikerReference
		/// and monikerTagName and its source element.</remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element,
			System.Xml.XmlWriter writer, ModelElement sourceRolePlayer,
			Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// The link has no moniker form, so a request to write one becomes a serialization
			// message in the context instead of XML output.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ExternalComponentHasPublicPorts");
		}

		#endregion

		/// <summary>
		/// Writes a ExternalComponentHasPublicPorts instance
		/// </summary>
		/// <param name="serializationContext">Serialization context for accumulating errors and resolving qualified references during the serialization</param>
		/// <param name="element">Instance to write</param>
		/// <param name="writer">Xml Writer</param>
		/// <param name="rootElementSettings">Settings for root instance serialization</param>
		/// <remarks>Relationships are always embedded elements even when a separate serializer is present.
		/// Caller is expected to have written start element tag and also to write end element tag after this call.</remarks>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing this link through its own serializer is not supported; the link reaches the
			// saved file only through other serializers.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Write ExternalComponentHasPublicPorts instance as Xml attributes
		/// </summary>
		/// <param name="serializationContext">Serialization context for accumulating errors and resolving qualified references during the serialization</param>
		/// <param name="element">Instance to write</param>
		/// <param name="writer">Xml Writer</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Write ExternalComponentHasPublicPorts instance as nested Xml elements
		/// </summary>
		/// <param name="serializationContext">Serialization context for accumulating errors and resolving qualified references during the serialization</param>
		/// <param name="element">Instance to write</param>
		/// <param name="writer">Xml Writer</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}

		#endregion

		#region QualifiedName Methods

		/// <summary>
		/// Calculate a fully qualified name for the given instance of the ExternalComponentHasPublicPorts relationship.
		/// The qualified name will be based on the source role player's qualified name
		/// </summary>
		/// <param name="directory">DomainDataDirectory for resolving qualified name strings</param>
		/// <param name="element">The relationship to get a qualified name for</param>
		/// <returns>The name or empty string if element is not a relationship</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Preconditions

			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			#endregion

			ExternalComponentHasPublicPorts rel = element as ExternalComponentHasPublicPorts;

			// The source role is one that was declared in the 'from' clause,
			// the target role is one that was declared in the 'to' clause of the
			// InnerRelationship markup in the domain model file.
			ModelElement sourceRole = rel.Parent;

			if (null != sourceRole)
			{
				// The parent's serializer is chosen by its actual domain class, so a subclass of
				// the parent can apply its own naming rules.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceRoleSerializer = directory.GetSerializer(sourceRole.GetDomainClass().Id);
				return sourceRoleSerializer.CalculateQualifiedName(directory, sourceRole);
			}

			return string.Empty;
		}

		/// <summary>
		/// Calculates the prefix that should be prepended to the moniker qualified name
		/// that is related to the current ExternalComponentHasPublicPorts instance.
		/// </summary>
		/// <param name="directory">DomainDataDirectory for resolving qualified name strings</param>
		/// <param name="element">A ExternalComponentHasPublicPorts instance that directly or indirectly plays the DomainRole whose name is being monikerized</param>
		/// <returns>Qualifier string in the form of "x.y.z"</returns>
		/// <remarks>This method is called only in the context of monikerization of a property declared on
		/// ExternalComponentHasPublicPorts or some nested class of ExternalComponentHasPublicPorts.
		/// The following rules need to hold true:
		/// GetMonikerQualifier(element.SourceRolePlayer)==x.y.z &amp;&amp;
		/// GetMonikerQualifier(element.TargetRolePlayer)==x.y.z.GetMonikerQualifier(element.SourceRolePlayer)==x.y
		/// </remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Preconditions

			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			#endregion

			ExternalComponentHasPublicPorts rel = element as ExternalComponentHasPublicPorts;

			// The moniker qualifier, like the qualified name, comes from the Parent end; the Port
			// end plays no part.
			ModelElement sourceRole = rel.Parent;

			// this is a relationship without a moniker instance
			if (null != sourceRole)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceRoleSerializer = directory.GetSerializer(sourceRole.GetDomainClass().Id);
				return sourceRoleSerializer.GetMonikerQualifier(directory, sourceRole);
			}

			return string.Empty;
		}

		#endregion

		#region Serialization Behavior Properties

		/// <summary>
		/// Should elements of this type serialize their Ids
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id attribute is written or expected for this link, so it cannot be found
				// again by Id after loading.
				return false;
			}
		}

		/// <summary>
		/// Should this element use the full form or short form
		/// </summary>
		public override bool UsesFullForm
		{
			// Short form: the element carries no separate role-player wrapper elements, and the
			// port element sits directly inside the link's tag, which is the form Read expects.
			get { return false; }
		}

		#endregion
	}
}
