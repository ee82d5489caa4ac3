namespace ZalbeRia.Candle.SystemModel {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.Schema;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Provides custom deserialization for the 'NamedElement' domain class. 
	/// </summary>
	public class NamedElementSerializer : DomainClassXmlSerializer
	{
		#region Dictionaries

		private Dictionary<string, DomainClassInfo> derivedClasses;

		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region CTOR

		/// <summary>
		/// Constructs a serializer for the NamedElement domain class.
		/// </summary>
		public NamedElementSerializer()
			: base()
		{
		}

		#endregion

		#region Read

		/// <summary>
		/// Gets the local name of the XML element that holds instances of the element being serialized.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{ 
				return string.Empty; 
			}
		}

		/// <summary>
		/// Gets the local name of the XML element that holds monikers to instances of the element being serialized.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{ 
				return string.Empty; 
			}
		}

		/// <summary>
		/// Gets the local name of the XML attribute that holds monikers to instances of the element being serialized.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{ 
				return string.Empty; 
			}
		}

		/// <summary>
		/// Manages deserialization of the given <paramref name="reader"/> into a model <paramref name="element"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// This method is called only when deserializing the content of an element.  When deserializing an element is it not yet known what kind of instance will be created (see <see cref="TryCreateInstance"/>).
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The single <see cref="ModelElement"/> into which the serialized contents should be deserialized.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is null. <para />-or-<para /><paramref name="reader"/> is null. <para />-or-<para /><paramref name="element"/> is null.</exception>
		/// <exception cref="InvalidOperationException">The <paramref name="reader"/> is not currently positioned on an 'Element' node. <para />-or-<para />The name of the node being read by the <paramref name="reader"/> doesn't match the expected element name.</exception>
		/// <exception cref="SerializationException">There was an error deserializing the contents of an element.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <paramref name="reader"/>.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Reads properties from from the given <paramref name="reader"/> into a model <paramref name="element"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// This method is called only when deserializing the content of an element.  When deserializing an element is it not yet known what kind of instance will be created (see <see cref="TryCreateInstance"/>).
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The single <see cref="ModelElement"/> into which the serialized contents should be deserialized.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is null. <para />-or-<para /><paramref name="reader"/> is null. <para />-or-<para /><paramref name="element"/> is null.</exception>
		/// <exception cref="InvalidOperationException">The <paramref name="reader"/> is not currently positioned on an 'Element' node. <para />-or-<para />The name of the node being read by the <paramref name="reader"/> doesn't match the expected element name.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <paramref name="reader"/>.</exception>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// This cast yields null for any element that is not a NamedElement, and the later
			// assignment then throws. The method only works for NamedElement instances.
			NamedElement namedElement = element as NamedElement;
			if (!serializationContext.Result.Failed)
			{
				// 'Name':
				{
					string value = reader.GetAttribute("name");
					if (value != null)
					{
						
						// Only a value that TryGetValue accepts is assigned. Any other value is
						// reported as ignored and the current name stays unchanged.
						string parsedValue;
						if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(value), out parsedValue))
						{
							// custom serializer '[Read - Name]'
							namedElement.Name = parsedValue;
						}
						else
						{
							CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), value);
						}
					} 
				}
			}
		}

		/// <summary>
		/// Reads elements from from the given <paramref name="reader"/> into a model <paramref name="element"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// This method is called only when deserializing the content of an element.  When deserializing an element is it not yet known what kind of instance will be created (see <see cref="TryCreateInstance"/>).
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The single <see cref="ModelElement"/> into which the serialized contents should be deserialized.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is null. <para />-or-<para /><paramref name="reader"/> is null. <para />-or-<para /><paramref name="element"/> is null.</exception>
		/// <exception cref="InvalidOperationException">The <paramref name="reader"/> is not currently positioned on an 'Element' node. <para />-or-<para />The name of the node being read by the <paramref name="reader"/> doesn't match the expected element name.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <paramref name="reader"/>.</exception>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			NamedElement namedElement = element as NamedElement;
			if (!serializationContext.Result.Failed)
			{
				ReadPropertiesFromElements(serializationContext, namedElement, reader);
			}
		}

		/// <summary>
		/// Reads properties from from the given <paramref name="reader"/> into a model <paramref name="element"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// This method is called only when deserializing the content of an element.  When deserializing an element is it not yet known what kind of instance will be created (see <see cref="TryCreateInstance"/>).
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The single <see cref="ModelElement"/> into which the serialized contents should be deserialized.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is null. <para />-or-<para /><paramref name="reader"/> is null. <para />-or-<para /><paramref name="element"/> is null.</exception>
		/// <exception cref="InvalidOperationException">The <paramref name="reader"/> is not currently positioned on an 'Element' node. <para />-or-<para />The name of the node being read by the <paramref name="reader"/> doesn't match the expected element name.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <paramref name="reader"/>.</exception>
		private static void ReadPropertiesFromElements(SerializationContext serializationContext, NamedElement element, XmlReader reader)
		{
			// Common informat to be used throughout the method.
			string xmlString;
			string parsedValue;

			// The loop stops at the first element that is not known here, leaving the reader on
			// it. A derived serializer can then read its own elements from that point.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					// Comment
					case "comment":
						{
							// An empty comment element is skipped, so the comment keeps its
							// current value and is not set to an empty string.
							if (reader.IsEmptyElement)
							{
								SerializationUtilities.Skip(reader);
							}
							else
							{
								// custom serializer '[Read - Comment]'
								xmlString = reader.ReadInnerXml();
								// ReadInnerXml has already moved the reader past the element.
								// SkipToNextElement then positions it on the next element, whether
								// or not the value was used.
								if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(xmlString), out parsedValue))
								{
									element.Comment = parsedValue;
								}
								else
								{
									CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "comment", typeof(string), xmlString);
								}
								SerializationUtilities.SkipToNextElement(reader);
							}
						}
						break;


					// Returning here leaves the reader on the unknown element instead of consuming
					// it.
					default:
						return;
				} // end of switch
			}
		}

		#endregion


		#region TryCreateInstance

		/// <summary>
		/// Determines the type of instance to create based on the name of the current XML element, initializes it and calls its 'Load' method.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <param name="partition">The <see cref="Partition"/> into which the given <paramref name="reader"/> should be deserialized.</param>
		/// <exception cref="SerializationException">There was an error deserializing the contents of an element.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <see cref="XmlReader"/>.</exception>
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
			
			// Default result is null.
			ModelElement result = null;

			// If the context has already failed or the reader is not on an element, null is
			// returned without touching the lookup table.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Construct 'derived classes' lookup table the first time we need it.
				if (this.derivedClasses == null)
				{
					// The table is built only once per serializer instance and then reused.
					// Classes added to the directory later are not picked up.
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				DomainClassInfo instanceClassInfo = null;
				// Only tag names of concrete descendants with a non-empty XmlTagName are
				// registered. Any other name gives null, so the caller can try something else.
				if (this.derivedClasses.TryGetValue(localName, out instanceClassInfo) && instanceClassInfo != null)
				{
					// The serializer found for the derived class is expected to derive from
					// NamedElementSerializer. If it does not, the cast gives null and the next
					// line throws.
					NamedElementSerializer serializer = serializationContext.Directory.GetSerializer(instanceClassInfo.Id) as NamedElementSerializer;
					result = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Creates an instance of the element being deserialized, initializes it and calls its 'Load' method.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <param name="partition">The <see cref="Partition"/> into which the given <paramref name="reader"/> should be deserialized.</param>
		/// <exception cref="SerializationException">There was an error deserializing the contents of an element.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <see cref="XmlReader"/>.</exception>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// 	Construct a lookup table of all derived classes of this class,
		/// 	indexed by their xml element name, to avoid repeated searches
		/// 	over the full list of classes to find out class to create based
		/// 	on the name of an xml element to load.
		/// 
		/// 	This lookup table is constructed only the first time it needed,
		/// 	based on the assumption that it will be used again and again
		/// 	(when loading XML collection elements that has derived elements),
		/// 	and that it is safe to delay construction until this time, since
		/// 	the list of models and classes cannot change during the initial
		/// 	load of XML document.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are compared with the current culture's rules, so tag lookups follow the
			// culture the thread has when the table is built.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(NamedElement.DomainClassId);

			foreach (DomainClassInfo possibleMatch in baseClass.AllDescendants)
			{
				Type instanceType = possibleMatch.ImplementationClass;
				// Abstract classes cannot be instantiated, so they are left out of the table.
				if (!instanceType.IsAbstract)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(possibleMatch.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.XmlTagName;
						// This serializer returns an empty XmlTagName for NamedElement, so
						// NamedElement itself is never registered. Only descendants with their own
						// tag can be created.
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Add throws if two descendants share a tag name, so tag names must be
							// unique across descendants.
							this.derivedClasses.Add(xmlTagName, possibleMatch);
						}
					}
				}
			}
		}

		/// <summary>
		/// Determines the type of instance moniker to create based on the name of the current XML element, initializes it and calls its 'Load' method.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <param name="sourceRolePlayer">The <see cref="ModelElement"/> that references the monikerized element (i.e. the player of the non-linking role of <paramref name="relDomainClassId"/>.</param>
		/// <param name="relDomainClassId"><see cref="Guid"/> that describes the domain relationship being serialized.</param>
		/// <param name="partition">The <see cref="Partition"/> into which the moniker should be resolved.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is null. <para />-or-<para /><paramref name="reader"/> is null. <para />-or-<para /><paramref name="sourceRolePlayer"/> is null. <para />-or-<para /><paramref name="partition"/> is null.</exception>
		/// <exception cref="InvalidOperationException">The <paramref name="reader"/> is not currently positioned on an element node.</exception>
		/// <exception cref="SerializationException">There was an error deserializing the contents of an element.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <see cref="XmlReader"/>.</exception>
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

			// Default result is null.
			Moniker result = null;

			// This guard works the same way as in TryCreateInstance but uses the separate moniker
			// table.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				
				// Construct 'derived classes' lookup table the first time we need it.
				if (this.derivedClassMonikers == null)
				{
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				DomainClassInfo instanceClassInfo;
				// A moniker tag that is not registered gives null, so no moniker is created for
				// it.
				if (this.derivedClassMonikers.TryGetValue(localName, out instanceClassInfo) && instanceClassInfo != null)
				{
					NamedElementSerializer serializer = serializationContext.Directory.GetSerializer(instanceClassInfo.Id) as NamedElementSerializer;
					result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Creates an instance of the element moniker being deserialized, initializes it and calls its 'Load' method.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="reader"><see cref="XmlReader"/> from which to deserialize an element.</param>
		/// <param name="sourceRolePlayer">The <see cref="ModelElement"/> that references the monikerized element (i.e. the player of the non-linking role of <paramref name="relDomainClassId"/>.</param>
		/// <param name="relDomainClassId"><see cref="Guid"/> that describes the domain relationship being serialized.</param>
		/// <param name="partition">The <see cref="Partition"/> into which the moniker should be resolved.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is null. <para />-or-<para /><paramref name="reader"/> is null. <para />-or-<para /><paramref name="sourceRolePlayer"/> is null. <para />-or-<para /><paramref name="partition"/> is null.</exception>
		/// <exception cref="InvalidOperationException">The <paramref name="reader"/> is not currently positioned on an element node.</exception>
		/// <exception cref="SerializationException">There was an error deserializing the contents of an element.</exception>
		/// <exception cref="XmlException">There was an error reading XML data from the <see cref="XmlReader"/>.</exception>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// 	Construct a lookup table of all derived classes of the monikerized
		/// 	base class, indexed by their xml element name, to avoid repeated
		/// 	searches over the full list of classes to find a derived class name
		/// 	corresponding to the the name of an xml element being loaded.
		/// 
		/// 	This lookup table is constructed only the first time it is needed,
		/// 	based on the assumption that it will be used again and again (when
		/// 	loading a collection of monikerized elements), and that it is safe
		/// 	to delay construction until this time, since the list of models and
		/// 	classes cannot change during the initial load of an XML document.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The table is built only once, and only from the null check in
			// TryCreateMonikerInstance.
			Debug.Assert(this.derivedClassMonikers == null, "Only construct this lookup table once");
			
			// Instantiate dictionary.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			// Get domain info for the elements base class.
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(NamedElement.DomainClassId);
			
			// Iterate the derived classes.
			foreach (DomainClassInfo possibleMatch in baseClass.AllDescendants)
			{
				// Get the serializer for the current sub-class.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(possibleMatch.Id);
				if (serializer != null)
				{
					string monikerTagName = serializer.MonikerTagName;
					// The assert flags any descendant with an empty moniker tag in debug builds.
					// Release builds just skip that descendant.
					Debug.Assert(!string.IsNullOrEmpty(monikerTagName), "The monikerTagName returned by the serializer was null or the empty string");
					if (!string.IsNullOrEmpty(monikerTagName))
					{
						// Add an entry to the lookup table.
						this.derivedClassMonikers.Add(monikerTagName, possibleMatch);
					}
				}
			}
		}

		#endregion


		#region Write

		/// <summary>
		/// Manages serialization of the given <paramref name="element"/> into the given <paramref name="writer"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The <see cref="ModelElement"/> to be serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to serialize into.</param>
		/// <param name="sourceRolePlayer">The <see cref="ModelElement"/> that references the monikerized element (i.e. the player of the non-linking role of <paramref name="relDomainClassId"/>.</param>
		/// <param name="relSerializer">The <see cref="DomainRelationshipSerializer"/> used to serialize the link.</param>
		/// <exception cref="SerializationException">There was an error serializing a moniker.</exception>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing a moniker for a NamedElement is not supported. This only logs an error to
			// the context and writes nothing.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "NamedElement");
		}

		/// <summary>
		/// Manages serialization of the given <paramref name="element"/> into the given <paramref name="writer"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The <see cref="ModelElement"/> to be serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to serialize into.</param>
		/// <exception cref="SerializationException">There was an error serializing an element.</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Writes properties from the given <paramref name="element"/> into the given <paramref name="writer"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The <see cref="ModelElement"/> to be serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to serialize into.</param>
		/// <exception cref="SerializationException">There was an error serializing properties as XML attributes.</exception>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			NamedElement namedElement = element as NamedElement;
			if (!serializationContext.Result.Failed)
			{
				// 'Name':
				{
					// Name
					string propertyValue = namedElement.Name;
					// An empty or null name writes no attribute at all. On reading, the missing
					// attribute leaves the name unchanged.
					if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
					{
						// custom serializer '[Write - Name]'
						writer.WriteAttributeString("name", propertyValue);
					} // if has value.
				}
			}
		}

		/// <summary>
		/// Writes elements from the given <paramref name="element"/> into the given <paramref name="writer"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The <see cref="ModelElement"/> to be serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to serialize into.</param>
		/// <exception cref="SerializationException">There was an error serializing properties as sub-elements.</exception>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			NamedElement namedElement = element as NamedElement;
			if (!serializationContext.Result.Failed)
			{
				WritePropertiesAsElements(serializationContext, namedElement, writer);
			}
		}

		/// <summary>
		/// Writes properties from the given <paramref name="element"/> into the given <paramref name="writer"/>, logging to <param name="serializationContext"/> any non-fatal errors.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> to log non-fatal errors to.</param>
		/// <param name="element">The <see cref="ModelElement"/> to be serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to serialize into.</param>
		/// <exception cref="SerializationException">There was an error serializing properties as XML elements.</exception>
		private static void WritePropertiesAsElements(SerializationContext serializationContext, NamedElement element, XmlWriter writer)
		{
			// Common information to be used throughout the method.
			string propertyValue;

			// Comment
			if (!serializationContext.Result.Failed)
			{
				propertyValue = element.Comment;
				// A null comment is never written. An empty comment is written only when the
				// context asks for optional properties with default values.
				if (!serializationContext.Result.Failed && propertyValue != null)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propertyValue, string.Empty) != 0)
					{
						// custom serializer '[Write - Comment]'
						writer.WriteElementString("comment", propertyValue);
					}
				} // if has value.
			}
		}

		#endregion

		#region CalculateQualifiedName and GetMonikerQualifier

		/// <summary>
		/// Gets the qualified name of the given <paramref name="element">.
		/// </summary>
		/// <param name="directory">The <see cref="DomainXmlSerializerDirectory"/> that provides access to ElementSerializers.</param>
		/// <param name="element">The <see cref="ModelElement"/> being written.</param>
		/// <exception cref="ArgumentNullException"><paramref name="directory"/> is null. <para />-or-<para /><paramref name="element"/> is null.</exception>
		/// <exception cref="SerializationException">There was an error serializing the qualified name.</exception>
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

			NamedElement namedElement = element as NamedElement;

			// The qualified name comes from the embedding element's serializer. An element that is
			// not embedded has no qualifier and gets an empty string.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(namedElement);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, embeddingElement);
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets the monikerized qualifier of the given <paramref name="element">.
		/// </summary>
		/// <param name="directory">The <see cref="DomainXmlSerializerDirectory"/> that provides access to ElementSerializers.</param>
		/// <param name="element">The <see cref="ModelElement"/> being written.</param>
		/// <exception cref="ArgumentNullException"><paramref name="directory"/> is null. <para />-or-<para /><paramref name="element"/> is null.</exception>
		/// <exception cref="SerializationException">There was an error serializing the qualified name of a monikerized element.</exception>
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

			NamedElement namedElement = element as NamedElement;
			// This resolves the same way as CalculateQualifiedName but asks the embedding
			// serializer for its moniker qualifier. It is empty when the element is not embedded.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(namedElement);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, embeddingElement);
			}

			return string.Empty;
		}

		#endregion
	}
}
