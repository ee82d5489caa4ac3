using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer for ExternalServiceReferenceLink
	/// </summary>
	public class ExternalServiceReferenceLinkSerializer : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// Lazily built map from a derived class's XML tag name to its domain class; filled on
		/// first need and never rebuilt.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lazily built map keyed by moniker tag name; used because this class's own moniker tag is
		/// empty.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Properties
		/// <summary> The XML tag name of the domain element.</summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "externalServiceReferenceLink"; } }

		/// <summary> The XML tag of the moniker used to represent the domain element in a reference to another element.</summary>
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return string.Empty; } }

		/// <summary> The XML tag of the attribute used to hold the entire moniker of a domain element.</summary>
		public override String MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return string.Empty; } }
		#endregion



		#region Reading
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element being read.</param>
		/// <param name="reader">XmlTextReader opened at the start of the element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			/// <exclude/>
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }
			/// <exclude/>
			if (element == null) { throw new System.ArgumentNullException("element"); }
			/// <exclude/>
			if (reader == null) { throw new System.ArgumentNullException("reader"); }

			// Read attributes before SkipToFirstChild moves the reader off the start tag.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// check for elements
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// fast forward to the first element child...
				SerializationUtilities.SkipToFirstChild(reader);

				// read all the child element declarations we find, stop when we run out of children...
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// try to read child element declaration...
					ReadElements(serializationContext, element, reader);

					// if we didn't read anything, and somethings wrong, warn the user...
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// something wrong with what we read...
						CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

						// skip over what we couldn't read.
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// after all the children we should be on END-TAG

			// since its empty. skip the end element tag...
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Opens a serializer depending on the directives in the current node.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">XmlTextReader opened at the start of the element.</param>
		/// <param name="partition">The partition to write the deserialized element to.</param>
		/// <returns>The model element created.</returns>
		/// <seealso cref="ExternalServiceReferenceLinkSerializer"/>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			/// <exclude/>
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }
			/// <exclude/>
			if (reader == null) { throw new System.ArgumentNullException("reader"); }
			/// <exclude/>
			if (partition == null) { throw new System.ArgumentNullException("partition"); }

			ModelElement result = null;

			// With a failed context or a reader not on an element, returns null and leaves the
			// reader where it is.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				// Same CurrentCulture, case-sensitive matching as the lookup table's comparer.
				if (String.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// if this is the first time through, build the lookup table...
					if (derivedClasses == null)
					{
						// Built on first use because it needs the partition's DomainDataDirectory.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo XmlDomainClass = null;
					// Unknown tags yield null so another serializer can claim the element.
					bool found = derivedClasses.TryGetValue(tagName, out XmlDomainClass);
					if (found && XmlDomainClass != null)
					{
						// If that class's serializer is not an
						// ExternalServiceReferenceLinkSerializer the cast gives null and the next
						// call throws NullReferenceException.
						var serializer = serializationContext.Directory.GetSerializer(XmlDomainClass.Id) as ExternalServiceReferenceLinkSerializer;

						result = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Creates a new instance of the domain class assigned to this serializer.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">A reader opened at the begining of the element being deserialized.</param>
		/// <param name="partition">The partition to create the instance in.</param>
		/// <returns>The generated instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
            return new ExternalServiceReferenceLink(partition);
		}

		/// <summary>
		/// Abstract descendants are left out since they cannot be instantiated; duplicate
		/// XmlTagName values make Add throw ArgumentException.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo ExternalServiceReferenceLinkClass = domainDataDirectory.GetDomainClass(ExternalServiceReferenceLink.DomainClassId);
			// Covers every descendant level of ExternalServiceReferenceLink.
			ReadOnlyCollection<DomainClassInfo> derivedClassCollection = ExternalServiceReferenceLinkClass.AllDescendants;
			if (derivedClassCollection != null)
			{
				foreach (DomainClassInfo XmlDomainClass in derivedClassCollection)
				{
					Type implementationClass = XmlDomainClass.ImplementationClass;
					// ignore abstract classes
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer XmlSerializer = serializationContext.Directory.GetSerializer(XmlDomainClass.Id);
						if (XmlSerializer != null)
						{
							string tagName = XmlSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(tagName))
							{
								this.derivedClasses.Add(tagName, XmlDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Opens a serializer depending on the directives in the current node.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">XmlTextReader opened at the start of the element.</param>
		/// <param name="sourceRolePlayer">The parent element in the element graph.</param>
		/// <param name="relDomainClassId">The relationship being resolved.</param>
		/// <param name="partition">The partition that contains the element in the element graph.</param>
		/// <returns>a Moniker that can be resolved when the associated element has been read.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			/// <exclude/>
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }
			/// <exclude/>
			if (reader == null) { throw new System.ArgumentNullException("reader"); }
			/// <exclude/>
			if (sourceRolePlayer == null) { throw new System.ArgumentNullException("sourceRolePlayer"); }
			/// <exclude/>
			if (partition == null) { throw new System.ArgumentNullException("partition"); }

			Moniker result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				// MonikerTagName is empty and an element's local name is not, so the lookup table
				// path is always taken.
				if (String.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// if this is the first time through, build the lookup table...
					if (derivedClassMonikers == null)
					{
						// Includes abstract descendants, since a moniker refers to an existing
						// element.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo XmlDomainClass = null;
					bool found = derivedClassMonikers.TryGetValue(tagName, out XmlDomainClass);
					if (found && XmlDomainClass != null)
					{
						var relSerializer = serializationContext.Directory.GetSerializer(XmlDomainClass.Id) as ExternalServiceReferenceLinkSerializer;

						result = relSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			// return the new moniker (or null is the moniker cannot be recognised)
			return result;
		}

		/// <summary>
		/// Opens a serializer depending on the directives in the current node.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">XmlTextReader opened at the start of the element.</param>
		/// <param name="sourceRolePlayer">The Parent element in the element graph</param>
		/// <param name="relDomainClassId">The relationship being resolved</param>
		/// <param name="partition">The partition to create the ModelElement in.</param>
		/// <returns>a Moniker object can be resolved when the associated element has been read</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Referring to this connector by name is unsupported; any call throws.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo ExternalServiceReferenceLinkClass = domainDataDirectory.GetDomainClass(ExternalServiceReferenceLink.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassCollection = ExternalServiceReferenceLinkClass.AllDescendants;
			if (derivedClassCollection != null)
			{
				foreach (DomainClassInfo XmlDomainClass in derivedClassCollection)
				{
					DomainClassXmlSerializer XmlSerializer = serializationContext.Directory.GetSerializer(XmlDomainClass.Id);
					if (XmlSerializer != null)
					{
						string tagName = XmlSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							// Duplicate moniker tag names among descendants make Add throw
							// ArgumentException.
							this.derivedClassMonikers.Add(tagName, XmlDomainClass);
						}
					}
				}
			}
		}

		#endregion

		#region Writing
		/// <summary>Writes an moniker to the relationship in its source element. If the
		/// relationship can be recreated at load time from information in the parent element the
		/// base method can handle it using the "implied" flag.
		/// Don't bother serializing the whole element here, 
		/// only enough information to allow the element to be retrieved from this one.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element being serialized.</param>
		/// <param name="writer">The XmlTextWriter opened to the correct element</param>
		/// <param name="sourceRolePlayer">The Parent element this element should be written as a child of.</param>
		/// <param name="relSerializer">The serializer whos MonikerTagName and MonikerAttributeName should be used.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Records the failure in the context and writes nothing for the reference.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ExternalServiceReferenceLink");
		}

		/// <summary>
		/// Write Model element to store.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The root element being serialized.</param>
		/// <param name="writer">The XmlTextWriter opened to the default element.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			/// <exclude/>
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			/// <exclude/>
			if (element == null) { throw new ArgumentNullException("element"); }
			/// <exclude/>
			if (writer == null) { throw new ArgumentNullException("writer"); }

			// Null settings or an empty namespace both give an unqualified start tag.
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
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// End tag below is written even on failure so the output stays balanced.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}
		#endregion

		#region Misc
		/// <summary>Calculate the element's qualified name.
		/// Somewhat whacky explanation:
		///    A qualified name is the unique name of an element in the model.<br/>
		///    A qualified name must be unique within the containing Store, so the prefix is separated (role-wise) from the element instance name.<br/>
		///  Examples of qualified names are <br/>
		///    dsldir:dslProj/artifactName/DslDiagram::name<br/>
		///    dsldir:dslProj/artifactName/DslDiagram/Graphs/Name/itemField:name
		/// </summary>
		/// <param name="directory">The serialization context.</param>
		/// <param name="element">The element whose name needs to be calculated..</param>
		/// <returns>name of the model element instance</returns>
		/// <exception cref="ArgumentNullException">The element specified may not be null</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			/// <exclude/>
			if (directory == null) { throw new ArgumentNullException("directory"); }
			/// <exclude/>
			if (element == null) { throw new ArgumentNullException("element"); }

			ExternalServiceReferenceLink link = element as ExternalServiceReferenceLink;
			// Qualified name comes from the embedding element; an unembedded link gets an empty
			// name.
			ModelElement embedder = DomainClassInfo.FindEmbeddingElement(link);
			if (embedder != null)
			{
				// if this relationship is serialized in another elements context, walk up tree
				// looking for that context...
				DomainClassXmlSerializer serializer = directory.GetSerializer(embedder.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, embedder);
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns the XPath of the element relative to the previous enclosing element
		/// </summary>
		/// <param name="directory">The serialization context's DomainXmlSerializerDirectory</param>
		/// <param name="element">The element being monikerized. The element to determine the monikert from.</param>
		/// <returns>XPath to prefix XmlTextWriter MonikerTagName and MonikerAttributeName with, <see cref="DomainXmlSerializer.MonikerTagName"/></returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			/// <exclude/>
			if (directory == null) { throw new ArgumentNullException("directory"); }
			/// <exclude/>
			if (element == null) { throw new ArgumentNullException("element"); }

			ExternalServiceReferenceLink link = element as ExternalServiceReferenceLink;
			// Moniker qualifier likewise defers to the embedder, else empty.
			ModelElement embedder = DomainClassInfo.FindEmbeddingElement(link);
			if (embedder != null)
			{
				// if this relationship is serialized in another elements context, walk up tree
				// looking for that context...
				DomainClassXmlSerializer serializer = directory.GetSerializer(embedder.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, embedder);
			}

			return string.Empty;
		}
		#endregion
	}
}
