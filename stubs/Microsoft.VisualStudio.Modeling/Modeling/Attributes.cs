// Stand-in for Visual Studio's DSL modeling SDK (Microsoft.VisualStudio.Modeling), written from its callers in this
// repository: the attributes and enumerations that generated domain models put on their classes, properties and roles.
using System;

namespace Microsoft.VisualStudio.Modeling
{
	public enum Multiplicity { ZeroOne, One, ZeroMany, OneMany }
	public enum DomainRoleOrder { Source, Target }
	public enum DomainPropertyKind { Normal, Calculated, CustomStorage }
	public enum ClosureType { CopyClosure, DeleteClosure, SerializationClosure }
	public enum VisitorFilterResult { Yes, No, Never, DoNotCare, DoNotVisit }
	public enum TimeToFire { Inline, TopLevelCommit, LocalCommit }

	/// <summary>Id of a domain model, class, relationship, property or role.</summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	public sealed class DomainObjectIdAttribute : Attribute
	{
		public DomainObjectIdAttribute(string id) { this.Id = new Guid(id); }
		public Guid Id { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
	public sealed class DomainRoleAttribute : Attribute
	{
		public DomainRoleAttribute() { }
		public DomainRoleAttribute(DomainRoleOrder order) { this.DomainRoleOrder = order; }
		public DomainRoleAttribute(int order) { this.DomainRoleOrder = (DomainRoleOrder)order; }
		public DomainRoleOrder DomainRoleOrder { get; set; }
		public Multiplicity Multiplicity { get; set; }
		public bool PropagatesDelete { get; set; }
		public bool PropagatesCopy { get; set; }
		public bool IsPropertyGenerator { get; set; }
		public string PropertyName { get; set; }
		public string PropertyDisplayNameKey { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property, Inherited = true)]
	public sealed class DomainPropertyAttribute : Attribute
	{
		public DomainPropertyKind Kind { get; set; }
		public bool IsBrowsable { get; set; }
		public bool IsUIReadOnly { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class DomainRelationshipAttribute : Attribute
	{
		public bool IsEmbedding { get; set; }
		public bool AllowsDuplicates { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class DependsOnDomainModelAttribute : Attribute
	{
		public DependsOnDomainModelAttribute(Type extendedDomainModelType) { this.ExtendedDomainModelType = extendedDomainModelType; }
		public Type ExtendedDomainModelType { get; private set; }
	}

	/// <summary>Marks the property that names an element (SetUniqueName, GetElementName).</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ElementNameAttribute : Attribute
	{
		public ElementNameAttribute() { }
		public ElementNameAttribute(Type elementNameProvider) { this.ElementNameProvider = elementNameProvider; }
		public Type ElementNameProvider { get; private set; }
	}

	/// <summary>Declares which domain class a rule applies to, and when it fires.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class RuleOnAttribute : Attribute
	{
		public RuleOnAttribute(Type typeApplyTo) { this.TypeApplyTo = typeApplyTo; this.FireTime = TimeToFire.TopLevelCommit; }
		public Type TypeApplyTo { get; private set; }
		public TimeToFire FireTime { get; set; }
		public bool InitiallyDisabled { get; set; }
		public int Priority { get; set; }
	}
}
