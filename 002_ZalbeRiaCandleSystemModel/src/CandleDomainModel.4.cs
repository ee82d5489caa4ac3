namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	#region ScenarioHasUIView
	/// <summary>
	/// The ScenarioHasUIView relationship.
	/// <para><b>Between:</b></para>
	/// <list type="bullet">
	/// <item><term>Scenario</term><description>Embedding side</description></item>
	/// <item><term>View</term><description>Embedded side (cannot be <see langword="null"/>)</description></item>
	/// </list>
	/// Navigating from View instances, the corresponding Scenario instance can be retrieved using the GetScenario method.
	/// <para>Propagates copy from Scenario to View.</para>
	/// <para>Propagates delete from Scenario to View.</para>
	/// </summary>
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.ScenarioHasUIView.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.ScenarioHasUIView.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("9f2f9051-7eb9-4641-9b8a-1d21e7211d0a")]
	[DomainRelationship(IsEmbedding=true)]
	[CLSCompliant(true)]
	public class ScenarioHasUIView : ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// ScenarioHasUIView domain relationship id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x9f2f9051, 0x7eb9, 0x4641, 0x9b, 0x8a, 0x1d, 0x21, 0xe7, 0x21, 0x1d, 0x0a);
		/// <summary>
		/// Scenario domain role id.
		/// </summary>
		public static readonly Guid ScenarioDomainRoleId = new Guid(0x2636fc47, 0x6960, 0x4c58, 0xba, 0x59, 0xba, 0x1d, 0x69, 0x13, 0x63, 0xbe);
		/// <summary>
		/// View domain role id.
		/// </summary>
		public static readonly Guid ViewDomainRoleId = new Guid(0x99684c50, 0xb093, 0x4b04, 0x9c, 0x53, 0xbd, 0x3b, 0x10, 0x07, 0xaf, 0x66);

		/// <summary>
		/// Supports initializing a new instance of the <see cref="ScenarioHasUIView"/> class.
		/// </summary>
		/// <param name="source">First role player.</param>
		/// <param name="target">Second role player.</param>			
		/// <remarks>Role player cannot be <see langword="null"/>.</remarks>
		public ScenarioHasUIView(global::ZalbeRia.Candle.SystemModel.Scenario source, global::ZalbeRia.Candle.SystemModel.UIView target) : 
				base(source != null ? source.Partition : null, new RoleAssignment[]{new RoleAssignment(ScenarioDomainRoleId, source), new RoleAssignment(ViewDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="ScenarioHasUIView"/> class when cloning.
		/// </summary>
		/// <param name="store">Store where the instance is to be created</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public ScenarioHasUIView(global::Microsoft.VisualStudio.Modeling.Store store, params RoleAssignment[] roleAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="ScenarioHasUIView"/> class when cloning.
		/// </summary>
		/// <param name="store">Store where the instance is to be created</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance is created.</param>
		public ScenarioHasUIView(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="ScenarioHasUIView"/> class when deserializing.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <remarks>Instances are automatically created by the framework as needed when an existing model is loaded.</remarks>
		public ScenarioHasUIView(global::Microsoft.VisualStudio.Modeling.Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="ScenarioHasUIView"/> class when deserializing.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance is created.</param>
		/// <remarks>Instances are automatically created by the framework as needed when an existing model is loaded.</remarks>
		public ScenarioHasUIView(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Scenario domain role property getter and setter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.ScenarioHasUIView/Scenario.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.ScenarioHasUIView/Scenario.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("2636fc47-6960-4c58-ba59-ba1d691363be")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Views", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ScenarioHasUIView/Scenario.PropertyDisplayName", Multiplicity=Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.Scenario Scenario
		{
			[DebuggerStepThrough]
			get
			{
				// The role id here must match the DomainObjectId on this property; the cast
				// assumes the store only ever puts a Scenario in this role.
				return ((global::ZalbeRia.Candle.SystemModel.Scenario)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a different scenario moves this existing link, and with it the
				// embedded view, to the new owner.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the linked <see cref="global::ZalbeRia.Candle.SystemModel.Scenario"/> instance that this instance is related to.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.Scenario GetScenario(global::ZalbeRia.Candle.SystemModel.UIView element)
		{
			// The lookup starts from the view's own role id, because the view is the side with
			// exactly one scenario (Multiplicity.One); the "as" cast yields null when the view has
			// no owning scenario yet.
			return DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId) as global::ZalbeRia.Candle.SystemModel.Scenario;
		}

		/// <summary>
		/// Sets the linked <see cref="global::ZalbeRia.Candle.SystemModel.Scenario"/> of <see cref="global::ZalbeRia.Candle.SystemModel.UIView"/> instance that this instance is related to.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetScenario(global::ZalbeRia.Candle.SystemModel.UIView element, global::ZalbeRia.Candle.SystemModel.Scenario newScenario)
		{
			// This sets the single scenario from the view side through the view role id, so the
			// view ends up under newScenario rather than gaining a second owner next to its
			// current one.
			DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId, newScenario);
		}

		/// <summary>
		/// View domain role property getter and setter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.ScenarioHasUIView/View.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.ScenarioHasUIView/View.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("99684c50-b093-4b04-9c53-bd3b1007af66")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="Scenario", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ScenarioHasUIView/View.PropertyDisplayName", Multiplicity=Multiplicity.One, PropagatesDelete=true, PropagatesCopy=true)]
		[Browsable(false)]
		public virtual global::ZalbeRia.Candle.SystemModel.UIView View
		{
			[DebuggerStepThrough]
			get
			{
				// The view role carries PropagatesDelete and PropagatesCopy, so the view returned
				// here is deleted or copied together with its scenario.
				return ((global::ZalbeRia.Candle.SystemModel.UIView)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Replacing the view re-targets this link; the previous view is then no longer
				// embedded through it.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of linked <see cref="global::ZalbeRia.Candle.SystemModel.UIView"/> instances related to this instance through <see cref="global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView"/> instances. 
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView> GetViews(global::ZalbeRia.Candle.SystemModel.Scenario element)
		{
			// The collection is live and bound to the scenario role, so adding a view to it
			// creates a link, and therefore embeds the view, and removing one deletes that link.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.UIView>(element, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId);
		}

		/// <summary>
		/// Gets read-only collection of <see cref="global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView"/> links.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView> GetLinksToViews(global::ZalbeRia.Candle.SystemModel.Scenario scenarioInstance)
		{
			// This returns the link objects themselves rather than the views, for callers that
			// need the link, for example to delete it without deleting the view.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView>(scenarioInstance, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId);
		}

		/// <summary>
		/// Gets the <see cref="global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView"/> link.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView GetLinkToScenario(global::ZalbeRia.Candle.SystemModel.UIView viewInstance)
		{
			// The view role is declared Multiplicity.One, so at most one link is expected here;
			// the list is still checked because a view can exist before it has been placed in a
			// scenario.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView>(viewInstance, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ViewDomainRoleId);
			// An unowned view has no link, and null is returned in that case instead of indexing
			// an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			// Only the first link is returned; with the declared multiplicity there is never more
			// than one to choose from.
			return links[0];
		}

		/// <summary>
		/// Gets read-only collection of <see cref="global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView"/> links.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView> GetLinks(global::ZalbeRia.Candle.SystemModel.Scenario source, global::ZalbeRia.Candle.SystemModel.UIView target)
		{	System.Collections.Generic.List<ScenarioHasUIView> links = new System.Collections.Generic.List<ScenarioHasUIView>();
			// The search starts from the scenario side and filters by view, so its cost grows with
			// the number of views in the scenario, not with the size of the model.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView> fromLinks = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView>(source, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId);
			foreach (ScenarioHasUIView link in fromLinks)
			{
				// The comparison is made on target, so target must be non-null; source is passed
				// straight to GetElementLinks.
				if (target.Equals(link.View))
				{
					links.Add(link);
				}
			}
			// The result is a read-only copy built at call time; links added or removed later do
			// not show up in it, and it is empty when nothing matches.
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets <see cref="global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView"/> link.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView GetLink(global::ZalbeRia.Candle.SystemModel.Scenario source, global::ZalbeRia.Candle.SystemModel.UIView target)
		{
			// Like GetLinks, this walks the scenario's outgoing links, but it stops at the first
			// match instead of collecting all of them.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView>(source, global::ZalbeRia.Candle.SystemModel.ScenarioHasUIView.ScenarioDomainRoleId);
			foreach (ScenarioHasUIView link in links)
			{
				if (target.Equals(link.View))
				{
					return link;
				}
			}
			// Null means that source does not own target through this relationship.
			return null;
		}
		#endregion
	}
	#endregion

	#region AppWorkflowLayerHasScenarios
	/// <summary>
	/// The AppWorkflowLayerHasScenarios relationship.
	/// <para><b>Between:</b></para>
	/// <list type="bullet">
	/// <item><term>UIWorkflowLayer</term><description>Embedding side</description></item>
	/// <item><term>Scenario</term><description>Embedded side (cannot be <see langword="null"/>)</description></item>
	/// </list>
	/// Navigating from Scenario instances, the corresponding UIWorkflowLayer instance can be retrieved using the GetLayer method.
	/// <para>Propagates copy from UIWorkflowLayer to Scenario.</para>
	/// <para>Propagates copy from UIWorkflowLayer to Scenario.</para>
	/// <para>Propagates delete from UIWorkflowLayer to Scenario.</para>
	/// <para>Propagates delete from UIWorkflowLayer to Scenario.</para>
	/// </summary>
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DomainObjectId("6fc6bb31-9db7-485e-bfae-ebe90cdfd3ff")]
	[DomainRelationship(IsEmbedding=true)]
	[CLSCompliant(true)]
	public class AppWorkflowLayerHasScenarios : ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// AppWorkflowLayerHasScenarios domain relationship id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x6fc6bb31, 0x9db7, 0x485e, 0xbf, 0xae, 0xeb, 0xe9, 0x0c, 0xdf, 0xd3, 0xff);
		/// <summary>
		/// Layer domain role id.
		/// </summary>
		public static readonly Guid LayerDomainRoleId = new Guid(0x811fc3f8, 0xd1d4, 0x4866, 0xbd, 0x99, 0xff, 0xd2, 0x90, 0x6e, 0xed, 0x05);
		/// <summary>
		/// Scenario domain role id.
		/// </summary>
		public static readonly Guid ScenarioDomainRoleId = new Guid(0x28d40e4d, 0xce39, 0x4b4f, 0xbf, 0x3c, 0xe1, 0xc5, 0xd5, 0xba, 0x3f, 0x1a);

		/// <summary>
		/// Supports initializing a new instance of the <see cref="AppWorkflowLayerHasScenarios"/> class.
		/// </summary>
		/// <param name="source">First role player.</param>
		/// <param name="target">Second role player.</param>			
		/// <remarks>Role player cannot be <see langword="null"/>.</remarks>
		public AppWorkflowLayerHasScenarios(global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer source, global::ZalbeRia.Candle.SystemModel.Scenario target) : 
				base(source != null ? source.Partition : null, new RoleAssignment[]{new RoleAssignment(LayerDomainRoleId, source), new RoleAssignment(ScenarioDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="AppWorkflowLayerHasScenarios"/> class when cloning.
		/// </summary>
		/// <param name="store">Store where the instance is to be created</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		public AppWorkflowLayerHasScenarios(global::Microsoft.VisualStudio.Modeling.Store store, params RoleAssignment[] roleAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="AppWorkflowLayerHasScenarios"/> class when cloning.
		/// </summary>
		/// <param name="store">Store where the instance is to be created</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance is created.</param>
		public AppWorkflowLayerHasScenarios(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="AppWorkflowLayerHasScenarios"/> class when deserializing.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <remarks>Instances are automatically created by the framework as needed when an existing model is loaded.</remarks>
		public AppWorkflowLayerHasScenarios(global::Microsoft.VisualStudio.Modeling.Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Supports initializing a new instance of the <see cref="AppWorkflowLayerHasScenarios"/> class when deserializing.
		/// </summary>
		/// <param name="partition">Partition where the instance is to be created.</param>			
		/// <param name="roleAssignments">List of relationship role assignments for the new link.</param>
		/// <param name="propertyAssignments">List of domain property id and value pairs to set once the instance is created.</param>
		/// <remarks>Instances are automatically created by the framework as needed when an existing model is loaded.</remarks>
		public AppWorkflowLayerHasScenarios(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Layer domain role property getter and setter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios/Layer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios/Layer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("811fc3f8-d1d4-4866-bd99-ffd2906eed05")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Scenarios", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios/Layer.PropertyDisplayName", Multiplicity=Multiplicity.ZeroMany)]
		public virtual global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer Layer
		{
			[DebuggerStepThrough]
			get
			{
				// The cast relies on the role id matching the Layer DomainObjectId, so only a
				// UIWorkflowLayer plays this role.
				return ((global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning another layer moves this link, and the embedded scenario with its
				// views, under that layer.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the linked <see cref="global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer"/> instance that this instance is related to.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer GetLayer(global::ZalbeRia.Candle.SystemModel.Scenario element)
		{
			// The scenario role is Multiplicity.One, so a scenario has at most one layer; the "as"
			// cast gives null when no layer owns it.
			return DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId) as global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer;
		}

		/// <summary>
		/// Sets the linked <see cref="global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer"/> of <see cref="global::ZalbeRia.Candle.SystemModel.Scenario"/> instance that this instance is related to.
		/// </summary>
		[DebuggerStepThrough]
		public static void SetLayer(global::ZalbeRia.Candle.SystemModel.Scenario element, global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer newLayer)
		{
			// Setting the layer from the scenario side re-parents the scenario, and the views it
			// embeds move with it.
			DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId, newLayer);
		}

		/// <summary>
		/// Scenario domain role property getter and setter.
		/// </summary>
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios/Scenario.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios/Scenario.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("28d40e4d-ce39-4b4f-bf3c-e1c5d5ba3f1a")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="Layer", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios/Scenario.PropertyDisplayName", Multiplicity=Multiplicity.One, PropagatesDelete=true, PropagatesCopy=true)]
		public virtual global::ZalbeRia.Candle.SystemModel.Scenario Scenario
		{
			[DebuggerStepThrough]
			get
			{
				// The scenario role has PropagatesDelete and PropagatesCopy, so deleting or
				// copying the layer does the same to this scenario, and through ScenarioHasUIView
				// to its views.
				return ((global::ZalbeRia.Candle.SystemModel.Scenario)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId)));
			}
			[DebuggerStepThrough]
			set
			{
				// Replacing the scenario re-targets this link; the old scenario is no longer
				// embedded in the layer through it.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of linked <see cref="global::ZalbeRia.Candle.SystemModel.Scenario"/> instances related to this instance through <see cref="global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios"/> instances. 
		/// </summary>
		[DebuggerStepThrough]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Scenario> GetScenarios(global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer element)
		{
			// The live collection is keyed on the layer role; adding to it embeds a scenario in
			// the layer, and removing from it unlinks that scenario.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Scenario>(element, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId);
		}

		/// <summary>
		/// Gets read-only collection of <see cref="global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios"/> links.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios> GetLinksToScenarios(global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer layerInstance)
		{
			// This returns link objects instead of scenarios, so callers can work on a link
			// without touching the scenario it points to.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios>(layerInstance, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId);
		}

		/// <summary>
		/// Gets the <see cref="global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios"/> link.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios GetLinkToLayer(global::ZalbeRia.Candle.SystemModel.Scenario scenarioInstance)
		{
			// At most one link is expected because a scenario has a single owning layer; the list
			// may still be empty for a scenario that has not been placed yet.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios>(scenarioInstance, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.ScenarioDomainRoleId);
			// An unplaced scenario yields null here rather than an index error.
			if (links.Count == 0)
			{
				return null;
			}
			// The first and only expected link is returned.
			return links[0];
		}

		/// <summary>
		/// Gets read-only collection of <see cref="global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios"/> links.
		/// </summary>
		[DebuggerStepThrough]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios> GetLinks(global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer source, global::ZalbeRia.Candle.SystemModel.Scenario target)
		{	System.Collections.Generic.List<AppWorkflowLayerHasScenarios> links = new System.Collections.Generic.List<AppWorkflowLayerHasScenarios>();
			// The search runs over the layer's outgoing links only, filtered by scenario, so its
			// cost follows the number of scenarios in the layer.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios> fromLinks = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios>(source, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId);
			foreach (AppWorkflowLayerHasScenarios link in fromLinks)
			{
				// The match is tested on target, so target has to be non-null.
				if (target.Equals(link.Scenario))
				{
					links.Add(link);
				}
			}
			// The returned list is a snapshot; it is empty when the layer does not own target.
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets <see cref="global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios"/> link.
		/// </summary>
		[DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios GetLink(global::ZalbeRia.Candle.SystemModel.UIWorkflowLayer source, global::ZalbeRia.Candle.SystemModel.Scenario target)
		{
			// This stops at the first matching link, unlike GetLinks, which collects them all.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios> links = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios>(source, global::ZalbeRia.Candle.SystemModel.AppWorkflowLayerHasScenarios.LayerDomainRoleId);
			foreach (AppWorkflowLayerHasScenarios link in links)
			{
				if (target.Equals(link.Scenario))
				{
					return link;
				}
			}
			// Null means that source does not own target through this relationship.
			return null;
		}
		#endregion
	}
	#endregion
}
