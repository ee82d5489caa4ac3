/*
 * Models a reference as a link from an InternalElement to any Element. The link carries two values
 * of its own: a configuration name that defaults to "*" and a scope that defaults to Compilation.
 * Role properties and static helpers read and change the two ends through the store by the role
 * ids declared further down. The two domain properties keep their values in private fields and
 * route every write through a nested singleton handler, which raises ValueChanging and
 * ValueChanged around the change. After a merge, the scope is recalculated by
 * ReferenceScopeHelper. CopyPropertiesTo carries both values onto another link and drops the
 * Runtime bit when that link ends at an ExternalComponentPort. A menu-triggered validation method
 * rejects configuration names that are empty or a single character other than "*".
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// The Reference.
	/// A reference links an internal element to the element it refers to,
	/// together with the configuration name and the scope of the reference.
	/// </summary>
	[System.CLSCompliantAttribute(true)]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7b04e682-539f-40ad-bed5-f2686260e19c")]
	[System.ComponentModel.TypeDescriptionProvider(typeof(global::ZalbeRia.VSDM.DependenciesModel.ReferenceTypeDescriptionProvider))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute()]
	public class Reference : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// Backing field for ConfigurationName. Its initial "*" matches the DefaultValue attribute
		/// on the property, and it is the only single-character name that ValidateConfigurationMode
		/// accepts.
		/// </summary>
		private string configurationNamePropertyStorage = "*";
		
		/// <summary>
		/// Backing field for Scope, initialised by converting the text "Compilation" to a
		/// ReferenceScope through the modeling serialization helper. The property's DefaultValue
		/// attribute names the same member, so the field and the attribute must keep naming the
		/// same one.
		/// </summary>
		private global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope scopePropertyStorage = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetValue<global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope>("Compilation");
		
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public Reference(global::ZalbeRia.VSDM.DependenciesModel.InternalElement source, global::ZalbeRia.VSDM.DependenciesModel.Element target) : 
				base(((source == null) ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
                new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceSourceDomainRoleId, source), 
                new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceTargetDomainRoleId, target)}, null) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Reference(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store == null) ? null : store.DefaultPartition), roleAssignments, null) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Reference(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store == null) ? null : store.DefaultPartition), roleAssignments, propertyAssignments) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Reference(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Reference(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments) {
		}
		#endregion
		
		#region Domain Role Properties
		/// <summary>
		/// Domain Role 'ReferenceSource' instance source.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("50a04d22-06c8-4611-8faa-aeef8aa94c92")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="References", PropertyDisplayNameKey="ZalbeRia.VSDM.DependenciesModel.Reference/ReferenceSource.PropertyDisplayNa" +
			"me", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/ReferenceSource.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/ReferenceSource.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.InternalElement ReferenceSource
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the InternalElement at the source end from the store by
				// ReferenceSourceDomainRoleId and casts it directly.
				return ((global::ZalbeRia.VSDM.DependenciesModel.InternalElement)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceSourceDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Replaces the source player of this same link in place, by role id.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceSourceDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets linked element collection
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.InternalElement> GetReferencedBy(global::ZalbeRia.VSDM.DependenciesModel.Element element)
		{
			// Keyed by the target role id, so the collection lists every InternalElement whose
			// reference points at element. This is the reverse direction of GetReferences.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.InternalElement>(element, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceTargetDomainRoleId);
		}

		/// <summary>
		/// Domain Role 'ReferenceTarget' instance source.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("033df0ee-e4ce-4c83-b1e1-0a5757021ad4")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="ReferencedBy", PropertyDisplayNameKey="ZalbeRia.VSDM.DependenciesModel.Reference/ReferenceTarget.PropertyDisplayNam" +
			"e", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/ReferenceTarget.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/ReferenceTarget.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public virtual global::ZalbeRia.VSDM.DependenciesModel.Element ReferenceTarget
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the target end by ReferenceTargetDomainRoleId. The declared type is the
				// general Element, so code that needs a subtype tests for it, as CopyPropertiesTo
				// does with ExternalComponentPort.
				return ((global::ZalbeRia.VSDM.DependenciesModel.Element)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceTargetDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Re-points this same link at a different Element, by role id.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceTargetDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets linked element collection
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Element> GetReferences(global::ZalbeRia.VSDM.DependenciesModel.InternalElement element)
		{
			// Keyed by the source role id, so it lists the Elements an InternalElement refers to.
			// Both roles are declared ZeroMany, so either end may take part in any number of
			// references.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ZalbeRia.VSDM.DependenciesModel.Element>(element, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceSourceDomainRoleId);
		}
		#endregion
		
		#region Domain Properties
		/// <summary>
		/// Domain Property 'ConfigurationName'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c77c0920-e80f-4e32-a3e4-21b1d1ac3fbe")]
		[System.ComponentModel.Editor(typeof(global::ZalbeRia.VSDM.DependenciesModel.ConfigurationNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DefaultValue("*")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/ConfigurationName.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/ConfigurationName.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public string ConfigurationName
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Reads the field directly; only the setter goes through the handler.
				return this.configurationNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Writes go through the handler rather than the field. This way an unchanged value
				// is skipped, and a changed one is wrapped in ValueChanging and ValueChanged.
				global::ZalbeRia.VSDM.DependenciesModel.Reference.ConfigurationNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Domain Property 'Scope'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("760cae18-f5c7-4a9f-854d-088639d80f23")]
		[System.ComponentModel.DefaultValue(typeof(global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope), "Compilation")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/Scope.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ZalbeRia.VSDM.DependenciesModel.Reference/Scope.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		public global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope Scope
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns the stored scope directly, without going through the handler.
				return this.scopePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				// Same handler route as ConfigurationName. The compound assignment in
				// CopyPropertiesTo goes through this getter and setter pair.
				global::ZalbeRia.VSDM.DependenciesModel.Reference.ScopePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		
		#region Role collection helpers
		/// <summary>
		/// Returns the read-only collection of References links to which <param name="referenceSourceInstance"/> plays the ReferenceSource Role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.VSDM.DependenciesModel.Reference> GetLinksToReferences(global::ZalbeRia.VSDM.DependenciesModel.InternalElement referenceSourceInstance)
		{
			// Returns the Reference links themselves for an InternalElement. This gives access to
			// each link's Scope and ConfigurationName, which the element collection from
			// GetReferences cannot show.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.Reference>(referenceSourceInstance, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceSourceDomainRoleId);
		}
		
		/// <summary>
		/// Returns the read-only collection of References links to which <param name="referenceTargetInstance"/> plays the ReferenceTarget Role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.VSDM.DependenciesModel.Reference> GetLinksToReferencedBy(global::ZalbeRia.VSDM.DependenciesModel.Element referenceTargetInstance)
		{
			// Reverse of GetLinksToReferences: the links in which the given element is the target.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.Reference>(referenceTargetInstance, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceTargetDomainRoleId);
		}
		
		/// <summary>
		/// Returns the collection of ElementLinks of type Reference for which the ReferenceTarget plays the ReferenceTarget Role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ZalbeRia.VSDM.DependenciesModel.Reference> GetLinks(global::ZalbeRia.VSDM.DependenciesModel.InternalElement source, global::ZalbeRia.VSDM.DependenciesModel.Element target)
		{
			// A new local list, wrapped read-only at the end. Callers get a result that later
			// changes to the store's links do not alter.
			global::System.Collections.Generic.List<global::ZalbeRia.VSDM.DependenciesModel.Reference> resultCollection = new System.Collections.Generic.List<global::ZalbeRia.VSDM.DependenciesModel.Reference>();
			// Scans only the references that source holds, so the loop runs once per outgoing
			// reference of source.
			global::System.Collections.Generic.IList<global::ZalbeRia.VSDM.DependenciesModel.Reference> linksWithSourceAsReferenceSource = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.Reference>(source, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceSourceDomainRoleId);
			foreach (global::ZalbeRia.VSDM.DependenciesModel.Reference link in linksWithSourceAsReferenceSource)
			{
				// Equals is called on target, so a null target throws NullReferenceException.
				// Every link from source to target is kept, in the order the store returned them.
				if (target.Equals(link.ReferenceTarget))
				{
					resultCollection.Add(link);
				}
			}
			// No match gives an empty read-only collection rather than null.
			return resultCollection.AsReadOnly();
		}
		
		/// <summary>
		/// Returns the singleton instance of ElementLinks of type Reference for which the ReferenceTarget plays the ReferenceTarget Role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::ZalbeRia.VSDM.DependenciesModel.Reference GetLink(global::ZalbeRia.VSDM.DependenciesModel.InternalElement source, global::ZalbeRia.VSDM.DependenciesModel.Element target)
		{
			// Same scan as GetLinks, but it returns as soon as one link matches.
			global::System.Collections.Generic.IList<global::ZalbeRia.VSDM.DependenciesModel.Reference> linksWithSourceAsReferenceSource = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ZalbeRia.VSDM.DependenciesModel.Reference>(source, global::ZalbeRia.VSDM.DependenciesModel.Reference.ReferenceSourceDomainRoleId);
			foreach (global::ZalbeRia.VSDM.DependenciesModel.Reference link in linksWithSourceAsReferenceSource)
			{
				// Same non-null requirement on target as in GetLinks. When several links match,
				// the first one in store order wins.
				if (target.Equals(link.ReferenceTarget))
				{
					return link;
				}
			}
			// Null when source holds no reference to target.
			return null;
		}
		#endregion
		
		#region Propagating Property Handling
		/// <summary>
		/// Recalculates the scope of the reference after a merge.
		/// </summary>
		/// <param name="elementGroup">Element group</param>
		protected override void MergeConfigure(global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			// The base merge configuration runs first, so CalculateScope sees the link as the base
			// left it.
			base.MergeConfigure(elementGroup);
			// default(bool?) passes null as the second argument, leaving that choice unset; how
			// null is treated is decided inside CalculateScope.
			global::ZalbeRia.VSDM.DependenciesModel.ReferenceScopeHelper.CalculateScope(this, default(bool?));
		}
		
		/// <summary>
		/// Copies this link's values onto link through its property setters. Each assignment
		/// therefore raises change notifications only when the value actually differs.
		/// </summary>
		internal void CopyPropertiesTo(global::ZalbeRia.VSDM.DependenciesModel.Reference link)
		{
			// Scope is copied first because the next step may narrow it according to the target of
			// link.
			link.Scope = this.Scope;
			// The test looks at the target of link, not of this link, so the same values can land
			// differently on different links.
			if (link.ReferenceTarget is ExternalComponentPort)
			{
				// Clears only the Runtime bit and keeps every other bit. For example, a copied
				// Compilation|Runtime becomes Compilation, while a value without Runtime stays
				// equal, and the setter then raises nothing.
				link.Scope &= ~global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope.Runtime;
			}
			// ConfigurationName is copied unchanged, whatever the target type.
			link.ConfigurationName = this.ConfigurationName;
		}
		#endregion
		
		#region Property ConfigurationName handling
		/// <summary>
		/// Handler for ConfigurationName
		/// </summary>
		internal sealed class ConfigurationNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.VSDM.DependenciesModel.Reference, string>
		{

			/// <summary>
			/// Private, so Instance is the only ConfigurationNamePropertyHandler.
			/// </summary>
			private ConfigurationNamePropertyHandler()
			{
			}
			/// <summary>
			/// Ties this handler to the ConfigurationName property id declared on Reference.
			/// </summary>
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::ZalbeRia.VSDM.DependenciesModel.Reference.ConfigurationNameDomainPropertyId;
				}
			}
			/// <summary>
			/// Throws ArgumentNullException for a null element; otherwise it returns the element's
			/// private field as stored.
			/// </summary>
			public sealed override string GetValue(global::ZalbeRia.VSDM.DependenciesModel.Reference element)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.configurationNamePropertyStorage;
			}
			/// <summary>
			/// Called by the ConfigurationName setter, and thus by CopyPropertiesTo.
			/// </summary>
			public sealed override void SetValue(global::ZalbeRia.VSDM.DependenciesModel.Reference element, string newValue)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The current value is read through GetValue, so the same null check and the same
				// field apply.
				string oldValue = this.GetValue(element);
				// String inequality compares contents, so setting "*" again over "*" does nothing
				// and raises no notifications.
				if ((newValue != oldValue))
				{
					// ValueChanging is raised while the field still holds oldValue, and
					// ValueChanged after the field holds newValue.
					this.ValueChanging(element, oldValue, newValue);
					element.configurationNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			
			/// <summary>
			/// Single shared instance that the ConfigurationName setter always calls.
			/// </summary>
			public static readonly global::ZalbeRia.VSDM.DependenciesModel.Reference.ConfigurationNamePropertyHandler Instance = new ConfigurationNamePropertyHandler();
		}
		
		/// <summary>
		/// Domain Relationship Info for Reference
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x7b04e682, 0x539f, 0x40ad, 0xbe, 0xd5, 0xf2, 0x68, 0x62, 0x60, 0xe1, 0x9c);

		/// <summary>
		/// DomainRole ReferenceSource Id.
		/// </summary>
		public static readonly System.Guid ReferenceSourceDomainRoleId = new System.Guid(0x50a04d22, 0x06c8, 0x4611, 0x8f, 0xaa, 0xae, 0xef, 0x8a, 0xa9, 0x4c, 0x92);
		
		/// <summary>
		/// DomainRole ReferenceTarget Id.
		/// </summary>
		public static readonly System.Guid ReferenceTargetDomainRoleId = new System.Guid(0x033df0ee, 0xe4ce, 0x4c83, 0xb1, 0xe1, 0x0a, 0x57, 0x57, 0x02, 0x1a, 0xd4);
		
		/// <summary>
		/// DomainProperty ConfigurationName Id.
		/// </summary>
		public static readonly System.Guid ConfigurationNameDomainPropertyId = new System.Guid(0xc77c0920, 0xe80f, 0x4e32, 0xa3, 0xe4, 0x21, 0xb1, 0xd1, 0xac, 0x3f, 0xbe);
		#endregion
		
		#region Property Scope handling
		/// <summary>
		/// Handler for Scope
		/// </summary>
		internal sealed class ScopePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ZalbeRia.VSDM.DependenciesModel.Reference, global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope>
		{

			/// <summary>
			/// Private, so Instance is the only ScopePropertyHandler.
			/// </summary>
			private ScopePropertyHandler()
			{
			}
			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::ZalbeRia.VSDM.DependenciesModel.Reference.ScopeDomainPropertyId;
				}
			}
			/// <summary>
			/// Throws ArgumentNullException for a null element; otherwise it returns the private
			/// scope field as stored.
			/// </summary>
			public sealed override global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope GetValue(global::ZalbeRia.VSDM.DependenciesModel.Reference element)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.scopePropertyStorage;
			}
			/// <summary>
			/// Called by the Scope setter, and so by the narrowing step in CopyPropertiesTo.
			/// </summary>
			public sealed override void SetValue(global::ZalbeRia.VSDM.DependenciesModel.Reference element, global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope newValue)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::ZalbeRia.VSDM.DependenciesModel.ReferenceScope oldValue = this.GetValue(element);
				// Enum values compare by their underlying value. So, for example, clearing a
				// Runtime bit that was not set leaves the value equal, and the method returns
				// without notifying.
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.scopePropertyStorage = newValue;
					// Raised only after the field already holds newValue.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			
			/// <summary>
			/// Single shared instance that the Scope setter calls.
			/// </summary>
			public static readonly global::ZalbeRia.VSDM.DependenciesModel.Reference.ScopePropertyHandler Instance = new ScopePropertyHandler();
		}
		
		/// <summary>
		/// DomainProperty Scope Id.
		/// </summary>
		public static readonly System.Guid ScopeDomainPropertyId = new System.Guid(0x760cae18, 0xf5c7, 0x4a9f, 0x85, 0x4d, 0x08, 0x86, 0x39, 0xd8, 0x0f, 0x23);
		#endregion
		
		#region Validation
		/// <summary>
		/// Validates the reference for existing configuration name.
		/// </summary>
		/// <param name="context">Validation context</param>
		[global::Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu)]
		private void ValidateConfigurationMode(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// A name passes if it is "*" or at least two characters long. Null, "" and any other
			// single character, such as "D", are reported.
			if (string.IsNullOrEmpty(this.ConfigurationName) || (this.ConfigurationName.Length == 1 && this.ConfigurationName != "*"))
			{
				// Reports the violation with the reference target passed before the reference
				// source.
				DslValidationUtility.ReportViolation(
					context, 
					DslViolationId.E1003MissingConfigurationMode, 
					this.ReferenceTarget, 
					this.ReferenceSource);
			}
		}
		#endregion
		}
		
}
