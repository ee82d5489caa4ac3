namespace ZalbeRia.Candle.SystemModel
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	// Disable the warning when multiple versions of same file are included in the build.
	#pragma warning disable 0436
	
	/// <summary>
	/// DomainRelationship AssemblyReferencesAssemblies
	/// </summary>
	[DomainObjectId("ee57587f-2835-4c81-9488-57a6bfebd116")]
	[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainRelationship]
	public class AssemblyReferencesAssemblies : ElementLink
	{
		#region Constructor, domain properties
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain relationship constructor
		/// </summary>
		public AssemblyReferencesAssemblies(DotNetAssembly source, DotNetAssembly target) : 
				base((source != null) ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId, source), new RoleAssignment(AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId, target) }, null)
		{
		}
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain relationship constructor
		/// </summary>
		public AssemblyReferencesAssemblies(Store store, params RoleAssignment[] roleAssignments) : 
				base((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain relationship constructor
		/// </summary>
		public AssemblyReferencesAssemblies(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain relationship constructor
		/// </summary>
		public AssemblyReferencesAssemblies(Partition partition, params RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain relationship constructor
		/// </summary>
		public AssemblyReferencesAssemblies(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		
		#region Domain role accessors
		
		/// <summary>
		/// Gets and sets the TargetAssembly domain role.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/TargetAssembly.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/TargetAssembly.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/TargetAssembly.PropertyDisplayName", PropertyName = "InternalAssemblyReferences", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("409aaf12-f549-4ab7-8ba4-08c0eb1992eb")]
		public virtual global::ZalbeRia.Candle.SystemModel.DotNetAssembly TargetAssembly
		{
			[DebuggerStepThrough()]
			get
			{
				// The role player is read from the store on every call, not cached, so it always
				// reflects the current link. The DotNetAssembly cast cannot fail because the role
				// is declared with that type.
				return ((global::ZalbeRia.Candle.SystemModel.DotNetAssembly)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// SetRolePlayer retargets this existing link to the new element instead of
				// creating a new one. The store rules apply, so this normally has to run inside a
				// transaction.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the DotNetAssembly[] instances navigating from the specified AssemblyReferencesAssemblies.SourceAssembly instance.
		/// </summary>
		/// <param name="element"> The instance from which navigation is to be performed.</param>
		/// <returns>Collection of target link instances</returns>
		[DebuggerStepThrough()]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly> GetReferencedByAssemblies(global::ZalbeRia.Candle.SystemModel.DotNetAssembly element)
		{
			// This navigates from an element playing the SourceAssembly role, which the DomainRole
			// attribute exposes as ReferencedByAssemblies. The collection is a live view over the
			// store, so adding to it or removing from it creates or deletes links.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly>(element, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId);
		}
		
		/// <summary>
		/// Gets and sets the SourceAssembly domain role.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/SourceAssembly.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/SourceAssembly.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyDisplayNameKey = "ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/SourceAssembly.PropertyDisplayName", PropertyName = "ReferencedByAssemblies", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("6a01436f-eb71-47d0-a0af-482ce6a590a3")]
		public virtual global::ZalbeRia.Candle.SystemModel.DotNetAssembly SourceAssembly
		{
			[DebuggerStepThrough()]
			get
			{
				// This reads the SourceAssembly role. In the (source, target) constructor this
				// role is filled from the target argument, so a maintainer should not assume the
				// names match the constructor parameters.
				return ((global::ZalbeRia.Candle.SystemModel.DotNetAssembly)(DomainRoleInfo.GetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId)));
			}
			[DebuggerStepThrough()]
			set
			{
				// Reassigning this role moves the link to another assembly and keeps its Scope
				// value.
				DomainRoleInfo.SetRolePlayer(this, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets the DotNetAssembly[] instances navigating from the specified AssemblyReferencesAssemblies.TargetAssembly instance.
		/// </summary>
		/// <param name="element"> The instance from which navigation is to be performed.</param>
		/// <returns>Collection of target link instances</returns>
		[DebuggerStepThrough()]
		public static LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly> GetInternalAssemblyReferences(global::ZalbeRia.Candle.SystemModel.DotNetAssembly element)
		{
			// This navigates from the element in the TargetAssembly role, which the DomainRole
			// attribute names InternalAssemblyReferences. It yields the assemblies linked in the
			// SourceAssembly role. Both ends are ZeroMany, so the result may be empty.
			return new LinkedElementCollection<global::ZalbeRia.Candle.SystemModel.DotNetAssembly>(element, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId);
		}
		#endregion
		
		#region Domain property accessors
		
		/// <summary>
		/// Gets and sets the Scope domain property.
		/// </summary>
		[DescriptionResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/Scope.Description", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies/Scope.DisplayName", typeof(global::ZalbeRia.Candle.SystemModel.CandleDomainModel), "ZalbeRia.Candle.SystemModel.GeneratedCode.DomainModelResx")]
		[DomainObjectId("9f58fa5a-2339-43e4-a1a2-87a9b5465841")]
		public global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope Scope
		{
			[DebuggerStepThrough()]
			get
			{
				// Reading from the backing field skips the handler, so reads raise no change
				// events.
				return this.scopePropertyStorage;
			}
			[DebuggerStepThrough()]
			set
			{
				// Writes go through the handler rather than the field, so the store sees
				// ValueChanging and ValueChanged and can record the change for undo and notify
				// listeners.
				global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.ScopePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		
		#region Custom linked element collection accessors
		
		/// <summary>
		/// Gets <see cref="AssemblyReferencesAssemblies">AssemblyReferencesAssemblies</see>[] from the specified element associating to the instances.
		/// </summary>
		/// <param name="targetAssemblyInstance"> The element to navigate from.</param>
		/// <returns>All the target instances as collection of <see cref="AssemblyReferencesAssemblies">AssemblyReferencesAssemblies</see>.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies> GetLinksToInternalAssemblyReferences(global::ZalbeRia.Candle.SystemModel.DotNetAssembly targetAssemblyInstance)
		{
			// These are the link objects themselves, not the linked assemblies, so the caller can
			// read or change Scope on each one. Assemblies with no links give an empty collection.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies>(targetAssemblyInstance, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId);
		}
		
		/// <summary>
		/// Gets <see cref="AssemblyReferencesAssemblies">AssemblyReferencesAssemblies</see>[] from the specified element associating to the instances.
		/// </summary>
		/// <param name="sourceAssemblyInstance"> The element to navigate from.</param>
		/// <returns>All the target instances as collection of <see cref="AssemblyReferencesAssemblies">AssemblyReferencesAssemblies</see>.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies> GetLinksToReferencedByAssemblies(global::ZalbeRia.Candle.SystemModel.DotNetAssembly sourceAssemblyInstance)
		{
			// This is the mirror of GetLinksToInternalAssemblyReferences, keyed on the
			// SourceAssembly role.
			return DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies>(sourceAssemblyInstance, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.SourceAssemblyDomainRoleId);
		}
		#endregion
		#endregion
		
		#region Static helper methods
		
		/// <summary>
		/// Returns all the links between source-target and the instances associating
		/// </summary>
		/// <param name="source">Source of the link.</param>
		/// <param name="target">Target of the link.</param>
		/// <returns><see cref="AssemblyReferencesAssemblies">AssemblyReferencesAssemblies</see>[] between source and target objects.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies> GetLinks(global::ZalbeRia.Candle.SystemModel.DotNetAssembly source, global::ZalbeRia.Candle.SystemModel.DotNetAssembly target)
		{
			global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies> collectionByTarget = new global::System.Collections.Generic.List<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies>();
			// The links are fetched from source through the TargetAssembly role, matching the
			// constructor, which puts its source argument in that role.
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies> list0 = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies>(source, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies element in list0)
			{
				// Each link is compared by the element in its SourceAssembly role. The target
				// argument must not be null whenever source has links, because Equals is called on
				// it.
				if (target.Equals(element.SourceAssembly))
				{
					// Both roles are ZeroMany, and nothing here stops two links from joining the
					// same pair, so more than one match can be returned.
					collectionByTarget.Add(element);
				}
			}
			// The list is wrapped read-only, so callers cannot change it. Removing a link still
			// requires deleting the link itself.
			return collectionByTarget.AsReadOnly();;
		}
		
		/// <summary>
		/// Returns all the links between source-target and the instances associating
		/// </summary>
		/// <param name="source">Source of the link.</param>
		/// <param name="target">Target of the link.</param>
		/// <returns>Returns the link instance between source and target.</returns>
		[DebuggerStepThrough()]
		public static global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies GetLink(global::ZalbeRia.Candle.SystemModel.DotNetAssembly source, global::ZalbeRia.Candle.SystemModel.DotNetAssembly target)
		{
			global::System.Collections.Generic.IList<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies> list = DomainRoleInfo.GetElementLinks<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies>(source, global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.TargetAssemblyDomainRoleId);
			foreach (global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies element in list)
			{
				// This matches the same way as GetLinks, and the same non-null rule applies to
				// target.
				if (target.Equals(element.SourceAssembly))
				{
					// Only the first matching link in store order is returned, and any duplicates
					// are ignored.
					return element;
				}
			}
			// A null result means source has no link to target in this direction. The reverse pair
			// is a different link.
			return null;;
		}
		#endregion
		
		#region Domain Model Reflection
		// Domain Path Reflection Code
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain relationship id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0xee57587f, 0x2835, 0x4c81, 0x94, 0x88, 0x57, 0xa6, 0xbf, 0xeb, 0xd1, 0x16);
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain role TargetAssembly id.
		/// </summary>
		public static readonly System.Guid TargetAssemblyDomainRoleId = new System.Guid(0x409aaf12, 0xf549, 0x4ab7, 0x8b, 0xa4, 0x08, 0xc0, 0xeb, 0x19, 0x92, 0xeb);
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain role SourceAssembly id.
		/// </summary>
		public static readonly System.Guid SourceAssemblyDomainRoleId = new System.Guid(0x6a01436f, 0xeb71, 0x47d0, 0xa0, 0xaf, 0x48, 0x2c, 0xe6, 0xa5, 0x90, 0xa3);
		
		/// <summary>
		/// AssemblyReferencesAssemblies domain property Scope id.
		/// </summary>
		public static readonly System.Guid ScopeDomainPropertyId = new System.Guid(0x9f58fa5a, 0x2339, 0x43e4, 0xa1, 0xa2, 0x87, 0xa9, 0xb5, 0x46, 0x58, 0x41);
		
		/// <summary>
		/// ScopeDomainPropertyHandler
		/// </summary>
		internal sealed class ScopePropertyHandler : DomainPropertyValueHandler<global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies, global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope>
		{
			#region Constructor, domain property
			
			/// <summary>
			/// The constructor is private so that only the single Instance exists. Property
			/// handlers are stateless, so one instance serves every link.
			/// </summary>
			private ScopePropertyHandler()
			{
			}
			public sealed override System.Guid DomainPropertyId
			{
				[DebuggerStepThrough()]
				get
				{
					// This id must equal the DomainObjectId on the Scope property, or the store
					// cannot connect changes to the property.
					return global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.ScopeDomainPropertyId;
				}
			}
			#endregion
			
			#region Methods
			
			/// <summary>
			/// Gets value of Scope domain property from a AssemblyReferencesAssemblies instance.
			/// <param name="element">AssemblyReferencesAssemblies instance.</param>
			/// </summary>
			public sealed override global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope GetValue(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies element)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.scopePropertyStorage;
			}
			
			/// <summary>
			/// Sets value of Scope domain property for a AssemblyReferencesAssemblies instance.
			/// <param name="element">AssemblyReferencesAssemblies instance.</param>
			/// <param name="newValue">New property value.</param>
			/// </summary>
			public sealed override void SetValue(global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies element, global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope newValue)
			{
				if ((element == null))
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The old value is read through GetValue so that the null check and the storage
				// access stay in one place.
				global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope oldValue = this.GetValue(element);
				// When the value does not change, nothing is written and no events fire, so
				// assigning the same Scope twice produces no undo entry.
				if ((newValue != oldValue))
				{
					// ValueChanging has to run before the field is written, so that listeners see
					// the old state and can still reject the change.
					this.ValueChanging(element, oldValue, newValue);
					element.scopePropertyStorage = newValue;
					// This runs only after the field holds newValue, so handlers that read Scope
					// see the new value.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
			
			#region Singleton field
			
			/// <summary>
			/// Static, read-only instance
			/// </summary>
			public static readonly global::ZalbeRia.Candle.SystemModel.AssemblyReferencesAssemblies.ScopePropertyHandler Instance = new ScopePropertyHandler();
			#endregion
		}
		#endregion
		
		#region Domain Relationship specific code
		
		/// <summary>
		/// Stores ReferenceScope which represents domain property Scope value.
		/// <see cref="AssemblyReferencesAssemblies.Scope"/>
		/// </summary>
		private global::ZalbeRia.Candle.SystemModel.Dependencies.ReferenceScope scopePropertyStorage;
		#endregion
	}
	// Restore the warning for multiple versions of same file included in the build.
	#pragma warning restore 0436
}
