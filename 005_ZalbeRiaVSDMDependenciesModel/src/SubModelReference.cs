#pragma warning disable 1591

namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Serializer class for SubModelReference.
	/// </summary>
	public class SubModelReferenceSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// SubModelReference serializer class constructor.
		/// </summary>
		public SubModelReferenceSerializer() { }
		#endregion

		#region Serialization
		#region Constants
		/// <summary>
		/// This maps XML tag name to the concrete descendant class and is filled on the first
		/// derived lookup.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// This maps moniker tag name to the descendant class. It is filled separately from
		/// derivedClasses because the tag sets differ.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Xml reading

		/// <summary>
		/// Xml tag used to serialize instances with implementation class
		/// SubModelReference.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "subModelReference";
			}
		}

		/// <summary>
		/// Not used - moniker does not contain xml tag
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
		/// Not used - moniker does not contain xml attribute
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
		/// Deserialize an element of implementation class SubModelReference.
		/// </summary>
		public override void Read(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Child content is only read if attribute reading left the context without failure. A
			// failed context still falls through to the final Skip.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// The first child element is taken as the target role player. Only after that
					// are further child elements handed to ReadElements. Reading them in the other
					// order would consume the target reference as ordinary content.
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed
						&& !reader.EOF
						&& XmlNodeType.Element == reader.NodeType)
					{
						this.ReadElements(serializationContext, element, reader);

						// Anything ReadElements leaves unconsumed at element level is reported and
						// skipped one element at a time. This keeps the loop moving forward and
						// stops it from spinning on the same node.
						if (!serializationContext.Result.Failed
							&& !reader.EOF
							&& XmlNodeType.Element == reader.NodeType)
						{
							VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(
								serializationContext,
								reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing element has no room for a target reference, so the link
					// cannot be completed.
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(
						serializationContext,
						reader,
						"SubModelReference");
				}
			}

			// This runs on every path, including after a failure, so the reader is past this
			// relationship's element and the caller can go on with its next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Deserializes Target
		/// </summary>
		protected virtual void ReadTargetRolePlayer(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			Moniker rolePlayerMoniker = null;
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(SubModel.DomainClassId);

			while (!serializationContext.Result.Failed
				&& !reader.EOF
				&& XmlNodeType.Element == reader.NodeType)
			{
				// The source sub-model is passed so that a relative reference can be qualified
				// against the file of the link's owner. The link's own source role is already
				// assigned when this runs.
				rolePlayerMoniker = rolePlayerSerializer.TryCreateMonikerInstance(
					serializationContext,
					reader,
					((SubModelReference)element).SourceSubModel,
					SubModelReference.DomainClassId,
					element.Partition);

				// Only the first element that yields a moniker is used. Earlier elements that do
				// not are reported as unexpected and skipped.
				if (null != rolePlayerMoniker)
				{
					DomainRoleInfo.SetRolePlayerMoniker(
						element as ElementLink,
						SubModelReference.TargetSubModelDomainRoleId,
						rolePlayerMoniker);

					SerializationUtilities.Skip(reader);
					// The break stops the scan so that any following elements are left for
					// ReadElements in Read.
					break;
				}
				else
				{
					VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			// This is reached when there were no child elements, or none produced a moniker. The
			// link is reported as dangling rather than thrown on.
			if (null == rolePlayerMoniker)
			{
				VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.DanglingRelationship(
					serializationContext,
					reader,
					"SubModelReference");
			}
		}

		/// <summary>
		/// This method deserializes all properties that are serialized as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element with implementation class SubModelReference.</param>
		/// <param name="reader">Xml reader to get instance data from.</param>
		protected virtual void ReadPropertiesFromAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
		}

		/// <summary>
		/// This method is used to deserialize instances with class SubModelReference
		///  or any derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element with implementation class SubModelReference.</param>
		/// <param name="reader">Xml reader to get instance data from.</param>
		protected virtual void ReadElements(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
		}

		/// <summary>
		/// Create an instance of the ModelElement subclass that is mapped
		/// to the specified XmlReader. The default implementation uses the
		/// XmlTagName to resolve the correct instance to create. For standard
		/// class deserialization this will generally work. Override this
		/// method if you need to create alternate instances based on
		/// data contained in the Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get instance data from.</param>
		/// <param name="partition">Partition in which the new instance will be created.</param>
		/// <returns>ModelElement or null.</returns>
		public override ModelElement TryCreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Create a derived instance of the ElementLink subclass that is mapped
		/// to the specified XmlReader. The default implementation uses the
		/// XmlTagName to resolve the correct instance to create. For standard
		/// class deserialization this will generally work. Override this
		/// method if you need to create alternate instances based on
		/// data contained in the Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get instance data from.</param>
		/// <param name="partition">Partition in which the new instance will be created.</param>
		/// <returns>ElementLink or null.</returns>
		public override ElementLink TryCreateDerivedInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition,true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition,
			bool derivedTypesOnly)
		{
			ModelElement createdElement = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& XmlNodeType.Element == reader.NodeType)
			{
				string localName = reader.LocalName;
				// When derivedTypesOnly is set, even a tag equal to this class's own name goes to
				// the derived-class table. This way TryCreateDerivedInstance never returns a plain
				// SubModelReference.
				if (!derivedTypesOnly
					&& (0 == string.Compare(localName, XmlTagName, StringComparison.CurrentCulture)))
				{
					createdElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built lazily on first use and then kept for the life of
					// this serializer. Classes registered later are not picked up.
					if (null == this.derivedClasses)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClass = null;
					// An unknown tag yields null rather than an error, so the caller can try other
					// serializers.
					if (this.derivedClasses.TryGetValue(localName, out domainClass)
						&& null != domainClass)
					{
						// The derived class's serializer is expected to be a
						// SubModelReferenceSerializer, since CreateInstance is called on the
						// result of the cast.
						SubModelReferenceSerializer classXmlSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as SubModelReferenceSerializer;
						createdElement = classXmlSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return createdElement;
		}

		/// <summary>
		/// Create an instance of the ModelElement subclass that is mapped
		/// to the current Xml reader. Can be overridden to create other types of
		/// elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get instance data from.</param>
		/// <param name="partition">Partition in which the new instance will be created.</param>
		/// <returns>ModelElement.</returns>
		protected override ModelElement CreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			// Both roles start as placeholders. The target is filled in later from the moniker set
			// in ReadTargetRolePlayer.
			return new SubModelReference(
				partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(SubModelReference.SourceSubModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(SubModelReference.TargetSubModelDomainRoleId));
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys are compared with the current culture, the same comparison that
			// InternalTryCreateInstance uses against XmlTagName.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(SubModelReference.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
			if (null != allDerivedClasses)
			{
				Type implementationClass = null;
				DomainClassXmlSerializer dclass = null;
				string xmlTagName = null;
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					implementationClass = derivedClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created.
					// Their concrete descendants still come from AllDescendants.
					if (!implementationClass.IsAbstract)
					{
						dclass = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (null != dclass)
						{
							xmlTagName = dclass.XmlTagName;
							// Classes without a tag cannot be matched from XML and are left out.
							// Two descendants with the same tag would make Add throw.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create an instance of the Moniker subclass that is mapped
		/// to the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get instance data from.</param>
		/// <param name="sourceRolePlayer">First role player.</param>
		/// <param name="relDomainClassId">DomainClassId of class that will be instantiated
		/// using resolved target moniker.</param>
		/// <param name="partition">Partition in which the new moniker will be created.</param>
		/// <returns>Moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			if (null == sourceRolePlayer)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker createdElement = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& XmlNodeType.Element == reader.NodeType)
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty and an XML element's local name is not, so this branch
				// does not match for this class itself. Matching goes through the derived-class
				// moniker table.
				if (0 == string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture))
				{
					// CreateMonikerInstance on this class throws NotSupportedException, so only a
					// derived serializer with its own override can succeed here.
					createdElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (null == this.derivedClassMonikers)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out domainClass)
						&& null != domainClass)
					{
						SubModelReferenceSerializer classXmlSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as SubModelReferenceSerializer;
						createdElement = classXmlSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return createdElement;
		}

		/// <summary>
		/// Create an instance of the Moniker subclass that is mapped
		/// to the specified XmlReader. Don't override this method because moniker does not
		/// contain xml tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to get instance data from.</param>
		/// <param name="sourceRolePlayer">First role player.</param>
		/// <param name="relDomainClassId">DomainClassId of class that will be instantiated
		/// using resolved target moniker.</param>
		/// <param name="partition">Partition in which the new moniker will be created.</param>
		/// <returns>Moniker.</returns>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// Moniker does not contain XmlTag - fallback to the version where role context is not available.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(SubModelReference.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
			if (null != allDerivedClasses)
			{
				DomainClassXmlSerializer dclass = null;
				string monikerTagName = null;
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					dclass = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (null != dclass)
					{
						monikerTagName = dclass.MonikerTagName;
						// Descendants that use an empty moniker tag, as this class does, are not
						// added. With none added, every lookup returns null.
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a moniker for specified element.
		/// Method will throw exception; serialize the relationship itself instead.
		/// </summary>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			// The link itself cannot be referenced, so an attempt to write a moniker for it is
			// reported through the context instead of writing output.
			VisualStudioDependenciesManagerSerializationBehaviorSerializationMessages.CannotMonikerizeElement(
				serializationContext,
				"SubModelReference");
		}

		/// <summary>
		/// Serialize an element of implementation class SubModelReference.
		/// </summary>
		public override void Write(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			RootElementSettings rootElementSettings)
		{
			// Links are not written through this serializer.
			throw new NotSupportedException();
		}

		/// <summary>
		/// This method serializes all properties that are to be written as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element with implementation class SubModelReference.</param>
		/// <param name="writer">Xml writer to send output to.</param>
		protected virtual void WritePropertiesAsAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer)
		{
		}

		/// <summary>
		/// This method is used to write elements which are contained within the
		/// begin and end tag of the current instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element with implementation class SubModelReference.</param>
		/// <param name="writer">Xml writer to send output to.</param>
		protected virtual void WriteElements(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer)
		{
		}
		#endregion
		#region Moniker Generation / Fixup
		/// <summary>
		/// Calculates the qualified name for the element
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">The element whose name to calculate.</param>
		/// <returns>Qualified name of the element.</returns>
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

			SubModelReference sMRef = element as SubModelReference;
			ModelElement sourceRolePlayer = sMRef.SourceSubModel;

			// A link without a source has no name of its own and returns an empty string.
			// Otherwise the name comes entirely from the source sub-model.
			if (sourceRolePlayer != null)
			{
				Guid classId = sourceRolePlayer.GetDomainClass().Id;
				DomainClassXmlSerializer serializer = directory.GetSerializer(classId);
				return serializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets the moniker qualifier associated with the element.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement to get the qualifier on.</param>
		/// <returns>Moniker qualfier or string.Empty.</returns>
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

			SubModelReference sMRef = element as SubModelReference;
			ModelElement sourceRolePlayer = sMRef.SourceSubModel;

			// The qualifier is that of the source sub-model's file, which is where the link is
			// stored.
			if (sourceRolePlayer != null)
			{
				Guid classId = sourceRolePlayer.GetDomainClass().Id;
				DomainClassXmlSerializer serializer = directory.GetSerializer(classId);
				return serializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}

			return string.Empty;
		}

		/// <summary>
		/// Attempt to create a proxy Moniker that will be resolved later.  May
		/// return null if target cannot be monikerized (if it is not loaded, for example).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">The model element where the link is stored.</param>
		/// <param name="domainClassId">Id of the DomainClass used to create the moniker.</param>
		/// <param name="monikerString">Moniker string stored in the deserialized file.</param>
		/// <param name="store">The current store - used to resolve the moniker.</param>
		/// <returns>A proxy Moniker or null.</returns>
		public override Moniker MonikerizeReference(
			SerializationContext serializationContext,
			ModelElement sourceElement,
			Guid domainClassId,
			string monikerString,
			Store store)
		{
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == sourceElement)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// An empty string is rejected along with null, because it would produce a key that is
			// only a qualifier and a separator.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (null == store)
			{
				throw new ArgumentNullException("store");
			}

			// Role player moniker on target role of SubModelReference relationship
			// does not contain model file qualifier because it is always on the same model file as owning SubModelReference.

			// We must create qualified string to resolve moniker.
			MonikerKey monikerKey = null;
			// A reference written by SerializeReference is either fully qualified or relative to
			// the source's file. Fully qualified strings are keyed as they are. Relative ones are
			// rebuilt as "qualifier/name", for example "q" and "x/y" give "q/x/y", so they match
			// the key the target was registered under.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				monikerKey = new MonikerKey(monikerString, SubModelReference.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string monikerQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// The "/" separator here must stay in step with the one removed in
				// SerializeReference. Changing one without the other would make relative
				// references unresolvable.
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", monikerQualifier, monikerString), SubModelReference.DomainClassId, domainClassId, store);
			}
				// The moniker is only a proxy keyed on this relationship and the target class. The
				// target is resolved later, so a missing target does not show up here.
				return new Moniker(monikerKey, store);
		}

		/// <summary>
		/// Returns a serialized representation of the supplied ModelElement
		/// used to refer to the target ModelElement in the specified relationship.
		/// </summary>
		/// <param name="serializationContext">The current serialization context</param>
		/// <param name="sourceElement">The source element for the specified relationship.</param>
		/// <param name="targetElement">The target being referenced.</param>
		/// <returns></returns>
		public override string SerializeReference(
			SerializationContext serializationContext,
			ModelElement sourceElement,
			ModelElement targetElement)
		{
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == sourceElement)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (null == targetElement)
			{
				throw new ArgumentNullException("targetElement");
			}

			// Always relative.
			DomainClassXmlSerializer targetMonikerClassXmlSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string qualifiedName = targetMonikerClassXmlSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string monikerQualifier = targetMonikerClassXmlSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);

			// An empty target qualifier leaves the fully qualified name unchanged, so a reference
			// is shortened only when both ends have the same non-empty qualifier.
			if (!string.IsNullOrEmpty(monikerQualifier))
			{
				DomainClassXmlSerializer sourceMonikerClassXmlSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceMonikerQualifier = sourceMonikerClassXmlSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// Place relative only when on the same file.
				if (0 == string.Compare(
					monikerQualifier,
					sourceMonikerQualifier,
					StringComparison.CurrentCulture))
				{
					// Worked example: with a qualifier "m" (length 1) and a qualified name
					// "m/a/b", Substring(2) gives "a/b". The +1 drops the "/" separator that
					// MonikerizeReference puts back when reading. The shortened form is used only
					// if it does not itself look fully qualified. Otherwise, on reading, it would
					// be taken as absolute and would not get the source qualifier again.
					string monikerString = qualifiedName.Substring(monikerQualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(monikerString))
					{
						qualifiedName = monikerString;
					}
				}
			}

			return qualifiedName;
		}

		/// <summary>
		/// Gets SerializesId property value.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No id is written, which fits a link that nothing else refers to.
				return false;
			}
		}

		/// <summary>
		/// Gets UsesFullForm property value.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}
		#endregion
		#endregion
	}
}
