namespace ZalbeRia.Candle.SystemModel
{
	#region TypeWithOperations is source of TypeWithOperationsHasOperations

	/// <summary>
	/// TypeWithOperationsHasOperations relationship.
	/// A TypeWithOperationsHasOperations has a TypeWithOperations as its parent.
	/// A TypeWithOperationsHasOperations has a Operation as its target.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("76cb69a5-0d71-4723-9f2c-429aa33eae64")]
	[global::System.CLSCompliant(true)]
	public class TypeWithOperationsHasOperations : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties

		#region Domain class Id

		/// <summary>
		/// TypeWithOperationsHasOperations domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x76cb69a5, 0x0d71, 0x4723, 0x9f, 0x2c, 0x42, 0x9a, 0xa3, 0x3e, 0xae, 0x64);
		#endregion

		#region Constructors

		/// <summary>
		/// TypeWithOperationsHasOperations relationship constructor.
		/// </summary>
		/// <param name="source">TypeWithOperations instance playing the role of parent.</param>
		/// <param name="target">Operation instance playing the role of target.</param>
		public TypeWithOperationsHasOperations(global::ZalbeRia.Candle.SystemModel.TypeWithOperations source, global::ZalbeRia.Candle.SystemModel.Operation target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(TypeWithOperationsHasOperations.ParentDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(TypeWithOperationsHasOperations.OperationDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// TypeWithOperationsHasOperations relationship constructor.
		/// </summary>
		public TypeWithOperationsHasOperations(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// TypeWithOperationsHasOperations relationship constructor.
		/// </summary>
		public TypeWithOperationsHasOperations(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// TypeWithOperationsHasOperations relationship constructor.
		/// </summary>
		public TypeWithOperationsHasOperations(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// TypeWithOperationsHasOperations relationship constructor.
		/// </summary>
		public TypeWithOperationsHasOperations(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#endregion

		#region Parent domain role property

		#region Parent domain role Id

		/// <summary>
		/// Parent domain role Id.
		/// </summary>
		public static readonly new global::System.Guid ParentDomainRoleId = new global::System.Guid(0x206d7a4e, 0x17a9, 0x4c1d, 0x91, 0x65, 0xfb, 0xd5, 0x61, 0x8e, 0x36, 0xfb);
		#endregion

		/// <summary>
		/// Every TypeWithOperations can have any number of Operations, which it embeds.
		///
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Operations", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations/Parent.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations/Parent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations/Parent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("206d7a4e-17a9-4c1d-9165-fbd5618e36fb")]
		public virtual global::ZalbeRia.Candle.SystemModel.TypeWithOperations Parent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element at the Parent end of this link; the cast throws
				// InvalidCastException if that element is not a TypeWithOperations.
				return ((global::ZalbeRia.Candle.SystemModel.TypeWithOperations)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.ParentDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning the Parent of an existing link moves the embedded Operation to
				// another owner without creating a new link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.ParentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Returns TypeWithOperations instance playing the role of parent via a TypeWithOperationsHasOperations relationship.
		///
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.TypeWithOperations GetParent(global::ZalbeRia.Candle.SystemModel.Operation element)
		{
			// Starts from the Operation side, so the role id passed is the Operation role, and the
			// store returns the element at the opposite end of the link. The "as" cast yields null
			// both when no link exists and when the linked element is not a TypeWithOperations.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.OperationDomainRoleId) as global::ZalbeRia.Candle.SystemModel.TypeWithOperations;
		}

		/// <summary>
		/// Set TypeWithOperations instance playing the role of parent via a TypeWithOperationsHasOperations relationship.
		///
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetParent(global::ZalbeRia.Candle.SystemModel.Operation element, global::ZalbeRia.Candle.SystemModel.TypeWithOperations newParent)
		{
			// Passing the Operation role id makes the store replace the element at the opposite
			// end, which moves the Operation under newParent. Because the relationship embeds, the
			// Operation's lifetime follows whichever parent holds it after this call.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.OperationDomainRoleId, newParent);
		}
		#endregion

		#region Operation domain role property

		#region Operation domain role Id

		/// <summary>
		/// Operation domain role Id.
		/// </summary>
		public static readonly new global::System.Guid OperationDomainRoleId = new global::System.Guid(0xde73b35f, 0xf44f, 0x48e9, 0xb5, 0x59, 0xa0, 0xff, 0xcc, 0x94, 0x0d, 0x86);
		#endregion

		/// <summary>
		/// Every Operation must have exactly 1 TypeWithOperations.
		/// A Operation is embedded in a TypeWithOperations via a TypeWithOperationsHasOperations relationship.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Parent", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations/Operation.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesDelete = true, PropagatesCopy = true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations/Operation.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations/Operation.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("de73b35f-f44f-48e9-b559-a0ffcc940d86")]
		public virtual global::ZalbeRia.Candle.SystemModel.Operation Operation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element at the Operation end of this link.
				return ((global::ZalbeRia.Candle.SystemModel.Operation)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.OperationDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning this role swaps which Operation the parent embeds through this same
				// link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.OperationDomainRoleId, value);
			}
		}
		#endregion
		#region Static methods

		#region Get links from Parent

		/// <summary>
		/// Returns IList of Operation instance(s) playing the role of target via a TypeWithOperationsHasOperations relationship.
		/// Zero length collection is returned if the given element doesn't participate in any TypeWithOperationsHasOperations relationships.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Operation> GetOperations(global::ZalbeRia.Candle.SystemModel.TypeWithOperations element)
		{
			// The collection reads live links through the Parent role each time it is used; it is
			// not a snapshot, so adding to or removing from it creates or deletes links in the
			// store.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Operation>(element, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.ParentDomainRoleId);
		}

		/// <summary>
		/// Returns ReadOnlyCollection of TypeWithOperationsHasOperations links where TypeWithOperations is playing the role of parent.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations> GetLinksToOperations(global::ZalbeRia.Candle.SystemModel.TypeWithOperations parentInstance)
		{
			// Returns the links themselves rather than the Operations, for callers that need the
			// link object, for example to delete only the relationship.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations>(parentInstance, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.ParentDomainRoleId);
		}
		#endregion

		#region Get link from Operation

		/// <summary>
		/// Returns TypeWithOperationsHasOperations link to TypeWithOperations via TypeWithOperationsHasOperations relationship.
		/// Will return null if the Operation is not contained in TypeWithOperations via TypeWithOperationsHasOperations relationship.
		/// Mutliple links through the same relationship cannot exist therefore returns a single TypeWithOperationsHasOperations link.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations GetLinkToParent(global::ZalbeRia.Candle.SystemModel.Operation operationInstance)
		{
			// The Operation role has multiplicity One, so the store holds at most one parent link
			// per Operation; taking the first entry is therefore the whole answer, and an empty
			// list means the Operation is not embedded yet.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations>(operationInstance, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.OperationDomainRoleId);
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}

		/// <summary>
		/// Returns IList of TypeWithOperationsHasOperations link(s) between source and target via TypeWithOperationsHasOperations relationship.
		/// Zero length list is returned if no such link exists.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations> GetLinks(global::ZalbeRia.Candle.SystemModel.TypeWithOperations source, global::ZalbeRia.Candle.SystemModel.Operation target)
		{
			// Filtering walks every Operation link of source, so cost grows with the number of
			// operations the type holds. Because an Operation has exactly one parent, the result
			// holds zero or one link in practice.
			System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations> links = new System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations>();
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations>(source, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.ParentDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations elementLink in elementLinks)
			{
				// target is dereferenced here, so a null target throws NullReferenceException once
				// source has at least one link; with no links the loop never runs and an empty
				// list is returned. Comparing from the target side keeps a link whose Operation is
				// null from throwing.
				if (target.Equals(elementLink.Operation))
				{
					links.Add(elementLink);
				}
			}
			return links.AsReadOnly();
		}

		/// <summary>
		/// Returns TypeWithOperationsHasOperations link between source and target via TypeWithOperationsHasOperations relationship.
		/// Will return null if no such link exists.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations GetLink(global::ZalbeRia.Candle.SystemModel.TypeWithOperations source, global::ZalbeRia.Candle.SystemModel.Operation target)
		{
			// Same scan as GetLinks but stops at the first match; a null target throws only when
			// source has links to walk.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations>(source, global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations.ParentDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.TypeWithOperationsHasOperations elementLink in elementLinks)
			{
				// Equals is called on target, so a null target throws as soon as the first link is
				// reached.
				if (target.Equals(elementLink.Operation))
				{
					return elementLink;
				}
			}
			return null;
		}
		#endregion
		#endregion
	}
	#endregion
}
namespace ZalbeRia.Candle.SystemModel
{
	#region CandleModel is source of ModelRootHasComponent

	/// <summary>
	/// ModelRootHasComponent relationship.
	/// A ModelRootHasComponent has a CandleModel as its source.
	/// A ModelRootHasComponent has a Component as its target.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ModelRootHasComponent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ModelRootHasComponent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("f3dbc221-9d31-4e50-a9c6-dc1e7388ad23")]
	[global::System.CLSCompliant(true)]
	public class ModelRootHasComponent : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties

		#region Domain class Id

		/// <summary>
		/// ModelRootHasComponent domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xf3dbc221, 0x9d31, 0x4e50, 0xa9, 0xc6, 0xdc, 0x1e, 0x73, 0x88, 0xad, 0x23);
		#endregion

		#region Constructors

		/// <summary>
		/// ModelRootHasComponent relationship constructor.
		/// </summary>
		/// <param name="source">CandleModel instance playing the role of source.</param>
		/// <param name="target">Component instance playing the role of target.</param>
		public ModelRootHasComponent(global::ZalbeRia.Candle.SystemModel.CandleModel source, global::ZalbeRia.Candle.SystemModel.Component target)
			: base((source != null) ? source.Partition : null, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ModelRootHasComponent.CandleModelDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ModelRootHasComponent.ComponentDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// ModelRootHasComponent relationship constructor.
		/// </summary>
		public ModelRootHasComponent(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// ModelRootHasComponent relationship constructor.
		/// </summary>
		public ModelRootHasComponent(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// ModelRootHasComponent relationship constructor.
		/// </summary>
		public ModelRootHasComponent(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// ModelRootHasComponent relationship constructor.
		/// </summary>
		public ModelRootHasComponent(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#endregion

		#region CandleModel domain role property

		#region CandleModel domain role Id

		/// <summary>
		/// CandleModel domain role Id.
		/// </summary>
		public static readonly new global::System.Guid CandleModelDomainRoleId = new global::System.Guid(0x5d922d58, 0x95f7, 0x41bc, 0x9a, 0xeb, 0x75, 0xa9, 0x6e, 0xc8, 0x89, 0xe0);
		#endregion

		/// <summary>
		/// Every CandleModel can have at most 1 Component, which it aggregates.
		///
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Component", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.ModelRootHasComponent/CandleModel.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ModelRootHasComponent/CandleModel.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ModelRootHasComponent/CandleModel.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("5d922d58-95f7-41bc-9aeb-75a96ec889e0")]
		public virtual global::ZalbeRia.Candle.SystemModel.CandleModel CandleModel
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element at the CandleModel end of this link; the cast throws
				// InvalidCastException if that element is of another type.
				return ((global::ZalbeRia.Candle.SystemModel.CandleModel)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.CandleModelDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning this role moves the Component under a different model through this
				// same link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.CandleModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Returns CandleModel instance playing the role of model via a ModelRootHasComponent relationship.
		///
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.CandleModel GetModel(global::ZalbeRia.Candle.SystemModel.Component element)
		{
			// Starts from the Component and passes the Component role id, so the store returns the
			// model at the opposite end; the "as" cast yields null when there is no link.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.ComponentDomainRoleId) as global::ZalbeRia.Candle.SystemModel.CandleModel;
		}

		/// <summary>
		/// Set CandleModel instance playing the role of model via a ModelRootHasComponent relationship.
		///
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetModel(global::ZalbeRia.Candle.SystemModel.Component element, global::ZalbeRia.Candle.SystemModel.CandleModel newCandleModel)
		{
			// Moves the Component to newCandleModel by setting the opposite end of its link.
			// Because the relationship embeds, the Component is owned by that model afterwards.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.ComponentDomainRoleId, newCandleModel);
		}
		#endregion

		#region Component domain role property

		#region Component domain role Id

		/// <summary>
		/// Component domain role Id.
		/// </summary>
		public static readonly new global::System.Guid ComponentDomainRoleId = new global::System.Guid(0x99972ceb, 0xe13e, 0x43d9, 0xb7, 0x6b, 0x22, 0x85, 0x09, 0xf4, 0x0b, 0x32);
		#endregion

		/// <summary>
		/// Every Component must have exactly 1 CandleModel.
		/// A CandleModel aggregates a Component via a ModelRootHasComponent relationship.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Model", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.ModelRootHasComponent/Component.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesDelete = true, PropagatesCopy = true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.Candle.SystemModel.ModelRootHasComponent/Component.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.Candle.SystemModel.ModelRootHasComponent/Component.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("99972ceb-e13e-43d9-b76b-228509f40b32")]
		public virtual global::ZalbeRia.Candle.SystemModel.Component Component
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element at the Component end of this link.
				return ((global::ZalbeRia.Candle.SystemModel.Component)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.ComponentDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Reassigning this role swaps which Component the model holds through this same
				// link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.ComponentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Returns Component instance playing the role of component via a ModelRootHasComponent relationship.
		///
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Component GetComponent(global::ZalbeRia.Candle.SystemModel.CandleModel element)
		{
			// Starts from the model and passes the CandleModel role id, so the result is the
			// Component at the opposite end, or null when the model has none.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.CandleModelDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Component;
		}

		/// <summary>
		/// Set Component instance playing the role of component via a ModelRootHasComponent relationship.
		///
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetComponent(global::ZalbeRia.Candle.SystemModel.CandleModel element, global::ZalbeRia.Candle.SystemModel.Component newComponent)
		{
			// The CandleModel role allows at most one Component, so setting a new one replaces the
			// existing link instead of adding a second.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.CandleModelDomainRoleId, newComponent);
		}
		#endregion
		#region Static methods

		#region Get link from CandleModel

		/// <summary>
		/// Returns ModelRootHasComponent link to Component via ModelRootHasComponent relationship.
		/// Will return null if the CandleModel does not aggregate a Component via ModelRootHasComponent relationship.
		/// This method may only return zero or one ModelRootHasComponent links.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent GetLinkToComponent(global::ZalbeRia.Candle.SystemModel.CandleModel candleModelInstance)
		{
			// The CandleModel role has multiplicity ZeroOne, so a model holds at most one
			// Component link; the first entry is the whole answer and an empty list means the
			// model has no Component yet.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent>(candleModelInstance, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.CandleModelDomainRoleId);
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}
		#endregion

		#region Get link from Component

		/// <summary>
		/// Returns ModelRootHasComponent link to CandleModel via ModelRootHasComponent relationship.
		/// Will return null if the Component is not aggregated by CandleModel via ModelRootHasComponent relationship.
		/// This method may only return zero or one ModelRootHasComponent links.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent GetLinkToModel(global::ZalbeRia.Candle.SystemModel.Component componentInstance)
		{
			// The Component role has multiplicity One, so at most one link reaches a Component; an
			// empty list means it is not yet attached to a model.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent>(componentInstance, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.ComponentDomainRoleId);
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}

		/// <summary>
		/// Returns IList of ModelRootHasComponent link(s) between source and target via ModelRootHasComponent relationship.
		/// Zero length list is returned if no such link exists.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent> GetLinks(global::ZalbeRia.Candle.SystemModel.CandleModel source, global::ZalbeRia.Candle.SystemModel.Component target)
		{
			// Since a CandleModel holds at most one Component, this list never holds more than one
			// link.
			System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent> links = new System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent>();
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent>(source, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.CandleModelDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent elementLink in elementLinks)
			{
				// Equals is called on target, so a null target throws once source has a link; with
				// no Component link the result is simply empty.
				if (target.Equals(elementLink.Component))
				{
					links.Add(elementLink);
				}
			}
			return links.AsReadOnly();
		}

		/// <summary>
		/// Returns ModelRootHasComponent link between source and target via ModelRootHasComponent relationship.
		/// Will return null if no such link exists.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent GetLink(global::ZalbeRia.Candle.SystemModel.CandleModel source, global::ZalbeRia.Candle.SystemModel.Component target)
		{
			// Same search as GetLinks, returning the first match or null; a null target throws
			// only when source already has a Component link.
			System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent>(source, global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent.CandleModelDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ModelRootHasComponent elementLink in elementLinks)
			{
				// Equals is called on target, so a null target throws here as soon as a link is
				// found.
				if (target.Equals(elementLink.Component))
				{
					return elementLink;
				}
			}
			return null;
		}
		#endregion
		#endregion
	}
	#endregion
}
