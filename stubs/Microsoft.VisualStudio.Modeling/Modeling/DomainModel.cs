// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: the DomainModel base class that generated domain models derive from. The store reads the generated
// lists (types, properties, roles) and the attributes on the listed types to build its metadata.
using System;
using System.Collections.Generic;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling
{
	public abstract class DomainModel
	{
		private readonly Store store;
		private readonly Guid id;

		protected DomainModel(Store store, Guid id)
		{
			if (store == null) throw new ArgumentNullException("store");
			this.store = store;
			this.id = id;
		}

		public Store Store { get { return this.store; } }
		public Guid Id { get { return this.id; } }
		public DomainModelInfo DomainModelInfo { get { return this.store.DomainDataDirectory.FindDomainModel(this.id); } }

		protected virtual Type[] GetGeneratedDomainModelTypes() { return Type.EmptyTypes; }
		protected virtual Type[] GetCustomDomainModelTypes() { return Type.EmptyTypes; }
		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties() { return new DomainMemberInfo[0]; }
		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles() { return new DomainRolePlayerInfo[0]; }

		internal Type[] AllDomainModelTypes()
		{
			List<Type> all = new List<Type>(GetGeneratedDomainModelTypes() ?? Type.EmptyTypes);
			all.AddRange(GetCustomDomainModelTypes() ?? Type.EmptyTypes);
			return all.ToArray();
		}
		internal DomainMemberInfo[] AllDomainProperties() { return GetGeneratedDomainProperties() ?? new DomainMemberInfo[0]; }
		internal DomainRolePlayerInfo[] AllDomainRoles() { return GetGeneratedDomainRoles() ?? new DomainRolePlayerInfo[0]; }

		/// <summary>Creates an element of a concrete type of this model (generated models override with their factory).</summary>
		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			return (ModelElement)Activator.CreateInstance(elementType, partition, propertyAssignments ?? new PropertyAssignment[0]);
		}

		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return (ElementLink)Activator.CreateInstance(elementLinkType, partition, roleAssignments, propertyAssignments);
		}

		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return null;
		}

		public virtual ResourceManager ResourceManager { get { return null; } }

		/// <summary>A generated domain property entry: class, name, id, value handler type.</summary>
		public sealed class DomainMemberInfo
		{
			public DomainMemberInfo(Type implementationClass, string propertyName, Guid propertyId, Type propertyHandlerType)
			{
				this.ImplementationClass = implementationClass;
				this.PropertyName = propertyName;
				this.PropertyId = propertyId;
				this.PropertyHandlerType = propertyHandlerType;
			}
			public Type ImplementationClass { get; private set; }
			public string PropertyName { get; private set; }
			public Guid PropertyId { get; private set; }
			public Type PropertyHandlerType { get; private set; }
		}

		/// <summary>A generated domain role entry: relationship, role property name, role id.</summary>
		public sealed class DomainRolePlayerInfo
		{
			public DomainRolePlayerInfo(Type implementationClass, string propertyName, Guid domainRoleId)
			{
				this.ImplementationClass = implementationClass;
				this.PropertyName = propertyName;
				this.DomainRoleId = domainRoleId;
			}
			public Type ImplementationClass { get; private set; }
			public string PropertyName { get; private set; }
			public Guid DomainRoleId { get; private set; }
		}
	}

	/// <summary>The core domain model (ModelElement, ElementLink, PresentationElement); always loaded.</summary>
	[DomainObjectId("0c3e9e6b-5a3c-4a1f-9d2e-4e1b7c6a0001")]
	public sealed class CoreDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("0c3e9e6b-5a3c-4a1f-9d2e-4e1b7c6a0001");
		public CoreDomainModel(Store store) : base(store, DomainModelId) { }
		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[] { typeof(ModelElement), typeof(ElementLink), typeof(PresentationElement) };
		}
	}
}
