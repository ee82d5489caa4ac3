/*
 * Decides whether a ProjectReference link may join two VSProjectElements, and creates it. The
 * one-argument checks test only for null and type. CanAcceptSourceAndTarget also refuses a pair
 * already joined by a ProjectReference. Connect runs that check, builds the link, and gives it a
 * unique name if its class has a Name property.
 */
using System;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Utilities;
using Microsoft.VisualStudio.Modeling;
namespace ZalbeRia.VSDM.DependenciesModel
{
	public static class ProjectReferenceBuilder
	{
		/// <summary>
		/// Returns true if candidate is a VSProjectElement.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is VSProjectElement)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true if candidate is a VSProjectElement.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is VSProjectElement)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true if candidateTarget and candidateSource are a VSProjectElements.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				else
				{
					return false;
				}
			}
			bool canAcceptSource = ProjectReferenceBuilder.CanAcceptSource(candidateSource);
			// A null target with an acceptable source yields true, so the source can be judged
			// before a target is picked.
			if (!canAcceptSource || candidateTarget == null)
			{
				return canAcceptSource;
			}
			if (candidateSource is VSProjectElement && candidateTarget is VSProjectElement)
			{
				VSProjectElement srcProject = (VSProjectElement)candidateSource;
				VSProjectElement tgtProject = (VSProjectElement)candidateTarget;
				// Only an existing link in this direction between this exact pair blocks it;
				// nothing here stops source and target being the same project.
				if (tgtProject == null || srcProject == null || ProjectReference.GetLinks(srcProject, tgtProject).Count > 0)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Connects two VSProjectElements.
		/// </summary>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			if (ProjectReferenceBuilder.CanAcceptSourceAndTarget(source, target) && source is VSProjectElement && target is VSProjectElement)
			{
				VSProjectElement srcProject = (VSProjectElement)source;
				VSProjectElement tgtProject = (VSProjectElement)target;
				ProjectReference result = new ProjectReference(srcProject, tgtProject);
				if (DomainClassInfo.HasNameProperty(result))
				{
					DomainClassInfo.SetUniqueName(result);
				}
				return result;
			}
			// Reached when the pair is refused, for example a second reference from project A to
			// project B.
			throw new InvalidOperationException();
		}
	}
}
