/*
 * Decides whether a DependencyModelHasPublicationRoot link may join a DependencyModel source to an
 * InternalElement target, and creates that link. CanAcceptSource and CanAcceptTarget test only for
 * null and type. CanAcceptSourceAndTarget also requires that the model has no publication root
 * link yet and that no link already joins the pair. Connect repeats that combined check before
 * building the link, so a refused pair raises an exception and no second root is created.
 */
using System;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Utilities;
using Microsoft.VisualStudio.Modeling;
namespace ZalbeRia.VSDM.DependenciesModel
{
	public static class DependencyModelHasPublicationRootBuilder
	{
		/// <summary>
		/// Returns true if candidate is a DependencyModel.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is DependencyModel)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true if candidate is a InternalElement.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is InternalElement)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true if candidateTarget is a InternalElement and candidateSource is a DependencyModel.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			// A null source with a target present is a caller error and throws; with both null the
			// answer is simply false.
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
			bool canAcceptSource = DependencyModelHasPublicationRootBuilder.CanAcceptSource(candidateSource);
			// With an acceptable source and no target yet, the answer rests on the source alone,
			// so a source can be vetted before a target is chosen.
			if (!canAcceptSource || candidateTarget == null)
			{
				return canAcceptSource;
			}
			if (candidateSource is DependencyModel && candidateTarget is InternalElement)
			{
				DependencyModel srcDependencyModel = (DependencyModel)candidateSource;
				InternalElement tgtInternalElement = (InternalElement)candidateTarget;
				// Any existing publication root link rejects the pair, even one to a different
				// InternalElement, so this builder never gives a model a second root.
				if (srcDependencyModel == null || DependencyModelHasPublicationRoot.GetLinkToPublicationRoot(srcDependencyModel) != null)
				{
					return false;
				}
				if (tgtInternalElement == null || srcDependencyModel == null || DependencyModelHasPublicationRoot.GetLinks(srcDependencyModel, tgtInternalElement).Count > 0)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Connects a InternalElement and DependencyModel.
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
			if (DependencyModelHasPublicationRootBuilder.CanAcceptSourceAndTarget(source, target) && source is DependencyModel && target is InternalElement)
			{
				DependencyModel srcDependencyModel = (DependencyModel)source;
				InternalElement tgtInternalElement = (InternalElement)target;
				ElementLink result = new DependencyModelHasPublicationRoot(srcDependencyModel, tgtInternalElement);
				if (DomainClassInfo.HasNameProperty(result))
				{
					DomainClassInfo.SetUniqueName(result);
				}
				return result;
			}
			throw new InvalidOperationException();
		}
	}
}
