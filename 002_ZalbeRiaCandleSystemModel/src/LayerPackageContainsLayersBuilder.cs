using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

// Shortcuts to make partial class declarations simpler
using Layer = ZalbeRia.Candle.SystemModel.Layer;
using LayerPackage = ZalbeRia.Candle.SystemModel.LayerPackage;

namespace ZalbeRia.Candle.SystemModel
{
	#region LayerPackageContainsLayersBuilder class definition
	/// <summary>
	/// Factory class that can validate and create LayerPackageContainsLayers connections
	/// </summary>
	public static class LayerPackageContainsLayersBuilder
	{
		#region CanAcceptSource method
		/// <summary>
		/// Determines whether an element would be an acceptable source for this domain relationship
		/// </summary>
		/// <remarks>
		/// The connector tool will call this when the mouse hovers over an element.
		/// The element will be passed as the parameter.
		/// </remarks>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is LayerPackage)
			{
				return true;
			}

			return false;
		}
		#endregion

		#region CanAcceptTarget method
		/// <summary>
		/// Determines whether an element would be an acceptable target for this domain relationship
		/// </summary>
		/// <remarks>
		/// The connector tool will call this when the mouse hovers over an element.
		/// The element will be passed as the parameter.
		/// </remarks>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			if (candidate is Layer)
			{
				// A layer already held by some package is refused at hover time, before any source
				// is known.
				return CanAcceptLayerAsTarget(candidate as Layer);
			}

			return false;
		}
		#endregion

		#region CanAcceptSourceAndTarget method
		/// <summary>
		/// Determines whether a domain relationship could be created between the given elements.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}

			bool result = CanAcceptSource(candidateSource);

			if (!result || candidateTarget == null)
			{
				return result;
			}

			if ((candidateSource is LayerPackage) && (candidateTarget is Layer))
			{
				LayerPackage domainSource = candidateSource as LayerPackage;
				Layer domainTarget = candidateTarget as Layer;

				// The package and layer must sit on the same level; a layer not implementing
				// ISortedLayer has no level and is refused.
				if (!CanAcceptLayerPackageAndLayerAsSourceAndTarget(domainSource, domainTarget))
				{
					return false;
				}

				// A EmbeddingPath is only 1:1; there cannot already be a link to the target.
				// Using base links because DomainRoles generated for a class include all derived classes.
				// Check that the target does not already have a directed link.
				if (domainTarget == null || LayerPackageContainsLayers.GetLinkToLayerPackage(domainTarget) != null)
				{
					return false;
				}

				// Check that the source and target do not already have the same directed link.
				if (domainTarget == null || domainSource == null || LayerPackageContainsLayers.GetLinks(domainSource, domainTarget).Count > 0)
				{
					return false;
				}
				return true;
			}

			return false;
		}
		#endregion

		#region Connect methods
		/// <summary>
		/// Creates a domain relationship between two elements.
		/// </summary>
		/// <param name="source">The source of directed link.</param>
		/// <param name="target">The target of directed link.</param>
		/// <returns>Returns the domain relationship that was created.  This is returned in case a client wishes to get the result of a connect action.</returns> 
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

			// Perform validation
			if (CanAcceptSourceAndTarget(source, target))
			{
				if ((source is LayerPackage) && (target is Layer))
				{
					LayerPackage domainSource = source as LayerPackage;
					Layer domainTarget = target as Layer;

					// Embedding makes the package own the layer, so deleting the package will take
					// the layer with it.
					ElementLink element = new LayerPackageContainsLayers(domainSource, domainTarget);

					if (DomainClassInfo.HasNameProperty(element))
					{
						DomainClassInfo.SetUniqueName(element);
					}

					return element;
				}
			}

			throw new InvalidOperationException();
		}
		#endregion
		#region Helpers

		private static bool CanAcceptLayerAsTarget(Layer layer)
		{
			// Precondition: layer is not null; the only caller has already checked this with an
			// "is" test.
			return layer.LayerPackage == null;
		}

		private static bool CanAcceptLayerPackageAndLayerAsSourceAndTarget(LayerPackage sourceLayerPackage, Layer targetLayer)
		{
			// Level is read through ISortedLayer; for example, a package on level 2 accepts only a
			// layer whose level is also 2.
			ISortedLayer sortedTargetLayer = targetLayer as ISortedLayer;
			if (sortedTargetLayer == null)
			{
				return false;
			}
			return (sourceLayerPackage.Level == sortedTargetLayer.Level);
		}

		#endregion
	}
	#endregion
}
