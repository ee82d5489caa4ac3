using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	#region GeneralizationBuilder class definition
	/// <summary>
	/// Factory class that can validate and create EntityHasSubClasses connections
	/// </summary>
	public static class GeneralizationBuilder
	{
		/// <summary>
		/// The source element must be an Entity
		/// </summary>
		internal static bool CanAcceptSource(ModelElement sourceElement)
		{
			// Any Entity may start a generalization, whether or not it already has a superclass.
			return sourceElement is Entity;
		}

		/// <summary>
		/// Only entities can be source and target
		/// </summary>
		internal static bool CanAcceptSourceAndTarget(ModelElement sourceElement, ModelElement targetElement)
		{
			// It's not legal for the target to be null or already linked to the source
			return sourceElement is Entity && targetElement is Entity && EntityHasSubClasses.GetLinks(targetElement as Entity, sourceElement as Entity).Count == 0;
		}

		/// <summary>
		/// implements the domain connection
		/// </summary>
		internal static void Connect(ModelElement sourceElement, ModelElement targetElement)
		{
			// Perform validation
			if (CanAcceptSourceAndTarget(sourceElement, targetElement))
			{
				// Source is the subclass and target is the base entity, so the drag runs from
				// derived to base.
				Entity entity = (Entity)sourceElement;
				Entity entityBase = (Entity)targetElement;

				// Create domain connections
				new EntityHasSubClasses(entityBase, entity);
			    // The link and the SuperClass property are both set here, so the two must be kept
			    // in step if either step changes.
			    entity.SuperClass = entityBase;

            }
			// Failed validation returns silently, unlike the other builders, which throw.
			return;
		}
	}
	#endregion
}
