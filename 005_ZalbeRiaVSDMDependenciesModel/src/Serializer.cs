using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

// This file contains custom serializers

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// The serializer for the InstallerShape.
	/// </summary>
	public class InstallerShapeSerializer : NodeShapeSerializer
	{
		/// <summary>
		/// The dictionary of all derived class serializers.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// The dictionary of all derived class monikeable serializers.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// InstallerShapeSerializer Constructor.
		/// </summary>
		public InstallerShapeSerializer()
		{
		}

		/// <summary>
		/// Gets the XML tag name for this element.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "installerShape";
			}
		}

		/// <summary>
		/// Gets the Moniker tag name for this element.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "installerShapeMoniker";
			}
		}

		/// <summary>
		/// Gets the Moniker attribute name for this element.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		/// <summary>
		/// Read from an XmlReader and update the instance in the store.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext of the operation.</param>
		/// <param name="element">The instance to deserialize into.</param>
		/// <param name="reader">The XmlReader to deserialize from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{

			//
			// Parameter validation
			//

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
			// Read attributes
			//

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			//
			// Read elements
			//
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Positions the reader on the first child element so the loop below sees each
				// child element in turn.
				SerializationUtilities.SkipToFirstChild(reader);

				// The loop stops on the first failure, at end of input, or once the reader leaves
				// element content such as at the closing tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					// ReadElements returns on an element it does not recognise; that element is
					// reported and skipped so the next iteration can continue with its siblings.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Moves the reader past this element whether or not children were read or reading
			// failed, so the caller resumes on the next sibling.
			SerializationUtilities.Skip(reader);

		}

		/// <summary>
		/// Tries to create a new instance of the element associated with the serializer.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>A ModelElement or null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			//
			// Parameter validation
			//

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

			ModelElement modelElement = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;

				// An exact tag match creates an InstallerShape directly; other tags may name a
				// derived shape class.
				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					//
					// Get moniker which may refer to a derived class
					//

					if (derivedClasses == null)
					{
						// The lookup table is built once, on the first tag that is not
						// installerShape, and then reused for every later element read by this
						// serializer instance.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					// A tag missing from the table leaves the result null, so the caller gets no
					// element for an unknown tag rather than an error from here.
					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The cast succeeds only when the derived class's serializer derives from
						// InstallerShapeSerializer; any other serializer gives null here and the
						// next call throws.
						InstallerShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InstallerShapeSerializer;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a new instance of the InstallerShape class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>Returns a new instance of the InstallerShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			// Only a missing or empty Id gets a fresh Guid; a present but malformed value falls to
			// the catch blocks below, which report it and return null so no element is created.
			string qualifiedName = reader.GetAttribute("Id");

			try
			{
				Guid id;

				// It is not possible to retrieve a partial transaction rollback.
				// Hence all inconsistencies found have to be handled transient as well as documented while raising a message.

				if (String.IsNullOrEmpty(qualifiedName))
				{
					// Use new id instead of Guid.Empty which is an indentifier can lead to clashes with serialized elements..
					id = Guid.NewGuid();
					// Records the generated id in the message, because nothing read later can
					// refer to this element by an id it never had.
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// new Guid accepts the usual Guid text forms, so "{...}" and unbraced text
					// resolve to the same id; anything else throws FormatException or
					// OverflowException, handled below.
					id = new Guid(qualifiedName);
				}

				// The Id is set at construction, so references in the file that use this id
				// resolve to this shape.
				return new InstallerShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifiedName);
			}
			catch (System.FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifiedName);
			}
			catch (System.OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), qualifiedName);
			}

			return null;
		}

		/// <summary>
		/// Helper method to construct the lookup table of derived classes.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{

			// Tag lookup uses current-culture comparison, matching the string.Compare used against
			// XmlTagName, so both checks treat tag text the same way.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(InstallerShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					Type derivedClass = derivedDomainClassInfo.ImplementationClass;

					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

						if (derivedClassSerializer != null)
						{
							string derivedXmlTagName = derivedClassSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
								// Add throws if two descendants share a tag name, so every
								// concrete descendant needs its own tag.
								derivedClasses.Add(derivedXmlTagName, derivedDomainClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to parse a Moniker representing this element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate the moniker from.</param>
		/// <param name="sourceRolePlayer">EmbeddingElement.</param>
		/// <param name="relDomainClassId">Relationship Domain Class Id.</param>
		/// <param name="partition">The partition the model element belongs to.</param>
		/// <returns>Returns a new instance of the InstallerShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			#region Parameter Validation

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
				throw new System.ArgumentNullException("sourceRolePlayer");
			}

			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			#endregion Parameter Validation

			#region Create Moniker

			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;

				if (string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					//
					// Get moniker which may refer to a derived class
					//

					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// Same cast rule as for elements: a descendant serializer not derived from
						// InstallerShapeSerializer gives null and the next call throws.
						InstallerShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InstallerShapeSerializer;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			#endregion Create Moniker

			return moniker;
		}

		/// <summary>
		/// Creates an instance of the Moniker.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate the moniker from.</param>
		/// <param name="sourceRolePlayer">EmbeddingElement.</param>
		/// <param name="relDomainClassId">Relationship Domain Class Id.</param>
		/// <param name="partition">The partition the model element belongs to.</param>
		/// <returns>Returns a new instance of the InstallerShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			// A missing or empty attribute is reported as a missing moniker and yields null rather
			// than an exception, so loading can go on and collect further messages.
			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (String.IsNullOrEmpty(value))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{
				//
				// Create Moniker
				//

				Guid monikerGuid = new Guid(value);
				// The parsed Guid is rewritten in "D" form so the moniker key matches the text
				// produced by CalculateQualifiedName, whatever Guid form the file used.
				value = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the id text, the relationship class and the InstallerShape
				// class, so the same id under another relationship is a different moniker.
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, InstallerShape.DomainClassId, partition.Store), partition.Store);

				//
				// Extract debug information
				//

				moniker.Location = serializationContext.Location;

				// Line and column are set only when the reader tracks positions; otherwise the
				// moniker keeps just the file location for its messages.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;

			}
			catch (System.FormatException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), value);
				return null;

			}
			catch (System.OverflowException)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), value);
				return null;
			}
		}

		/// <summary>
		/// Helper method to construct the lookup table of derived classes.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{

			// Unlike the element table, this one keeps abstract descendants, since a moniker only
			// names an id and never creates an instance.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(InstallerShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

					if (derivedClassSerializer != null)
					{
						string derivedMonikerTagName = derivedClassSerializer.MonikerTagName;

						if (!String.IsNullOrEmpty(derivedMonikerTagName))
						{
							// Add throws if two descendants share a moniker tag name.
							derivedClassMonikers.Add(derivedMonikerTagName, derivedDomainClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serialize a Moniker representing the element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">XmlWriter to serialize into.</param>
		/// <param name="sourceRolePlayer">The element the moniker is relative to.</param>
		/// <param name="relSerializer">Relationship Domain Class Serializer.</param>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{

			//
			// Parameter validation
			//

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

			// Retrieve a name which is unique and repeatably calculable for the element which is referenced by the Moniker.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			//
			// Output Xml for one Moniker element
			//

			writer.WriteStartElement(this.MonikerTagName);

			// Id attribute of the moniker element
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);

			//
			// End Element
			//

			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize the instance to an XmlWriter.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">XmlWriter to serialize into.</param>
		/// <param name="rootElementSettings">An object which specifies root element specific serialization information.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{

			//
			// Parameter Validation
			//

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
			// Output XML for a single Root element
			//

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{

				// The namespace is written only when the root settings name one; nested shapes are
				// written without it.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

			}
			else
			{
				// Root Element for the Xsd

				writer.WriteStartElement(this.XmlTagName);
			}

			// Output an attribute for the version.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// The version is written with four components, for example 1.0.0.0.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			//
			// Output the element attribute
			//
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			//
			// Output the domain properties
			//

			this.WritePropertiesAsAttributes(serializationContext, element, writer);


			// Child elements are skipped once writing properties has failed, but the end tag below
			// is still written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{

				//
				// Output Xml for the domain properties of embedded children, embeddings, references and elementgroupprototype
				//

				this.WriteElements(serializationContext, element, writer);

			}

			//
			// End Element
			//
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a name that associated with an element which should be used to generically refer to the instance.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's qualified name from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The InstallerShape instance.</param>
		/// <returns>Returns a string that can be used to reference a element in serialized form.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{

			//
			// Parameter validation
			//

			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			InstallerShape current = element as InstallerShape;
			// The "D" form gives lowercase hex with hyphens, for example
			// 3f2504e0-4f89-11d3-9a0c-0305e82c3301, and is the same for the same shape on every
			// save.
			return current.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate an alternative form of a serialized moniker.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's moniker qualifier from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The InstallerShape instance.</param>
		/// <returns>Returns a string that can be used to prefix the moniker when serialized.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{

			//
			// Parameter validation
			//

			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// An empty qualifier means monikers for this shape are written with no prefix, only
			// the Id attribute.
			return string.Empty;
		}
	}
}
