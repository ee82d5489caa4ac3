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
	/// Serializer for ImplementationLink
	/// </summary>
	public abstract class ImplementationLinkSerializerBase : BinaryLinkShapeSerializer
	{
		/// <summary>
		/// Built lazily on the first tag that is not this class's own; maps a derived class's XML
		/// tag name to its domain class. Never rebuilt, so classes added to the directory later are
		/// not seen.
		/// </summary>
		private Dictionary<string,DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same lazy pattern as derivedClasses, keyed by moniker tag name; only consulted when a
		/// moniker tag does not match this class's own, which is empty here.
		/// </summary>
		private Dictionary<string,DomainClassInfo> derivedClassMonikers;

		#region Properties
		/// <summary> The XML tag name of the domain element.</summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "implementationLink"; } }
		/// <summary> The XML tag of the moniker used to represent the domain element in a reference to another element.</summary>
		public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return string.Empty; } }
		/// <summary> The XML tag of the attribute used to hold the entire moniker of a domain element.</summary>
		public override String MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return string.Empty; } }
		#endregion

		#region Reading
		/// <summary>
		/// Begins the process, if required, of reading the source of this relationship from somewhere outside of the embedding relationships.
		/// </summary>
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

			// Attributes must be read while the reader still sits on the start tag;
			// SkipToFirstChild below moves it past them.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// check for elements
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// fast forward to the first element child...
				SerializationUtilities.SkipToFirstChild(reader);

				// read all the child element declarations we find, stop when we run out of children...
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType ==  XmlNodeType.Element)
				{
					// try to read child element declaration...
					ReadElements(serializationContext, element, reader);

					// if we didn't read anything, and somethings wrong, warn the user...
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType ==  XmlNodeType.Element)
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
		/// <seealso cref="ImplementationLinkSerializer"/>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			/// <exclude/>
			if (serializationContext == null) { throw new System.ArgumentNullException("serializationContext"); }
			/// <exclude/>
			if (reader == null) { throw new System.ArgumentNullException("reader"); }
			/// <exclude/>
			if (partition == null) { throw new System.ArgumentNullException("partition"); }
			
			ModelElement result = null;

			// Returns null without touching the reader when the context has already failed or the
			// reader is not on an element, so callers can try other serializers.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType ==  XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
		
				// Culture-sensitive, case-sensitive comparison; the lookup table uses the same
				// CurrentCulture comparer so both paths match tags the same way.
				if (String.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// if this is the first time through, build the lookup table...
					if (derivedClasses == null)
					{
						// Needs the partition's DomainDataDirectory, so it cannot be built in the
						// constructor; the first call decides the table's contents for this
						// serializer's lifetime.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
				
					DomainClassInfo XmlDomainClass = null;
					// An unknown tag leaves result null, signalling the element belongs to some
					// other serializer.
					bool found = derivedClasses.TryGetValue(tagName, out XmlDomainClass);
					if (found && XmlDomainClass != null)
					{
						// The as cast yields null if the derived class's serializer does not
						// inherit ImplementationLinkSerializerBase, and the next line would then
						// throw NullReferenceException.
						ImplementationLinkSerializerBase serializer = serializationContext.Directory.GetSerializer(XmlDomainClass.Id) as ImplementationLinkSerializerBase;
					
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
			// Derived kinds are not created here; TryCreateInstance reaches them through their own
			// serializer's CreateInstance.
			return new ImplementationLink(partition);
		}

		/// <summary>
		/// Abstract descendants are skipped because no instance of them can be created. Add throws
		/// ArgumentException if two descendants' serializers share one XmlTagName.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo implementationLinkClass = domainDataDirectory.GetDomainClass(ImplementationLinkBase.DomainClassId);
			// AllDescendants covers every level below ImplementationLinkBase, not just direct
			// subclasses.
			ReadOnlyCollection<DomainClassInfo> derivedClassCollection = implementationLinkClass.AllDescendants;
			if (derivedClassCollection != null)
			{
				foreach(DomainClassInfo XmlDomainClass in derivedClassCollection)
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType ==  XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
		
				// MonikerTagName is empty, and reader.LocalName on an element is not, so this
				// branch does not match; lookup always falls through to derived classes.
				if (String.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result =  CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// if this is the first time through, build the lookup table...
					if (derivedClassMonikers == null)
					{
						// Unlike the element table, this one does not skip abstract classes, since
						// a moniker names an element rather than creating one.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
				
					DomainClassInfo XmlDomainClass = null;
					bool found = derivedClassMonikers.TryGetValue(tagName, out XmlDomainClass);
					if (found && XmlDomainClass != null)
					{
						ImplementationLinkSerializerBase relSerializer = serializationContext.Directory.GetSerializer(XmlDomainClass.Id) as ImplementationLinkSerializerBase;
					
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
			// References by name to this connector are not supported; reaching here aborts loading
			// with an exception rather than a serialization message.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo implementationLinkClass = domainDataDirectory.GetDomainClass(ImplementationLinkBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassCollection = implementationLinkClass.AllDescendants;
			if (derivedClassCollection != null)
			{
				foreach(DomainClassInfo XmlDomainClass in derivedClassCollection)
				{
					DomainClassXmlSerializer XmlSerializer = serializationContext.Directory.GetSerializer(XmlDomainClass.Id);
					if (XmlSerializer != null)
					{
						string tagName = XmlSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							// Add throws ArgumentException when two descendants declare the same
							// moniker tag name.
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
			// Only records a message in the context; nothing is written to the writer, so the
			// reference is dropped from the output.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ImplementationLink");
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

			// An empty namespace is treated like no settings, so the tag is written without a
			// namespace.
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
			
			// Child elements are skipped once attribute writing has failed, but the end tag below
			// is still written so the XML stays well formed.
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

			ImplementationLink link = element as ImplementationLink;
			// The link has no name of its own; its qualified name is the embedding element's, or
			// empty when nothing embeds it.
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

			ImplementationLink link = element as ImplementationLink;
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
