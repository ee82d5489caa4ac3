using System;
using System.Xml;

namespace ZalbeRia.Candle.SystemModel
{
	#region Serializer for 'InterfaceLayer'

	/// <summary>
	/// InterfaceLayer serializer.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class InterfaceLayerSerializer : SoftwareLayerSerializer
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of InterfaceLayerSerializer.
		/// </summary>
		public InterfaceLayerSerializer()
			: base()
		{
		}

		#endregion

		#region Custom Serializer Code

		/// <summary>
		/// Both tables are filled lazily on the first unmatched tag and reused afterwards; null
		/// means not yet built.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = null;
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers = null;

		#endregion

		#region Serializing Element

		#region Element serialize constants

		/// <summary>
		/// XML tag name for InterfaceLayer.
		/// </summary>
		public override string XmlTagName
		{ [global::System.Diagnostics.DebuggerStepThrough] get { return "interfaceLayer"; } }

		#endregion

		#region Element deserialize method

		/// <summary>
		/// Deserializes an instance of InterfaceLayer.
		/// </summary>
		/// <param name="serializationContext">Deserialization context.</param>
		/// <param name="element">The instance to deserialize into.</param>
		/// <param name="reader">XmlReader to read serialized.</param>
		/// <returns>None.</returns>
		/// <exception cref="System.ArgumentNullException">thrown when any of the parametes is null.</exception>
		public override void Read(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlReader reader)
		{
			// These checks run before any reader movement, so a null argument leaves the reader
			// position unchanged.
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			// Attributes must be read while the reader is still on the start tag, before
			// SkipToFirstChild moves it into the children.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Ignore child elements, if element was defined as empty.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Read over 'interfaceLayer' element start tag.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

				// Read child elements (navigable properties and roles).
				while (!serializationContext.Result.Failed
					&& !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					// ReadElements consumes at most the one serviceContracts group per call; the
					// check after it catches any element still sitting at the reader, so an
					// unknown child costs one warning and is skipped rather than aborting the
					// load.
					this.ReadElements(serializationContext, element, reader);
				
					// If child elements were not consumed, report and skip them.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						// Reporting goes through the context, so loading continues unless the
						// message marks the result failed, which then ends the loop.
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}	// if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				}	// while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			}	// if(!serializationContext.Result.Failed && !reader.IsEmptyElement)

			// Read over 'interfaceLayer' element end tag.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}	// public override void Read

		/// <summary>
		/// Read metadata from the current element's attributes.
		/// </summary>
		/// <param name="serializationContext">Deserialization context.</param>
		/// <param name="element">The instance to deserialize into.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <exception cref="System.ArgumentNullException">thrown when any of the parameters is null.</exception>
		protected override void ReadPropertiesFromAttributes(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlReader reader)
		{
			// Read Properties from base.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// Cast to the context class.
			SystemModel.InterfaceLayer classInstance = (element as SystemModel.InterfaceLayer);

			#region Level property deserialize
			// Once an earlier step in the base has failed, the level attribute is neither read nor
			// reported.
			if (!serializationContext.Result.Failed)
			{
				string propertyString = reader.GetAttribute("level");
				if (propertyString != null)
				{
					// Level.
					short propertyValue;
					// The value is unescaped before parsing as a 16-bit integer; a value out of
					// range, such as "40000", or not numeric fails TryGetValue, is reported as
					// ignored and Level keeps its current value. A missing attribute is not
					// reported at all.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<short>(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(propertyString), out propertyValue))
						classInstance.Level = propertyValue;
					else
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "level", typeof(short), propertyString);
				}
			}
			#endregion
		}	// protected override void ReadPropertiesFromAttributes

		/// <summary>
		/// Read child elements.
		/// </summary>
		/// <param name="serializationContext">Deserialization context.</param>
		/// <param name="element">The instance to deserialize into.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <exception cref="System.ArgumentNullException">thrown when any of the parameters is null.</exception>
		protected override void ReadElements(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlReader reader)
		{
			// Read Elements from base.
			base.ReadElements(serializationContext, element, reader);

			// The as-cast gives null for an element of another type; ReadChildElements would then
			// fail on the first contract it adds, so callers must pass an InterfaceLayer.
			SystemModel.InterfaceLayer classInstance = (element as SystemModel.InterfaceLayer);

			// Read as many properties as possible, skipping each element that cannot be consumed
			if (!serializationContext.Result.Failed
				&& !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, classInstance, reader);
			}	// if (!reader.EOF)
		}	// protected override void ReadElements

		#region ReadChildElements

		/// <summary>
		/// Read child elements.
		/// </summary>
		/// <param name="serializationContext">Deserialization context.</param>
		/// <param name="element">The instance to deserialize into.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <exception cref="System.ArgumentNullException">thrown when any of the parameters is null.</exception>
		/// <exception cref="System.InvalidOperationException">thrown when deserialization fails.</exception>
		private static void ReadChildElements(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			SystemModel.InterfaceLayer element,
			global::System.Xml.XmlReader reader)
		{
			// Only an element named serviceContracts is consumed here; any other child is left
			// unread so Read can report it as unexpected and skip it.
			if (!serializationContext.Result.Failed
				&& !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element
				&& string.Compare(reader.LocalName, "serviceContracts", global::System.StringComparison.CurrentCulture) == 0 )
			{
				// An empty serviceContracts element has no end tag, so SkipToFirstChild and the
				// closing Skip must not run; a single Skip moves past it.
				if (reader.IsEmptyElement)
				{
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);	// Skip empty element.
					return;
				}
			
				// Read over 'serviceContracts' element start tag.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

				// Read ServiceContract or InterfaceLayerHasContracts instances.
				ReadInterfaceLayerHasContractsInstances(serializationContext, element, reader);

				// Read over 'serviceContracts' element end tag.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}	// if (!serializationContext.Result.Failed
		}	// private static void ReadChildElements

		private static void ReadInterfaceLayerHasContractsInstances(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			SystemModel.InterfaceLayer element,
			global::System.Xml.XmlReader reader)
		{
			// Each pass must consume exactly one element, either through a serializer's Read or
			// through Skip; otherwise the loop would never end. It stops at the end tag of
			// serviceContracts, at end of file, or once any error is recorded.
			while (!serializationContext.Result.Failed
				&& !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Attempt deserializing ServiceContract first.
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(SystemModel.ServiceContract.DomainClassId);
				// TryCreateInstance returns null, without consuming input, when the current tag is
				// neither interfaceLayer's contract tag nor a known derived tag, which is what
				// lets the relationship form be tried next on the same element.
				SystemModel.ServiceContract child = (classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as SystemModel.ServiceContract);
				// A contract read in its element form gets its link created here by adding it to
				// ServiceContracts, so the link itself is never present in the XML for this form.
				if( child != null )
				{
					// Add relationship role as an assignment.
					element.ServiceContracts.Add(child);
					
					// Serialize the instance into the element.
					classSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					// Read must run after the Add so the child is already attached to this layer
					// while its own properties and nested elements are loaded; Read also advances
					// the reader past the child's end tag, which keeps the loop moving.
					classSerializer.Read(serializationContext, child, reader);
				}
				else
				{
					// Another possibility: there is an ElementLink (relationship) instead of ModelElement.
					System.Type shortFormType= typeof(SystemModel.InterfaceLayerHasContracts);
					classSerializer = serializationContext.Directory.GetSerializer(SystemModel.InterfaceLayerHasContracts.DomainClassId);
					global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = (classSerializer as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer);
					// This cast yields null when the registered serializer is not a relationship
					// serializer, and the next call would then throw; the shown code relies on the
					// directory always registering one for InterfaceLayerHasContracts.
					SystemModel.InterfaceLayerHasContracts relChild = (relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as SystemModel.InterfaceLayerHasContracts);

					if (relChild != null)
					{
						// The exact base link type is written in short form, as the bare contract,
						// by WriteChildElements, so finding it in link form here is reported; a
						// derived link type is expected in this form and passes silently.
						if (relChild.GetType() == shortFormType)
							CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(SystemModel.InterfaceLayerHasContracts));
						// Set the InterfaceLayer role of the relationship
						global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(relChild as global::Microsoft.VisualStudio.Modeling.ElementLink, SystemModel.InterfaceLayerHasContracts.InterfaceLayerDomainRoleId, element);

						// Serialize the instance into the linkElement
						classSerializer = serializationContext.Directory.GetSerializer(relChild.GetDomainClass().Id);
						// The InterfaceLayer role is set before Read so the link is complete while
						// its target role and properties are deserialized from the element.
						classSerializer.Read(serializationContext, relChild, reader);
					}
					else	// Anything else.
					{
						// Skip unknown elements silently
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}	// if (child != null)
			}	// while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
		}	// private static void ReadInterfaceLayerHasContractsInstances

		#endregion
		#endregion

		#region Serializing root elements

		/// <summary>
		/// Try to create an instance of the given type.
		/// </summary>
		/// <param name="serializationContext">Current serialization context.</param>
		/// <param name="reader">Reader opened at the current instance root element.</param>
		/// <param name="partition">Partition where instance will be created.</param>
		/// <returns>The created instance.</returns>
		/// <exception cref="ArgumentNullException">thrown when any of the parameters is null.</exception>
		/// <exception cref="InvalidOperationException">thrown when tag name is not as expected or invalid attribute.</exception>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			XmlReader reader,
			global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");

			// Null is returned when the context has already failed, when the reader is not on an
			// element, or when the tag matches neither this class nor a known derived class.
			Microsoft.VisualStudio.Modeling.ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Get the element tag name.
				string tagName = reader.LocalName;

				// Normal instance.
				if (string.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
					element = this.CreateInstance(serializationContext, reader, partition);
				else
				{
					// Construct derived classes lookup table.
					if (derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					// Check if tag name belongs to derived classes.
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// The null check matters because a tag can map to a descendant whose
					// serializer yields no class info; only non-abstract descendants with a
					// non-empty XmlTagName are ever in this table, so an unknown tag leaves
					// element null and the caller falls through to its next option.
					if (derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						// The cast assumes every registered descendant serializer derives from
						// InterfaceLayerSerializer; CreateInstance is called on the derived
						// serializer so the derived type's own Id handling and constructor are
						// used.
						InterfaceLayerSerializer derivedSerializer = (serializationContext.Directory.GetSerializer(derivedClass.Id) as InterfaceLayerSerializer);
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}	// if (string.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
			}	// if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)

			return element;
		}	// public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance

		/// <summary>
		/// Create an instance of this InterfaceLayer instance.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">Reader that is opened at this instance root element start tag.</param>
		/// <param name="partition">The partition into which the element will be deserialized.</param>
		/// <returns>The created instance, or null if the instance could not be created.</returns>
		/// <exception cref="ArgumentNullException">thrown when any of the parameters is null.</exception>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			XmlReader reader,
			global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Read moniker.
			string relativeString = reader.GetAttribute("Id");

			// Create a new instance.
			try
			{
				Guid id;
				if (relativeString == null)
				{
					// A missing Id does not stop loading: a fresh Guid is generated and reported,
					// so each such load gives the layer a different identity and monikers that
					// point to it cannot resolve.
					id = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor accepts the usual textual forms, including with or
					// without braces; a malformed string lands in one of the catch blocks below.
					id = new Guid(relativeString);
				}
				return new InterfaceLayer(partition,
					new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				// Every parse failure is reported the same way and the method returns null, so the
				// caller sees the element as not created rather than getting an exception.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), relativeString);
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), relativeString);
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), relativeString);
			}

			// If could not create instance. Create only derived instances.
			return null;
		}

		/// <summary>
		/// Construct the derived classes lookup table.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The table is built on first use and kept for the life of this serializer, so
			// descendants registered after that first lookup are not seen; comparison is
			// culture-sensitive and case-sensitive.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(InterfaceLayer.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in descendants)
				{
					// Don't add abstract classes.
					System.Type classType = derivedClass.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from XML.
					if (classType.IsAbstract == false)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string serializer_XmlTagName = derivedSerializer.XmlTagName;
							// Add throws if two descendants report the same tag name, so each
							// derived serializer needs a distinct XmlTagName.
							if (!string.IsNullOrEmpty(serializer_XmlTagName))
								derivedClasses.Add(serializer_XmlTagName, derivedClass);
						}	// if (derivedSerializer != null)
					}	// if (!classType.IsAbstract)
				}	// foreach (DomainClassInfo derivedClass in descendants)
			}	// if (descendants != null)
		}	// private void ConstructDerivedClassesLookupTable

		#endregion
		#endregion

		#region Serializing Moniker

		#region Moniker serialize constants

		/// <summary>
		/// XML tag name for InterfaceLayerMoniker.
		/// </summary>
		public override string MonikerTagName
		{ [global::System.Diagnostics.DebuggerStepThrough] get { return "interfaceLayerMoniker"; } }

		/// <summary>
		/// XML Attribute name for the moniker key of InterfaceLayer.
		/// </summary>
		public override string MonikerAttributeName
		{ [global::System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }

		#endregion

		#region Moniker deserialize method

		/// <summary>
		/// Attempt to create an instance of a moniker in the current context.
		/// </summary>
		/// <param name="serializationContext">Current serialization context.</param>
		/// <param name="reader">Reader that is opened at the current moniker.</param>
		/// <param name="sourceRolePlayer">Source Role player of the relationship to which moniker belongs.</param>
		/// <param name="relDomainClassId">Value of DomainClassId of model relationship to which moniker belongs.</param>
		/// <param name="partition">Partition where instance will be created.</param>
		/// <returns>The created instance, or null if the moniker could not be created.</returns>
		/// <exception cref="ArgumentNullException">thrown when any of the parameters is null.</exception>
		/// <exception cref="InvalidOperationException">thrown when an error occurs while deserializing.</exception>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			XmlReader reader,
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			System.Guid relDomainClassId,
			Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Get the element tag name.
				string tagName = reader.LocalName;

				// Normal moniker.
				if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				else
				{
					// Construct derived classes lookup table.
					if (derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					// Check if tag name belongs to derived classes.
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// An unmatched moniker tag gives null, letting the relationship serializer try
					// other target types.
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						InterfaceLayerSerializer derivedSerializer = (serializationContext.Directory.GetSerializer( derivedClass.Id ) as InterfaceLayerSerializer);
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}	// if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
			}	// if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)

			return moniker;
		}	// public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance

		/// <summary>
		/// Create an instance of the moniker in current context.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">Reader that is opened one element before the moniker root.</param>
		/// <param name="sourceRolePlayer">Source Role player of the relationship to which moniker belongs.</param>
		/// <param name="relDomainClassId">Value of DomainClassId of model relationship to which moniker belongs.</param>
		/// <param name="partition">The partition into which the element will be deserialized.</param>
		/// <returns>The created instance, or null if the moniker could not be created.</returns>
		/// <exception cref="ArgumentNullException">thrown when any of the parameters is null.</exception>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			XmlReader reader,
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			System.Guid relDomainClassId,
			Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Read Moniker from the data file.
			string monikerKeyValue = Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));    // SerializationUtilities.UnescapeXmlString
			// UnescapeXmlString is applied before this check; a missing Id attribute is reported
			// and no moniker is created.
			if (monikerKeyValue == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;    // Cannot create a moniker.
			}

			try
			{
				// The key is parsed and written back in "D" form so it matches the form
				// CalculateQualifiedName writes; for example "{0A1B...}" in braces becomes the
				// same 36-character hyphenated text, and the lookup resolves regardless of the
				// source's format.
				var monikerGuid = new Guid(monikerKeyValue);
				monikerKeyValue = monikerGuid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);    // ToString
				global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerKeyValue, relDomainClassId, InterfaceLayer.DomainClassId, partition.Store), partition.Store);

				// Setup the error handling variables for the current context.
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader tracks positions, so an
				// unresolved moniker can be reported at its place in the file.
				global::System.Xml.IXmlLineInfo xmlLineInfo = (reader as IXmlLineInfo);
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}

				return moniker;
			}	// try
			catch (FormatException)
			{
				// A key that is not a valid Guid is reported and yields null, so the reference is
				// dropped instead of stopping the load.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerKeyValue);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerKeyValue);
				return null;
			}
		}	// protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance

		/// <summary>
		/// Construct the derived class monikers lookup table.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are kept here, since a moniker only
			// refers to an element and never creates one.
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(InterfaceLayer.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in descendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string serializer_MonikerTagName = derivedSerializer.MonikerTagName;
						// As with element tags, duplicate moniker tag names among descendants make
						// Add throw.
						if (!string.IsNullOrEmpty(serializer_MonikerTagName))
							derivedClassMonikers.Add(serializer_MonikerTagName, derivedClass);
					}	// if (derivedSerializer != null)
				}	// foreach (DomainClassInfo derivedClass in descendants)
			}	// if (descendants != null)
		}	// private void ConstructDerivedClassMonikersLookupTable

		#endregion
		#endregion

		#region Serializing Write methods

		#region Moniker serialize method

		/// <summary>
		/// Write this instance as a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">The instance to write.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="sourceRolePlayer">Source Role player of the relationship to which moniker belongs.</param>
		/// <param name="relSerializer">Serializer of the model relationship to which moniker belongs.</param>
		/// <exception cref="ArgumentNullException">thrown when any of the parameters is null.</exception>
		public override void WriteMoniker(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlWriter writer,
			global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null)
				throw new global::System.ArgumentNullException("relSerializer");

			// Calculate qualified name for source DomainClass
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			// Describe object as XML.
			writer.WriteStartElement(MonikerTagName);
			// The attribute holds the plain "D" form of the element Id, the same text
			// CreateMonikerInstance normalises to on reading.
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}	// public override void WriteMoniker

		#endregion
		#region Element serialize method

		/// <summary>
		/// Serialize this instance.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">The instance to write.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="rootElementSettings">Properties of the root XML element.</param>
		/// <exception cref="ArgumentNullException">thrown when any of the parameters is null.</exception>
		/// <exception cref="InvalidOperationException">thrown when serialization fails.</exception>
		public override void Write(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlWriter writer,
			global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");

			// The schema namespace is written only when settings are given with a non-empty
			// namespace, which in practice means when this layer is the document root.
			if (rootElementSettings != null
				&& !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Write Version.
			if (rootElementSettings != null
				&& rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write Id.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));

			// Attributes must be written before any child element, because XmlWriter cannot add
			// attributes once content has started.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Child elements are skipped once writing attributes has failed, but the end tag is
			// always written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
				this.WriteElements(serializationContext, element, writer);

			writer.WriteEndElement();
		}	// public override void Write

		/// <summary>
		/// Write metadata for the current element's properties and relationships as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">The instance.</param>
		/// <param name="writer">XmlWriter to write serialized data.</param>
		protected override void WritePropertiesAsAttributes(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlWriter writer)
		{
			// Write Properties from base.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Cast to the context class.
			SystemModel.InterfaceLayer classInstance = (element as SystemModel.InterfaceLayer);

			#region Write Level.
			// Level is always written when nothing has failed, even at its default, so a saved
			// file always carries the attribute.
			if (!serializationContext.Result.Failed)
			{
				short tempProperty = classInstance.Level;
				// GetString can record a failure in the context, and the attribute is left out in
				// that case.
				string propertyValue = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<short>(serializationContext, tempProperty);	// SerializationUtilities.GetString
				if (!serializationContext.Result.Failed)
					writer.WriteAttributeString("level", propertyValue);
			}	// if (!serializationContext.Result.Failed)
			#endregion
		}	// protected override void WritePropertiesAsAttributes

		/// <summary>
		/// Write child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">The instance.</param>
		/// <param name="writer">XmlWriter to write serialized data.</param>
		protected override void WriteElements(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::Microsoft.VisualStudio.Modeling.ModelElement element,
			global::System.Xml.XmlWriter writer)
		{
			// Write Elements from base.
			base.WriteElements(serializationContext, element, writer);

			// Cast to the context class.
			SystemModel.InterfaceLayer classInstance = (element as SystemModel.InterfaceLayer);

			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, classInstance, writer);
		}	// protected override void WriteElements

		#region WriteChildElements

		/// <summary>
		/// Write child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">The instance.</param>
		/// <param name="writer">XmlWriter to write serialized data.</param>
		private static void WriteChildElements(
			global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			SystemModel.InterfaceLayer element,
			global::System.Xml.XmlWriter writer)
		{
			// The serviceContracts wrapper is written only when there is at least one link, so a
			// layer with no contracts yields no wrapper, which the reader treats the same as an
			// empty one.
			System.Collections.ObjectModel.ReadOnlyCollection<SystemModel.InterfaceLayerHasContracts> links = SystemModel.InterfaceLayerHasContracts.GetLinksToServiceContracts(element);
			if (!serializationContext.Result.Failed
				&& links.Count > 0)
			{
				writer.WriteStartElement("serviceContracts");

				System.Type relShortFormType = typeof(SystemModel.InterfaceLayerHasContracts);
				foreach (SystemModel.InterfaceLayerHasContracts link in links)
				{
					// After a failure the loop stops, but the wrapper's end tag is still written
					// below.
					if (serializationContext.Result.Failed)
						break;

					// Serialize as contained element (if the child is not short form.
					if (link.GetType() != relShortFormType)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						childSerializer.Write(serializationContext, link, writer);
					}
					else
					{
						// The contract is written through the serializer of its actual domain
						// class, so a derived contract keeps its own tag name and can be matched
						// again when read.
						SystemModel.ServiceContract target = link.ServiceContract;

						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						childSerializer.Write(serializationContext, target, writer);
					}
				}	// foreach (SystemModel.InterfaceLayerHasContracts link in links)

				writer.WriteEndElement();
			}	// if (!serializationContext.Result.Failed && links.Count > 0 )
		}	// private static void WriteChildElements

		#endregion
		#endregion

		/// <summary>
		/// Calculate a qualified name for current element.
		/// </summary>
		/// <param name="directory">XML serializer directory.</param>
		/// <param name="element">Element.</param>
		/// <returns>A fully qualified string name for the element.</returns>
		/// <exception cref="System.ArgumentNullException">thrown when any of the parameters is null.</exception>
		public override string CalculateQualifiedName(
			global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory,
			global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");

			// Cast to the context class.
			SystemModel.InterfaceLayer context = (element as SystemModel.InterfaceLayer);

			// The qualified name is just the Id in "D" form, with no path or qualifier, which is
			// why GetMonikerQualifier returns an empty string.
			return context.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}	// CalculateQualifiedName

		/// <summary>
		/// Get a string containing the qualifier for the monikers produced.
		/// </summary>
		/// <param name="directory">XML serializer directory.</param>
		/// <param name="element">Element.</param>
		/// <returns>An empty qualifier string.</returns>
		/// <exception cref="System.ArgumentNullException">thrown when any of the parameters is null.</exception>
		public override string GetMonikerQualifier(
			global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory,
			global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");

			return string.Empty;
		}	// GetMonikerQualifier
		#endregion
	}	// public class InterfaceLayerSerializer : SoftwareLayerSerializer

	#endregion
}	// namespace ZalbeRia.Candle.SystemModel
