using System;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region Visibility

	/// <summary>
	/// DomainEnumeration Visibility: visibility of a model (Public, Private) or of one of its elements.
	/// The values are those of ZalbeRia.VSDM.Visibility (Public, Private, ExposedToModel), converted by value.
	/// </summary>
	[CLSCompliant(true)]
	public enum Visibility
	{
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.Visibility/Public.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Public = 0,
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.Visibility/Exported.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Exported = Public,
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.Visibility/Internal.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Internal = 1,
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.Visibility/ExposedToModel.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		ExposedToModel = 2,
	}
	#endregion

	#region ReferenceScope

	/// <summary>
	/// DomainEnumeration ReferenceScope: scope flags of a reference, and the scope a walk follows
	/// (a walk follows the references that carry every flag of its scope; scope 0 follows them all).
	/// Names and values are those of ZalbeRia.VSDM.ReferenceScope, converted by value.
	/// </summary>
	[CLSCompliant(true)]
	[Flags]
	public enum ReferenceScope
	{
		None = 0,
		Unknown = 0,
		All = 0,
		ALL_SCOPES = 0,
		AllReferences = 0,
		Compilation = 1,
		Outgoing = 1,
		Build = 1,
		Instantiation = 1,
		ModelReferences = 1,
		Solution = 1,
		Runtime = 2,
		External = 2,
		TransitiveDeploymentReferenceScope = 2,
		Publish = 4,
		Incoming = 8,
		Topological = 16,
		Specification = 32,
		Next = 64,
		SCOPE_INSTALLERS = 128,
	}
	#endregion
}
