//------------------------------------------------------------------------------
// Serializers of the Candle relationships that the serializer directory (Serializer.8.cs) and
// the class serializers name. CandleLinkSerializer does
// what each generated link serializer (OperationHasArgumentsSerializer, AssociationSerializer)
// spells out: the link's tag, its properties as attributes, its target as the first child
// (the embedded element, or the target's moniker for a reference), then its own children.
//------------------------------------------------------------------------------
namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Base of the Candle link serializers below.
	/// </summary>
	public abstract class CandleLinkSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>Id of the relationship.</summary>
		protected abstract Guid RelationshipId { get; }
		/// <summary>Id of the source role (the element the link is read under).</summary>
		protected abstract Guid SourceRoleId { get; }
		/// <summary>Id of the target role (the first child of the link element).</summary>
		protected abstract Guid TargetRoleId { get; }
		/// <summary>Domain class whose serializer reads the target.</summary>
		protected abstract Guid TargetClassId { get; }
		/// <summary>True when the target is embedded in the link, false when it is a moniker.</summary>
		protected abstract bool IsEmbedding { get; }
		/// <summary>Creates the link with placeholder roles.</summary>
		protected abstract ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments);

		/// <summary>
		/// The link is never written as a moniker of its own (WriteMoniker only reports an error),
		/// so it needs no moniker tag or attribute name and both return an empty string.
		/// </summary>
		public override string MonikerTagName { get { return string.Empty; } }
		public override string MonikerAttributeName { get { return string.Empty; } }
		/// <summary>
		/// Full form follows SerializesId: the subclasses that write an Id attribute on their link
		/// element use the full form, the others the short form.
		/// </summary>
		public override bool UsesFullForm { get { return this.SerializesId; } }

		/// <summary>
		/// Reads one link element: attributes first, then the target as the first child, then any
		/// further children. On return the reader has moved past the whole element, whether reading
		/// failed or not.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Attributes are read before any child, while the reader still sits on the link
			// element itself, because the child reads below move it away.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Moves onto the first child, which must hold the target (an embedded element
					// or a moniker) before any child that ReadElements handles.
					SerializationUtilities.SkipToFirstChild(reader);
					// The cast holds because this serializer is only handed links of its own
					// relationship, which CreateInstance builds as ElementLink instances.
					ReadTargetRolePlayer(serializationContext, (ElementLink)element, reader);
					// After the target, every remaining element child is offered to ReadElements.
					// The loop stops on failure, at the end of input, or at the first node that is
					// not an element, such as the link's end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// ReadElements handles a child it knows and moves the reader past it. When
						// the reader is still on an element, nothing consumed it, so it is
						// reported and skipped; without this skip the loop would never advance
						// past an unknown child.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty link element has no child and so no target; the link is reported as
					// dangling under its domain class name.
					CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, element.GetDomainClass().Name);
				}
			}
			// Moves past the link element itself (its end tag, or the empty element), so the
			// caller resumes at the next sibling. This runs even when attribute reading failed and
			// no child was read.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>Reads the target: the first child that is an instance (embedding) or a moniker (reference) of the target class.</summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ElementLink link, XmlReader reader)
		{
			// The target class serializer recognizes the child; it is resolved once here and
			// reused for each child the loop tries.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(this.TargetClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				if (this.IsEmbedding)
				{
					// A null result means this child is not an instance of the target class, so
					// the loop falls through to report and skip it and then tries the next child.
					ModelElement target = serializer.TryCreateInstance(serializationContext, reader, link.Partition);
					if (target != null)
					{
						DomainRoleInfo.SetRolePlayer(link, this.TargetRoleId, target);
						// The target is read by the serializer of its actual domain class, not of
						// TargetClassId, so a target of a derived class gets its own attributes
						// and children read. That Read call also moves the reader past the target
						// element.
						serializationContext.Directory.GetSerializer(target.GetDomainClass().Id).Read(serializationContext, target, reader);
						return;
					}
				}
				else
				{
					// The moniker is created in the context of the source role player; when none
					// is available yet, the link itself serves as that context. The moniker is
					// only recorded here and resolved to an element later.
					Moniker moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, DomainRoleInfo.GetRolePlayer(link, this.SourceRoleId) ?? link, this.RelationshipId, link.Partition);
					if (moniker != null)
					{
						// Only the moniker is stored for the target role; the moniker element
						// carries nothing more to read, so it is skipped whole.
						DomainRoleInfo.SetRolePlayerMoniker(link, this.TargetRoleId, moniker);
						SerializationUtilities.Skip(reader);
						return;
					}
				}
				// A child that is neither a target instance nor a target moniker is reported and
				// skipped. For example, with children unknown, then a valid target, the first is
				// reported and the second becomes the target.
				CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Reached only when the children run out (or reading failed) before any of them could
			// serve as the target.
			CandleSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, link.GetDomainClass().Name);
		}

		/// <summary>
		/// Returns the new link when the reader is on this relationship's tag or on the tag of a
		/// concrete derived relationship, and null otherwise, which leaves the element for other
		/// serializers to try.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element)
			{
				return null;
			}
			// An exact tag match creates a link of this relationship through CreateInstance,
			// including the Id check of SerializesId.
			if (string.Compare(reader.LocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
			{
				return this.CreateInstance(serializationContext, reader, partition);
			}
			// A derived relationship is created by its own serializer.
			foreach (DomainClassInfo derived in partition.DomainDataDirectory.GetDomainClass(this.RelationshipId).AllDescendants)
			{
				// Each descendant is matched only when it has a CandleLinkSerializer of its own in
				// the directory; abstract descendants are passed over because no instance of them
				// can be created.
				CandleLinkSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derived.Id) as CandleLinkSerializer;
				if (!derived.ImplementationClass.IsAbstract && derivedSerializer != null && string.Compare(reader.LocalName, derivedSerializer.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					return derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return null;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders: the target is set later by ReadTargetRolePlayer,
			// and the source is bound by the code that reads the link under its source element.
			RoleAssignment[] roles = new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(this.SourceRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(this.TargetRoleId) };
			if (!this.SerializesId)
			{
				// Without a serialized Id the link gets a new id from the store.
				return CreateLink(partition, roles, null);
			}
			// With SerializesId, the Id attribute becomes the link's element id, so monikers that
			// name the link by id keep resolving. When no id comes back, no link is created and
			// null is returned.
			Guid? id = CandleSerializerHelper.ReadId(serializationContext, reader);
			return id == null ? null : CreateLink(partition, roles, new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id.Value) });
		}

		/// <summary>
		/// Links of these relationships are never the target of a reference, so asking for their
		/// moniker only records an error in the context and writes nothing.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			CandleSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, element.GetDomainClass().Name);
		}

		/// <summary>
		/// Writes the mirror of what Read expects: the tag, an optional Id attribute, the property
		/// attributes, the target as the first child, then the link's own child elements.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			ElementLink link = (ElementLink)element;
			writer.WriteStartElement(this.XmlTagName);
			// The Id attribute is written in the "D" format (hyphenated, no braces), the form that
			// CreateInstance reads back.
			if (this.SerializesId)
			{
				writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			}
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// A link whose target role has no player is written without a target child; reading it
			// back then reports a dangling relationship.
			ModelElement target = DomainRoleInfo.GetRolePlayer(link, this.TargetRoleId);
			if (!serializationContext.Result.Failed && target != null)
			{
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
				// An embedded target is written in full by its own class serializer, since the
				// link is where it lives in the file.
				if (this.IsEmbedding)
				{
					targetSerializer.Write(serializationContext, target, writer);
				}
				else
				{
					// A referenced target is written only as a moniker, in the context of the
					// source role player and with this serializer as the relationship serializer,
					// so it reads back through TryCreateMonikerInstance.
					targetSerializer.WriteMoniker(serializationContext, target, writer, DomainRoleInfo.GetRolePlayer(link, this.SourceRoleId), this);
				}
			}
			// Children are skipped once an error is recorded, but the end tag below is still
			// written so the element stays closed in the output.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// With SerializesId the link is named by its own id, for example
		/// "3f2504e0-4f89-11d3-9a0c-0305e82c3301". Otherwise it borrows the qualified name of its
		/// source role player, so a SoftwareComponentHasLayers link is named as its software
		/// component; with no source player the name is empty.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (this.SerializesId)
			{
				return element.Id.ToString("D", CultureInfo.CurrentCulture);
			}
			ModelElement rolePlayer = DomainRoleInfo.GetRolePlayer((ElementLink)element, this.SourceRoleId);
			return rolePlayer != null ? directory.GetSerializer(rolePlayer.GetDomainClass().Id).CalculateQualifiedName(directory, rolePlayer) : string.Empty;
		}

		/// <summary>
		/// The qualifier always comes from the source role player's serializer, whether or not the
		/// link serializes its id; without a source player it is empty.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			ModelElement rolePlayer = DomainRoleInfo.GetRolePlayer((ElementLink)element, this.SourceRoleId);
			return rolePlayer != null ? directory.GetSerializer(rolePlayer.GetDomainClass().Id).GetMonikerQualifier(directory, rolePlayer) : string.Empty;
		}

		/// <summary>Reads a property attribute; reports an invalid value.</summary>
		protected static void ReadProperty<T>(SerializationContext serializationContext, XmlReader reader, string attributeName, Action<T> set)
		{
			// A missing attribute sets nothing, so the property keeps the value it already had,
			// such as its default.
			string attributeValue = reader.GetAttribute(attributeName);
			if (attributeValue == null)
			{
				return;
			}
			T value;
			// The raw text is unescaped before it is converted to T; set runs only when the
			// conversion succeeds.
			if (SerializationUtilities.TryGetValue<T>(SerializationUtilities.UnescapeXmlString(attributeValue), out value))
			{
				set(value);
			}
			else
			{
				// An invalid value is reported with the raw attribute text and leaves the property
				// unchanged, so reading can go on to the next attribute.
				CandleSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, attributeName, typeof(T), attributeValue);
			}
		}

		/// <summary>Reads the "dependencyProperties" child (short form) into the collection.</summary>
		protected static void ReadDependencyProperties(SerializationContext serializationContext, LinkedElementCollection<DependencyProperty> properties, Partition partition, XmlReader reader)
		{
			// An empty "dependencyProperties" element adds nothing; skipping it moves the reader
			// to the next sibling.
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			// Each child is tried with the DependencyProperty serializer; children are read until
			// a non-element node, which is the container's end tag.
			SerializationUtilities.SkipToFirstChild(reader);
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DependencyProperty.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The as-cast gives null both when the child is not recognized and when the
				// created element is not a DependencyProperty.
				DependencyProperty property = serializer.TryCreateInstance(serializationContext, reader, partition) as DependencyProperty;
				if (property != null)
				{
					// The property joins the collection before its own attributes and children are
					// read, by the serializer of its actual domain class, which also moves the
					// reader past the child.
					properties.Add(property);
					serializationContext.Directory.GetSerializer(property.GetDomainClass().Id).Read(serializationContext, property, reader);
				}
				else
				{
					// An unknown child is reported and skipped, and reading goes on with the next
					// one.
					CandleSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// Moves past the container's end tag, so the Read loop of the link sees the next
			// sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>Writes the collection in a "dependencyProperties" element (short form).</summary>
		protected static void WriteDependencyProperties(SerializationContext serializationContext, LinkedElementCollection<DependencyProperty> properties, XmlWriter writer)
		{
			// An empty collection writes no container at all; reading the link back then finds no
			// "dependencyProperties" child and the collection stays empty.
			if (properties.Count == 0)
			{
				return;
			}
			writer.WriteStartElement("dependencyProperties");
			foreach (DependencyProperty property in properties)
			{
				// Each property is written by the serializer of its own domain class, in
				// collection order, which is the order in which ReadDependencyProperties adds them
				// back.
				serializationContext.Directory.GetSerializer(property.GetDomainClass().Id).Write(serializationContext, property, writer);
			}
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Serializer class for relationship 'CandleModelHasExternalComponents'.
	/// </summary>
	public class CandleModelHasExternalComponentsSerializer : CandleLinkSerializer
	{
		/// <summary>
		/// This tag must match the element name in the file, because TryCreateInstance compares the
		/// reader's local name with it.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "candleModelHasExternalComponents"; } }
		/// <summary>
		/// No Id attribute: each link of this relationship gets a new id on load, and its qualified
		/// name comes from the model it is read under.
		/// </summary>
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return CandleModelHasExternalComponents.DomainClassId; } }
		protected override Guid SourceRoleId { get { return CandleModelHasExternalComponents.CandleModelDomainRoleId; } }
		protected override Guid TargetRoleId { get { return CandleModelHasExternalComponents.ExternalComponentDomainRoleId; } }
		protected override Guid TargetClassId { get { return ExternalComponent.DomainClassId; } }
		/// <summary>
		/// The external component is stored in full inside the link element, not as a moniker.
		/// </summary>
		protected override bool IsEmbedding { get { return true; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new CandleModelHasExternalComponents(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'SoftwareComponentHasLayers'.
	/// </summary>
	public class SoftwareComponentHasLayersSerializer : CandleLinkSerializer
	{
		/// <summary>
		/// Layers are embedded in the link element, so each one is read in full under its software
		/// component.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "softwareComponentHasLayers"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return SoftwareComponentHasLayers.DomainClassId; } }
		protected override Guid SourceRoleId { get { return SoftwareComponentHasLayers.SoftwareComponentDomainRoleId; } }
		protected override Guid TargetRoleId { get { return SoftwareComponentHasLayers.SoftwareLayerDomainRoleId; } }
		protected override Guid TargetClassId { get { return SoftwareLayer.DomainClassId; } }
		protected override bool IsEmbedding { get { return true; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new SoftwareComponentHasLayers(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'LayerHasArtifacts'.
	/// </summary>
	public class LayerHasArtifactsSerializer : CandleLinkSerializer
	{
		/// <summary>
		/// Artifacts are embedded in the link, under the layer the link is read from.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "layerHasArtifacts"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return LayerHasArtifacts.DomainClassId; } }
		protected override Guid SourceRoleId { get { return LayerHasArtifacts.AbstractLayerDomainRoleId; } }
		protected override Guid TargetRoleId { get { return LayerHasArtifacts.ArtifactDomainRoleId; } }
		protected override Guid TargetClassId { get { return Artifact.DomainClassId; } }
		protected override bool IsEmbedding { get { return true; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new LayerHasArtifacts(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'ClassUsesOperationsHasDependencyProperties'.
	/// </summary>
	public class ClassUsesOperationsHasDependencyPropertiesSerializer : CandleLinkSerializer
	{
		/// <summary>
		/// The dependency properties of this relationship are embedded in its link elements, one
		/// per link.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "classUsesOperationsHasDependencyProperties"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return ClassUsesOperationsHasDependencyProperties.DomainClassId; } }
		protected override Guid SourceRoleId { get { return ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId; } }
		protected override Guid TargetRoleId { get { return ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId; } }
		protected override Guid TargetClassId { get { return DependencyProperty.DomainClassId; } }
		protected override bool IsEmbedding { get { return true; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new ClassUsesOperationsHasDependencyProperties(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'ScenarioHasUIView'.
	/// </summary>
	public class ScenarioHasUIViewSerializer : CandleLinkSerializer
	{
		/// <summary>
		/// The view is embedded in the link under its scenario.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioHasUIView"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return ScenarioHasUIView.DomainClassId; } }
		protected override Guid SourceRoleId { get { return ScenarioHasUIView.ScenarioDomainRoleId; } }
		protected override Guid TargetRoleId { get { return ScenarioHasUIView.ViewDomainRoleId; } }
		protected override Guid TargetClassId { get { return UIView.DomainClassId; } }
		protected override bool IsEmbedding { get { return true; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new ScenarioHasUIView(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'AssociationHasForeignKeys'.
	/// </summary>
	public class AssociationHasForeignKeysSerializer : CandleLinkSerializer
	{
		/// <summary>
		/// Foreign keys are embedded under the association they belong to.
		/// </summary>
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "associationHasForeignKeys"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return AssociationHasForeignKeys.DomainClassId; } }
		protected override Guid SourceRoleId { get { return AssociationHasForeignKeys.AssociationDomainRoleId; } }
		protected override Guid TargetRoleId { get { return AssociationHasForeignKeys.ForeignKeyDomainRoleId; } }
		protected override Guid TargetClassId { get { return ForeignKey.DomainClassId; } }
		protected override bool IsEmbedding { get { return true; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new AssociationHasForeignKeys(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'LayerPackageContainsLayers'.
	/// </summary>
	public class LayerPackageContainsLayersSerializer : CandleLinkSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "layerPackageContainsLayers"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return LayerPackageContainsLayers.DomainClassId; } }
		protected override Guid SourceRoleId { get { return LayerPackageContainsLayers.LayerPackageDomainRoleId; } }
		protected override Guid TargetRoleId { get { return LayerPackageContainsLayers.LayerDomainRoleId; } }
		protected override Guid TargetClassId { get { return Layer.DomainClassId; } }
		/// <summary>
		/// Layers are only referenced by moniker here; the layer elements themselves are written
		/// elsewhere.
		/// </summary>
		protected override bool IsEmbedding { get { return false; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new LayerPackageContainsLayers(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'Generalization'.
	/// </summary>
	public class GeneralizationSerializer : CandleLinkSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "generalization"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return Generalization.DomainClassId; } }
		/// <summary>
		/// The link is read under the superclass and names the subclass by moniker, so a subclass
		/// is written once with each of its superclass's generalization links pointing to it.
		/// </summary>
		protected override Guid SourceRoleId { get { return Generalization.SuperClassDomainRoleId; } }
		protected override Guid TargetRoleId { get { return Generalization.SubClassDomainRoleId; } }
		/// <summary>
		/// The moniker child is resolved by the Entity serializer.
		/// </summary>
		protected override Guid TargetClassId { get { return Entity.DomainClassId; } }
		protected override bool IsEmbedding { get { return false; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new Generalization(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'ForeignKeyReferencesPrimaryKey'.
	/// </summary>
	public class ForeignKeyReferencesPrimaryKeySerializer : CandleLinkSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "foreignKeyReferencesPrimaryKey"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return ForeignKeyReferencesPrimaryKey.DomainClassId; } }
		/// <summary>
		/// The link is read under the foreign key and names a property by moniker.
		/// </summary>
		protected override Guid SourceRoleId { get { return ForeignKeyReferencesPrimaryKey.ForeignKeyDomainRoleId; } }
		protected override Guid TargetRoleId { get { return ForeignKeyReferencesPrimaryKey.PropertyDomainRoleId; } }
		protected override Guid TargetClassId { get { return Property.DomainClassId; } }
		protected override bool IsEmbedding { get { return false; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new ForeignKeyReferencesPrimaryKey(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'ForeignKeyReferencesProperty'.
	/// </summary>
	public class ForeignKeyReferencesPropertySerializer : CandleLinkSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "foreignKeyReferencesProperty"; } }
		public override bool SerializesId { get { return false; } }
		protected override Guid RelationshipId { get { return ForeignKeyReferencesProperty.DomainClassId; } }
		/// <summary>
		/// Same shape as ForeignKeyReferencesPrimaryKey: the foreign key is the source and a
		/// property is named by moniker.
		/// </summary>
		protected override Guid SourceRoleId { get { return ForeignKeyReferencesProperty.ForeignKeyDomainRoleId; } }
		protected override Guid TargetRoleId { get { return ForeignKeyReferencesProperty.PropertyDomainRoleId; } }
		protected override Guid TargetClassId { get { return Property.DomainClassId; } }
		protected override bool IsEmbedding { get { return false; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new ForeignKeyReferencesProperty(partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'ScenarioUsesContracts'.
	/// </summary>
	public class ScenarioUsesContractsSerializer : CandleLinkSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "scenarioUsesContracts"; } }
		/// <summary>
		/// These links carry an Id attribute: on load each link keeps its saved id, which is also
		/// its qualified name, and a link element without an id is not created.
		/// </summary>
		public override bool SerializesId { get { return true; } }
		protected override Guid RelationshipId { get { return ScenarioUsesContracts.DomainClassId; } }
		protected override Guid SourceRoleId { get { return ScenarioUsesContracts.ScenarioDomainRoleId; } }
		protected override Guid TargetRoleId { get { return ScenarioUsesContracts.ServiceDomainRoleId; } }
		protected override Guid TargetClassId { get { return ServiceContract.DomainClassId; } }
		protected override bool IsEmbedding { get { return false; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new ScenarioUsesContracts(partition, roleAssignments, propertyAssignments);
		}

		/// <summary>
		/// Both attributes are strings, so any present value converts; a missing one leaves the
		/// property as it was.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ScenarioUsesContracts instance = (ScenarioUsesContracts)element;
			ReadProperty<global::System.String>(serializationContext, reader, "name", delegate(global::System.String value) { instance.Name = value; });
			ReadProperty<global::System.String>(serializationContext, reader, "configurationMode", delegate(global::System.String value) { instance.ConfigurationMode = value; });
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ScenarioUsesContracts instance = (ScenarioUsesContracts)element;
			// Name and configuration mode are written only when non-empty; reading such a link
			// back leaves both properties at whatever value the new link starts with.
			if (!string.IsNullOrEmpty(instance.Name))
			{
				writer.WriteAttributeString("name", instance.Name);
			}
			if (!string.IsNullOrEmpty(instance.ConfigurationMode))
			{
				writer.WriteAttributeString("configurationMode", instance.ConfigurationMode);
			}
		}
	}

	/// <summary>
	/// Serializer class for relationship 'ExternalServiceReference'.
	/// </summary>
	public class ExternalServiceReferenceSerializer : CandleLinkSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "externalServiceReference"; } }
		/// <summary>
		/// The link keeps its saved id and names an external public port by moniker under its
		/// client.
		/// </summary>
		public override bool SerializesId { get { return true; } }
		protected override Guid RelationshipId { get { return ExternalServiceReference.DomainClassId; } }
		protected override Guid SourceRoleId { get { return ExternalServiceReference.ClientDomainRoleId; } }
		protected override Guid TargetRoleId { get { return ExternalServiceReference.ExternalPublicPortDomainRoleId; } }
		protected override Guid TargetClassId { get { return ExternalPublicPort.DomainClassId; } }
		protected override bool IsEmbedding { get { return false; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new ExternalServiceReference(partition, roleAssignments, propertyAssignments);
		}

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ExternalServiceReference instance = (ExternalServiceReference)element;
			ReadProperty<global::System.String>(serializationContext, reader, "configurationMode", delegate(global::System.String value) { instance.ConfigurationMode = value; });
			// Scope is a flags value; for example "Compilation,Runtime" stands for Compilation |
			// Runtime, value 3, and All stands for 7.
			ReadProperty<global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope>(serializationContext, reader, "scope", delegate(global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope value) { instance.Scope = value; });
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ExternalServiceReference instance = (ExternalServiceReference)element;
			if (!string.IsNullOrEmpty(instance.ConfigurationMode))
			{
				writer.WriteAttributeString("configurationMode", instance.ConfigurationMode);
			}
			// Scope is written on every link, even when it holds its default value, unlike the
			// string attributes above.
			writer.WriteAttributeString("scope", SerializationUtilities.GetString<global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope>(serializationContext, instance.Scope));
		}

		/// <summary>
		/// Only a "dependencyProperties" child is handled; any other child is left where it is, and
		/// the Read loop then reports it and skips it.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (string.Compare(reader.LocalName, "dependencyProperties", StringComparison.CurrentCulture) == 0)
			{
				ReadDependencyProperties(serializationContext, ((ExternalServiceReference)element).DependencyProperties, element.Partition, reader);
			}
		}

		/// <summary>
		/// Writes the "dependencyProperties" container only when the collection is non-empty.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			WriteDependencyProperties(serializationContext, ((ExternalServiceReference)element).DependencyProperties, writer);
		}
	}

	/// <summary>
	/// Serializer class for relationship 'ClassUsesOperations'.
	/// </summary>
	public class ClassUsesOperationsSerializer : CandleLinkSerializer
	{
		public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "classUsesOperations"; } }
		public override bool SerializesId { get { return true; } }
		protected override Guid RelationshipId { get { return ClassUsesOperations.DomainClassId; } }
		protected override Guid SourceRoleId { get { return ClassUsesOperations.SourceDomainRoleId; } }
		protected override Guid TargetRoleId { get { return ClassUsesOperations.TargetServiceDomainRoleId; } }
		/// <summary>
		/// The target is any named element, resolved as a moniker by the NamedElement serializer.
		/// </summary>
		protected override Guid TargetClassId { get { return NamedElement.DomainClassId; } }
		protected override bool IsEmbedding { get { return false; } }

		protected override ElementLink CreateLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return new ClassUsesOperations(partition, roleAssignments, propertyAssignments);
		}

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ClassUsesOperations instance = (ClassUsesOperations)element;
			ReadProperty<global::System.String>(serializationContext, reader, "name", delegate(global::System.String value) { instance.Name = value; });
			ReadProperty<global::System.String>(serializationContext, reader, "configurationMode", delegate(global::System.String value) { instance.ConfigurationMode = value; });
			ReadProperty<global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope>(serializationContext, reader, "scope", delegate(global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope value) { instance.Scope = value; });
			// Singleton is read as a Boolean; a value that does not convert is reported and leaves
			// the flag unchanged.
			ReadProperty<global::System.Boolean>(serializationContext, reader, "singleton", delegate(global::System.Boolean value) { instance.Singleton = value; });
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ClassUsesOperations instance = (ClassUsesOperations)element;
			if (!string.IsNullOrEmpty(instance.Name))
			{
				writer.WriteAttributeString("name", instance.Name);
			}
			if (!string.IsNullOrEmpty(instance.ConfigurationMode))
			{
				writer.WriteAttributeString("configurationMode", instance.ConfigurationMode);
			}
			// Scope and singleton are always written, so a saved link always records both; only
			// name and configuration mode can be absent.
			writer.WriteAttributeString("scope", SerializationUtilities.GetString<global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope>(serializationContext, instance.Scope));
			writer.WriteAttributeString("singleton", SerializationUtilities.GetString<global::System.Boolean>(serializationContext, instance.Singleton));
		}

		/// <summary>
		/// As in ExternalServiceReference, only the "dependencyProperties" child is consumed here
		/// and any other child falls back to the Read loop.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (string.Compare(reader.LocalName, "dependencyProperties", StringComparison.CurrentCulture) == 0)
			{
				ReadDependencyProperties(serializationContext, ((ClassUsesOperations)element).DependencyProperties, element.Partition, reader);
			}
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			WriteDependencyProperties(serializationContext, ((ClassUsesOperations)element).DependencyProperties, writer);
		}
	}
}
