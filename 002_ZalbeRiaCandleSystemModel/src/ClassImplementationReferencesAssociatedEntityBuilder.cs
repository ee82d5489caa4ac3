using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

// Shortcuts to make partial class declarations simpler
using ClassImplementation = ZalbeRia.Candle.SystemModel.ClassImplementation;
using Entity = ZalbeRia.Candle.SystemModel.Entity;

namespace ZalbeRia.Candle.SystemModel
{
	#region ClassImplementationReferencesAssociatedEntityBuilder class definition
	/// <summary>
	/// Factory class that can validate and create ClassImplementationReferencesAssociatedEntity connections
	/// </summary>
	public static class ClassImplementationReferencesAssociatedEntityBuilder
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
			if (candidate is ClassImplementation)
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
			// Every Entity is a target here; the one-entity limit is checked against the source,
			// not the target.
			if (candidate == null)
			{
				return false;
			}
			if (candidate is Entity)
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
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}

			bool result = CanAcceptSource(candidateSource);

			// When only a source is known, the answer is whether it may start a link at all.
			if (!result || candidateTarget == null)
			{
				return result;
			}

			if ((candidateSource is ClassImplementation) && (candidateTarget is Entity))
			{
				ClassImplementation domainSource = candidateSource as ClassImplementation;
				Entity domainTarget = candidateTarget as Entity;

				// The source can reference only one associated entity.
				// Check that the source does not already have a directed link.
				if (domainSource == null || ClassImplementationReferencesAssociatedEntity.GetLinkToAssociatedEntity(domainSource) != null)
				{
					return false;
				}

				// Check that the source and target do not already have the same directed link.
				if (domainTarget == null || domainSource == null || ClassImplementationReferencesAssociatedEntity.GetLinks(domainSource, domainTarget).Count > 0)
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
				if ((source is ClassImplementation) && (target is Entity))
				{
					ClassImplementation domainSource = source as ClassImplementation;
					Entity domainTarget = target as Entity;

					// Run inside a store transaction; the link replaces nothing, since validation
					// has ensured the source had no entity yet.
					ElementLink element = new ClassImplementationReferencesAssociatedEntity(domainSource, domainTarget);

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
	}
	#endregion
}
