using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

// Serializers of the shapes named by the serializer directory (same pattern as InstallerShapeSerializer).

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// The serializer for the VSProjectShape.
	/// </summary>
	public class VSProjectShapeSerializer : AbstractInternalElementShapeSerializer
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
		/// VSProjectShapeSerializer Constructor.
		/// </summary>
		public VSProjectShapeSerializer()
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
				return "vSProjectShape";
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
				return "vSProjectShapeMoniker";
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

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

				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{

					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						VSProjectShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VSProjectShapeSerializer;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a new instance of the VSProjectShape class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>Returns a new instance of the VSProjectShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			string qualifiedName = reader.GetAttribute("Id");

			try
			{
				Guid id;

				if (String.IsNullOrEmpty(qualifiedName))
				{
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(qualifiedName);
				}

				return new VSProjectShape(partition,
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

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(VSProjectShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					Type derivedClass = derivedDomainClassInfo.ImplementationClass;

					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

						if (derivedClassSerializer != null)
						{
							string derivedXmlTagName = derivedClassSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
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
		/// <returns>Returns a new instance of the VSProjectShapeMoniker.</returns>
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

					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						VSProjectShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VSProjectShapeSerializer;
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
		/// <returns>Returns a new instance of the VSProjectShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (String.IsNullOrEmpty(value))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{

				Guid monikerGuid = new Guid(value);
				value = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, VSProjectShape.DomainClassId, partition.Store), partition.Store);

				moniker.Location = serializationContext.Location;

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

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(VSProjectShape.DomainClassId);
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

			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);

			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);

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

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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

			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (!serializationContext.Result.Failed)
			{

				this.WriteElements(serializationContext, element, writer);

			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a name that associated with an element which should be used to generically refer to the instance.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's qualified name from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The VSProjectShape instance.</param>
		/// <returns>Returns a string that can be used to reference a element in serialized form.</returns>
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

			VSProjectShape current = element as VSProjectShape;
			return current.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate an alternative form of a serialized moniker.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's moniker qualifier from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The VSProjectShape instance.</param>
		/// <returns>Returns a string that can be used to prefix the moniker when serialized.</returns>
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

			return string.Empty;
		}
	}

	/// <summary>
	/// The serializer for the VSWebSiteElementShape.
	/// </summary>
	public class VSWebSiteElementShapeSerializer : VSProjectShapeSerializer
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
		/// VSWebSiteElementShapeSerializer Constructor.
		/// </summary>
		public VSWebSiteElementShapeSerializer()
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
				return "vSWebSiteElementShape";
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
				return "vSWebSiteElementShapeMoniker";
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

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

				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{

					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						VSWebSiteElementShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VSWebSiteElementShapeSerializer;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a new instance of the VSWebSiteElementShape class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>Returns a new instance of the VSWebSiteElementShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			string qualifiedName = reader.GetAttribute("Id");

			try
			{
				Guid id;

				if (String.IsNullOrEmpty(qualifiedName))
				{
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(qualifiedName);
				}

				return new VSWebSiteElementShape(partition,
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

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(VSWebSiteElementShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					Type derivedClass = derivedDomainClassInfo.ImplementationClass;

					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

						if (derivedClassSerializer != null)
						{
							string derivedXmlTagName = derivedClassSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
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
		/// <returns>Returns a new instance of the VSWebSiteElementShapeMoniker.</returns>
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

					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						VSWebSiteElementShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as VSWebSiteElementShapeSerializer;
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
		/// <returns>Returns a new instance of the VSWebSiteElementShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (String.IsNullOrEmpty(value))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{

				Guid monikerGuid = new Guid(value);
				value = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, VSWebSiteElementShape.DomainClassId, partition.Store), partition.Store);

				moniker.Location = serializationContext.Location;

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

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(VSWebSiteElementShape.DomainClassId);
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

			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);

			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);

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

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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

			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (!serializationContext.Result.Failed)
			{

				this.WriteElements(serializationContext, element, writer);

			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a name that associated with an element which should be used to generically refer to the instance.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's qualified name from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The VSWebSiteElementShape instance.</param>
		/// <returns>Returns a string that can be used to reference a element in serialized form.</returns>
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

			VSWebSiteElementShape current = element as VSWebSiteElementShape;
			return current.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate an alternative form of a serialized moniker.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's moniker qualifier from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The VSWebSiteElementShape instance.</param>
		/// <returns>Returns a string that can be used to prefix the moniker when serialized.</returns>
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

			return string.Empty;
		}
	}

	/// <summary>
	/// The serializer for the AssemblyElementShape.
	/// </summary>
	public class AssemblyElementShapeSerializer : AbstractInternalElementShapeSerializer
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
		/// AssemblyElementShapeSerializer Constructor.
		/// </summary>
		public AssemblyElementShapeSerializer()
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
				return "assemblyElementShape";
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
				return "assemblyElementShapeMoniker";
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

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

				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{

					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						AssemblyElementShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssemblyElementShapeSerializer;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a new instance of the AssemblyElementShape class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>Returns a new instance of the AssemblyElementShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			string qualifiedName = reader.GetAttribute("Id");

			try
			{
				Guid id;

				if (String.IsNullOrEmpty(qualifiedName))
				{
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(qualifiedName);
				}

				return new AssemblyElementShape(partition,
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

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(AssemblyElementShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					Type derivedClass = derivedDomainClassInfo.ImplementationClass;

					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

						if (derivedClassSerializer != null)
						{
							string derivedXmlTagName = derivedClassSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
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
		/// <returns>Returns a new instance of the AssemblyElementShapeMoniker.</returns>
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

					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						AssemblyElementShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssemblyElementShapeSerializer;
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
		/// <returns>Returns a new instance of the AssemblyElementShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (String.IsNullOrEmpty(value))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{

				Guid monikerGuid = new Guid(value);
				value = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, AssemblyElementShape.DomainClassId, partition.Store), partition.Store);

				moniker.Location = serializationContext.Location;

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

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(AssemblyElementShape.DomainClassId);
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

			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);

			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);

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

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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

			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (!serializationContext.Result.Failed)
			{

				this.WriteElements(serializationContext, element, writer);

			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a name that associated with an element which should be used to generically refer to the instance.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's qualified name from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The AssemblyElementShape instance.</param>
		/// <returns>Returns a string that can be used to reference a element in serialized form.</returns>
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

			AssemblyElementShape current = element as AssemblyElementShape;
			return current.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate an alternative form of a serialized moniker.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's moniker qualifier from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The AssemblyElementShape instance.</param>
		/// <returns>Returns a string that can be used to prefix the moniker when serialized.</returns>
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

			return string.Empty;
		}
	}

	/// <summary>
	/// The serializer for the ExternalComponentShape.
	/// </summary>
	public class ExternalComponentShapeSerializer : NodeShapeSerializer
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
		/// ExternalComponentShapeSerializer Constructor.
		/// </summary>
		public ExternalComponentShapeSerializer()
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
				return "externalComponentShape";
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
				return "externalComponentShapeMoniker";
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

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

				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{

					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						ExternalComponentShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ExternalComponentShapeSerializer;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a new instance of the ExternalComponentShape class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>Returns a new instance of the ExternalComponentShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			string qualifiedName = reader.GetAttribute("Id");

			try
			{
				Guid id;

				if (String.IsNullOrEmpty(qualifiedName))
				{
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(qualifiedName);
				}

				return new ExternalComponentShape(partition,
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

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ExternalComponentShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					Type derivedClass = derivedDomainClassInfo.ImplementationClass;

					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

						if (derivedClassSerializer != null)
						{
							string derivedXmlTagName = derivedClassSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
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
		/// <returns>Returns a new instance of the ExternalComponentShapeMoniker.</returns>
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

					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						ExternalComponentShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ExternalComponentShapeSerializer;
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
		/// <returns>Returns a new instance of the ExternalComponentShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (String.IsNullOrEmpty(value))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{

				Guid monikerGuid = new Guid(value);
				value = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, ExternalComponentShape.DomainClassId, partition.Store), partition.Store);

				moniker.Location = serializationContext.Location;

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

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ExternalComponentShape.DomainClassId);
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

			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);

			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);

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

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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

			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (!serializationContext.Result.Failed)
			{

				this.WriteElements(serializationContext, element, writer);

			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a name that associated with an element which should be used to generically refer to the instance.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's qualified name from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The ExternalComponentShape instance.</param>
		/// <returns>Returns a string that can be used to reference a element in serialized form.</returns>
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

			ExternalComponentShape current = element as ExternalComponentShape;
			return current.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate an alternative form of a serialized moniker.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's moniker qualifier from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The ExternalComponentShape instance.</param>
		/// <returns>Returns a string that can be used to prefix the moniker when serialized.</returns>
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

			return string.Empty;
		}
	}

	/// <summary>
	/// The serializer for the ExternalComponentPortShape.
	/// </summary>
	public class ExternalComponentPortShapeSerializer : NodeShapeSerializer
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
		/// ExternalComponentPortShapeSerializer Constructor.
		/// </summary>
		public ExternalComponentPortShapeSerializer()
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
				return "externalComponentPortShape";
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
				return "externalComponentPortShapeMoniker";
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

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

				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{

					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						ExternalComponentPortShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ExternalComponentPortShapeSerializer;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a new instance of the ExternalComponentPortShape class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>Returns a new instance of the ExternalComponentPortShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			string qualifiedName = reader.GetAttribute("Id");

			try
			{
				Guid id;

				if (String.IsNullOrEmpty(qualifiedName))
				{
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(qualifiedName);
				}

				return new ExternalComponentPortShape(partition,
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

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ExternalComponentPortShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					Type derivedClass = derivedDomainClassInfo.ImplementationClass;

					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

						if (derivedClassSerializer != null)
						{
							string derivedXmlTagName = derivedClassSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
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
		/// <returns>Returns a new instance of the ExternalComponentPortShapeMoniker.</returns>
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

					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						ExternalComponentPortShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ExternalComponentPortShapeSerializer;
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
		/// <returns>Returns a new instance of the ExternalComponentPortShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (String.IsNullOrEmpty(value))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{

				Guid monikerGuid = new Guid(value);
				value = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, ExternalComponentPortShape.DomainClassId, partition.Store), partition.Store);

				moniker.Location = serializationContext.Location;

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

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ExternalComponentPortShape.DomainClassId);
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

			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);

			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);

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

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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

			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (!serializationContext.Result.Failed)
			{

				this.WriteElements(serializationContext, element, writer);

			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a name that associated with an element which should be used to generically refer to the instance.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's qualified name from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The ExternalComponentPortShape instance.</param>
		/// <returns>Returns a string that can be used to reference a element in serialized form.</returns>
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

			ExternalComponentPortShape current = element as ExternalComponentPortShape;
			return current.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate an alternative form of a serialized moniker.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's moniker qualifier from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The ExternalComponentPortShape instance.</param>
		/// <returns>Returns a string that can be used to prefix the moniker when serialized.</returns>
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

			return string.Empty;
		}
	}

	/// <summary>
	/// The serializer for the ArtifactShape.
	/// </summary>
	public class ArtifactShapeSerializer : NodeShapeSerializer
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
		/// ArtifactShapeSerializer Constructor.
		/// </summary>
		public ArtifactShapeSerializer()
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
				return "artifactShape";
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
				return "artifactShapeMoniker";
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);

					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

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

				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{

					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClasses.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						ArtifactShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ArtifactShapeSerializer;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a new instance of the ArtifactShape class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader to instantiate and deserialize instance from.</param>
		/// <param name="partition">The partition where the element will be kept.</param>
		/// <returns>Returns a new instance of the ArtifactShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{

			string qualifiedName = reader.GetAttribute("Id");

			try
			{
				Guid id;

				if (String.IsNullOrEmpty(qualifiedName))
				{
					id = Guid.NewGuid();
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(qualifiedName);
				}

				return new ArtifactShape(partition,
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

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ArtifactShape.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedDomainClassInfos = classInfo.AllDescendants;

			if (derivedDomainClassInfos != null)
			{
				foreach (DomainClassInfo derivedDomainClassInfo in derivedDomainClassInfos)
				{
					Type derivedClass = derivedDomainClassInfo.ImplementationClass;

					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);

						if (derivedClassSerializer != null)
						{
							string derivedXmlTagName = derivedClassSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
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
		/// <returns>Returns a new instance of the ArtifactShapeMoniker.</returns>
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

					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;

					if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						ArtifactShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ArtifactShapeSerializer;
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
		/// <returns>Returns a new instance of the ArtifactShapeMoniker.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Moniker", Justification="The XML Schema definitions require moniker.")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			string value = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (String.IsNullOrEmpty(value))
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{

				Guid monikerGuid = new Guid(value);
				value = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, ArtifactShape.DomainClassId, partition.Store), partition.Store);

				moniker.Location = serializationContext.Location;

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

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ArtifactShape.DomainClassId);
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

			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			writer.WriteStartElement(this.MonikerTagName);

			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);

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

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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

			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (!serializationContext.Result.Failed)
			{

				this.WriteElements(serializationContext, element, writer);

			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculate a name that associated with an element which should be used to generically refer to the instance.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's qualified name from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The ArtifactShape instance.</param>
		/// <returns>Returns a string that can be used to reference a element in serialized form.</returns>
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

			ArtifactShape current = element as ArtifactShape;
			return current.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate an alternative form of a serialized moniker.
		/// </summary>
		/// <remarks>It should be possible to recalculate an item's moniker qualifier from the instance.</remarks>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">The ArtifactShape instance.</param>
		/// <returns>Returns a string that can be used to prefix the moniker when serialized.</returns>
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

			return string.Empty;
		}
	}
}
