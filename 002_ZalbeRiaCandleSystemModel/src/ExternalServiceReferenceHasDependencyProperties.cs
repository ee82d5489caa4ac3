namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainRelationship ExternalServiceReferenceHasDependencyProperties.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("32eed3f0-d6f4-4ffc-8835-f3fb97720e5b")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	public class ExternalServiceReferenceHasDependencyProperties : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ExternalServiceReferenceHasDependencyProperties Constructor.
		/// </summary>
		/// <param name="source">Source model element for the ElementLink.</param>
		/// <param name="target">Target model element for the ElementLink.</param>
		public ExternalServiceReferenceHasDependencyProperties(global::ZalbeRia.Candle.SystemModel.ExternalServiceReference source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target) : 
				base(source != null ? source.Partition : null,
					new Microsoft.VisualStudio.Modeling.RoleAssignment(ExternalServiceReferenceDomainRoleId, source),
					new Microsoft.VisualStudio.Modeling.RoleAssignment(DependencyPropertyDomainRoleId, target)
					)
		{
		}
		/// <summary>
		/// ExternalServiceReferenceHasDependencyProperties Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public ExternalServiceReferenceHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		/// <summary>
		/// ExternalServiceReferenceHasDependencyProperties Constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship.</param>
		public ExternalServiceReferenceHasDependencyProperties(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// ExternalServiceReferenceHasDependencyProperties Constructor.
		/// </summary>
		/// <param name="partition">partition in which to create the relationship.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		public ExternalServiceReferenceHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// ExternalServiceReferenceHasDependencyProperties Constructor.
		/// </summary>
		/// <param name="partition">partition in which to create the relationship.</param>
		/// <param name="roleAssignments">Role assignments for the relationship.</param>
		/// <param name="propertyAssignments">Property assignments for the relationship.</param>
		public ExternalServiceReferenceHasDependencyProperties(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Role targets
		/// <summary>
		/// Role property for ExternalServiceReferenceHasDependencyProperties.ExternalServiceReference role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute((Microsoft.VisualStudio.Modeling.DomainRoleOrder)0, PropertyName="DependencyProperties", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties/ExternalServiceReference.PropertyDisplayName", Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity)0)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties/ExternalServiceReference.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties/ExternalServiceReference.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("bb8ebd98-9cd8-478a-b025-27beaba997e9")]
		public virtual global::ZalbeRia.Candle.SystemModel.ExternalServiceReference ExternalServiceReference
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The cast assumes the store holds an ExternalServiceReference in this role; a
				// role player of another type would throw InvalidCastException here rather than
				// return null.
				return ((global::ZalbeRia.Candle.SystemModel.ExternalServiceReference)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ExternalServiceReferenceDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Reassigning the role player moves this same link to the new source instead of
				// creating a new link, so the link's identity and any properties on it are kept.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ExternalServiceReferenceDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets the ExternalServiceReference linked by ExternalServiceReferenceHasDependencyProperties to the specified target.
		/// </summary>
		/// <param name="element">The target model element of the relationship.</param>
		/// <returns>The ExternalServiceReference.</returns>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ExternalServiceReference GetExternalServiceReference(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
		{
			// Uses "as" rather than a cast, so a missing link yields null instead of an exception;
			// the DependencyProperty side has multiplicity one, so there is at most one owner to
			// find.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, DependencyPropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.ExternalServiceReference;
		}
		/// <summary>
		/// Sets the ExternalServiceReferenceHasDependencyProperties source of the specified target.
		/// </summary>
		/// <param name="element">The target model element of the relationship.</param>
		/// <param name="newExternalServiceReference">A new model element for that role.</param>
		[System.Diagnostics.DebuggerStepThrough()]
		public static void SetExternalServiceReference(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::ZalbeRia.Candle.SystemModel.ExternalServiceReference newExternalServiceReference)
		{
			// Passing null removes the existing link; passing a new reference replaces it, because
			// the DependencyProperty role allows only one link and the old one is dropped first.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, DependencyPropertyDomainRoleId, newExternalServiceReference);
		}
		/// <summary>
		/// Role property for ExternalServiceReferenceHasDependencyProperties.DependencyProperty role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRoleAttribute((Microsoft.VisualStudio.Modeling.DomainRoleOrder)1, PropertyName="ExternalServiceReference", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties/DependencyProperty.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=(Microsoft.VisualStudio.Modeling.Multiplicity)2)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties/DependencyProperty.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties/DependencyProperty.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("14e85894-41d0-472c-bafb-52c430fcfab0")]
		public virtual global::ZalbeRia.Candle.SystemModel.DependencyProperty DependencyProperty
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Read through the role Id rather than a field, so the value always reflects the
				// current store state, including after undo or redo.
				return ((global::ZalbeRia.Candle.SystemModel.DependencyProperty)(Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, DependencyPropertyDomainRoleId)));
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Setting this moves the link onto another DependencyProperty; the property
				// previously played here loses its owner through this link.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, DependencyPropertyDomainRoleId, value);
			}
		}
		/// <summary>
		/// Gets a LinkedElementCollection&lt;DependencyProperty&gt; wrapper for the opposite role instances referenced by the ExternalServiceReferenceDomainRoleId role.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty> GetDependencyProperties(global::ZalbeRia.Candle.SystemModel.ExternalServiceReference element)
		{
			// A fresh wrapper is built on every call; it reads the store live, so adding to or
			// removing from it creates or deletes links rather than editing a copy.
			return new Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty>(element, ExternalServiceReferenceDomainRoleId);
		}
		/// <summary>
		/// Finds the ExternalServiceReferenceHasDependencyProperties instances targeting the specified ExternalServiceReference instance. Returns an empty list if no instances reference the target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties> GetLinksToDependencyProperties(global::ZalbeRia.Candle.SystemModel.ExternalServiceReference externalServiceReferenceInstance)
		{
			// Result is read-only; to change membership, go through GetDependencyProperties or
			// create and delete links directly.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties>(externalServiceReferenceInstance, ExternalServiceReferenceDomainRoleId);
		}
		/// <summary>
		/// Finds the ExternalServiceReferenceHasDependencyProperties instance targeting the specified element. Returns null if no instances reference the target.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties GetLinkToExternalServiceReference(global::ZalbeRia.Candle.SystemModel.DependencyProperty dependencyPropertyInstance)
		{
			// Looks up from the DependencyProperty side, where the multiplicity allows at most one
			// link.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties>(dependencyPropertyInstance, DependencyPropertyDomainRoleId);
			// An unowned DependencyProperty has no link, so null is returned instead of indexing
			// an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			// Only the first link is returned; the one-owner multiplicity is what makes this the
			// only link.
			return links[0];
		}
		/// <summary>
		/// Find instances of ExternalServiceReferenceHasDependencyProperties where ExternalServiceReferenceDomainRoleId in the source and  DependencyPropertyDomainRoleId in the target.  Returns an empty list if no instances reference the input.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties> GetLinks(global::ZalbeRia.Candle.SystemModel.ExternalServiceReference source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties> links = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties>();
			// Scans every link from the source and filters by target, so cost grows with the
			// number of dependency properties the source owns.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties>(source, ExternalServiceReferenceDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties link in elementLinks)
			{
				// Comparison is called on target, so a null target throws NullReferenceException
				// as soon as the source has any link; a source with no links returns an empty list
				// without checking target.
				if (target.Equals(link.DependencyProperty))
				{
					links.Add(link);
				}
			}
			// Duplicate links between the same pair are all returned, in store order.
			return links.AsReadOnly();
		}
		/// <summary>
		/// Find the instance of ExternalServiceReferenceHasDependencyProperties where ExternalServiceReferenceDomainRoleId in the source and  DependencyPropertyDomainRoleId in the target. Returns null if no instances reference the input.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties GetLink(global::ZalbeRia.Candle.SystemModel.ExternalServiceReference source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties> elementLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties>(source, ExternalServiceReferenceDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ExternalServiceReferenceHasDependencyProperties link in elementLinks)
			{
				// As in GetLinks, a null target throws once a link exists; the first match in
				// store order wins.
				if (target.Equals(link.DependencyProperty))
				{
					return link;
				}
			}
			// Null means the two elements are not linked, not that either argument is invalid.
			return null;
		}
		#endregion

		#region Constants
		#region DomainClass Id

		/// <summary>
		/// Domain Class Id for ExternalServiceReferenceHasDependencyProperties.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x32eed3f0, 0xd6f4, 0x4ffc, 0x88, 0x35, 0xf3, 0xfb, 0x97, 0x72, 0x0e, 0x5b);
		#endregion
		/// <summary>
		/// Role Id for ExternalServiceReferenceHasDependencyProperties's ExternalServiceReference role.
		/// </summary>
		public static readonly System.Guid ExternalServiceReferenceDomainRoleId = new System.Guid(0xbb8ebd98, 0x9cd8, 0x478a, 0xb0, 0x25, 0x27, 0xbe, 0xab, 0xa9, 0x97, 0xe9);
		/// <summary>
		/// Role Id for ExternalServiceReferenceHasDependencyProperties's DependencyProperty role.
		/// </summary>
		public static readonly System.Guid DependencyPropertyDomainRoleId = new System.Guid(0x14e85894, 0x41d0, 0x472c, 0xba, 0xfb, 0x52, 0xc4, 0x30, 0xfc, 0xfa, 0xb0);
		#endregion
	}
}
