#pragma warning disable 1591

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// DomainRelationship ExternalComponentHasPublicPorts.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("05972ef5-23d1-4f28-8a09-f064e13b7f83")]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
		"ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.DisplayName",
		typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
		"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
		"ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.Description",
		typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
		"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class ExternalComponentHasPublicPorts : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain relationship id
		
		/// <summary>
		/// Relationship ExternalComponentHasPublicPorts was defined on Domain Model CandleDomainModel.
		/// <param name="source">ExternalComponent playing the role of the source in a ExternalComponentHasPublicPorts link.</param>
		/// <param name="target">ExternalPublicPort playing the role of the target in a ExternalComponentHasPublicPorts link.</param>
		/// </summary>
		public ExternalComponentHasPublicPorts(global::ZalbeRia.Candle.SystemModel.ExternalComponent source, global::ZalbeRia.Candle.SystemModel.ExternalPublicPort target) : 
				base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.ParentDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.PortDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Constructor to clone ExternalComponentHasPublicPorts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="store">Store used to create clone of ExternalComponentHasPublicPorts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ExternalComponentHasPublicPorts.</param>
		public ExternalComponentHasPublicPorts(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor to clone ExternalComponentHasPublicPorts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="store">Store used to create clone of ExternalComponentHasPublicPorts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ExternalComponentHasPublicPorts.</param>
		/// <param name="propertyAssignments">Property Assignments for the clone of ExternalComponentHasPublicPorts.</param>
		public ExternalComponentHasPublicPorts(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor to clone ExternalComponentHasPublicPorts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="partition">Partition used to create clone of ExternalComponentHasPublicPorts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ExternalComponentHasPublicPorts.</param>
		public ExternalComponentHasPublicPorts(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor to clone ExternalComponentHasPublicPorts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="partition">Partition used to create clone of ExternalComponentHasPublicPorts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ExternalComponentHasPublicPorts.</param>
		/// <param name="propertyAssignments">Property Assignments for the clone of ExternalComponentHasPublicPorts.</param>
		public ExternalComponentHasPublicPorts(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#region Domain Roles
		
		/// <summary>
		/// Domain Role Parent, opposite domain role Port
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
			"ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts/Parent.Description",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("cc54120c-4834-47ca-abcf-24c1f7d3b517")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Ports", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts/Parent.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
			"ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts/Parent.DisplayName",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.ExternalComponent Parent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reading a role player needs no transaction, but the cast throws
				// InvalidCastException if a link somehow holds another element type in this role.
				return ((global::ZalbeRia.Candle.SystemModel.ExternalComponent)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.ParentDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Changing a role player re-targets this link in the store and must run inside a
				// transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.ParentDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets Parent instance using Domain Role PortDomainRoleId.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ExternalComponent GetParent(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort element)
		{
			// The "as" cast yields null both when the port has no parent and when the linked
			// element is not an ExternalComponent.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.PortDomainRoleId) as global::ZalbeRia.Candle.SystemModel.ExternalComponent;
		}
		
		/// <summary>
		/// Sets Parent instance using Domain Role PortDomainRoleId.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetParent(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort element, global::ZalbeRia.Candle.SystemModel.ExternalComponent newParent)
		{
			// Setting the parent from the port side works through the port's role, so the existing
			// link of that port is replaced or, with a null parent, removed, without touching the
			// component's other ports.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.PortDomainRoleId, newParent);
		}
		
		/// <summary>
		/// Domain Role Port, opposite domain role Parent
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("4a01426b-6c8a-4847-9014-c98830c1704f")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
			"ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts/Port.DisplayName",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Parent", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts/Port.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
			"ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts/Port.Description",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.ExternalPublicPort Port
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The port is the embedded child; because the role propagates delete, deleting
				// this link deletes the port, and copying the link copies the port.
				return ((global::ZalbeRia.Candle.SystemModel.ExternalPublicPort)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.PortDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moving a port to another link through this setter changes the embedding; with
				// PropagatesDelete on the Port role, deleting the old parent would otherwise have
				// deleted the port with it.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.PortDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets IEnumerable list of Port instances using Domain Role ParentDomainRoleId.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ExternalPublicPort> GetPorts(global::ZalbeRia.Candle.SystemModel.ExternalComponent element)
		{
			// The collection is a live view over the links of this component, so adding or
			// removing items creates or deletes ExternalComponentHasPublicPorts links and must be
			// done inside a store transaction.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ExternalPublicPort>(element, global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts.ParentDomainRoleId);
		}
		#endregion
		#region Naming Property Support

		/// <summary>
		/// Returns a collection of ExternalComponentHasPublicPorts links where Parent plays the role of the source.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts> GetLinksToPorts(global::ZalbeRia.Candle.SystemModel.ExternalComponent parentInstance)
		{
			// The returned collection is read-only; links must be created or deleted through the
			// store, not through this list.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts>(parentInstance, ExternalComponentHasPublicPorts.ParentDomainRoleId);
		}
	
		/// <summary>
		/// Returns the ExternalComponentHasPublicPorts link where Port plays the role of the target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts GetLinkToParent(global::ZalbeRia.Candle.SystemModel.ExternalPublicPort portInstance)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts>(portInstance, ExternalComponentHasPublicPorts.PortDomainRoleId);
			// A port that has not been attached to any external component has no link, and the
			// method returns null instead of throwing.
			if ((links.Count == 0))
			{
				return default(global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts);
			}
			// The Port role has multiplicity ZeroOne, so a port has at most one link to a parent;
			// any extra link would be ignored here and only the first is returned.
			return links[0];
		}
		
		/// <summary>
		/// Returns a collection of ExternalComponentHasPublicPorts links having the specified source and target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts> GetLinks(global::ZalbeRia.Candle.SystemModel.ExternalComponent source, global::ZalbeRia.Candle.SystemModel.ExternalPublicPort target)
		{
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts> links = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts>();
			// Only the links owned by the source are scanned, so the cost grows with the number of
			// ports on that component, not with the size of the store.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts> existingLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts>(source, ExternalComponentHasPublicPorts.ParentDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts link in existingLinks)
			{
				// The comparison is called on target, so a null target throws
				// NullReferenceException once the source has at least one link; with no links the
				// loop never runs and an empty collection comes back.
				if (target.Equals(link.Port)) {
					links.Add(link);
				}
			}
			return links.AsReadOnly();
		}
		
		/// <summary>
		/// Gets ExternalComponentHasPublicPorts link having the specified source and target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts GetLink(global::ZalbeRia.Candle.SystemModel.ExternalComponent source, global::ZalbeRia.Candle.SystemModel.ExternalPublicPort target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts> existingLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts>(source, ExternalComponentHasPublicPorts.ParentDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts link in existingLinks)
			{
				// The first matching link wins; because the Port role is ZeroOne, at most one link
				// can hold a given port anyway.
				if (target.Equals(link.Port)) {
					return link;
				}
			}
			// Returns null when the source has no link to the target, so callers must test the
			// result before using it.
			return default(global::ZalbeRia.Candle.SystemModel.ExternalComponentHasPublicPorts);
		}
		#endregion
		#endregion
		#region Domain specific code
		/// <summary>
		/// RelationshipDomainClassId for Domain Class ExternalComponentHasPublicPorts.  This property should only be used for declarative services that need to dynamically create ExternalComponentHasPublicPorts elements.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("05972ef5-23d1-4f28-8a09-f064e13b7f83");

		#region Domain Relationship Role GUIDs
		/// <summary>
		/// GUID for ExternalComponentHasPublicPortsParentDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid ParentDomainRoleId = new global::System.Guid("cc54120c-4834-47ca-abcf-24c1f7d3b517");

		/// <summary>
		/// GUID for ExternalComponentHasPublicPortsPortDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid PortDomainRoleId = new global::System.Guid("4a01426b-6c8a-4847-9014-c98830c1704f");
		#endregion
		#endregion
	}
	/// <summary>
	/// DomainRelationship ScenarioUsesContracts.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("922d6818-d5e2-4d98-96bb-97557dda7060")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
		"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.DisplayName",
		typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
		"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
		"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.Description",
		typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
		"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	public class ScenarioUsesContracts : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain relationship id
		
		/// <summary>
		/// Relationship ScenarioUsesContracts was defined on Domain Model CandleDomainModel.
		/// <param name="source">Scenario playing the role of the source in a ScenarioUsesContracts link.</param>
		/// <param name="target">ServiceContract playing the role of the target in a ScenarioUsesContracts link.</param>
		/// </summary>
		public ScenarioUsesContracts(global::ZalbeRia.Candle.SystemModel.Scenario source, global::ZalbeRia.Candle.SystemModel.ServiceContract target) : 
				base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ScenarioDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ServiceDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// Constructor to clone ScenarioUsesContracts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="store">Store used to create clone of ScenarioUsesContracts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ScenarioUsesContracts.</param>
		public ScenarioUsesContracts(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor to clone ScenarioUsesContracts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="store">Store used to create clone of ScenarioUsesContracts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ScenarioUsesContracts.</param>
		/// <param name="propertyAssignments">Property Assignments for the clone of ScenarioUsesContracts.</param>
		public ScenarioUsesContracts(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor to clone ScenarioUsesContracts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="partition">Partition used to create clone of ScenarioUsesContracts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ScenarioUsesContracts.</param>
		public ScenarioUsesContracts(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor to clone ScenarioUsesContracts based on Domain Model CandleDomainModel.
		/// </summary>
		/// <param name="partition">Partition used to create clone of ScenarioUsesContracts.</param>
		/// <param name="roleAssignments">Role Assignments for the clone of ScenarioUsesContracts.</param>
		/// <param name="propertyAssignments">Property Assignments for the clone of ScenarioUsesContracts.</param>
		public ScenarioUsesContracts(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#region Domain Properties
	
		/// <summary>
		/// DomainProperty Name
		/// Description for ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.Name
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("99964b02-212d-44f1-97b2-01cd6ca9bb55")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Name.Description",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementNameAttribute]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Name.DisplayName",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads go straight to the field and raise no events, so they need no transaction.
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assignments go through the handler so that the store raises change events and
				// can undo the change; writing namePropertyStorage directly would bypass both.
				global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		#region NamePropertyHandler
		/// <summary>
		/// DomainProperty ScenarioUsesContractsName value handler.
		/// This class handles all get and set calls, and events for the Name property.
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts, string>
		{
			/// <summary>
			/// Private constructor to prevent the compiler from generating a default one.
			/// </summary>
			private NamePropertyHandler()
			{
			}

			/// <summary>
			/// sealed wrapper for DomainPropertyId.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.NameDomainPropertyId;
				}
			}
			

			/// <summary>
			/// Gets value of Name.
			/// </summary>
			/// <param name="element">ZalbeRia.Candle.SystemModel.ScenarioUsesContracts containing the DomainProperty.</param>
			/// <returns>Value of Name on element as System.String.</returns>
			public sealed override string GetValue(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts element)
			{
				if ((element == default(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts)))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}
			
			/// <summary>
			/// Sets value of Name.
			/// </summary>
			/// <param name="element">ZalbeRia.Candle.SystemModel.ScenarioUsesContracts containing the DomainProperty.</param>
			/// <param name="newValue">New value of System.String to be set on element on Name.</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts element, string newValue)
			{
				if ((element == default(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts)))
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The old value is read through GetValue, so a null element is rejected before any
				// event is raised.
				string oldValue = GetValue(element);
				// String comparison is by value, so assigning an equal string raises no change
				// events and records nothing in the transaction's undo history.
				if ((newValue != oldValue))
				{
					// ValueChanging must come before the storage write and ValueChanged after it,
					// so rules and event handlers see the old value first and the new one
					// afterwards; swapping them would report a change that has not happened yet.
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}	
			#region Static Default Instance of NamePropertyHandler

			/// <summary>
			/// Default NamePropertyHandler instance.
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.NamePropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.NamePropertyHandler();
			#endregion
		}
		#endregion
	
		/// <summary>
		/// DomainProperty ConfigurationMode
		/// Description for ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ConfigurationMode
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("25afcc7a-0385-4b0a-9c77-9de48670e1e5")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/ConfigurationMode.DisplayName",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/ConfigurationMode.Description",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("*")]
		public string ConfigurationMode
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Defaults to "*", matching the DefaultValue attribute, so the property grid shows
				// an unmodified link as not changed.
				return this.configurationModePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The handler records the change in the store; the field must not be written
				// directly or undo and change events are lost.
				global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ConfigurationModePropertyHandler.Instance.SetValue(this, value);
			}
		}

		#region ConfigurationModePropertyHandler
		/// <summary>
		/// DomainProperty ScenarioUsesContractsConfigurationMode value handler.
		/// This class handles all get and set calls, and events for the ConfigurationMode property.
		/// </summary>
		internal sealed class ConfigurationModePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts, string>
		{
			/// <summary>
			/// Private constructor to prevent the compiler from generating a default one.
			/// </summary>
			private ConfigurationModePropertyHandler()
			{
			}

			/// <summary>
			/// sealed wrapper for DomainPropertyId.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ConfigurationModeDomainPropertyId;
				}
			}
			

			/// <summary>
			/// Gets value of ConfigurationMode.
			/// </summary>
			/// <param name="element">ZalbeRia.Candle.SystemModel.ScenarioUsesContracts containing the DomainProperty.</param>
			/// <returns>Value of ConfigurationMode on element as System.String.</returns>
			public sealed override string GetValue(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts element)
			{
				if ((element == default(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts)))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.configurationModePropertyStorage;
			}
			
			/// <summary>
			/// Sets value of ConfigurationMode.
			/// </summary>
			/// <param name="element">ZalbeRia.Candle.SystemModel.ScenarioUsesContracts containing the DomainProperty.</param>
			/// <param name="newValue">New value of System.String to be set on element on ConfigurationMode.</param>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts element, string newValue)
			{
				if ((element == default(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts)))
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = GetValue(element);
				// As with Name, setting the same string again is a no-op and fires no events.
				if ((newValue != oldValue))
				{
					// The changing notification precedes the write and the changed notification
					// follows it, keeping undo and rule processing consistent with the stored
					// value.
					ValueChanging(element, oldValue, newValue);
					element.configurationModePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}	
			#region Static Default Instance of ConfigurationModePropertyHandler

			/// <summary>
			/// Default ConfigurationModePropertyHandler instance.
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ConfigurationModePropertyHandler Instance = new global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ConfigurationModePropertyHandler();
			#endregion
		}
		#endregion
		#endregion
		#region Domain Roles
		
		/// <summary>
		/// Domain Role Scenario, opposite domain role Service
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("0c9cd39b-bf57-47b7-8b6e-7949f6ce123f")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Contracts", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Scenario.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Scenario.Description",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Scenario.DisplayName",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.Candle.SystemModel.Scenario Scenario
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Scenario links are references, not embeddings, so deleting this link leaves the
				// scenario and the contract in place.
				return ((global::ZalbeRia.Candle.SystemModel.Scenario)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ScenarioDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-targeting the scenario must happen inside a store transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ScenarioDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets IEnumerable list of Scenario instances using Domain Role ServiceDomainRoleId.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Scenario> GetScenarios(global::ZalbeRia.Candle.SystemModel.ServiceContract element)
		{
			// Both roles are ZeroMany, so a contract may be used by any number of scenarios and
			// the same pair may even be linked more than once.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.Scenario>(element, global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ServiceDomainRoleId);
		}
		
		/// <summary>
		/// Domain Role Service, opposite domain role Scenario
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Service.Description",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(
			"ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Service.DisplayName",
			typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel),
			"ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Scenarios", PropertyDisplayNameKey="ZalbeRia.Candle.SystemModel.ScenarioUsesContracts/Service.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("1c92e2df-ac1b-4749-b215-0b4cdc461518")]
		public virtual global::ZalbeRia.Candle.SystemModel.ServiceContract Service
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns null only while the link is being built or torn down; a settled link
				// always has both role players.
				return ((global::ZalbeRia.Candle.SystemModel.ServiceContract)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ServiceDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Changing the contract end must also run inside a transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ServiceDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets IEnumerable list of Contracts instances using Domain Role ScenarioDomainRoleId.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract> GetContracts(global::ZalbeRia.Candle.SystemModel.Scenario element)
		{
			// The live collection creates or deletes links when changed; links made through it
			// start with an empty Name and a ConfigurationMode of "*".
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.ServiceContract>(element, global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ScenarioDomainRoleId);
		}
		#endregion
		#region Naming Property Support
	
		/// <summary>
		/// Returns a collection of ScenarioUsesContracts links where Scenario plays the role of the source.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts> GetLinksToContracts(global::ZalbeRia.Candle.SystemModel.Scenario scenarioInstance)
		{
			// Every link from this scenario is returned, each with its own Name and
			// ConfigurationMode.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts>(scenarioInstance, ScenarioUsesContracts.ScenarioDomainRoleId);
		}
	
		/// <summary>
		/// Returns a collection of ScenarioUsesContracts links where Service plays the role of the target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts> GetLinksToScenarios(global::ZalbeRia.Candle.SystemModel.ServiceContract serviceInstance)
		{
			// Lets callers walk from a contract back to the scenarios using it, together with each
			// link's properties.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts>(serviceInstance, ScenarioUsesContracts.ServiceDomainRoleId);
		}
		
		/// <summary>
		/// Returns a collection of ScenarioUsesContracts links having the specified source and target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts> GetLinks(global::ZalbeRia.Candle.SystemModel.Scenario source, global::ZalbeRia.Candle.SystemModel.ServiceContract target)
		{
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts> links = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts>();
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts> existingLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts>(source, ScenarioUsesContracts.ScenarioDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts link in existingLinks)
			{
				// A null target throws here when the scenario has any links; since duplicate pairs
				// are allowed, all matches are collected.
				if (target.Equals(link.Service)) {
					links.Add(link);
				}
			}
			return links.AsReadOnly();
		}
		
		/// <summary>
		/// Gets ScenarioUsesContracts link having the specified source and target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts GetLink(global::ZalbeRia.Candle.SystemModel.Scenario source, global::ZalbeRia.Candle.SystemModel.ServiceContract target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts> existingLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts>(source, ScenarioUsesContracts.ScenarioDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts link in existingLinks)
			{
				// Returns only the first of possibly several links between the same scenario and
				// contract, so the Name and ConfigurationMode of the others are not seen here.
				if (target.Equals(link.Service)) {
					return link;
				}
			}
			// Null means the scenario does not use this contract.
			return default(global::ZalbeRia.Candle.SystemModel.ScenarioUsesContracts);
		}
		#endregion
		#endregion
		#region Domain specific code
		/// <summary>
		/// RelationshipDomainClassId for Domain Class ScenarioUsesContracts.  This property should only be used for declarative services that need to dynamically create ScenarioUsesContracts elements.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("922d6818-d5e2-4d98-96bb-97557dda7060");

		#region Domain Relationship Role GUIDs
		/// <summary>
		/// GUID for ScenarioUsesContractsScenarioDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid ScenarioDomainRoleId = new global::System.Guid("0c9cd39b-bf57-47b7-8b6e-7949f6ce123f");

		/// <summary>
		/// GUID for ScenarioUsesContractsServiceDomainRoleId.
		/// </summary>
		public static readonly global::System.Guid ServiceDomainRoleId = new global::System.Guid("1c92e2df-ac1b-4749-b215-0b4cdc461518");
		#endregion

		#region Domain Properties GUIDs

		/// <summary>
		/// GUID for ScenarioUsesContractsNameDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new System.Guid("99964b02-212d-44f1-97b2-01cd6ca9bb55");

		/// <summary>
		/// GUID for ScenarioUsesContractsConfigurationModeDomainPropertyId.
		/// </summary>
		public static readonly global::System.Guid ConfigurationModeDomainPropertyId = new System.Guid("25afcc7a-0385-4b0a-9c77-9de48670e1e5");
		#endregion

		#region Properties
		
		///<summary>
		/// Property storage for DomainProperty Name.
		///	Description for ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.Name
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Property storage for DomainProperty ConfigurationMode.
		///	Description for ZalbeRia.Candle.SystemModel.ScenarioUsesContracts.ConfigurationMode
		/// </summary>
		private string configurationModePropertyStorage = "*";
		#endregion
		#endregion
	}
}
#pragma warning restore 1591
