/*
 * Declares two enumerations for the dependencies model. ComponentKind gives fixed numbers to the
 * kinds of component, and each kind takes its description text from a resource. DslViolationId
 * lists identifiers for model problems, and its members take implicit numbers.
 */
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region Extended enumerations

	#region ComponentKind

	/// <summary>
	/// DomainEnumeration ComponentKind: 
	/// </summary>
	[CLSCompliant(true)]
	public enum ComponentKind
	{
		
		/// <summary>
		/// Each DescriptionResource attribute names a resource key, the domain model type and a
		/// resource base name. The description shown for this member is read from that resource at
		/// run time, not from the code.
		/// </summary>
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.ComponentKind/Dynamic.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Dynamic = 0,
		
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.ComponentKind/Static.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Static = 1,
		
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.ComponentKind/Package.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Package = 2,
		
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.ComponentKind/Solution.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Solution = 3,
		
		[DescriptionResource(@"ZalbeRia.VSDM.DependenciesModel.ComponentKind/Default.Description", typeof(VisualStudioDependenciesManagerDomainModel), @"ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
		Default = 4,
	}
	#endregion
	#endregion

	#region DslViolationId enum
	/// <summary>
	/// No member has an explicit value, so each one gets its position in the list, from 0 through
	/// 10. For example, E1003MissingConfigurationMode is 2 and E1002MissingOrIncorectName is 3.
	/// Reordering, inserting or removing members changes these numbers.
	/// </summary>
	public enum DslViolationId
	{
		E0000GeneralError,
		E1001InvalidOrMissingVersionNumber,
		E1003MissingConfigurationMode,
		E1002MissingOrIncorectName,
		E1005AssemblyExistInExternalComponent,
		E1004AssemblyNameMustBeUnique,
		E1006ArtifactMustBeUnique,
		E1007InvalidFileName,
		E1008IncorrectFileLocation,
		W1009ElementIsNotReferenced,
		W1010ModelDoesntHavePublicationRoot,
	}
	#endregion
}
