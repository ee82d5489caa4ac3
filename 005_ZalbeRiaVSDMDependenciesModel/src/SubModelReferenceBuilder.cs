/*
 * Decides whether a SubModelReference link may join two SubModels, and creates it. The
 * single-element checks test only for null and type. CanAcceptSourceAndTarget also refuses a pair
 * already linked in that direction. Connect repeats that check, then builds the link and names it
 * uniquely when its class has a Name property.
 */
using System;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.Utilities;
using Microsoft.VisualStudio.Modeling;
namespace ZalbeRia.VSDM.DependenciesModel
{
	public static class SubModelReferenceBuilder
	{
		/// <summary>
		/// Returns true if candidate is a SubModel.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is SubModel)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true if candidate is a SubModel.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is SubModel)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true if candidateTarget and candidateSource are a SubModels.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			// A null source with a non-null target throws; with both null it returns false.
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
			bool canAcceptSource = SubModelReferenceBuilder.CanAcceptSource(candidateSource);
			// Without a target the result is the source check alone, so any SubModel gives true.
			if (!canAcceptSource || candidateTarget == null)
			{
				return canAcceptSource;
			}
			if (candidateSource is SubModel && candidateTarget is SubModel)
			{
				SubModel srcSubModel = (SubModel)candidateSource;
				SubModel tgtSubModel = (SubModel)candidateTarget;
				// A link from A to B blocks only A to B; B to A, and a SubModel linked to itself,
				// still pass.
				if (tgtSubModel == null || srcSubModel == null || SubModelReference.GetLinks(srcSubModel, tgtSubModel).Count > 0)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Connects two SubModels.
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
			if (SubModelReferenceBuilder.CanAcceptSourceAndTarget(source, target) && source is SubModel && target is SubModel)
			{
				SubModel srcSubModel = (SubModel)source;
				SubModel tgtSubModel = (SubModel)target;
				ElementLink result = new SubModelReference(srcSubModel, tgtSubModel);
				if (DomainClassInfo.HasNameProperty(result))
				{
					DomainClassInfo.SetUniqueName(result);
				}
				return result;
			}
			// Thrown for any refused pair, so callers should test CanAcceptSourceAndTarget first.
			throw new InvalidOperationException();
		}
	}
}
