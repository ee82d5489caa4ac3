// Stand-in for the DSL modeling SDK (not served by any registry): the domain model of the diagram layer, its closures,
// its serializers and its moniker resolver. Shapes are written with their domain properties as attributes, then their
// subject moniker (for a link with no moniker: its relationship), connector ends and nested shapes as child elements;
// reading creates the shapes and leaves the monikers to the store, which resolves them when the loading transaction
// commits; Diagram.PostDeserialization gives such a connector its link again.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>The domain model of shapes, connectors and diagrams.</summary>
	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("3b1c1e37-4f24-4b1a-9b1c-5b0d2f6a1e10");

		public CoreDesignSurfaceDomainModel(Store store) : base(store, DomainModelId) { }

		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[]
			{
				typeof(ShapeElement), typeof(NodeShape), typeof(Port), typeof(SwimlaneShape), typeof(Compartment), typeof(CompartmentShape),
				typeof(LinkShape), typeof(BinaryLinkShape), typeof(Diagram),
				typeof(PresentationViewsSubject), typeof(ParentShapeContainsNestedChildShapes), typeof(LinkConnectsFromNode), typeof(LinkConnectsToNode),
			};
		}
	}

	/// <summary>Copy closure of the diagram layer: no opinion on what is copied.</summary>
	public class CoreDesignSurfaceCopyClosure : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>Delete closure of the diagram layer: no opinion on what is deleted.</summary>
	public class CoreDesignSurfaceDeleteClosure : CoreDesignSurfaceCopyClosure
	{
	}

	/// <summary>The serializers of the diagram layer's own classes.</summary>
	public sealed class CoreDesignSurfaceSerializationBehavior : DomainXmlSerializationBehavior
	{
		public static readonly CoreDesignSurfaceSerializationBehavior Instance = new CoreDesignSurfaceSerializationBehavior();

		private CoreDesignSurfaceSerializationBehavior() { }

		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get
			{
				return new List<DomainXmlSerializerDirectoryEntry>
				{
					new DomainXmlSerializerDirectoryEntry(ShapeElement.DomainClassId, typeof(ShapeElementSerializer)),
					new DomainXmlSerializerDirectoryEntry(NodeShape.DomainClassId, typeof(NodeShapeSerializer)),
					new DomainXmlSerializerDirectoryEntry(CompartmentShape.DomainClassId, typeof(CompartmentShapeSerializer)),
					new DomainXmlSerializerDirectoryEntry(LinkShape.DomainClassId, typeof(LinkShapeSerializer)),
					new DomainXmlSerializerDirectoryEntry(BinaryLinkShape.DomainClassId, typeof(BinaryLinkShapeSerializer)),
					new DomainXmlSerializerDirectoryEntry(Diagram.DomainClassId, typeof(DiagramSerializer)),
				}.AsReadOnly();
			}
		}
	}

	/// <summary>Resolves the monikers of the diagram layer (by element id, as shapes are qualified by their id).</summary>
	public class CoreDesignSurfaceSerializationBehaviorMonikerResolver : SimpleMonikerResolver
	{
		private readonly DomainXmlSerializerDirectory directory;

		public CoreDesignSurfaceSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory) : base(store)
		{
			this.directory = directory;
		}

		protected override string CalculateQualifiedName(ModelElement modelElement)
		{
			DomainClassXmlSerializer serializer = directory.GetSerializer(modelElement.GetDomainClass().Id);
			return serializer != null ? serializer.CalculateQualifiedName(directory, modelElement) : base.CalculateQualifiedName(modelElement);
		}
	}

	/// <summary>Serializer of shapes: isExpanded; subject, nested shapes.</summary>
	public class ShapeElementSerializer : DomainClassXmlSerializer
	{
		private sealed class LinkSerializer : DomainRelationshipXmlSerializer { }
		private static readonly DomainRelationshipXmlSerializer RelationshipSerializer = new LinkSerializer();

		public override string XmlTagName { get { return "shapeElement"; } }

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ShapeElement shape = element as ShapeElement;
			string value = reader.GetAttribute("isExpanded");
			if (shape != null && value != null)
			{
				bool expanded;
				if (bool.TryParse(value, out expanded)) shape.IsExpanded = expanded;
				else AddInvalid(serializationContext, reader, "isExpanded", value);
			}
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeElement shape = element as ShapeElement;
			if (shape != null && (!shape.IsExpanded || serializationContext.WriteOptionalPropertiesWithDefaultValue))
				writer.WriteAttributeString("isExpanded", shape.IsExpanded ? "true" : "false");
		}

		/// <summary>Reads the child elements this layer knows; stops at the first other one.</summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ShapeElement shape = (ShapeElement)element;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element && ReadElement(serializationContext, shape, reader))
			{
			}
		}

		/// <summary>Reads one known child element (and moves past it); false when the element is not one of this layer's.</summary>
		protected virtual bool ReadElement(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "subject":
					Guid relationship;
					if (Guid.TryParse(reader.GetAttribute("domainRelationship"), out relationship)) shape.subjectRelationshipId = relationship;
					ReadMonikers(serializationContext, shape, reader, delegate(Moniker m)
					{
						new PresentationViewsSubject(shape.Partition, new RoleAssignment[] { new RoleAssignment(PresentationViewsSubject.SubjectDomainRoleId, m), new RoleAssignment(PresentationViewsSubject.PresentationDomainRoleId, shape) }, null);
					});
					return true;
				case "nestedChildShapes":
					ReadNestedShapes(serializationContext, shape, reader);
					return true;
				default:
					return false;
			}
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeElement shape = (ShapeElement)element;
			ModelElement subject = shape.ModelElement;
			if (subject != null && !WriteMoniker(serializationContext, "subject", subject, shape, writer) && subject is ElementLink)
			{
				// A link with no moniker (nor a kept id): its relationship; the diagram finds it again between the connector's ends.
				writer.WriteStartElement("subject");
				writer.WriteAttributeString("domainRelationship", subject.GetDomainClass().Id.ToString("D", CultureInfo.InvariantCulture));
				writer.WriteEndElement();
			}
			WriteLinkElements(serializationContext, shape, writer);
			if (shape.NestedChildShapes.Count > 0)
			{
				writer.WriteStartElement("nestedChildShapes");
				foreach (ShapeElement child in shape.NestedChildShapes)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					if (serializer != null && !string.IsNullOrEmpty(serializer.XmlTagName)) serializer.Write(serializationContext, child, writer, null);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>Writes the connector ends (links only).</summary>
		internal virtual void WriteLinkElements(SerializationContext serializationContext, ShapeElement shape, XmlWriter writer) { }

		/// <summary>Writes the moniker of an element in a wrapper element, with the element's own serializer; false when it has none.</summary>
		internal static bool WriteMoniker(SerializationContext serializationContext, string wrapperName, ModelElement target, ModelElement source, XmlWriter writer)
		{
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
			if (serializer == null || string.IsNullOrEmpty(serializer.MonikerTagName)) return false;
			writer.WriteStartElement(wrapperName);
			serializer.WriteMoniker(serializationContext, target, writer, source, RelationshipSerializer);
			writer.WriteEndElement();
			return true;
		}

		/// <summary>Reads the monikers inside a wrapper element, each with the serializer whose moniker tag it is.</summary>
		internal static void ReadMonikers(SerializationContext serializationContext, ShapeElement shape, XmlReader reader, Action<Moniker> use)
		{
			if (!reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					DomainClassXmlSerializer serializer = FindSerializer(serializationContext, shape.Store, reader.LocalName, true);
					Moniker moniker = serializer != null ? serializer.TryCreateMonikerInstance(serializationContext, reader, shape, PresentationViewsSubject.DomainClassId, shape.Partition) : null;
					if (moniker != null) use(moniker);
					else Unexpected(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			SerializationUtilities.Skip(reader);
		}

		private static void ReadNestedShapes(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			if (!reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					DomainClassXmlSerializer serializer = FindSerializer(serializationContext, shape.Store, reader.LocalName, false);
					ShapeElement child = serializer != null ? serializer.TryCreateInstance(serializationContext, reader, shape.Partition) as ShapeElement : null;
					if (child == null)
					{
						Unexpected(serializationContext, reader);
						SerializationUtilities.Skip(reader);
						continue;
					}
					shape.NestedChildShapes.Add(child);
					DomainClassXmlSerializer own = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id) ?? serializer;
					own.Read(serializationContext, child, reader);
				}
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>The serializer of a class of the store whose element (or moniker) tag is that name.</summary>
		private static DomainClassXmlSerializer FindSerializer(SerializationContext serializationContext, Store store, string tagName, bool moniker)
		{
			string key = (moniker ? "ShapeSerializer.Moniker:" : "ShapeSerializer.Element:") + tagName;
			object found;
			if (serializationContext.ContextInfo.TryGetValue(key, out found)) return (DomainClassXmlSerializer)found;
			DomainClassXmlSerializer result = null;
			foreach (DomainClassInfo info in store.DomainDataDirectory.DomainClasses)
			{
				DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(info.Id);
				if (s != null && (moniker ? s.MonikerTagName : s.XmlTagName) == tagName) { result = s; break; }
			}
			serializationContext.ContextInfo[key] = result;
			return result;
		}

		private static void Unexpected(SerializationContext serializationContext, XmlReader reader)
		{
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
				string.Format(CultureInfo.CurrentCulture, "Unexpected element '{0}'.", reader.LocalName), reader);
		}

		internal static void AddInvalid(SerializationContext serializationContext, XmlReader reader, string name, string value)
		{
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
				string.Format(CultureInfo.CurrentCulture, "Invalid value '{0}' for '{1}'.", value, name), reader);
		}
	}

	/// <summary>Serializer of node shapes: absoluteBounds.</summary>
	public class NodeShapeSerializer : ShapeElementSerializer
	{
		public override string XmlTagName { get { return "nodeShape"; } }

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			NodeShape node = element as NodeShape;
			string value = reader.GetAttribute("absoluteBounds");
			if (node == null || value == null) return;
			try
			{
				node.AbsoluteBounds = RectangleD.Parse(value);
			}
			catch (FormatException)
			{
				AddInvalid(serializationContext, reader, "absoluteBounds", value);
			}
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			NodeShape node = element as NodeShape;
			if (node != null) writer.WriteAttributeString("absoluteBounds", node.AbsoluteBounds.ToString());
		}
	}

	public class CompartmentShapeSerializer : NodeShapeSerializer
	{
		public override string XmlTagName { get { return "compartmentShape"; } }
	}

	public class LinkShapeSerializer : ShapeElementSerializer
	{
		public override string XmlTagName { get { return "linkShape"; } }
	}

	/// <summary>Serializer of connectors: fromShape and toShape monikers.</summary>
	public class BinaryLinkShapeSerializer : LinkShapeSerializer
	{
		public override string XmlTagName { get { return "binaryLinkShape"; } }

		protected override bool ReadElement(SerializationContext serializationContext, ShapeElement shape, XmlReader reader)
		{
			Guid role;
			switch (reader.LocalName)
			{
				case "fromShape": role = LinkConnectsFromNode.LinkDomainRoleId; break;
				case "toShape": role = LinkConnectsToNode.LinkDomainRoleId; break;
				default: return base.ReadElement(serializationContext, shape, reader);
			}
			DomainRoleInfo linkRole = shape.Store.DomainDataDirectory.GetDomainRole(role);
			ReadMonikers(serializationContext, shape, reader, delegate(Moniker m)
			{
				shape.Store.ElementFactory.CreateElementLink(linkRole.DomainRelationship,
					new RoleAssignment(linkRole.Id, shape), new RoleAssignment(linkRole.OppositeDomainRole.Id, m));
			});
			return true;
		}

		internal override void WriteLinkElements(SerializationContext serializationContext, ShapeElement shape, XmlWriter writer)
		{
			BinaryLinkShape link = (BinaryLinkShape)shape;
			if (link.FromShape != null) WriteMoniker(serializationContext, "fromShape", link.FromShape, link, writer);
			if (link.ToShape != null) WriteMoniker(serializationContext, "toShape", link.ToShape, link, writer);
		}
	}

	/// <summary>Serializer of diagrams: name.</summary>
	public class DiagramSerializer : NodeShapeSerializer
	{
		public override string XmlTagName { get { return "diagram"; } }

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Diagram diagram = element as Diagram;
			string value = reader.GetAttribute("name");
			if (diagram != null && value != null) diagram.Name = value;
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Diagram diagram = element as Diagram;
			if (diagram != null && !string.IsNullOrEmpty(diagram.Name)) writer.WriteAttributeString("name", diagram.Name);
		}
	}
}
