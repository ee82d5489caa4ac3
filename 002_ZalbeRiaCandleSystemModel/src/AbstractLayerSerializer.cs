using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagnostics;

using ZalbeRia.Candle.SystemModel;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Serializer AbstractLayerSerializer for DomainClass AbstractLayer.
	/// </summary>
	public class AbstractLayerSerializer : CandleElementSerializer
	{
		#region Constructor
		/// <summary>
		/// AbstractLayerSerializer Constructor
		/// </summary>
		public AbstractLayerSerializer()
			: base()
		{
		}
		#endregion

		#region XmlTagName overrides
		/// <summary>
		/// Returns empty string because this is an abstract class
		/// and has no instatiable derived classes.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An empty name keeps this abstract class out of the derived-class tables, which
				// ignore empty tag names.
				return string.Empty;
			}
		}
		#endregion

		#region MonikerTagName overrides
		/// <summary>
		/// Returns empty string because this is an abstract class
		/// and has no instatiable derived classes.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An empty moniker tag means no moniker lookup maps to the abstract class.
				return string.Empty;
			}
		}
		#endregion

		#region MonikerAttributeName overrides
		/// <summary>
		/// Returns empty string because this is an abstract class
		/// and has no instatiable derived classes.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// With no attribute name, an abstract layer has no moniker attribute of its own to
				// read.
				return string.Empty;
			}
		}
		#endregion

		#region Methods

		#region Read Methods
		/// <summary>
		/// Reads an element for this class from a serialized file.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">A model element that is already identified. This contains all
		/// identifications that were in the same element tag as the xmlns information.</param>
		/// <param name="reader">Xml reader positioned at the tag for this element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Concrete layers are read by their derived serializers. Reaching here means a tag was
			// routed to the abstract serializer.
			Debug.Fail("ReadElement in the AbstractLayer serializer should never be called.");
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads all properties from attributes.  The reader should be positioned
		/// on the outer tag of the element being read.  The reader should not be
		/// advanced in this call.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to read the properties into.</param>
		/// <param name="reader">Reader positioned at the outer tag of the element being read.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			AbstractLayer abstractLayer = element as AbstractLayer;
			// An earlier failure in the base read stops further attribute reading, so no partial
			// value is applied on top of an error.
			if (!serializationContext.Result.Failed)
			{
				string attrValue = reader.GetAttribute("assemblyName");
				// With no assemblyName attribute, the property keeps its default. The writer omits
				// the attribute when the name is empty, and this reader keeps the two consistent.
				if (attrValue != null)
				{
					string val;
					// A value that cannot be converted is reported as ignored, and AssemblyName
					// keeps its current value.
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(attrValue), out val))
					{
						abstractLayer.AssemblyName = (string)val;
					}
					else
					{
						CandleSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "assemblyName", typeof(string), attrValue);
					}
				}
			}
		}

		/// <summary>
		/// Read elements contained within the current element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to fix up.</param>
		/// <param name="reader">An Xml reader positioned past all of the attributes.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			AbstractLayer abstractLayer = element as AbstractLayer;
			// Child reading starts only when the reader rests on an element. End tags or text left
			// by the base read leave nothing here to read.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, abstractLayer, reader);
			}
		}

		/// <summary>
		/// Reads neted elements inside the specified class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element that is being read from Xml.</param>
		/// <param name="reader">Xml reader positioned at a set of nested elements.</param>
		/// <remarks> This method reads all nested elements contained within the specified element.</remarks>
		private static void ReadChildElements(SerializationContext serializationContext, AbstractLayer element, XmlReader reader)
		{
			// Each pass must advance the reader or end, because the loop has no other exit apart
			// from failure, end of file or a non-element node.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "externalServiceReferences":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							// Each collection wrapper is entered and read, and the following Skip
							// then consumes its end tag. An empty wrapper such as <artifacts/> has
							// no end tag, so it is only skipped.
							SerializationUtilities.SkipToFirstChild(reader);
							ReadExternalServiceReferenceInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;

					case "artifacts":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadLayerHasArtifactsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;

					case "configurations":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadLayerHasConfigurationPartsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;

					// The first unrecognized tag stops child reading and leaves the reader on it,
					// so a derived serializer can read its own elements after these.
					default:
						return;
				}
			}
		}

		/// <summary>
		/// Reads ExternalServiceReference instances from the serialized file.
		/// This file reads "linked" instances of ExternalServiceReference,
		/// i.e. ExternalServiceReference which are written inside the specified element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element which will act as the role player for Client role .</param>
		/// <param name="reader">Xml reader positioned over a collection of ExternalServiceReference instances, if any.</param>
		private static void ReadExternalServiceReferenceInstances(SerializationContext serializationContext, AbstractLayer element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ExternalServiceReference.DomainClassId);
				ExternalServiceReference newElement = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExternalServiceReference;

				// TryCreateInstance normally attempts to return a value of the correct type for the tag name if necessary.
				// If TryCreateInstance points to type T and returns an object of the same type,
				// then this is the full form of the relationship. So set up the role players and fixup the newly created element. 
				if (null != newElement)
				{
					// The Client role is set to this layer before the reference is read, so its
					// serializer sees a link that already has its owning end.
					DomainRoleInfo.SetRolePlayer(newElement, ExternalServiceReference.ClientDomainRoleId, element);

					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					serializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					// if the above try to create instance method does not return a value, 
					// try to create an embedding monkier and check to see if it is indeed an embedding moniker
					// If it is an embedding moniker, this is the short form of the relationship.
					DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(ExternalPublicPort.DomainClassId);
					Moniker nestingMoniker = monikerSerializer.TryCreateMonikerInstance(
						serializationContext, reader, element, ExternalServiceReference.DomainClassId, element.Partition);

					// TryCreateMonikerInstance return a a moniker value if the tag name represents a 
					// moniker tag for the specified type.
					if (null != nestingMoniker)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(ExternalServiceReference));
						newElement = new ExternalServiceReference(
							element.Partition,
							new RoleAssignment(ExternalServiceReference.ClientDomainRoleId, element),
							new RoleAssignment(ExternalServiceReference.ExternalPublicPortDomainRoleId, nestingMoniker));
						// The moniker form has no nested content to read, so the whole tag is
						// skipped to reach the next sibling.
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// if the reader is at a valid but unknown xml node, we ignore it and advance the reader.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads LayerHasArtifacts instances from the serialized file.
		/// This file reads "linked" instances of LayerHasArtifacts,
		/// i.e. LayerHasArtifacts which are written inside the specified element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element which will act as the role player for AbstractLayer role .</param>
		/// <param name="reader">Xml reader positioned over a collection of LayerHasArtifacts instances, if any.</param>
		private static void ReadLayerHasArtifactsInstances(SerializationContext serializationContext, AbstractLayer element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer propertySerializer = serializationContext.Directory.GetSerializer(Artifact.DomainClassId);
				Artifact newElement = propertySerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Artifact;

				// A bare Artifact tag is the short form. Adding it to Artifacts creates the
				// embedding link before the artifact's own contents are read.
				if (null != newElement)
				{
					element.Artifacts.Add(newElement);
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					serializer.Read(serializationContext, newElement, reader);
					// The continue skips the full-form attempt, because the reader has already
					// moved past this artifact.
					continue;
				}

				Type shortFormRelType = typeof(LayerHasArtifacts);

				DomainRelationshipXmlSerializer relSerializer =
					serializationContext.Directory.GetSerializer(LayerHasArtifacts.DomainClassId) as DomainRelationshipXmlSerializer;

				LayerHasArtifacts linkToArtifact = relSerializer.TryCreateInstance(
					serializationContext, reader, element.Partition) as LayerHasArtifacts;

				// TryCreateInstance normally attempts to return a value of the correct type for the tag name if necessary.
				// If TryCreateInstance points to type T and returns an object of the same type,
				// then this is the full form of the relationship. So set up the role players and fixup the newly created element. 
				if (null != linkToArtifact)
				{
					// A link of exactly LayerHasArtifacts is expected in the short form, where
					// only the artifact is written. Finding it in full form is reported but still
					// read, so data is not lost.
					if (linkToArtifact.GetType() == shortFormRelType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(LayerHasArtifacts));
					}

					DomainRoleInfo.SetRolePlayer(linkToArtifact, LayerHasArtifacts.AbstractLayerDomainRoleId, element);

					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkToArtifact.GetDomainClass().Id);
					serializer.Read(serializationContext, linkToArtifact, reader);
				}
				else
				{
					// if the reader is at a valid but unknown xml node, we ignore it and advance the reader.
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Reads LayerHasConfigurationParts instances from the serialized file.
		/// This file reads "linked" instances of LayerHasConfigurationParts,
		/// i.e. LayerHasConfigurationParts which are written inside the specified element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element which will act as the role player for AbstractLayer role .</param>
		/// <param name="reader">Xml reader positioned over a collection of LayerHasConfigurationParts instances, if any.</param>
		private static void ReadLayerHasConfigurationPartsInstances(SerializationContext serializationContext, AbstractLayer element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer propertySerializer = serializationContext.Directory.GetSerializer(ConfigurationPart.DomainClassId);
				ConfigurationPart newElement = propertySerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ConfigurationPart;

				// A bare ConfigurationPart tag is the short form. Adding it to Configurations
				// creates the link before its contents are read.
				if (null != newElement)
				{
					element.Configurations.Add(newElement);
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					serializer.Read(serializationContext, newElement, reader);
					// The reader has already consumed this part, so the full-form attempt must not
					// run.
					continue;
				}

				Type shortFormRelType = typeof(LayerHasConfigurationParts);

				DomainRelationshipXmlSerializer relSerializer =
					serializationContext.Directory.GetSerializer(LayerHasConfigurationParts.DomainClassId) as DomainRelationshipXmlSerializer;

				LayerHasConfigurationParts linkToConfiguration = relSerializer.TryCreateInstance(
					serializationContext, reader, element.Partition) as LayerHasConfigurationParts;

				// TryCreateInstance normally attempts to return a value of the correct type for the tag name if necessary.
				// If TryCreateInstance points to type T and returns an object of the same type,
				// then this is the full form of the relationship. So set up the role players and fixup the newly created element. 
				if (null != linkToConfiguration)
				{
					// The same short-form rule applies to configuration links. An exact
					// LayerHasConfigurationParts in full form is reported, then read normally.
					if (linkToConfiguration.GetType() == shortFormRelType)
					{
						CandleSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(LayerHasConfigurationParts));
					}

					DomainRoleInfo.SetRolePlayer(linkToConfiguration, LayerHasConfigurationParts.AbstractLayerDomainRoleId, element);

					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkToConfiguration.GetDomainClass().Id);
					serializer.Read(serializationContext, linkToConfiguration, reader);
				}
				else
				{
					// if the reader is at a valid but unknown xml node, we ignore it and advance the reader.
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Creates an element of the appropriate type given an xml tag name.
		/// If the current tag name is not an acceptable name for this DomainClass, returns null.
		/// This is used in cases where a number of elements which are children of a domain model
		/// and this element.  In this case, this instance acts as the 'master serializer' and all
		/// DomainClasses that have parent DomainClasses should implement this member.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader positioned at the outer tag of an element."<child name> xmlns="namespace">".</param>
		/// <param name="partition">Model partition the newly created element will be placed in.</param>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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

			ModelElement derivedElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				// The table is built lazily on first use, because the domain data directory is
				// only reachable through a partition passed to this call.
				if (derivedClasses == null)
				{
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				System.Diagnostics.Debug.Assert(derivedClasses != null);
				DomainClassInfo classInfo = null;
				// Only tags that a concrete derived serializer claims are created here. Any other
				// tag returns null, and the caller treats it as a different form or skips it.
				if (derivedClasses.TryGetValue(nodeName, out classInfo) && null != classInfo)
				{
					// The element is created by the derived class's own serializer, so the
					// resulting layer has the concrete type named by the tag.
					AbstractLayerSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as AbstractLayerSerializer;
					derivedElement = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return derivedElement;
		}

		/// <summary>
		/// CreateInstance has been overridden so that an accurate error can be given.
		/// This method should never be called.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instances are created only through derived serializers, as chosen in
			// TryCreateInstance.
			Debug.Fail("CreateInstance in the AbstractLayer serializer should never be called.");
			throw new NotSupportedException();
		}

		/// <summary>
		/// Constructs a table which maps a class name to a DomainClassXmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory containing all model classes.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// derivedClasses is a class member variable. Although it will be set multiple times,
			// it is initialized multiple times to the same value.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo info = domainDataDirectory.GetDomainClass(AbstractLayer.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassCollection = info.AllDescendants;
			if (null != derivedClassCollection)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassCollection)
				{
					Type type = derivedClassInfo.ImplementationClass;
					// we don't keep track of abstract classes since we won't instantiate them.
					if (type.IsAbstract)
					{
						continue;
					}

					DomainClassXmlSerializer derivedSerializer =
						serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (null != derivedSerializer)
					{
						string tagName = derivedSerializer.XmlTagName;
						// Classes with no tag name are not mapped, so an empty or missing name
						// never becomes a lookup key.
						if (!string.IsNullOrEmpty(tagName))
						{
							derivedClasses.Add(tagName, derivedClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a moniker for an element.
		/// If the current tag name is not an acceptable name for this DomainClass, returns null.
		/// This is used in cases where a number of elements which are children of a domain model
		/// and this element.  In this case, this instance acts as the 'master serializer' and all
		/// DomainClasses that have parent DomainClasses should implement this member.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader positioned at the outer tag of an element."<child element name> (xsi:type="<child type name>" id="id")".</param>
		/// <param name="sourceRolePlayer">If the moniker to be created was previously the target of a relationship,
		/// this element is the element that was the source of that relationship.</param>
		/// <param name="relDomainClassId">RelationshipClass which links the monikerized element to the sourceRolePlayer.</param>
		/// <param name="partition">Model partition for the sourceRolePlayer.  This may or may not be the same as the
		/// partition for the moniker being created.</param>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;
				if (derivedClassMonikers == null)
				{
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
				DomainClassInfo classInfo = null;
				if (derivedClassMonikers.TryGetValue(nodeName, out classInfo) && null != classInfo)
				{
					AbstractLayerSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as AbstractLayerSerializer;
					moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker from the moniker attribute of the current element.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string stringId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			// A missing moniker attribute is reported and yields null. The caller then treats the
			// tag as unrecognized and skips it.
			if (null == stringId)
			{
				CandleSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// ensure a valid guid char id
				Guid guidId = new Guid(stringId);
				// Rewriting the parsed Guid in "D" form makes every spelling of the same id
				// produce one key. For example, braces or upper-case hex in the file come out as
				// lower-case hex groups separated by hyphens.
				stringId = guidId.ToString("D", CultureInfo.CurrentCulture);

				// The key combines the normalized id, the relationship and AbstractLayer's domain
				// class, so two references to the same layer through the same relationship resolve
				// to the same target when monikers are later matched to elements.
				Moniker moniker = new Moniker(new MonikerKey(stringId, relDomainClassId, AbstractLayer.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;	// Supports problem output in source format.
				}
				return moniker;
			}
			catch (FormatException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), stringId);
				return null;
			}
			catch (OverflowException)
			{
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), stringId);
				return null;
			}
		}

		/// <summary>
		/// Constructs a table which maps a moniker tag name to a DomainClassXmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory containing all model classes.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// derivedClassMonikers is a class member variable. Although it will be set multiple times,
			// it is initialized multiple times to the same value.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo info = domainDataDirectory.GetDomainClass(AbstractLayer.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClassCollection = info.AllDescendants;
			if (null != derivedClassCollection)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClassCollection)
				{
					DomainClassXmlSerializer derivedSerializer =
						serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (null != derivedSerializer)
					{
						string monikerName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerName))
						{
							derivedClassMonikers.Add(monikerName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Write Methods

		/// <summary>
		/// Serializes a moniker for an element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">Xml writer used to output element.</param>
		/// <param name="sourceRolePlayer">If the element to be monikerized is the target of a relationship,
		/// this parameter specifies the element at the source of that relationship.</param>
		/// <param name="relSerializer">The relationship serializer for the relationship to be serialized across.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// AbstractLayer itself is never written as a moniker. The attempt is only reported,
			// and nothing is written.
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "AbstractLayer");
		}

		/// <summary>
		/// This method should never be called since the AbstractLayer is an abstract class.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Only concrete layers are written, through their own serializers.
			Debug.Fail("Write in the AbstractLayer serializer should never be called.");
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes all properties as attributes.  The writer should be positioned
		/// immediately after the element tag in the WriteTag method.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">Xml writer.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			AbstractLayer abstractLayer = element as AbstractLayer;
			if (!serializationContext.Result.Failed)
			{
				String assemblyName = abstractLayer.AssemblyName;
				// An empty or null assembly name writes no attribute, which keeps the file minimal
				// and reads back as the default.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(assemblyName))
				{
					writer.WriteAttributeString("assemblyName", assemblyName);
				}
			}
		}

		/// <summary>
		/// Write nested elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">Xml writer.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			AbstractLayer abstractLayer = element as AbstractLayer;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, abstractLayer, writer);
			}
		}

		/// <summary>
		/// Write child Elements of the particular element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">Xml writer.</param>
		/// <remarks>
		/// This method is required to write elements for embedding relationships specified in a DomainClass.
		/// A call to each child element's XmlSerializer must be encapsulated by the appropriate tags.
		/// For Each Embedding Relationship where this element is the 'nesting' (i.e. parent),
		/// check to see if it has a valid instance.  If so, encapsulate the element write with the tag name
		/// of the RelationshipClass.XmlName (or the default name of "children" if property is not specified).
		/// Find all instances of the of the 'child' element and call the child's
		/// serializer to write the child attributes.  This will output all attributes specified on the child.
		/// If the child also contains child elements, this method will recursively output each level of
		/// child elements in a sequential fashion.  Attributes are always written before elements,
		/// in alphabetical order.
		/// </remarks>
		private static void WriteChildElements(SerializationContext serializationContext, AbstractLayer element, XmlWriter writer)
		{
			ReadOnlyCollection<ExternalServiceReference> linksForAggregated0;
			linksForAggregated0 = ExternalServiceReference.GetLinksToExternalServiceReferences(element);
			// A wrapper tag is written only when at least one link exists. Empty collections leave
			// no tag, and the reader accepts a missing wrapper.
			if (!serializationContext.Result.Failed && linksForAggregated0.Count > 0)
			{
				writer.WriteStartElement("externalServiceReferences");
				foreach (ExternalServiceReference child in linksForAggregated0)
				{
					// After a failure, writing stops mid-collection, but the wrapper end tag is
					// still written so the XML stays well formed.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					serializer.Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<LayerHasArtifacts> linksForArtifacts;
			linksForArtifacts = LayerHasArtifacts.GetLinksToArtifacts(element);
			if (!serializationContext.Result.Failed && linksForArtifacts.Count > 0)
			{
				writer.WriteStartElement("artifacts");
				Type shortFormRelType = typeof(LayerHasArtifacts);
				foreach (LayerHasArtifacts link in linksForArtifacts)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Derived link types are written in full by their own serializer. Exact
					// LayerHasArtifacts links are written in short form as the artifact alone,
					// which the reader recognizes as a bare Artifact tag.
					if (link.GetType() != shortFormRelType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						Artifact child = link.Artifact;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						serializer.Write(serializationContext, child, writer);
					}
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<LayerHasConfigurationParts> linksForConfigurations;
			linksForConfigurations = LayerHasConfigurationParts.GetLinksToConfigurations(element);
			if (!serializationContext.Result.Failed && linksForConfigurations.Count > 0)
			{
				writer.WriteStartElement("configurations");
				Type shortFormRelType = typeof(LayerHasConfigurationParts);
				foreach (LayerHasConfigurationParts link in linksForConfigurations)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// The same rule applies to configurations: derived links are written in full,
					// and exact links are written as the ConfigurationPart only.
					if (link.GetType() != shortFormRelType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						ConfigurationPart child = link.ConfigurationPart;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						serializer.Write(serializationContext, child, writer);
					}
				}
				writer.WriteEndElement();
			}
		}
		/// <summary>
		/// Non-root elements must construct a class-unique 'Id'.  This override
		/// creates the id from the element's Guid id so that each layer
		/// is uniquely identified.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}

			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			AbstractLayer abstractLayer = element as AbstractLayer;
			// The layer's Guid in "D" form is unique per element, and it matches the form that
			// CreateMonikerInstance normalizes ids to.
			return abstractLayer.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Non-root classes with a relationship from a parent class can have a
		/// unique qualified name.  In those cases, this method should be overridden
		/// to return a string qualifier that will make the element's
		/// name unique.
		/// </summary>
		/// <returns> empty string. During a monikerization, each relationship
		/// will only be monikerized once.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}

			if (null == element)
			{
				throw new ArgumentNullException("element");
			}

			// An empty qualifier is returned because the Guid-based name already makes the moniker
			// unique.
			return string.Empty;
		}
		#endregion

		#endregion
		#region Data members
		/// <summary>
		/// Map of Xml element names to DomainClassXmlSerializer instances.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Map of Xml monker element names to DomainClassXmlSerializer instances.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
	}
}
