using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Class to control serialization of Custom InternalElement references.
	/// </summary>
	public class InternalElementSerializer : ElementSerializer
	{
		// This is used to get quick access to the possible derived classes,
		// which is needed by TryCreateInstance().
		private Dictionary<string, DomainClassInfo> derivedClasses;

		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Create the <see cref="T:ZalbeRia.VSDM.DependenciesModel.InternalElementSerializer"/> instance.
		/// </summary>
		public InternalElementSerializer()
		{
		}

		/// <summary>
		/// Always returns an empty string, as the element
		/// cannot be represented by a moniker alone.
		/// </summary>
		/// <value>Empty string</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Always returns an empty string, as the element
		/// cannot be represented by a moniker alone.
		/// </summary>
		/// <value>Empty string</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Always returns an empty string, as the element
		/// cannot be represented by a moniker alone.
		/// </summary>
		/// <value>Empty string</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		#region Read

		/// <summary>
		/// The Read method is not supported by this implementation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to populate.</param>
		/// <param name="reader"><see cref="T:System.Xml.XmlReader"/>.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Instances are only created through TryCreateInstance, which dispatches to the
			// matching derived serializer.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads all the XML attributes on the DSL element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to populate.</param>
		/// <param name="reader">XmlReader positioned on the first attribute. Will be on the last attribute when this method returns.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			InternalElement modelInstance = element as InternalElement;

			// Once an earlier step has failed, no further values are applied; the remaining
			// attributes are left unread.
			if (!serializationContext.Result.Failed)
			{
				// Read the value of the visibility property
				string visibilityXml = reader.GetAttribute("visibility");
				// A missing attribute keeps the element's current Visibility, which writing treats
				// as "Public" when it is the default.
				if (visibilityXml != null)
				{
					Visibility visibilityValue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(visibilityXml), out visibilityValue))
					{
						modelInstance.Visibility = visibilityValue;
					}
					else
					{
						// An unparsable value is ignored with a message, not a failure, so loading
						// goes on with the existing Visibility.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "visibility", typeof(Visibility), visibilityXml);
					}
				}
			}
		}

		/// <summary>
		/// Reads all the XML child elements on the DSL element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to populate.</param>
		/// <param name="reader">XmlReader positioned on the first element. Will be on the last element when this method returns.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			InternalElement modelInstance = element as InternalElement;

			// Read any child elements
			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& (reader.NodeType == XmlNodeType.Element))
			{
				ReadChildElements(serializationContext, modelInstance, reader);
			}
		}

		/// <summary>
		/// Reads all the XML child elements on the DSL element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InternalElement instance to populate.</param>
		/// <param name="reader">XmlReader positioned on the first child element. Will be on the last child element when this method returns.</param>
		private static void ReadChildElements(SerializationContext serializationContext, InternalElement element, XmlReader reader)
		{
			// This should be:
			//		<references>
			//			... reference instances ...
			//		</references>
			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& (reader.NodeType == XmlNodeType.Element)
				&& string.Compare(reader.LocalName, "references", StringComparison.CurrentCulture) == 0)
			{
				// A self-closing "<references/>" has no end tag, so a single Skip moves past it.
				if (reader.IsEmptyElement)
				{
					// Empty node, nothing to read. Skip over it.
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// Move to the child nodes
					SerializationUtilities.SkipToFirstChild(reader);

					ReadReferenceInstances(serializationContext, element, reader);

					// Skip past the "</references>" end element node.
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Reads all the XML child elements on the "references" element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InternalElement instance to populate.</param>
		/// <param name="reader">XmlReader positioned on the first child element. Will be on the last child element when this method returns.</param>
		private static void ReadReferenceInstances(SerializationContext serializationContext, InternalElement element, XmlReader reader)
		{
			// Read all the child element instances. Each instance may be a new reference,
			// or a moniker for an existing reference.
			while (!serializationContext.Result.Failed
				&& !reader.EOF
				&& (reader.NodeType == XmlNodeType.Element))
			{
				// Try to create a full fledged instance
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Reference.DomainClassId);
				// A null result means the tag named no concrete class; it may still be a moniker
				// form.
				Reference instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Reference;
				if (instance != null)
				{
					// Hook up the relationship
					// also Calls OnSourcePlayerChanged() on each instance.
					DomainRoleInfo.SetRolePlayer(instance, Reference.ReferenceSourceDomainRoleId, element);

					// Now continue reading the XML, which may include the ProjectName and Path attributes.
					serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					// Found a moniker, for an element lower down in the XML tree.
					// This is an error.
					DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(Element.DomainClassId);
					// The moniker serializer comes from Element, not Reference, so the tag is
					// matched against Element's moniker table.
					Moniker moniker = monikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Reference.DomainClassId, element.Partition);
					if (moniker != null)
					{
						// The short form is reported but still accepted, so the file keeps loading
						// and the link is not lost.
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Reference));

						// Then create a new reference, and link it to the real object
						new Reference(element.Partition,
							new RoleAssignment(Reference.ReferenceSourceDomainRoleId, element),
							new RoleAssignment(Reference.ReferenceTargetDomainRoleId, moniker));

						// Move to the next element
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// Move to the next element
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Attempt to instantiate an object from the values on this Xml tag.
		/// The method will ensure the instance is placed in the partition 
		/// that is passed in. 
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>New instance.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Validated by caller")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated by caller")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated by caller")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if (reader == null) { throw new ArgumentNullException("reader"); }
			if (partition == null) { throw new ArgumentNullException("partition"); }

			ModelElement newInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;

				// Build the lookup table, if necessary.
				if (derivedClasses == null)
				{
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				// Look for an element with a matching name
				DomainClassInfo derivedClassInfo = null;
				// A tag with no entry, or an entry mapped to null, leaves newInstance null; the
				// caller then tries the tag as a moniker instead.
				if (derivedClasses.TryGetValue(localName, out derivedClassInfo)
					&& (derivedClassInfo != null))
				{
					// I really need the strongly typed InternalElementSerializer type, in order to call CreateInstance().
					InternalElementSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InternalElementSerializer;
					// If the serializer registered for the derived class is not an
					// InternalElementSerializer, the cast yields null and this call throws
					// NullReferenceException.
					newInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Unsupported method.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>New instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The base class cannot be created itself; derived serializers must override this so
			// TryCreateInstance can call it.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Populates the dictionary that maps XmlTagName to its
		/// corresponding InternalElement domain class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Most Xml Element names are case sensitive, and capitalized correctly.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get InternalElement and all its derived classes.
			DomainClassInfo pbElementInfo = domainDataDirectory.GetDomainClass(InternalElement.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = pbElementInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derived in descendants)
				{
					Type derivedImplementationClass = derived.ImplementationClass;
					// Abstract classes cannot be created, so they are never given a tag in the
					// creation table.
					if (!derivedImplementationClass.IsAbstract)
					{
						// Unfortunately, can't directly get the serializer type, since the
						// method is not public and not virtual.
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derived.Id);
						if (derivedSerializer != null)
						{
							string tagName = derivedSerializer.XmlTagName;
							// Classes whose serializer returns an empty tag, this base class
							// included, are left out and cannot be matched.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Add throws ArgumentException if two concrete descendants report
								// the same tag name, so tag names must be unique across the
								// hierarchy.
								derivedClasses.Add(tagName, derived);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempt to instantiate a moniker from the values on this Xml tag.
		/// The method will ensure the instance is placed in the partition 
		/// that is passed in. 
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">The model element that will be the source side role player.</param>
		/// <param name="relDomainClassId">The relationship for the moniker.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>New Moniker.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Validated by caller")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated by caller")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated by caller")]
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if (reader == null) { throw new ArgumentNullException("reader"); }
			if (sourceRolePlayer == null) { throw new ArgumentNullException("sourceRolePlayer"); }
			if (partition == null) { throw new ArgumentNullException("partition"); }

			Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;

				// Build the lookup table, if necessary.
				if (derivedClassMonikers == null)
				{
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				// Look for an element with a matching name
				DomainClassInfo derivedClassInfo = null;
				if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo)
					&& (derivedClassInfo != null))
				{
					// I really need the strongly typed InternalElementSerializer type, in order to call CreateMonikerInstance().
					InternalElementSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InternalElementSerializer;

					// Create the moniker instance.
					monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return monikerInstance;
		}

		/// <summary>
		/// Used by the serializer. Creates a moniker from the
		/// moniker attribute on the current element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">The model element that will be the source side role player.</param>
		/// <param name="relDomainClassId">The relationship for the moniker.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>New Moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Get the moniker to the new element.
			string monikerAttribute = reader.GetAttribute(MonikerAttributeName);
			// A missing attribute and an empty one both end up in the MissingMoniker branch below.
			monikerAttribute = SerializationUtilities.UnescapeXmlString(monikerAttribute);
			if (string.IsNullOrEmpty(monikerAttribute))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// new Guid accepts several layouts (with or without braces or hyphens);
				// re-formatting with "D" gives one canonical hyphenated key, so two spellings of
				// the same id resolve to the same moniker.
				Guid tmpId = new Guid(monikerAttribute);
				monikerAttribute = tmpId.ToString("D", CultureInfo.CurrentCulture);
				// The key pairs the id with the relationship and InternalElement's class id, so it
				// only resolves against InternalElement instances in this store.
				Moniker monikerInstance = new Moniker(new MonikerKey(monikerAttribute, relDomainClassId, InternalElement.DomainClassId, partition.Store), partition.Store);
				// Location, line and column let an unresolved moniker be reported at its place in
				// the file.
				monikerInstance.Location = serializationContext.Location;

				// Record line info
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				// Readers that do not implement IXmlLineInfo leave Line and Column at their
				// defaults.
				if (lineInfo != null)
				{
					monikerInstance.Line = lineInfo.LineNumber;
					monikerInstance.Column = lineInfo.LinePosition;
				}
				return monikerInstance;
			}
			catch (FormatException) // Thrown by "new Guid(string)"
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribute);
				return null;
			}
			catch (OverflowException)// Thrown by "new Guid(string)"
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribute);
				return null;
			}
		}

		/// <summary>
		/// Populates the dictionary that maps MonikerTagName to its
		/// corresponding InternalElement domain class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Most Xml Element names are case sensitive, and capitalized correctly.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get InternalElement and all its derived classes.
			DomainClassInfo pbElementInfo = domainDataDirectory.GetDomainClass(InternalElement.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = pbElementInfo.AllDescendants;
			if (descendants != null)
			{
				// Unlike the creation table, abstract classes are kept, since a moniker only names
				// an existing element and creates nothing.
				foreach (DomainClassInfo derived in descendants)
				{
					// Unfortunately, can't directly get the serializer type, since the
					// method is not public.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derived.Id);
					if (derivedSerializer != null)
					{
						string tagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							// Same duplicate-key rule as the creation table: two classes sharing a
							// moniker tag make Add throw.
							derivedClassMonikers.Add(tagName, derived);
						}
					}
				}
			}
		}
		#endregion Read

		#region Write
		/// <summary>
		/// InternalElements cannot be written as monikers;
		/// an error is reported instead.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">model element.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">model element that will be the source role player.</param>
		/// <param name="relSerializer">the relationship's serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Only a message is written; nothing goes to the writer, so the reference is left out
			// of the output.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "InternalElement");
		}

		/// <summary>
		/// This overload of the Write method is not implemented.
		/// Use the other Write method.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">model element.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="rootElementSettings">rootElementSettings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Elements are written through the overload without root settings; this one is for
			// root elements only.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes all the XML attributes on the DSL element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write out.</param>
		/// <param name="writer">Xml writer to write to.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", Justification = "Casing must be treated specially for non-ordinal languages.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			InternalElement modelInstance = element as InternalElement;

			// Write the value of the visibility property
			if (!serializationContext.Result.Failed)
			{
				Visibility propertyValue = modelInstance.Visibility;
				string token = SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// "Public" is treated as the default and omitted unless optional defaults are
					// requested; reading an absent attribute keeps the current value, so the round
					// trip holds only while the default really is Public.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(token, "Public") != 0))
					{
						writer.WriteAttributeString("visibility", token);
					}
				}
			}
		}

		/// <summary>
		/// Writes all the XML child elements on the DSL element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write out.</param>
		/// <param name="writer">Xml writer to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			InternalElement modelInstance = element as InternalElement;

			// Write any child elements
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, modelInstance, writer);
			}
		}

		/// <summary>
		/// Writes all the XML child elements on the DSL element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write out.</param>
		/// <param name="writer">Xml writer to write to.</param>
		private static void WriteChildElements(SerializationContext serializationContext, InternalElement element, XmlWriter writer)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<Reference> refs = Reference.GetLinksToReferences(element);
			// No references means no "references" wrapper at all, matching the reader, which
			// treats a missing wrapper as empty.
			if (!serializationContext.Result.Failed && (refs.Count > 0))
			{
				// Write each reference
				writer.WriteStartElement("references");
				foreach (Reference reference in refs)
				{
					// Stop at the first failure, but still fall through to WriteEndElement so the
					// writer's elements stay balanced.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Each reference is written by the serializer of its own class, so derived
					// reference types keep their own attributes.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(reference.GetDomainClass().Id);
					serializer.Write(serializationContext, reference, writer);
				}

				// Close the 'references' element
				writer.WriteEndElement();
			}
		}
		#endregion Write

		#region Qualification
		/// <summary>
		/// Return the value of the qualified name property for the guid id passed in.
		/// If there is an unresolved moniker, use this function to return the namespace-qualified
		/// ID to store in the moniker.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>String.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null) { throw new ArgumentNullException("directory"); }
			if (element == null) { throw new ArgumentNullException("element"); }

			InternalElement modelInstance = element as InternalElement;

			// The qualified name is the element's own id in "D" form, the same layout
			// CreateMonikerInstance normalizes to, so written names and read keys match.
			return modelInstance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Return the moniker qualifier for the element passed in.
		/// Always returns an empty string.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>String.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null) { throw new ArgumentNullException("directory"); }
			if (element == null) { throw new ArgumentNullException("element"); }
			// The qualifier is empty because the GUID alone already identifies the element.
			return string.Empty;
		}
		#endregion Qualification
	}
}
