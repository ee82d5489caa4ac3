/*
 * Defines the embedding link that ties a DependencyModel to each ExternalElement it owns, built on
 * the Visual Studio modeling store. The constructors hand role assignments to ElementLink, and the
 * two role properties then read or replace the players by looking them up under the static role
 * ids declared at the end of the class. The static helpers answer the same questions from either
 * end without a link in hand: the model owning an element, the elements of a model, and the links
 * between a given pair. Every lookup keys on DependencyModelDomainRoleId or
 * ExternalElementDomainRoleId, whose values match the DomainObjectId attributes on the two role
 * properties and must stay in step with them.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Embedding relationship between a DependencyModel and its ExternalElements.
	/// </summary>
	[System.CLSCompliantAttribute(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("0adf21a5-d57a-42a7-a6f0-4c85fa6330b3")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DisplayName" +
		"", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.Descriptio" +
		"n", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding=true)]
	public class DependencyModelHasExternalElements : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public DependencyModelHasExternalElements(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.ExternalElement target) : 
				base(((source == null) ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
                new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId, source), 
                new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.ExternalElementDomainRoleId, target)}, null) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public DependencyModelHasExternalElements(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store == null) ? null : store.DefaultPartition), roleAssignments, null) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public DependencyModelHasExternalElements(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store == null) ? null : store.DefaultPartition), roleAssignments, propertyAssignments) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public DependencyModelHasExternalElements(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public DependencyModelHasExternalElements(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		#endregion
		
		#region Domain Role Properties
		/// <summary>
		/// Domain Role 'DependencyModel' instance source.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a665c9f9-793f-49b1-940f-62f89deee686")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="ExternalElements", PropertyDisplayNameKey="ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements/Depen" +
			"dencyModel.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements/Depende" +
			"ncyModel.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements/Depende" +
			"ncyModel.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.DependencyModel DependencyModel
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Looks up the element playing the DependencyModel role of this link through the
				// store's role metadata, keyed by DependencyModelDomainRoleId. It uses a direct
				// cast, unlike GetDependencyModel, which uses as.
				return ((global::ZalbeRia.VSDM.DependenciesModel.DependencyModel)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Replaces the DependencyModel player of this same link object in place, by role
				// id, rather than creating a new link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets a linked element
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.VSDM.DependenciesModel.DependencyModel GetDependencyModel(global::ZalbeRia.VSDM.DependenciesModel.ExternalElement element)
		{
			// Starts from the element's side and asks for the player across the ExternalElement
			// role, which is the element's owning model. The as cast yields null when nothing is
			// linked or when the linked element is not a DependencyModel.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.ExternalElementDomainRoleId) as global::ZalbeRia.VSDM.DependenciesModel.DependencyModel;
		}
		
		/// <summary>
		/// Sets a linked element
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetDependencyModel(global::ZalbeRia.VSDM.DependenciesModel.ExternalElement element, global::ZalbeRia.VSDM.DependenciesModel.DependencyModel newDependencyModel)
		{
			// Sets the owner from the element's end and is the counterpart of GetDependencyModel.
			// Both key on ExternalElementDomainRoleId, the role the element itself plays, so the
			// model passed in ends up on the opposite side.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.ExternalElementDomainRoleId, newDependencyModel);
		}

		/// <summary>
		/// Domain Role 'ExternalElement' instance source.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("24d050c1-8d9a-45a0-a6a0-7a597e4ece5a")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="DependencyModel", PropertyDisplayNameKey="ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements/Extern" +
			"alElement.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements/Extern" +
			"alElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements/Extern" +
			"alElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.ExternalElement ExternalElement
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Same lookup as the DependencyModel getter, but keyed by
				// ExternalElementDomainRoleId, so it returns the owned element with a direct cast.
				return ((global::ZalbeRia.VSDM.DependenciesModel.ExternalElement)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.ExternalElementDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Swaps the ExternalElement player of this existing link by role id, keeping the
				// same DependencyModel at the source end.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.ExternalElementDomainRoleId, value);
			}
		}
		#endregion
		
		#region Role collection helpers
		/// <summary>
		/// Gets linked element collection
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.ExternalElement> GetExternalElements(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel element)
		{
			// Keyed by the role the model itself plays, so the collection holds the
			// ExternalElements at the other end of its links. A new collection wrapper is
			// constructed on every call.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.ExternalElement>(element, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId);
		}
		
		/// <summary>
		/// Returns the read-only collection of DependencyModelHasExternalElements links to which <param name="dependencyModelInstance"/> plays the DependencyModel Role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements> GetLinksToExternalElements(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel dependencyModelInstance)
		{
			// Returns the link objects rather than the ExternalElements they point to, for callers
			// that must act on a link itself.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements>(dependencyModelInstance, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId);
		}

		/// <summary>
		/// Returns the singleton instance of DependencyModelHasExternalElements that links to <param name="externalElementInstance"/> as the ExternalElement.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements GetLinkToDependencyModel(global::ZalbeRia.VSDM.DependenciesModel.ExternalElement externalElementInstance)
		{
			// Collects the links in which the element plays the ExternalElement role. That role is
			// declared with multiplicity One, so at most one owning model is expected.
			global::System.Collections.Generic.IList<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements>(externalElementInstance, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.ExternalElementDomainRoleId);
			// An element with no owner gives an empty list and therefore null. Otherwise the first
			// link is returned, and any further entries are ignored.
			return links.Count == 0 ? null : links[0];
		}
		
		/// <summary>
		/// Returns the collection of ElementLinks of type DependencyModelHasExternalElements for which the ExternalElement plays the ExternalElement Role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements> GetLinks(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.ExternalElement target)
		{
			// The matches go into a fresh local list, so the read-only wrapper returned at the end
			// never exposes the list obtained from the store.
			global::System.Collections.Generic.List<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements> resultCollection = new System.Collections.Generic.List<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements>();
			// Only links in which source plays the DependencyModel role are scanned, so the loop
			// runs once per ExternalElement owned by source.
			global::System.Collections.Generic.IList<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements> linksWithSourceAsDependencyModel = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements>(source, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId);
			foreach (global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements link in linksWithSourceAsDependencyModel)
			{
				// Equals is called on target, so a null target throws NullReferenceException on
				// the first link. Every link whose ExternalElement equals target is kept, in the
				// order the store returned them.
				if (target.Equals(link.ExternalElement))
				{
					resultCollection.Add(link);
				}
			}
			// When source has no link to target, this returns an empty read-only collection, not
			// null.
			return resultCollection.AsReadOnly();
		}
		
		/// <summary>
		/// Returns the singleton instance of ElementLinks of type DependencyModelHasExternalElements for which the ExternalElement plays the ExternalElement Role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements GetLink(global::ZalbeRia.VSDM.DependenciesModel.DependencyModel source, global::ZalbeRia.VSDM.DependenciesModel.ExternalElement target)
		{
			// Same scan as GetLinks, but it stops at the first match instead of collecting all of
			// them.
			global::System.Collections.Generic.IList<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements> linksWithSourceAsDependencyModel = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements>(source, global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements.DependencyModelDomainRoleId);
			foreach (global::ZalbeRia.VSDM.DependenciesModel.DependencyModelHasExternalElements link in linksWithSourceAsDependencyModel)
			{
				// Same non-null requirement on target as in GetLinks, because Equals is called on
				// it.
				if (target.Equals(link.ExternalElement))
				{
					return link;
				}
			}
			// Null means source has no link to target, so callers must check the result before
			// using it.
			return null;
		}
		#endregion
		
		#region Domain Relationship Info
		/// <summary>
		/// Domain Relationship Info for DependencyModelHasExternalElements
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x0adf21a5, 0xd57a, 0x42a7, 0xa6, 0xf0, 0x4c, 0x85, 0xfa, 0x63, 0x30, 0xb3);

		/// <summary>
		/// DomainRole DependencyModel Id.
		/// </summary>
		public static readonly System.Guid DependencyModelDomainRoleId = new System.Guid(0xa665c9f9, 0x793f, 0x49b1, 0x94, 0x0f, 0x62, 0xf8, 0x9d, 0xee, 0xe6, 0x86);

		/// <summary>
		/// DomainRole ExternalElement Id.
		/// </summary>
		public static readonly System.Guid ExternalElementDomainRoleId = new System.Guid(0x24d050c1, 0x8d9a, 0x45a0, 0xa6, 0xa0, 0x7a, 0x59, 0x7e, 0x4e, 0xce, 0x5a);
		#endregion
		}
		
}
