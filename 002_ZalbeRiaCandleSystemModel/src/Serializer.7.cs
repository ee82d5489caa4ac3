namespace ZalbeRia.Candle.SystemModel
{

	#region EntityShapeSerializerBase

	/// <summary>
	/// Provides the XML deserialization capabilities for instances of the <see cref="EntityShape"/> domain class.
	/// </summary>
	public abstract class EntityShapeSerializerBase : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShapeSerializer
	{
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#region Serializer overrides
		#region Constructor, XmlTagName
		/// <summary>
		/// The <see cref="EntityShapeSerializer"/> is used to deserialize instances of the <see cref="EntityShape"/> domain class.
		/// </summary>
		protected EntityShapeSerializerBase()
			: base()
		{
		}

		/// <summary>
		/// XML tag that this serializer is responsible for.
		/// </summary>
		public override global::System.String XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "entityShape";
			}
		}
		#endregion
		#region Read

		/// <summary>
		/// Deserialize the root element <paramref name="element"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Root element.</param>
		/// <param name="reader">The XmlReader used to get Xml from.</param>
		/// <exception cref="System.ArgumentNullException">
		///		<para><paramref name="serializationContext"/> is <see langword="null"/>.</para>
		///		<para>-or-</para>
		///		<para><paramref name="element"/> is <see langword="null"/>.</para>
		///		<para>-or-</para>
		///		<para><paramref name="reader"/> is <see langword="null"/>.</para>
		/// </exception>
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child elements are read only when the attributes loaded without failure and the
			// element is not self-closing; an empty element has no children to skip to.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// Each pass lets ReadElements consume the children it recognizes; anything still
				// positioned on an element afterwards is unknown, reported and skipped so the loop
				// keeps advancing and cannot stall on it.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}

			// The final skip moves the reader past this element's end tag, or past the empty
			// element, so the caller continues at the next sibling.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		#endregion
		#region TryCreateInstance
		/// <summary>
		/// Try to create an instance of a domain class, given the XML element name
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader used to get Xml from.</param>
		/// <param name="partition">The partition in which to create the element.</param>
		/// <returns>A <see cref = "ModelElement"/> instance, or null if instance couldn't be created.</returns>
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

			global::Microsoft.VisualStudio.Modeling.ModelElement loc_instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string loc_xmlTagName = reader.LocalName;
				if (string.Compare(loc_xmlTagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					loc_instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once, on first need, and reused for every later element
					// read through this serializer instance.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo loc_derivedClass = null;
					// A tag that is neither this class's tag nor a registered derived tag leaves
					// the instance null; the caller then treats the element as not handled by this
					// serializer.
					if (this.derivedClasses.TryGetValue(loc_xmlTagName, out loc_derivedClass) && loc_derivedClass != null)
					{
						// The as-cast assumes every derived serializer registered for a descendant
						// of EntityShape derives from this base; if one did not, the cast gives
						// null and the next call throws.
						global::ZalbeRia.Candle.SystemModel.EntityShapeSerializerBase loc_derivedSerializer = serializationContext.Directory.GetSerializer(loc_derivedClass.Id) as global::ZalbeRia.Candle.SystemModel.EntityShapeSerializerBase;
						loc_instance = loc_derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return loc_instance;
		}

		/// <summary>
		/// Create a <see cref="global::ZalbeRia.Candle.SystemModel.EntityShape"/> instance with the given properties.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader used to get Xml from.</param>
		/// <param name="partition">The partition in which to create the element.</param>
		/// <returns>An instance of a <see cref="global::ZalbeRia.Candle.SystemModel.EntityShape"/>, or null if the instance could not be created.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string loc_id_string = reader.GetAttribute("Id");
			try
			{
				global::System.Guid loc_id_guid;
				if (loc_id_string == null)
				{
					// A shape with no Id still loads under a freshly generated GUID, and the
					// substitution is reported as a message rather than a failure, so references
					// to the old identity cannot resolve to it.
					loc_id_guid = global::System.Guid.NewGuid();
					global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, loc_id_guid);
				}
				else
				{
					// A malformed string throws FormatException or OverflowException, caught
					// below; each is reported as an invalid Id value and null is returned, so no
					// shape is created.
					loc_id_guid = new global::System.Guid(loc_id_string);
				}

				return new global::ZalbeRia.Candle.SystemModel.EntityShape(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment[]{new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, loc_id_guid)});
			}
			catch (global::System.ArgumentNullException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), loc_id_string);
			}
			catch (global::System.FormatException) 
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), loc_id_string);
			}
			catch (global::System.OverflowException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), loc_id_string);
			}

			return null;
		}

		/// <summary>
		/// Constructs a table of all possible derived classes and their serializers for
		/// this domain class.  When the derived class is finally specified, there's no doubt
		/// about the class to use.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory"><see cref="DomainDataDirectory"/> for this domain model.</param>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Tag lookup uses current-culture comparison to match the comparison used against
			// XmlTagName in TryCreateInstance.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo loc_domainClassInfo = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.EntityShapeBase.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> loc_allDescendents = loc_domainClassInfo.AllDescendants;
			if (loc_allDescendents != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo loc_derivedClass in loc_allDescendents)
				{
					global::System.Type loc_derivedImplementationClass = loc_derivedClass.ImplementationClass;
					// Abstract descendants are skipped because no instance of them can be created,
					// so their tags never get an entry here.
					if (!loc_derivedImplementationClass.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer loc_derivedSerializer = serializationContext.Directory.GetSerializer(loc_derivedClass.Id);
						if (loc_derivedSerializer != null)
						{
							string loc_derivedXmlTagName = loc_derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(loc_derivedXmlTagName))
							{
								// Add throws if two concrete descendants report the same tag, so
								// every derived tag must be unique.
								this.derivedClasses.Add(loc_derivedXmlTagName, loc_derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#region MonikerHandling
		/// <summary>
		/// Gets XML tag for the moniker
		/// </summary>
		public override global::System.String MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "entityShapeMoniker";
			}
		}

		/// <summary>
		/// Gets XML attribute name for the moniker
		/// </summary>
		public override global::System.String MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		/// <summary>
		/// Create the moniker instance based on the tag name
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader used to get Xml from.</param>
		/// <param name="sourceRolePlayer">moniker is used on this ModelElement</param>
		/// <param name="relDomainClassId">Relationship's domain class ID</param>
		/// <param name="partition">The partition in which to create the element</param>
		/// <returns>A moniker, or null if the object doesn't exist</returns>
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

			global::Microsoft.VisualStudio.Modeling.Moniker loc_instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string loc_xmlTagName = reader.LocalName;
				// A tag matching this class's moniker tag creates the moniker directly; any other
				// tag is looked up among the derived moniker tags.
				if (string.Compare(loc_xmlTagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					loc_instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						// Construct the lookup table the first time it is used
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo loc_derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(loc_xmlTagName, out loc_derivedClass) && loc_derivedClass != null)
					{
						global::ZalbeRia.Candle.SystemModel.EntityShapeSerializerBase loc_derivedSerializer = serializationContext.Directory.GetSerializer(loc_derivedClass.Id) as global::ZalbeRia.Candle.SystemModel.EntityShapeSerializerBase;
						// An unknown moniker tag leaves the result null, so the reference is not
						// resolved by this serializer.
						loc_instance = loc_derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return loc_instance;
		}

		/// <summary>
		/// Create a <see cref="global::Microsoft.VisualStudio.Modeling.Moniker"/> instance for the <see cref="global::ZalbeRia.Candle.SystemModel.EntityShape"/> domain class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader used to get Xml from.</param>
		/// <param name="sourceRolePlayer">moniker is used on this ModelElement</param>
		/// <param name="relDomainClassId">Relationship's domain class ID</param>
		/// <param name="partition">The partition in which to create the element.</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.Moniker"/> reference to an element of the <see cref="global::ZalbeRia.Candle.SystemModel.EntityShape"/>, or null if the element doesn't already exist.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// A missing attribute reports MissingMoniker and yields null, so the caller gets no
			// moniker rather than an exception; an attribute that is present but not a GUID is
			// reported as an invalid Id value instead.
			string loc_monikerString = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (loc_monikerString == null)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{
				// Normalize the Guid string so that the key
				// always has the same case.
				global::System.Guid loc_monikerValue = new global::System.Guid(loc_monikerString);
				// Parsing and reformatting makes differently written forms of the same GUID
				// produce one key, so "{ABC...}" in upper case and "abc..." without braces both
				// become the lower-case hyphenated "D" form. The key must match the form
				// CalculateQualifiedName writes, or references would not resolve to the element.
				loc_monikerString = loc_monikerValue.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);

				// The key combines the normalized Id, the relationship class and this shape's
				// domain class, so the same Id under a different relationship is a different
				// moniker.
				global::Microsoft.VisualStudio.Modeling.Moniker loc_moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(loc_monikerString, relDomainClassId, global::ZalbeRia.Candle.SystemModel.EntityShapeBase.DomainClassId, partition.Store), partition.Store);
				// Location, line and column are kept on the moniker so a reference that cannot be
				// resolved later can be reported at its place in the file; line info is only
				// available when the reader implements IXmlLineInfo.
				loc_moniker.Location = serializationContext.Location;
				global::System.Xml.IXmlLineInfo loc_lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (loc_lineInfo != null)
				{
					loc_moniker.Line = loc_lineInfo.LineNumber;
					loc_moniker.Column = loc_lineInfo.LinePosition;
				}

				return loc_moniker;
			}
			catch (global::System.FormatException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), loc_monikerString);
				return null;
			}
			catch (global::System.OverflowException)
			{
				global::ZalbeRia.Candle.SystemModel.CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), loc_monikerString);
				return null;
			}
		}

		/// <summary>
		/// Constructs a table of all possible derived classes and their serializers for
		/// this domain class.  When the derived class is finally specified, there's no doubt
		/// about the class to use.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory"><see cref="DomainDataDirectory"/> for this domain model.</param>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Unlike the instance table, abstract descendants are kept here, since a reference may
			// name any descendant class.
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo loc_domainClassInfo = domainDataDirectory.GetDomainClass(global::ZalbeRia.Candle.SystemModel.EntityShapeBase.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> loc_allDescendents = loc_domainClassInfo.AllDescendants;
			if (loc_allDescendents != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo loc_derivedClass in loc_allDescendents)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer loc_derivedSerializer = serializationContext.Directory.GetSerializer(loc_derivedClass.Id);
					if (loc_derivedSerializer != null)
					{
						string loc_derivedMonikerTagName = loc_derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(loc_derivedMonikerTagName))
						{
							// Duplicate moniker tags among descendants make Add throw, so each
							// must be distinct.
							this.derivedClassMonikers.Add(loc_derivedMonikerTagName, loc_derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#region MonikerHandling
		/// <summary>
		/// Writes a moniker to the cursor location with the specified <see cref="global::Microsoft.VisualStudio.Modeling.SerializationContext"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to be written.  <c>element</c> cannot be <c>null</c></param>
		/// <param name="writer">XmlWriter used to write to.  <c>writer</c> cannot be <c>null</c></param>
		/// <param name="sourceRolePlayer"><paramref name="element"/> is the child end of the relationship instance referenced by the reference.</param>
		/// <param name="relSerializer">Serializer of the relationship.  <c>relSerializer</c> cannot be <c>null</c></param>
		/// <exception cref="System.ArgumentNullException">
		///		<para><paramref name="serializationContext"/> is <see langword="null"/>.</para>
		///		<para>-or-</para>
		///		<para><paramref name="element"/> is <see langword="null"/>.</para>
		///		<para>-or-</para>
		///		<para><paramref name="writer"/> is <see langword="null"/>.</para>
		/// </exception>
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

			// The attribute value is the element's Id in "D" form, the same form
			// CreateMonikerInstance normalizes to when the moniker is read back.
			string loc_name = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, loc_name);
			writer.WriteEndElement();
		}
		#endregion
		#region Write
		/// <summary>
		/// Write the root element <paramref name="element"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">The <see cref="global::System.Xml.XmlWriter"/> used to write the Xml.</param>
		/// <param name="rootElementSettings">Contains information about writing root element.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="serializationContext"/> is <see langword="null"/>.</para>
		/// <para>-or-</para>
		/// <para><paramref name="element"/> is <see langword="null"/>.</para>
		/// <para>-or-</para>
		/// <para><paramref name="writer"/> is <see langword="null"/>.</para>
		/// </exception>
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

			// The namespace is written only when the settings carry a non-empty one; otherwise the
			// element is written without a namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// The version is written with all four components, for example 1.0.0.0.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Id is written before the other attributes so that CreateInstance can read it from
			// the start tag to give the loaded shape the same identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped once writing the attributes has failed, but the end tag
			// below is always written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}
		#endregion
		#region CalculateQualifiedName
		/// <summary>
		/// Used to calculate the qualifier data for the specified element.
		/// </summary>
		/// <param name="directory">Directory</param>
		/// <param name="element">Element to write the uri for.</param>
		/// <exception cref="System.ArgumentNullException">
		///		<para><paramref name="directory"/> is <see langword="null"/>.</para>
		///		<para>-or-</para>
		///		<para><paramref name="element"/> is <see langword="null"/>.</para>
		/// </exception>
		/// <returns><see langword="String"/> containing uri for element.</returns>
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

			// The as-cast gives null for any element that is not an EntityShape, and the next line
			// would then throw NullReferenceException; callers must pass an EntityShape.
			global::ZalbeRia.Candle.SystemModel.EntityShape loc_element = element as global::ZalbeRia.Candle.SystemModel.EntityShape;
			return loc_element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}
		#endregion
		#region GetMonikerQualifier
		/// <summary>
		/// Used to retrieve the qualifier for a moniker.
		/// </summary>
		/// <param name="directory">Directory</param>
		/// <param name="element">Element to retrieve the qualifier for.</param>
		/// <exception cref="System.ArgumentNullException">
		///		<para><paramref name="directory"/> is <see langword="null"/>.</para>
		///		<para>-or-</para>
		///		<para><paramref name="element"/> is <see langword="null"/>.</para>
		/// </exception>
		/// <returns><see langword="String"/> containing the qualifier.</returns>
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

			// Shapes are identified by their GUID alone, so no qualifier is needed and the empty
			// string is returned for every element.
			return string.Empty;
		}
		#endregion
		#endregion
	}
	#endregion
	#region EntityShapeSerializer

	/// <summary>
	/// Provides the XML deserialization capabilities for instances
	/// of the <see cref="EntityShape"/> domain class.
	/// </summary>
	public class EntityShapeSerializer : EntityShapeSerializerBase
	{
		/// <summary>
		/// The <see cref="EntityShapeSerializer"/> is used to deserialize instances of
		/// the <see cref="EntityShape"/> domain class.
		/// </summary>
		public EntityShapeSerializer()
			: base()
		{
		}
	}
	#endregion
}
