using System;
using System.Linq;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Utilities;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.VSDM.DependenciesModel
{
	internal static class ReferenceScopeHelper
	{
		#region Methods

		/// <summary>
		/// Calculates the reference scope
		/// </summary>
		/// <param name="relationShip">Referencing the link</param>
		/// <param name="isInGac">called from CopyFrom [external internalElement to internalElement] internalElement scope will already be set external</param>
		/// <Remarks>Internal static helper class can not be called outside of this assembly</Remarks>
		public static void CalculateScope(Reference relationShip, bool? isInGac)
		{
			// Stays Unknown when the source is neither an assembly nor a project.
			ReferenceScope referenceScope = ReferenceScope.Unknown;
			ModelElement target = relationShip.ReferenceTarget;
			ModelElement source = relationShip.ReferenceSource;
			if (source is AssemblyElement)
			{
				if (target is AssemblyElement)
				{
					// An assembly-to-assembly reference gets a scope only when the target is not
					// in the GAC; a GAC target leaves Unknown.
					if (!GetIsInGacValue(isInGac, target as AssemblyElement))
					{
						// Node projectA.profA -> Node projectB.profB (external assembly)
						referenceScope = ReferenceScope.Outgoing | ReferenceScope.External;
					}
				}
				else
				{
					referenceScope = ReferenceScope.External;
					// Installer targets are External only, with no Incoming flag.
					if (!(target is Installer))
					{
						referenceScope |= ReferenceScope.Incoming;
					}
				}
			}
			else if (source is VSProjectElement)
			{
				if (target is VSProjectElement)
				{
					Guid projectGuid = (target as VSProjectElement).ProjectGuid;
					ISolutionManagerService smanager = target.Store.GetService<ISolutionManagerService>();
					// GetProject returns null for a project missing from the current solution.
					var project = smanager.CurrentSolution.GetProject(projectGuid);

					// Project Reference
					if (project == null)
					{
						// Stays Unknown when the target project is not in the current solution.
					}
					else if (project.IsReferancable)
					{
						referenceScope = ReferenceScope.Outgoing | ReferenceScope.External;
					}
					else
					{
						referenceScope = ReferenceScope.Incoming | ReferenceScope.External;
					}
				}
				else if (target is AssemblyElement)
				{
					// A project-to-assembly reference is always Outgoing, and it also gets
					// External when the assembly is not in the GAC. For example, a non-GAC target
					// gives Outgoing | External.
					referenceScope = ReferenceScope.Outgoing;
					if (!GetIsInGacValue(isInGac, target as AssemblyElement))
					{
						referenceScope |= ReferenceScope.External;
					}
				}
				else if (target is ExternalComponentPort)
				{
					// Node proj.prof -> component projectB
					// Node proj.prof -> external Process Component
					referenceScope = ReferenceScope.Outgoing;
				}
				else
				{
					referenceScope = ReferenceScope.External;
					if (!(target is Installer))
					{
						referenceScope |= ReferenceScope.Incoming;
					}
				}
			}
			relationShip.Scope = referenceScope;
		}

		/// <summary>
		/// Verify for existing strongName
		/// </summary>
		/// <param name="isInGac">Stored value if called from copy otherwise null</param>
		/// <param name="assemblyElement">Assembly element</param>
		/// <returns>true if the assemblly and strong name exists in gac</returns>
		private static bool GetIsInGacValue(bool? isInGac, AssemblyElement assemblyElement)
		{
			// During a copy the stored GAC flag wins, so the copied scope does not depend on the
			// local machine's GAC.
			if (isInGac.HasValue)
			{
				return isInGac.Value;
			}
			else
			{
				// Default value is set to treat this as external assembly
				if (string.IsNullOrEmpty(assemblyElement.StrongName))
				{
					// Without a strong name the assembly cannot be in the GAC, so it is treated as
					// external.
					return false;
				}
				return GacUtil.IsInGac(assemblyElement.StrongName);
			}
		}

		#endregion

	}
}
