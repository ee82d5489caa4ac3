// Stand-in for the DSL modeling SDK (not served by any registry): the links of the diagram layer (shape to element,
// parent shape to nested shapes, connector to its end shapes).
using System;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Links an element (subject) to the presentation elements that show it; deleting the element deletes them.</summary>
	[DomainObjectId("4d32cfa6-4e1b-4759-8fa0-87c56eb79309")]
	[DomainRelationship(AllowsDuplicates = false)]
	public sealed class PresentationViewsSubject : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("4d32cfa6-4e1b-4759-8fa0-87c56eb79309");
		public static readonly Guid SubjectDomainRoleId = new Guid("3a13376d-445b-44e5-82e0-ecd158c30005");
		public static readonly Guid PresentationDomainRoleId = new Guid("280aef19-5b5a-4d44-af92-cd93a3cfa6e0");

		public PresentationViewsSubject(ModelElement subject, PresentationElement presentation)
			: base(presentation.Partition, new RoleAssignment[] { new RoleAssignment(SubjectDomainRoleId, subject), new RoleAssignment(PresentationDomainRoleId, presentation) }, null) { }

		public PresentationViewsSubject(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) { }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "Presentation", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("3a13376d-445b-44e5-82e0-ecd158c30005")]
		public ModelElement Subject
		{
			get { return DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, SubjectDomainRoleId, value); }
		}

		[DomainRole(DomainRoleOrder.Target, PropertyName = "Subject", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		[DomainObjectId("280aef19-5b5a-4d44-af92-cd93a3cfa6e0")]
		public PresentationElement Presentation
		{
			get { return (PresentationElement)DomainRoleInfo.GetRolePlayer(this, PresentationDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, PresentationDomainRoleId, value); }
		}

		public static LinkedElementCollection<PresentationElement> GetPresentation(ModelElement element)
		{
			return new LinkedElementCollection<PresentationElement>(element, SubjectDomainRoleId);
		}

		public static ModelElement GetSubject(PresentationElement element)
		{
			return DomainRoleInfo.GetLinkedElement(element, PresentationDomainRoleId);
		}

		public static ReadOnlyCollection<PresentationViewsSubject> GetLinksToPresentation(ModelElement subject)
		{
			return DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(subject, SubjectDomainRoleId);
		}
	}

	/// <summary>Nests shapes in a parent shape; deleting the parent deletes them.</summary>
	[DomainObjectId("63573547-be98-4b58-b5f9-d0439b866d31")]
	[DomainRelationship(IsEmbedding = true)]
	public sealed class ParentShapeContainsNestedChildShapes : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("63573547-be98-4b58-b5f9-d0439b866d31");
		public static readonly Guid ParentShapeDomainRoleId = new Guid("70564ee2-c8bb-4d30-ac76-bda0d131893b");
		public static readonly Guid NestedChildShapesDomainRoleId = new Guid("9077329e-53e3-4e31-acc8-f1b8a1c7afed");

		public ParentShapeContainsNestedChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) { }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "NestedChildShapes", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("70564ee2-c8bb-4d30-ac76-bda0d131893b")]
		public ShapeElement ParentShape
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, ParentShapeDomainRoleId, value); }
		}

		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		[DomainObjectId("9077329e-53e3-4e31-acc8-f1b8a1c7afed")]
		public ShapeElement NestedChildShapes
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, NestedChildShapesDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, NestedChildShapesDomainRoleId, value); }
		}

		public static ShapeElement GetParentShape(ShapeElement element)
		{
			return DomainRoleInfo.GetLinkedElement(element, NestedChildShapesDomainRoleId) as ShapeElement;
		}
	}

	/// <summary>The shape a connector starts from; deleting the shape deletes the connector.</summary>
	[DomainObjectId("2edde0c7-bc09-4ae5-9718-6a43057669fd")]
	[DomainRelationship]
	public sealed class LinkConnectsFromNode : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("2edde0c7-bc09-4ae5-9718-6a43057669fd");
		public static readonly Guid LinkDomainRoleId = new Guid("530b4715-c372-4b14-9e7e-1c671f6215f8");
		public static readonly Guid NodeDomainRoleId = new Guid("8a7cf588-d6cc-41a9-a043-6e26a67209ca");

		public LinkConnectsFromNode(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) { }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "FromShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		[DomainObjectId("530b4715-c372-4b14-9e7e-1c671f6215f8")]
		public BinaryLinkShape Link
		{
			get { return (BinaryLinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, LinkDomainRoleId, value); }
		}

		[DomainRole(DomainRoleOrder.Target, PropertyName = "FromLinks", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("8a7cf588-d6cc-41a9-a043-6e26a67209ca")]
		public NodeShape Node
		{
			get { return (NodeShape)DomainRoleInfo.GetRolePlayer(this, NodeDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, NodeDomainRoleId, value); }
		}
	}

	/// <summary>The shape a connector goes to; deleting the shape deletes the connector.</summary>
	[DomainObjectId("d3aba5fa-3f19-473e-9c9b-be4610bce3df")]
	[DomainRelationship]
	public sealed class LinkConnectsToNode : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("d3aba5fa-3f19-473e-9c9b-be4610bce3df");
		public static readonly Guid LinkDomainRoleId = new Guid("1aa3ac89-9a59-4120-8d33-8c281f66d12e");
		public static readonly Guid NodeDomainRoleId = new Guid("2c815456-c14e-4b5c-9f77-f3fd60b26edc");

		public LinkConnectsToNode(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments) { }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "ToShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		[DomainObjectId("1aa3ac89-9a59-4120-8d33-8c281f66d12e")]
		public BinaryLinkShape Link
		{
			get { return (BinaryLinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, LinkDomainRoleId, value); }
		}

		[DomainRole(DomainRoleOrder.Target, PropertyName = "ToLinks", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("2c815456-c14e-4b5c-9f77-f3fd60b26edc")]
		public NodeShape Node
		{
			get { return (NodeShape)DomainRoleInfo.GetRolePlayer(this, NodeDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, NodeDomainRoleId, value); }
		}
	}
}
