#pragma warning disable 1591

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// An External Element is an external package, i.e. any package not pertaining to the current solution.
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("11a456a2-25ba-4fe1-9371-ea970c83b093")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public abstract class ExternalElement : Element
	{
		#region Constructor, domain class Id
		/// <summary>
		/// External Element domain class id.
		/// </summary>
		public static readonly new System.Guid DomainClassId = new System.Guid(0x11a456a2,0x25ba,0x4fe1,0x93,0x71,0xea,0x97,0x0c,0x83,0xb0,0x93);
		
		/// <summary>
		/// Initializes instance of ExternalElement.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		protected ExternalElement(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, propertyAssignments)
		{
		}
		#endregion
	
		#region Relationship properties
		/// <summary>
		/// The owning DependencyModel reached through the DependencyModelHasExternalElements
		/// relationship, read from this element's ExternalElement role.
		/// </summary>
		public virtual DependencyModel DependencyModel
		{
			[System.Diagnostics.DebuggerStepThrough]
			get {
				// The as cast yields null when no link exists or when the linked element is not a
				// DependencyModel.
				return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, DependencyModelHasExternalElements.ExternalElementDomainRoleId) as DependencyModel;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				// Setting a new value relinks this element to another owner; passing null is
				// handed to SetLinkedElement to detach it from its current model.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, DependencyModelHasExternalElements.ExternalElementDomainRoleId, value);
			}
		}
		#endregion
	}
}
