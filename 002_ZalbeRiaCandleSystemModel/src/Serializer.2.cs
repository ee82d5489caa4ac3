using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Globalization;

using Microsoft.VisualStudio.Modeling;




namespace ZalbeRia.Candle.SystemModel
{

	/// <summary>
	/// TypeMemberSerializer is used to deserialize instances of the existing 'TypeMember' class.  For more information see the topic
	/// <link kQNet.Shell.VisualStudio.Modeling.VisualStudioDomainModelTasks#AddCustomSerializer, Adding a Custom Serializer>.
	/// </summary>
	public class TypeMemberSerializer : CandleElementSerializer
	{
		#region Private constructors & fields

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Public constructors

		/// <summary>
		/// TypeMemberSerializer Constructor
		/// </summary>
		public TypeMemberSerializer()
			: base()
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the XML tag name associated with this serializer.
		/// This property-method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <value>The XML tag name.</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The empty tag name keeps this class out of any descendant lookup table, because
				// those builders skip null or empty names. TypeMember elements are therefore only
				// created through a concrete descendant's tag.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the moniker tag name associated with this serializer.
		/// This property-method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <value>The moniker tag name.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Empty for the same reason as XmlTagName: moniker table builders skip classes
				// whose moniker tag is null or empty.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the moniker attribute name associated with this serializer.
		/// This property-method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <value>The moniker attribute name.</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Reads an instance of the 'TypeMember' class from the XML file.
		/// This method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="element"> 
		/// The model element to deserialize into.  The correct type (namely, TypeMember) and the
		/// correct partition within the containing model are passed in.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that 
		/// should correspond to the instance being read.  Note that the reader should
		/// only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the expected element (that can be retrieved by XmlTagName property).
		/// When the method is completed, the reader is assumed to still be open and positioned at
		/// the closing tag of the element â€“ signaling that the element has been read fully.
		/// </para>
		/// </param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Reading is done by the concrete descendant serializers. This class only supplies the
			// shared attribute reading and the tag dispatch.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads all element attributes for an instance of the 'TypeMember' class from the 
		/// XML file and applies those values to the given properties of TypeMember.
		/// This method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="element"> 
		/// The model element to deserialize into.  The correct type (namely TypeMember) and the
		/// correct partition within the containing model are passed in.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the corresponding XML element
		/// for the object that is being deserialized.  The reader should only be used to read;
		/// it should not be advanced or closed. 
		/// </param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base attributes are read first. Each later attribute is skipped once the result has
			// failed, so one failure stops the rest of the element's attributes from being
			// applied.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			TypeMember typeMember = element as TypeMember;
			if (!(serializationContext.Result.Failed))
			{
				// An absent attribute leaves the property at its current value. A value that
				// cannot be converted is reported as ignored, and the property is not changed.
				string typeString = reader.GetAttribute("type");
				if (typeString != null)
				{
					string type;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(typeString), out type))
					{
						typeMember.Type = type;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(string), typeString);
					}
				}
			}
			if (!(serializationContext.Result.Failed))
			{
				string isCollectionString = reader.GetAttribute("isCollection");
				if (isCollectionString != null)
				{
					bool isCollection;
					// Only a value that SerializationUtilities can parse as a boolean is applied;
					// anything else goes through the ignored-value report below.
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(isCollectionString), out isCollection))
					{
						typeMember.IsCollection = isCollection;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isCollection", typeof(bool), isCollectionString);
					}
				}
			}
			if (!(serializationContext.Result.Failed))
			{
				string xmlNameString = reader.GetAttribute("xmlName");
				if (xmlNameString != null)
				{
					string xmlName;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(xmlNameString), out xmlName))
					{
						typeMember.XmlName = xmlName;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "xmlName", typeof(string), xmlNameString);
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a specific instance of a 'TypeMember' element or an instance of any derived domain class that can be
		/// serialized from the XML file on the basis of the element name in the XML file.
		/// This method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that corresponds to the new element to be created.
		/// Note that the reader should only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the element.
		/// </para>
		/// </param>
		/// <param name="partition">
		/// The partition within the model that the new element should be created in.
		/// </param>
		/// <returns>
		/// This method tries to create a instance of the element with the given qualified name.
		/// The qualified name is the actual xml element tag that presents an instance of 
		/// TypeMember or its allowed derivation (if it is abstract class).
		/// If it is, it creates a new instance in the given partition and 
		/// sets its properties based on the given reader's content.
		/// Should not return a partially initialized element. If reading the element fails, the method should
		/// instead add a message to the serializationContext and return null.
		/// <para>
		/// Properties can be set at creation time as part of creating the instance.  
		/// This avoids the performance and notification problems of setting properties 
		/// one at a time during Read()/ReadContents().  Even though the reader passed in is passed by reference,
		/// it should not be advanced.
		/// </para>
		/// </returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// All three arguments are required; null fails immediately, even when the result has
			// already failed.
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

			ModelElement element = null;

			// After an earlier failure nothing is created and null is returned, so the caller does
			// not build on a broken load.
			if (!serializationContext.Result.Failed)
			{
				if (
					!(reader.EOF)
					&&
					(reader.NodeType == XmlNodeType.Element)
					)
				{
					//
					// Find serialization custom tag name in xml
					string derivedClassTagName = reader.LocalName;

					//
					// Construct dictionary if needed
					if (derivedClasses == null)
					{
						// The table is built lazily on the first element seen, using the
						// partition's directory from that first call.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					//
					// Try to obtain serializer to try create instance in ...
					DomainClassInfo derivedClass = null;
					// An unknown tag returns null rather than reporting a message, so the caller
					// can offer the element to other serializers.
					if ((derivedClasses.TryGetValue(derivedClassTagName, out derivedClass)) && (derivedClass != null))
					{
						// The serializer registered for a matched class is expected to derive from
						// TypeMemberSerializer. The `as` cast gives null otherwise, and the next
						// call would throw NullReferenceException.
						TypeMemberSerializer concreteSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as TypeMemberSerializer;
						element = concreteSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// This method is not supported and should never be called.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="reader"></param>
		/// <param name="partition"></param>
		/// <returns></returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instances are only created by the concrete serializers chosen in TryCreateInstance.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Builds the tag-name-to-class table for every non-abstract descendant of TypeMember whose
		/// serializer reports a non-empty XmlTagName. It runs once per serializer instance and the
		/// table is then reused for all later lookups. Two descendants reporting the same tag make
		/// Dictionary.Add throw ArgumentException.
		/// </summary>
		private void ConstructDerivedClassesLookupTable
			(
			SerializationContext serializationContext,
			DomainDataDirectory domainDataDirectory
			)
		{
			// Tag matching uses the current culture's case-sensitive comparer, the same rule as
			// the string comparisons in the derived serializers.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(TypeMember.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo possibleDerivedClass in derivedClasses)
				{
					//
					// skip abstract class
					System.Type derivedClassType = possibleDerivedClass.ImplementationClass;
					// Abstract descendants cannot be instantiated, so they never get an entry
					// here, even when they have a tag name.
					if (!(derivedClassType.IsAbstract))
					{
						//
						// obtain serializer to try create instance in
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(possibleDerivedClass.Id);
						if (derivedSerializer != null)
						{
							string derivedClassXmlTagName = derivedSerializer.XmlTagName;
							if (!(string.IsNullOrEmpty(derivedClassXmlTagName)))
							{
								this.derivedClasses.Add(derivedClassXmlTagName, possibleDerivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a moniker instance for the given xml element.
		/// The method is implemented for the cases when serializers SerializeBehavior is 'Serializer'.
		/// In this case the property XmlTagName as well as MonikerTagName and MonikerAttributeName are ignored.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that corresponds
		/// to the new moniker to be created.
		/// Note that the reader should only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the element.
		/// </para>
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The role player from which the new moniker can be reached.
		/// </param>
		/// <param name="partition">
		/// The partition within the model that the new element should be created in.
		/// </param>
		/// <returns>
		/// Returns a new moniker if the given reader points to one of the monikers that can
		/// be serialized by this serializer. If it is, it creates a new moniker instance.
		/// <para>
		/// When this method is completed, the reader should still be at the opening tag
		/// for the corresponding element, that is, <paramref name="reader"/>.NodeType ==
		/// <see cref="System.Xml.XmlNodeType.Element"/>.
		/// </para>
		/// <para>
		/// If TryCreateMonikerInstance does not try to create a moniker and return null.
		/// </para>
		/// </returns>
		/// <seealso cref="DomainClassXmlSerializer.TryCreateMonikerInstance"/>
		/// <seealso cref="DomainClassXmlSerializer.CreateMonikerInstance"/>
		/// <remarks>
		/// <para>
		/// This virtual can be overridden by custom serializers to provide customized
		/// element lookup capabilities.
		/// </para>
		/// </remarks>		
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

			Moniker moniker = null;

			// After an earlier failure no moniker is created and null is returned.
			if (!serializationContext.Result.Failed)
			{
				if (
					!(reader.EOF)
					&&
					(reader.NodeType == XmlNodeType.Element)
					)
				{
					//
					// Find serialization custom tag name in xml
					string derivedClassMonikerTagName = reader.LocalName;

					//
					// Construct dictionary if needed
					if (derivedClassMonikers == null)
					{
						// Built lazily once per instance, like the element table.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					//
					// Try to obtain serializer to try create instance in ...
					DomainClassInfo derivedClass = null;
					// An unrecognised moniker tag yields null without a message, so other
					// serializers can try it.
					if ((derivedClassMonikers.TryGetValue(derivedClassMonikerTagName, out derivedClass)) && (derivedClass != null))
					{
						TypeMemberSerializer concreteSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as TypeMemberSerializer;
						moniker = concreteSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a moniker instance for the given xml element.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that corresponds
		/// to the new moniker to be created.
		/// Note that the reader should only be used to read; it should not be advanced or closed.
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The role player from which the new moniker can be reached.
		/// </param>
		/// <param name="partition">
		/// The partition within the model that the new element should be created in.
		/// </param>
		/// <returns>
		/// Creates a new moniker instance corresponding to the specified XML element,
		/// or null if the moniker attribute is missing or invalid.
		/// </returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			//
			// Find Moniker attribute
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// A missing moniker attribute is reported and gives null; no partial moniker is
			// created.
			if (monikerString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			//the following section ensures whitespace irregularities in the source file do not prevent the Moniker from being recognized
			try
			{
				// Guid parsing accepts several textual forms (with or without braces, for
				// example). Re-emitting in "D" form gives one canonical key: a value written as
				// "{XXXXXXXX-...}" with braces becomes the bare hyphenated 36-character form. That
				// is the same form CalculateQualifiedName produces, so references resolve against
				// element ids.
				Guid tempGuid = new Guid(monikerString);
				monikerString = tempGuid.ToString("D", CultureInfo.CurrentCulture);
			}
			catch (System.FormatException)
			{
				// Unparseable text is reported as an invalid Guid, and no moniker is created.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerString);
				return null;
			}
			catch (System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerString);
				return null;
			}
			// The key combines the normalised id, the relationship class and TypeMember's class
			// id. It is resolved against the store when monikers are bound.
			Moniker newMoniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, TypeMember.DomainClassId, partition.Store), partition.Store);
			newMoniker.Location = serializationContext.Location;
			// Line and column are kept so that an unresolved reference can be reported at its
			// position in the file; readers without line info leave them unset.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				newMoniker.Line = lineInfo.LineNumber;
				newMoniker.Column = lineInfo.LinePosition;
			}
			return newMoniker;
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are included here, because a moniker only
		/// names an id and does not instantiate a class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable
			(
			SerializationContext serializationContext,
			DomainDataDirectory domainDataDirectory
			)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(TypeMember.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo possibleDerivedClass in derivedClasses)
				{
					//
					// obtain serializer to try create monikers in
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(possibleDerivedClass.Id);
					if (derivedSerializer != null)
					{
						string derivedClassMonikerTagName = derivedSerializer.MonikerTagName;
						if (!(string.IsNullOrEmpty(derivedClassMonikerTagName)))
						{
							// A duplicate moniker tag among descendants makes Add throw
							// ArgumentException.
							this.derivedClassMonikers.Add(derivedClassMonikerTagName, possibleDerivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// This method is not supported and should never be called.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="writer"></param>
		/// <param name="sourceRolePlayer"></param>
		/// <param name="relSerializer"></param>
		/// <returns></returns>
		public override void WriteMoniker(SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// TypeMember itself cannot be referenced by moniker. The call records an error in the
			// context instead of writing anything.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "TypeMember");
		}

		/// <summary>
		/// Writes an instance of the 'TypeMember' class to the XML file.
		/// This method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// written, where the model is written to, and any messages encountered while 
		/// writing the model.
		/// </param>
		/// <param name="element">The instance (TypeMember) to serialize.</param>
		/// <param name="writer">
		/// The XmlWriter to write to.  The writer is already positioned where the instance's 
		/// element should be written.  The XML file is considered invalid if any opened
		/// start tags aren't matched by end tags.  Attributes can be understood by the
		/// parent element writing method.
		/// <para>
		/// When the method is called, the writer has written the opening start tag of the
		/// element. When the method is completed, the caller will write the closing end tag. 
		/// </para>
		/// </param>
		/// <param name="rootElementSettings">The serialization settings for the given root.
		/// These consist of two items: a version number and a target namespace. 
		/// The version number is used to set the dslVersion attribute of the root element.
		/// The target namespace is used as the namespace of the instance XML document
		/// which contains this root, as well as the prefix associated with this namespace. 
		/// </param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing is done by the concrete descendant serializers.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes all element attributes for an instance of the 'TypeMember' class to the 
		/// XML file with the values from the given properties of TypeMember.
		/// This method is implemented if ClassSettings.CustomSerializer is set to Abstract.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// written, where the model is written to, and any messages encountered while 
		/// writing the model.
		/// </param>
		/// <param name="element">The instance (TypeMember) to serialize.</param>
		/// <param name="writer">
		/// The XmlWriter to write to.  The writer is in the correct position to write the
		/// attributes, that is, within the opening start tag.  The parent element writing
		/// method writes the closing empty element tag after the call. 
		/// </param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// The base attributes are written before TypeMember's own, which mirrors the read
			// order.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			TypeMember typeMember = element as TypeMember;
			if (!(serializationContext.Result.Failed))
			{
				string type = typeMember.Type;
				if (!(serializationContext.Result.Failed) && type != null)
				{
					// "void" is treated as the default and omitted unless the context asks for
					// optional defaults. A null type is never written. On reading, an absent
					// attribute leaves the property unchanged.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(type, "void") != 0)
					{
						writer.WriteAttributeString("type", type);
					}
				}
			}
			if (!(serializationContext.Result.Failed))
			{
				bool isCollection = typeMember.IsCollection;
				// isCollection is always written, whether true or false, provided converting it to
				// text did not fail.
				String isCollectionString = SerializationUtilities.GetString(serializationContext, isCollection);
				if (!(serializationContext.Result.Failed))
				{
					writer.WriteAttributeString("isCollection", isCollectionString);
				}
			}
			if (!(serializationContext.Result.Failed))
			{
				string xmlName = typeMember.XmlName;
				// A null or empty xmlName is omitted, so it reads back as unset.
				if (!(serializationContext.Result.Failed) && !(string.IsNullOrEmpty(xmlName)))
				{
					writer.WriteAttributeString("xmlName", xmlName);
				}
			}
		}

		/// <summary>
		/// Calculates the qualified name that will be used in moniker elements and at the top-level (serialized as
		/// root elements) to refer to a given model element.
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="element"></param>
		/// <returns></returns>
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

			TypeMember typeMember = element as TypeMember;
			// The qualified name is the element id in "D" form. CreateMonikerInstance normalises
			// references to the same form so the two can be matched.
			return typeMember.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// This method isn't supported. Use TryCreateMonikerInstance instead.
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
			// Monikers here carry no qualifier; the id alone identifies the element.
			return String.Empty;
		}

		#endregion
	}

	/// <summary>
	/// ArgumentSerializer is used to deserialize instances of the existing 'Argument' class.  For more information see the topic
	/// <link kQNet.Shell.VisualStudio.Modeling.VisualStudioDomainModelTasks#AddCustomSerializer, Adding a Custom Serializer>.
	/// </summary>
	public class ArgumentSerializer : TypeMemberSerializer
	{
		#region Private constructors & fields

		/// <summary>
		/// These tables are separate from the base class's private ones. They cover only Argument
		/// and its descendants.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Public constructors

		/// <summary>
		/// ArgumentSerializer Constructor
		/// </summary>
		public ArgumentSerializer()
			: base()
		{
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets the XML tag name associated with this serializer.
		/// This property-method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <value>The XML tag name.</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This tag is matched directly in TryCreateInstance before the descendant table is
				// consulted.
				return "argument";
			}
		}

		/// <summary>
		/// Gets the moniker tag name associated with this serializer.
		/// This property-method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <value>The moniker tag name.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "argumentMoniker";
			}
		}

		/// <summary>
		/// Gets the moniker attribute name associated with this serializer.
		/// This property-method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <value>The moniker attribute name.</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The same attribute name carries the element's own id when written and the
				// referenced id inside a moniker.
				return "Id";
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Reads an instance of the 'Argument' class from the XML file.
		/// This method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="element"> 
		/// The model element to deserialize into.  The correct type (namely, Argument) and the
		/// correct partition within the containing model would be passed in.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader would be positioned at the XML element that 
		/// should correspond to the instance being read.  Note that the reader should
		/// only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the expected element (that can be retrieved by XmlTagName property).
		/// When the method is completed, the reader is assumed to still be open and positioned at
		/// the closing tag of the element â€“ signaling that the element has been read fully.
		/// </para>
		/// </param>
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

			//
			// Collapse stepping into base read
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!(serializationContext.Result.Failed))
			{
				// An empty element has no children and no separate end tag, so child reading is
				// skipped.
				if (!(reader.IsEmptyElement))
				{
					// Read child elements
					SerializationUtilities.SkipToFirstChild(reader);
					while (
						!(serializationContext.Result.Failed)
						&&
						!(reader.EOF)
						&&
						(reader.NodeType == XmlNodeType.Element)
						)
					{

						// Each pass must consume at least one child. The check below handles a
						// child that nothing recognised.
						base.ReadElements(serializationContext, element, reader);

						//
						// Handle messages and make sure we've really read the element.
						if (
							!(serializationContext.Result.Failed)
							&&
							!(reader.EOF)
							&&
							(reader.NodeType == XmlNodeType.Element)
							)
						{
							// An unrecognised child is reported and skipped. Without the skip the
							// reader would stay on the same node and the loop would never end.
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Advances past the element's end, so the caller continues at the next sibling. This
			// is done even after a failure.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads all element attributes for an instance of the 'Argument' class from the 
		/// XML file and applies those values to the given properties of Argument.
		/// This method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="element"> 
		/// The model element to deserialize into.  The correct type (namely, Argument) and the
		/// correct partition within the containing model would be passed in.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader would be positioned at the corresponding XML element
		/// for the object that would be deserialized.  The reader should only be used to read;
		/// it should not be advanced or closed. 
		/// </param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Argument argument = element as Argument;
			if (!(serializationContext.Result.Failed))
			{
				string directionString = reader.GetAttribute("direction");
				if (directionString != null)
				{
					ArgumentDirection direction;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(directionString), out direction))
					{
						argument.Direction = direction;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "direction", typeof(ArgumentDirection), directionString);
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a specific instance of a 'Argument' element or an instance of any derived domain class that can be
		/// serialized from the XML file on the basis of the element name in the XML file.
		/// This method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that corresponds to the new element to be created.
		/// Note that the reader should only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the element.
		/// </para>
		/// </param>
		/// <param name="partition">
		/// The partition within the model that the new element should be created in.
		/// </param>
		/// <returns>
		/// This method will try to create a instance of the element with the given qualified name.
		/// The qualified name would be the actual xml element tag that presents an instance of 
		/// Argument or its allowed derivation (if it is abstract class).
		/// If it is, it will create a new instance in the given partition and 
		/// set its properties based on the given reader's content.
		/// Should not return a partially initialized element. If reading the element fails, the method should
		/// instead add a message to the serializationContext and return null.
		/// <para>
		/// Properties can be set at creation time as part of creating the instance.  
		/// This avoids the performance and notification problems of setting properties 
		/// one at a time during Read()/ReadContents().  Even though the reader passed in is passed by reference,
		/// it should not be advanced.
		/// </para>
		/// </returns>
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

			ModelElement element = null;

			if (!serializationContext.Result.Failed)
			{
				if (
					!(reader.EOF)
					&&
					(reader.NodeType == XmlNodeType.Element)
					)
				{
					//
					// Find serialization custom tag name in xml
					string derivedClassTagName = reader.LocalName;

					//
					// Check if we are trying to serialize immediate instance
					if (String.Compare(derivedClassTagName, XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						element = CreateInstance(serializationContext, reader, partition);
					}
					else
					{

						//
						// Construct dictionary if needed
						if (derivedClasses == null)
						{
							// Built lazily on first use and kept for the lifetime of this
							// serializer instance.
							ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}

						//
						// Try to obtain serializer to try create instance in ...
						DomainClassInfo derivedClass = null;
						if ((derivedClasses.TryGetValue(derivedClassTagName, out derivedClass)) && (derivedClass != null))
						{
							// A matched descendant's serializer is expected to derive from
							// ArgumentSerializer; otherwise the cast yields null.
							ArgumentSerializer concreteSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ArgumentSerializer;
							element = concreteSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates a instance of the 'Argument' class.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that corresponds to the new element to be created.
		/// Note that the reader should only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the element for Argument.
		/// </para>
		/// </param>
		/// <param name="partition">
		/// The partition within the model that the new instance should be created in.
		/// </param>
		/// <returns>
		/// Returns a new ModelElement instance corresponding to the element in the Xml file.  The 
		/// element is created in the specified partition.  If reading the element fails, either 
		/// because of validation error or because of insufficient values for constructing the element, 
		/// the method should return null.  In this case it should also use SerializationContext.AddMessage()
		/// to record any messages (ideally, only errors as it is the only condition
		/// when null can be returned).  It should not return a partially initialized element. 
		/// This method is not responsible for initializing the element's properties, as that is 
		/// handled by ModelElementXmlSerializer.Read() and DomainClassXmlSerializer.Read().
		/// </returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			//
			// Find Id attribute
			string idString = reader.GetAttribute("Id");

			//
			// Try to instantiate domain class instance
			try
			{
				Guid id;
				if (idString != null)
				{
					// An id that exists but is malformed throws here and is reported by the
					// handlers below, giving null.
					id = new Guid(idString);
				}
				else
				{
					// A missing id does not stop the load. A fresh Guid is assigned and reported,
					// so the element gets a new identity each time such a file is loaded.
					// References to it from elsewhere in the file cannot resolve.
					id = Guid.NewGuid();
					CandleSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				// The id is supplied at construction, so the element never exists in the store
				// with a different id.
				return new Argument(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			// Reached only after a reported failure; no partially built Argument is returned.
			return null;
		}

		private void ConstructDerivedClassesLookupTable
			(
			SerializationContext serializationContext,
			DomainDataDirectory domainDataDirectory
			)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Argument.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo possibleDerivedClass in derivedClasses)
				{
					//
					// skip abstract class
					System.Type derivedClassType = possibleDerivedClass.ImplementationClass;
					// Abstract descendants are excluded because they cannot be instantiated.
					if (!(derivedClassType.IsAbstract))
					{
						//
						// obtain serializer to try create instance in
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(possibleDerivedClass.Id);
						if (derivedSerializer != null)
						{
							string derivedClassXmlTagName = derivedSerializer.XmlTagName;
							if (!(string.IsNullOrEmpty(derivedClassXmlTagName)))
							{
								// A duplicate tag among descendants makes Add throw
								// ArgumentException.
								this.derivedClasses.Add(derivedClassXmlTagName, possibleDerivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a moniker instance for the given xml element.
		/// The method is implemented if CustomSerializer is not set to 'ArgumentSerializer'.
		/// The method is also implemented for the cases when serializers SerializeBehavior is 'Serializer'.
		/// In this case the property XmlTagName as well as MonikerTagName and MonikerAttributeName are ignored.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that corresponds
		/// to the new moniker to be created.
		/// Note that the reader should only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the element.
		/// </para>
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The role player from which the new moniker can be reached.
		/// </param>
		/// <param name="partition">
		/// The partition within the model that the new element should be created in.
		/// </param>
		/// <returns>
		/// Returns a new moniker if the given reader points to one of the monikers that can
		/// be serialized by this serializer. If it is, it will create a new moniker instance.
		/// <para>
		/// When this method is completed, the reader should still be at the opening tag
		/// for the corresponding element, that is, <paramref name="reader"/>.NodeType ==
		/// <see cref="System.Xml.XmlNodeType.Element"/>.
		/// </para>
		/// <para>
		/// If TryCreateMonikerInstance does not try to create a moniker and return null.
		/// </para>
		/// </returns>
		/// <seealso cref="DomainClassXmlSerializer.TryCreateMonikerInstance"/>
		/// <seealso cref="DomainClassXmlSerializer.CreateMonikerInstance"/>
		/// <remarks>
		/// <para>
		/// This virtual can be overridden by custom serializers to provide customized
		/// element lookup capabilities.
		/// </para>
		/// </remarks>		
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

			Moniker moniker = null;

			if (!serializationContext.Result.Failed)
			{
				if (
					!(reader.EOF)
					&&
					(reader.NodeType == XmlNodeType.Element)
					)
				{
					//
					// Find serialization custom tag name in xml
					string derivedClassMonikerTagName = reader.LocalName;

					//
					// Check if we are trying to serialize immediate instance
					if (String.Compare(derivedClassMonikerTagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
					{
						moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						//
						// Construct dictionary if needed
						if (derivedClassMonikers == null)
						{
							// Built lazily once per instance.
							ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						}

						//
						// Try to obtain serializer to try create instance in ...
						DomainClassInfo derivedClass = null;
						if ((derivedClassMonikers.TryGetValue(derivedClassMonikerTagName, out derivedClass)) && (derivedClass != null))
						{
							ArgumentSerializer concreteSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ArgumentSerializer;
							moniker = concreteSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a moniker instance for the given xml element.
		/// The method is implemented if CustomSerializer is not set to 'ArgumentSerializer'.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded, where the model is being loaded from, and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader is positioned at the XML element that corresponds
		/// to the new moniker to be created.
		/// Note that the reader should only be used to read; it should not be advanced or closed.
		/// <para>
		/// When the method is called, the reader is guaranteed to be open and positioned at
		/// the opening tag of the element.
		/// </para>
		/// </param>
		/// <param name="sourceRolePlayer">
		/// The role player from which the new moniker can be reached.
		/// </param>
		/// <param name="partition">
		/// The partition within the model that the new element should be created in.
		/// </param>
		/// <returns>
		/// Creates a new moniker instance corresponding to the specified XML element.  
		/// If that element's closing tag is reached before the moniker can be created,
		/// null is returned.  Also if reading the element, fails because of validation errors or because
		/// insufficient values for constructing the element,
		/// the method should return null as well.
		/// In this case it should also use SerializationContext.AddMessage() to record
		/// any messages (ideally, only errors as it is the only condition when null can be returned).
		/// <para>
		/// When this method is completed, the reader should still be at the opening tag
		/// for the corresponding element, that is, <paramref name="reader"/>.NodeType ==
		/// <see cref="System.Xml.XmlNodeType.Element"/>.
		/// </para>
		/// <para>
		/// <param>
		/// CreateMonikerInstance does not check whether the element is serializable by this
		/// serializer as the base class' TryCreateMonikerInstance performs appropriate checks.
		/// </param>
		/// </para>
		/// </returns>
		/// <seealso cref="DomainClassXmlSerializer.TryCreateMonikerInstance"/>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			//
			// Find Moniker attribute
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// A missing moniker attribute is reported and gives null.
			if (monikerString == null)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			//the following section ensures whitespace irregularities in the source file do not prevent the Moniker from being recognized
			try
			{
				// Normalised to "D" form so that differently formatted references match the ids
				// written by Write and CalculateQualifiedName.
				Guid tempGuid = new Guid(monikerString);
				monikerString = tempGuid.ToString("D", CultureInfo.CurrentCulture);
			}
			catch (System.FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerString);
				return null;
			}
			catch (System.OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerString);
				return null;
			}
			// Keyed on Argument's class id, so the reference resolves only to an Argument or a
			// descendant.
			Moniker newMoniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, Argument.DomainClassId, partition.Store), partition.Store);
			newMoniker.Location = serializationContext.Location;
			// Position is recorded for later reporting of unresolved references.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				newMoniker.Line = lineInfo.LineNumber;
				newMoniker.Column = lineInfo.LinePosition;
			}
			return newMoniker;
		}

		private void ConstructDerivedClassMonikersLookupTable
			(
			SerializationContext serializationContext,
			DomainDataDirectory domainDataDirectory
			)
		{
			// Includes abstract descendants, since monikers do not instantiate anything.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Argument.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo possibleDerivedClass in derivedClasses)
				{
					//
					// obtain serializer to try create monikers in
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(possibleDerivedClass.Id);
					if (derivedSerializer != null)
					{
						string derivedClassMonikerTagName = derivedSerializer.MonikerTagName;
						if (!(string.IsNullOrEmpty(derivedClassMonikerTagName)))
						{
							this.derivedClassMonikers.Add(derivedClassMonikerTagName, possibleDerivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker to the Xml stream.
		/// This method is implemented if CustomSerializer is not set to 'ArgumentSerializer'.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// loaded (Directory property - accesses to serializers), where the model is being loaded from
		/// (Location property - path to the serialized file),
		/// and any messages encountered while 
		/// loading the model.
		/// </param>
		/// <param name="element">Element to be monikerized.</param>
		/// <param name="writer">
		/// The XmlWriter to write to.  The writer is already positioned where the instance's 
		/// element should be written, that is, inside the parent element of the object.
		/// <para>
		/// The XML file is considered invalid if any opened
		/// start tags aren't matched by end tags.  Attributes can be understood by the
		/// parent element writing method and aren't the responsibility of WriteMoniker.
		/// </para>
		/// <para>
		/// When the method is called, the caller guarantees that the
		/// writer has written the opening start tag of the
		/// element calling WriteMoniker is responsible for writing a complete moniker
		/// including an initial opening tag and a final closing element.
		/// This might include nested elements in the case of complex monikers.
		/// </para>
		/// </param>
		/// <param name="sourceRolePlayer">
		/// Source RolePlayer of the relationship resulting in a moniker.
		/// </param>
		/// <param name="relSerializer">
		/// Serializer that handles serialization of the relationship resulting in a moniker.
		/// </param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}

			// The reference is written as an empty element whose attribute holds the "D"-form id.
			// CreateMonikerInstance reads back exactly this shape.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an instance of the 'Argument' class to the XML file.
		/// This method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// written, where the model is written to, and any messages encountered while 
		/// writing the model.
		/// </param>
		/// <param name="element">The instance (Argument) to serialize.</param>
		/// <param name="writer">
		/// The XmlWriter to write to.  The writer is already positioned where the instance's 
		/// element should be written.  The XML file is considered invalid if any opened
		/// start tags aren't matched by end tags.  Attributes can be understood by the
		/// parent element writing method.
		/// <para>
		/// When the method is called, the writer has written the opening start tag of the
		/// element. When the method is completed, the caller will write the closing end tag. 
		/// </para>
		/// </param>
		/// <param name="rootElementSettings">The serialization settings for the given root.
		/// These consist of two items: a version number and a target namespace. 
		/// The version number is used to set the dslVersion attribute of the root element.
		/// The target namespace is used as the namespace of the instance XML document
		/// which contains this root, as well as the prefix associated with this namespace. 
		/// </param>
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

			//
			// Write start tag
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			//
			// Write version
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// ToString(4) requires all four version components to be defined and throws
				// ArgumentException otherwise.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			//
			// Write Id attribute.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			//
			// Collapse stepping into base write
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Children are skipped after a failure, but the end tag below is still written so the
			// output stays balanced.
			if (!(serializationContext.Result.Failed))
			{
				base.WriteElements(serializationContext, element, writer);
			}

			//
			// Write end tag for the element
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes all element attributes for an instance of the 'Argument' class to the 
		/// XML file with the values from the given properties of Argument.
		/// This method is implemented if ClassSettings.CustomSerializer is not set to No or State.
		/// Not intended for direct use.
		/// </summary>
		/// <param name="serializationContext">
		/// The serialization context.  This contains information about the model that is being 
		/// written, where the model is written to, and any messages encountered while 
		/// writing the model.
		/// </param>
		/// <param name="element">The instance (Argument) to serialize.</param>
		/// <param name="writer">
		/// The XmlWriter to write to.  The writer is in the correct position to write the
		/// attributes, that is, within the opening start tag.  The parent element writing
		/// method writes the closing empty element tag after the call. 
		/// </param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Base attributes (type, isCollection, xmlName) are written first, matching the read
			// order.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Argument argument = element as Argument;
			if (!(serializationContext.Result.Failed))
			{
				ArgumentDirection direction = argument.Direction;
				String directionString = SerializationUtilities.GetString(serializationContext, direction);
				if (!(serializationContext.Result.Failed))
				{
					// "In" is the default direction and is omitted unless optional defaults are
					// requested. An absent attribute on reading leaves the direction at its
					// current value.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(directionString, "In") != 0)
					{
						writer.WriteAttributeString("direction", directionString);
					}
				}
			}
		}

		/// <summary>
		/// Calculates the qualified name that will be used in moniker elements and at the top-level (serialized as
		/// root elements) to refer to a given model element.
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="element"></param>
		/// <returns></returns>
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

			Argument argument = element as Argument;
			// Same "D"-form id used by Write and WriteMoniker, so references round-trip.
			return argument.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// This method isn't supported. Use TryCreateMonikerInstance instead.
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
			return String.Empty;
		}

		#endregion
	}
}
