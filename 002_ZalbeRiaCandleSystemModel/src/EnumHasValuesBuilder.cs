using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

// Shortcuts to make partial class declarations simpler
using Enumeration = ZalbeRia.Candle.SystemModel.Enumeration;
using EnumValue = ZalbeRia.Candle.SystemModel.EnumValue;

namespace ZalbeRia.Candle.SystemModel
{
	#region EnumHasValuesBuilder class definition
	/// <summary>
	/// Factory class that can validate and create EnumHasValues connections
	/// </summary>
	public static class EnumHasValuesBuilder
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
			// Null is rejected quietly because hover checks pass whatever element is under the
			// mouse.
			if (candidate == null)
			{
				return false;
			}
			if (candidate is Enumeration)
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
			if (candidate is EnumValue)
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

			// A missing target only asks whether the source could start a link.
			if (!result || candidateTarget == null)
			{
				return result;
			}

			if ((candidateSource is Enumeration) && (candidateTarget is EnumValue))
			{
				Enumeration domainSource = candidateSource as Enumeration;
				EnumValue domainTarget = candidateTarget as EnumValue;

				// A MultiSourcePath/DirectedPath is only 1:1; there cannot already be a link to the target.
				// Using base links because DomainRoles generated for a class include all derived classes.
				// Check that the target does not already have a directed link.
				if (domainTarget == null || EnumHasValues.GetLinkToParent(domainTarget) != null)
				{
					return false;
				}

				// Check that the source and target do not already have the same directed link.
				if (domainTarget == null || domainSource == null || EnumHasValues.GetLinks(domainSource, domainTarget).Count > 0)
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
				if ((source is Enumeration) && (target is EnumValue))
				{
					Enumeration domainSource = source as Enumeration;
					EnumValue domainTarget = target as EnumValue;

					// The new link must be made inside a store transaction; it is named only when
					// the relationship has a Name property.
					ElementLink element = new EnumHasValues(domainSource, domainTarget);

					if (DomainClassInfo.HasNameProperty(element))
					{
						DomainClassInfo.SetUniqueName(element);
					}

					return element;
				}
			}

			// Thrown both for failed validation and for source or target types this relationship
			// does not join.
			throw new InvalidOperationException();
		}
		#endregion
	}
	#endregion
}
