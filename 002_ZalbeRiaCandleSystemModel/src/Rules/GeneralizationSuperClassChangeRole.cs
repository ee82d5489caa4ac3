using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Changing the super class of an entity is refused when it would make the entity its own ancestor.
	/// </summary>
	[RuleOn(typeof(EntityHasSubClasses), FireTime = TimeToFire.Inline)]
	public class GeneralizationSuperClassChangeRole : RolePlayerChangeRule
	{
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			EntityHasSubClasses link = e.ElementLink as EntityHasSubClasses;
			if (link == null || link.Store.InUndoRedoOrRollback)
			{
				return;
			}
			HashSet<Entity> met = new HashSet<Entity>();
			for (Entity ancestor = link.SuperClass; ancestor != null && met.Add(ancestor); ancestor = ancestor.SuperClass)
			{
				if (ancestor == link.SubClass)
				{
					throw new InvalidOperationException(string.Format("{0} can't inherit from {1}: {1} already inherits from it.", link.SubClass.Name, link.SuperClass.Name));
				}
			}
		}
	}
}
