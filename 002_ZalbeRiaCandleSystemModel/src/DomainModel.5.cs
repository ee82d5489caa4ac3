#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	#region ClassUsesOperationsHasDependencyProperties domain relationship

	/// <summary>
	/// A ClassUsesOperation object operates on the DependencyProperty
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("1068c261-c2b6-4fc5-818c-dfc2c02bb37a")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	public class ClassUsesOperationsHasDependencyProperties : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties and domain roles
	
		/// <summary>
		/// ClassUsesOperationsHasDependencyProperties domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1068c261, 0xc2b6, 0x4fc5, 0x81, 0x8c, 0xdf, 0xc2, 0xc0, 0x2b, 0xb3, 0x7a);
		/// <summary>
		/// ClassUsesOperations domain role Id.
		/// </summary>
		public static readonly global::System.Guid ClassUsesOperationsDomainRoleId = new global::System.Guid(0x939a039a, 0x5b54, 0x4199, 0x8d, 0x61, 0x9d, 0xc5, 0xd1, 0x91, 0x9, 0x2c);
		/// <summary>
		/// DependencyProperty domain role Id.
		/// </summary>
		public static readonly global::System.Guid DependencyPropertyDomainRoleId = new global::System.Guid(0x774e9344, 0x5c9, 0x4cac, 0x90, 0xbf, 0xa3, 0x46, 0x96, 0xd5, 0xe3, 0x13);

		// Methods

		/// <summary> 
		/// ClassUsesOperationsHasDependencyProperties domain relationship constructor.
		/// </summary> 
		/// <param name="source">ClassUsesOperations that plays the source role of the ClassUsesOperationsHasDependencyProperties relationship</param> 
		/// <param name="target">DependencyProperty that plays the target role of the ClassUsesOperationsHasDependencyProperties relationship</param> 
		public ClassUsesOperationsHasDependencyProperties(global::ZalbeRia.Candle.SystemModel.ClassUsesOperations source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target) : 
				base((source == null ? ((global::Microsoft.VisualStudio.Modeling.Partition) (null)) : source.Partition),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId, target))
		{
		}
		
		/// <summary>
		/// ClassUsesOperationsHasDependencyProperties domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public ClassUsesOperationsHasDependencyProperties(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null )
		{
		}

		/// <summary>
		/// ClassUsesOperationsHasDependencyProperties domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set at creation time.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public ClassUsesOperationsHasDependencyProperties(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store == null ? ((global::Microsoft.VisualStudio.Modeling.Partition) (null)) : store.DefaultPartition), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// ClassUsesOperationsHasDependencyProperties domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public ClassUsesOperationsHasDependencyProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null )
		{
		}

		/// <summary>
		/// ClassUsesOperationsHasDependencyProperties domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set at creation time.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public ClassUsesOperationsHasDependencyProperties(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// A ClassUsesOperation object operates on the DependencyProperty
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties/ClassUsesOperations.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties/ClassUsesOperations.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "DependencyProperties", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties/ClassUsesOperations.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("939a039a-5b54-4199-8d61-9dc5d191092c")]
		public virtual global::ZalbeRia.Candle.SystemModel.ClassUsesOperations ClassUsesOperations
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The role player is cast directly, so a player of the wrong type would throw
				// InvalidCastException rather than return null.
				return (global::ZalbeRia.Candle.SystemModel.ClassUsesOperations)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Reassigning the source moves this embedding link to another ClassUsesOperations.
				// The target keeps its single owner.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method to get the ClassUsesOperations for a specified DependencyProperty
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ClassUsesOperations GetClassUsesOperations(global::ZalbeRia.Candle.SystemModel.DependencyProperty element)
		{
			// The lookup starts from the target role, and "as" yields null when the property is
			// not embedded or the linked element has another type.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId) as global::ZalbeRia.Candle.SystemModel.ClassUsesOperations;
		}

		/// <summary>
		/// Static helper method to set the ClassUsesOperations for a specified DependencyProperty
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetClassUsesOperations(global::ZalbeRia.Candle.SystemModel.DependencyProperty element, global::ZalbeRia.Candle.SystemModel.ClassUsesOperations newClassUsesOperations)
		{
			// The lookup starts from the target role because each DependencyProperty has at most
			// one owner. Setting a new owner replaces the existing link.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId, newClassUsesOperations);
		}

		/// <summary>
		/// The DependencyProperty embedded in the ClassUsesOperations
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties/DependencyProperty.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("774e9344-05c9-4cac-90bf-a34696d5e313")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties/DependencyProperty.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "ClassUsesOperations", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties/DependencyProperty.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		public virtual global::ZalbeRia.Candle.SystemModel.DependencyProperty DependencyProperty
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The role player is cast directly, so a player of the wrong type would throw
				// InvalidCastException.
				return (global::ZalbeRia.Candle.SystemModel.DependencyProperty)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// The target role PropagatesDelete and PropagatesCopy, so whichever
				// DependencyProperty is placed here is deleted and copied together with its link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method to get the DependencyProperties for a specified ClassUsesOperations
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty> GetDependencyProperties(global::ZalbeRia.Candle.SystemModel.ClassUsesOperations element)
		{
			// The collection is live and bound to the source role, so adding or removing items
			// creates or deletes embedding links.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DependencyProperty>(element, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId);
		}
		#endregion
		#region Navigation convenience methods
		/// <summary>
		/// Navigates from instance of ClassUsesOperations across the source role to instances of ClassUsesOperationsHasDependencyProperties [relationship was embedded]
		/// </summary>
		/// <param name="classUsesOperationsInstance">Instance of ClassUsesOperations to navigate from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties> GetLinksToDependencyProperties(global::ZalbeRia.Candle.SystemModel.ClassUsesOperations classUsesOperationsInstance)
		{
			// The links are listed from the source role. Each link maps to one embedded
			// DependencyProperty.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties>(classUsesOperationsInstance, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId);
		}

		/// <summary>
		/// Navigates from instance of DependencyProperty across the target role to instances of ClassUsesOperationsHasDependencyProperties [relationship was embedded]
		/// </summary>
		/// <param name="dependencyPropertyInstance">Instance of DependencyProperty to navigate from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties GetLinkToClassUsesOperations(global::ZalbeRia.Candle.SystemModel.DependencyProperty dependencyPropertyInstance)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties>(dependencyPropertyInstance, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.DependencyPropertyDomainRoleId);
			// Multiplicity on the DependencyProperty side is ZeroOne, so at most one embedding
			// link is expected; an empty list means the property is not embedded under any
			// ClassUsesOperations and null is returned.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Get instances of ClassUsesOperationsHasDependencyProperties [relationship was embedded]
		/// </summary>
		/// <param name="source">Instance of the ClassUsesOperations to target different ClassUsesOperationsHasDependencyProperties instances from</param>
		/// <param name="target">Instance of the DependencyProperty to target different ClassUsesOperationsHasDependencyProperties instances from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties> GetLinks(global::ZalbeRia.Candle.SystemModel.ClassUsesOperations source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties> linksList = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties>();
			// Links are taken only from the source side and then filtered by target, so the cost
			// grows with the number of DependencyProperties under the source.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties>(source, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId);
			int count = links.Count;
			for (int i = 0; i < count; ++i)
			{		
				// This calls Equals on target, so a null target throws NullReferenceException
				// instead of returning an empty list. A null source goes straight into
				// GetElementLinks.
				if (target.Equals(links[i].DependencyProperty))
				{
					linksList.Add(links[i]);
				}
			}
			// An empty read-only list, not null, is returned when no link joins the pair.
			return linksList.AsReadOnly();
		}

		/// <summary>
		/// Get instance of ClassUsesOperationsHasDependencyProperties [relationship was embedded]
		/// </summary>
		/// <param name="source">Instance of the ClassUsesOperations to target the ClassUsesOperationsHasDependencyProperties instance from</param>
		/// <param name="target">Instance of the DependencyProperty to target the ClassUsesOperationsHasDependencyProperties instance from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties GetLink(global::ZalbeRia.Candle.SystemModel.ClassUsesOperations source, global::ZalbeRia.Candle.SystemModel.DependencyProperty target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties>(source, global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties.ClassUsesOperationsDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ClassUsesOperationsHasDependencyProperties link in links)
			{
				// A null target throws here too. The first match is returned, and link order
				// follows GetElementLinks.
				if (target.Equals(link.DependencyProperty))
				{
					return link;
				}
			}
			// Null means the two elements are not joined by this relationship.
			return null;
		}

		#endregion
	}
	#endregion // ClassUsesOperationsHasDependencyProperties domain relationship
	#region DataLayerReferencesExternalComponent domain relationship

	/// <summary>
	/// DomainRelationship DataLayerReferencesExternalComponent
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("016ef407-6928-4cc0-9311-eb1a66cdcfb6")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship]
	public class DataLayerReferencesExternalComponent : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties and domain roles
	
		/// <summary>
		/// DataLayerReferencesExternalComponent domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x016ef407, 0x6928, 0x4cc0, 0x93, 0x11, 0xeb, 0x1a, 0x66, 0xcd, 0xcf, 0xb6);
		/// <summary>
		/// DataLayer domain role Id.
		/// </summary>
		public static readonly global::System.Guid DataLayerDomainRoleId = new global::System.Guid(0x096abeda, 0xcc95, 0x47ad, 0x8d, 0x22, 0xf6, 0x5c, 0x7e, 0xf4, 0xdd, 0x4f);
		/// <summary>
		/// ReferencedExternalComponent domain role Id.
		/// </summary>
		public static readonly global::System.Guid ReferencedExternalComponentDomainRoleId = new global::System.Guid(0xe40af07d, 0xb807, 0x4f99, 0x8f, 0xb7, 0xea, 0xcd, 0x86, 0x4f, 0x37, 0x56);
		/// <summary>
		/// Implements ConfigurationMode.
		/// </summary>
		public static readonly global::System.Guid ConfigurationModeDomainPropertyId = new global::System.Guid(0x3ac27700, 0xfbb9, 0x4b8e, 0xb9, 0xc1, 0x93, 0x3, 0x97, 0x72, 0xf4, 0xe6);
		/// <summary>
		/// Implements Scope.
		/// </summary>
		public static readonly global::System.Guid ScopeDomainPropertyId = new global::System.Guid(0xb874771e, 0x6203, 0x476d, 0x98, 0x25, 0x5d, 0xfb, 0xa7, 0xe, 0x3e, 0xde);

		/// <summary>
		/// The default "*" must stay the same as the DefaultValue attribute on ConfigurationMode,
		/// so the property grid sees a new link as unmodified. The field is written directly here,
		/// so this value raises no change events.
		/// </summary>
		private string configurationModePropertyStorage = @"*";
		/// <summary>
		/// The default is parsed from the text "Compilation,Runtime", so the reference starts with
		/// both scopes combined. This text must stay the same as the DefaultValue attribute on
		/// Scope, or the designer will treat the initial value as a change.
		/// </summary>
		private global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope scopePropertyStorage = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetValue<global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope>(@"Compilation,Runtime");
		
		// Methods

		/// <summary> 
		/// DataLayerReferencesExternalComponent domain relationship constructor.
		/// </summary> 
		/// <param name="source">DataLayer that plays the source role of the DataLayerReferencesExternalComponent relationship</param> 
		/// <param name="target">ExternalComponent that plays the target role of the DataLayerReferencesExternalComponent relationship</param> 
		public DataLayerReferencesExternalComponent(global::ZalbeRia.Candle.SystemModel.DataLayer source, global::ZalbeRia.Candle.SystemModel.ExternalComponent target) : 
				base((source == null ? ((global::Microsoft.VisualStudio.Modeling.Partition) (null)) : source.Partition),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DataLayerDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId, target))
		{
		}
		
		/// <summary>
		/// DataLayerReferencesExternalComponent domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public DataLayerReferencesExternalComponent(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null )
		{
		}

		/// <summary>
		/// DataLayerReferencesExternalComponent domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set at creation time.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public DataLayerReferencesExternalComponent(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store == null ? ((global::Microsoft.VisualStudio.Modeling.Partition) (null)) : store.DefaultPartition), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// DataLayerReferencesExternalComponent domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public DataLayerReferencesExternalComponent(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null )
		{
		}

		/// <summary>
		/// DataLayerReferencesExternalComponent domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set at creation time.</param>
		/// <param name="roleAssignments">Any relationship (this one or others) you wish to traverse from the other end of this element's roles
		/// during creation. May be empty or contain only one relationship, but can include multiple relationships.</param> 
		public DataLayerReferencesExternalComponent(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// The data layer that the external component is consumed within
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/DataLayer.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "ReferencedExternalComponents", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/DataLayer.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("096abeda-cc95-47ad-8d22-f65c7ef4dd4f")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/DataLayer.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.DataLayer DataLayer
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The role player is cast directly, so a player of the wrong type would throw
				// InvalidCastException.
				return (global::ZalbeRia.Candle.SystemModel.DataLayer)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DataLayerDomainRoleId));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Reassigning the source moves this reference to another DataLayer. The link is
				// not embedding, so no delete propagation is declared on either role.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DataLayerDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method to get the DataLayer for a specified ExternalComponent
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.DataLayer GetDataLayer(global::ZalbeRia.Candle.SystemModel.ExternalComponent element)
		{
			// The lookup starts from the ExternalComponent side, which allows at most one
			// DataLayer; null means it is unreferenced.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId) as global::ZalbeRia.Candle.SystemModel.DataLayer;
		}

		/// <summary>
		/// Static helper method to set the DataLayer for a specified ExternalComponent
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetDataLayer(global::ZalbeRia.Candle.SystemModel.ExternalComponent element, global::ZalbeRia.Candle.SystemModel.DataLayer newDataLayer)
		{
			// Because the target role is ZeroOne, setting a new DataLayer replaces any existing
			// reference link for this component.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId, newDataLayer);
		}
		
		/// <summary>
		/// The external component being referenced by the data layer
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "DataLayer", PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/ReferencedExternalComponent.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e40af07d-b807-4f99-8fb7-eacd864f3756")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/ReferencedExternalComponent.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/ReferencedExternalComponent.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.ExternalComponent ReferencedExternalComponent
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The role player is cast directly, so a player of the wrong type would throw
				// InvalidCastException.
				return (global::ZalbeRia.Candle.SystemModel.ExternalComponent)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Changing the target points this link at a different ExternalComponent.
				// ConfigurationMode and Scope stay on the link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Static helper method to get the ReferencedExternalComponents for a specified DataLayer
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ExternalComponent> GetReferencedExternalComponents(global::ZalbeRia.Candle.SystemModel.DataLayer element)
		{
			// The collection is live, so adding or removing items creates or deletes reference
			// links. Removing an item leaves the ExternalComponent in place, because this
			// relationship is not embedding.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ExternalComponent>(element, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DataLayerDomainRoleId);
		}

		/// <summary>
		/// DomainProperty ConfigurationMode
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/ConfigurationMode.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(@"*")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("3ac27700-fbb9-4b8e-b9c1-93039772f4e6")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/ConfigurationMode.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public string ConfigurationMode
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads come from the field directly, with no null check on the element, because
				// this is the instance itself.
				return this.configurationModePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Writes go through the singleton handler so that change events and rules run.
				// Assigning the field directly would skip them.
				global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ConfigurationModePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Implements the ConfigurationMode property.
		/// </summary>
		internal sealed class ConfigurationModePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent, string>
		{
			/// <summary>
			/// The constructor is private so the only instance is the static Instance field.
			/// </summary>
			private ConfigurationModePropertyHandler()
			{
			}
			
			/// <summary>
			/// Gets the static DomainPropertyId for this instance.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ConfigurationModeDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Optimized accessor for getting the ConfigurationMode property value from an instance of DataLayerReferencesExternalComponent.
			/// </summary>
			/// <param name="element">Instance of DataLayerReferencesExternalComponent to get property for.</param>
			/// <returns>Value of the property.</returns>
			public sealed override string GetValue(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent element)
			{
				// An explicit null check gives ArgumentNullException rather than a
				// NullReferenceException on the field read.
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				
				return element.configurationModePropertyStorage;
			}
			
			/// <summary>
			/// Optimized accessor for setting the ConfigurationMode property value on an instance of DataLayerReferencesExternalComponent.
			/// Performs a change rule invocation.
			/// </summary>
			/// <param name="element">Instance of DataLayerReferencesExternalComponent to set property for.</param>
			/// <param name="newValue">Value for the property.</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent element, string newValue)
			{
				// A null element is rejected before any event is raised.
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}

				// The old value is read through GetValue so both the comparison and the events use
				// the same accessor.
				string oldValue = this.GetValue(element);
				// The change events fire only when the value actually differs, so assigning the
				// same string twice leaves the store untouched. The comparison is by string value,
				// not by reference.
				if (newValue != oldValue)
				{
					// ValueChanging runs before the field is written and ValueChanged runs after
					// it, so handlers see the old value in storage first and the new one
					// afterwards. Swapping these lines would give both events the wrong stored
					// value.
					ValueChanging(element, oldValue, newValue);
					// The write happens only between the two events and only when the value
					// changed.
					element.configurationModePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			/// <summary>
			/// Gets the singleton handler instance.
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ConfigurationModePropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ConfigurationModePropertyHandler();
		}
		
		/// <summary>
		/// Indicates whether the Data Layer references ExternalComponent node at compile or at runtime - or both.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/Scope.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b874771e-6203-476d-9825-5dfba70e3ede")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent/Scope.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue(typeof(global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope), @"Compilation,Runtime")]
		public global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope Scope
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The field is returned directly; the handler's GetValue does the same read but
				// first checks for null.
				return this.scopePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Writes go through the handler so that the equality check and change events apply
				// to Scope.
				global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ScopePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Implements the Scope property.
		/// </summary>
		internal sealed class ScopePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent, global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope>
		{
			/// <summary>
			/// The constructor is private so the only instance is the static Instance field.
			/// </summary>
			private ScopePropertyHandler()
			{
			}
			
			/// <summary>
			/// Gets the static DomainPropertyId for this instance.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ScopeDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Optimized accessor for getting the Scope property value from an instance of DataLayerReferencesExternalComponent.
			/// </summary>
			/// <param name="element">Instance of DataLayerReferencesExternalComponent to get property for.</param>
			/// <returns>Value of the property.</returns>
			public sealed override global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope GetValue(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent element)
			{
				// An explicit null check gives ArgumentNullException rather than a
				// NullReferenceException on the field read.
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				
				return element.scopePropertyStorage;
			}
			
			/// <summary>
			/// Optimized accessor for setting the Scope property value on an instance of DataLayerReferencesExternalComponent.
			/// Performs a change rule invocation.
			/// </summary>
			/// <param name="element">Instance of DataLayerReferencesExternalComponent to set property for.</param>
			/// <param name="newValue">Value for the property.</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent element, global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope newValue)
			{
				// A null element is rejected before any event is raised.
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}

				// The old value is captured before the write so it can be passed to both change
				// events.
				global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope oldValue = this.GetValue(element);
				// The same rule applies to the enum as to the string: equal values raise no
				// ValueChanging or ValueChanged and record no change.
				if (newValue != oldValue)
				{
					// The order matters here as well: ValueChanging runs before the write,
					// ValueChanged after, so each event sees the right state.
					ValueChanging(element, oldValue, newValue);
					// The write happens only between the two events and only when the value
					// changed.
					element.scopePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			/// <summary>
			/// Gets the singleton handler instance.
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ScopePropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ScopePropertyHandler();
		}
		#endregion
		#region Navigation convenience methods
		/// <summary>
		/// Navigates from instance of DataLayer across the source role to instances of DataLayerReferencesExternalComponent
		/// </summary>
		/// <param name="dataLayerInstance">Instance of DataLayer to navigate from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent> GetLinksToReferencedExternalComponents(global::ZalbeRia.Candle.SystemModel.DataLayer dataLayerInstance)
		{
			// Links are returned rather than components, so each link's ConfigurationMode and
			// Scope can be read.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent>(dataLayerInstance, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DataLayerDomainRoleId);
		}

		/// <summary>
		/// Navigates from instance of ExternalComponent across the target role to instances of DataLayerReferencesExternalComponent
		/// </summary>
		/// <param name="referencedExternalComponentInstance">Instance of ExternalComponent to navigate from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent GetLinkToDataLayer(global::ZalbeRia.Candle.SystemModel.ExternalComponent referencedExternalComponentInstance)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent>(referencedExternalComponentInstance, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.ReferencedExternalComponentDomainRoleId);
			// The ReferencedExternalComponent role is ZeroOne, so only the first link is used;
			// null means no DataLayer references this component.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Get instances of DataLayerReferencesExternalComponent
		/// </summary>
		/// <param name="source">Instance of the DataLayer to target different DataLayerReferencesExternalComponent instances from</param>
		/// <param name="target">Instance of the ExternalComponent to target different DataLayerReferencesExternalComponent instances from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent> GetLinks(global::ZalbeRia.Candle.SystemModel.DataLayer source, global::ZalbeRia.Candle.SystemModel.ExternalComponent target)
		{
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent> linksList = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent>();
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent>(source, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DataLayerDomainRoleId);
			int count = links.Count;
			for (int i = 0; i < count; ++i)
			{		
				// A null target throws NullReferenceException here. Duplicate links between the
				// same pair are all collected.
				if (target.Equals(links[i].ReferencedExternalComponent))
				{
					linksList.Add(links[i]);
				}
			}
			// An empty read-only collection is returned when nothing matches, never null.
			return linksList.AsReadOnly();
		}

		/// <summary>
		/// Get instance of DataLayerReferencesExternalComponent
		/// </summary>
		/// <param name="source">Instance of the DataLayer to target the DataLayerReferencesExternalComponent instance from</param>
		/// <param name="target">Instance of the ExternalComponent to target the DataLayerReferencesExternalComponent instance from</param>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent GetLink(global::ZalbeRia.Candle.SystemModel.DataLayer source, global::ZalbeRia.Candle.SystemModel.ExternalComponent target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent>(source, global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent.DataLayerDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.DataLayerReferencesExternalComponent link in links)
			{
				// The first matching link wins. A null target throws rather than returning null.
				if (target.Equals(link.ReferencedExternalComponent))
				{
					return link;
				}
			}
			// Null is returned when the DataLayer does not reference this component.
			return null;
		}

		#endregion
	}
	#endregion // DataLayerReferencesExternalComponent domain relationship
}
#pragma warning restore 1591
