using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

// Shortcuts to make partial class declarations simpler
using Action = ZalbeRia.Candle.SystemModel.Action;
using Enumeration = ZalbeRia.Candle.SystemModel.Enumeration;

namespace ZalbeRia.Candle.SystemModel
{
	#region ActionBuilder class definition
	/// <summary>
	/// Factory class that can validate and create Action connections
	/// </summary>
	public static class ActionBuilder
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
			// A null candidate is rejected rather than thrown on, because the connector tool
			// probes whatever lies under the mouse.
			if (candidate == null)
			{
				return false;
			}
			if (candidate is UIView)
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
			// Any UIView may be a target, so a view can be linked to itself and to the same view
			// more than once.
			if (candidate is UIView)
			{
				return true;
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
				// Both arguments null is an ordinary "no" answer; only a target without a source
				// counts as a caller error.
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}

			bool result = CanAcceptSource(candidateSource);

			// With no target yet, the answer is just whether the source is acceptable, which lets
			// the tool grey out bad start points.
			if (!result || candidateTarget == null)
			{
				return result;
			}

			// No duplicate check is made here, unlike the other builders, so repeated Action links
			// between the same two views are allowed.
			if ((candidateSource is UIView) && (candidateTarget is UIView))
			{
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
				if ((source is UIView) && (target is UIView))
				{
					UIView domainSource = source as UIView;
					UIView domainTarget = target as UIView;

					// Creating the link adds it to the source's store, so this must run inside an
					// open transaction.
					ElementLink element = new Action(domainSource, domainTarget);

					// Only relationships that declare a Name property get a generated unique name;
					// others are left unnamed.
					if (DomainClassInfo.HasNameProperty(element))
					{
						DomainClassInfo.SetUniqueName(element);
					}

					return element;
				}
			}

			// Reached whenever validation fails, so callers must check CanAcceptSourceAndTarget
			// first if they want to avoid the exception.
			throw new InvalidOperationException();
		}
		#endregion
	}
	#endregion
}
