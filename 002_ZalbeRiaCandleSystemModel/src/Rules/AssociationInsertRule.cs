/*
 * Fills each empty role name of a new association from the name of the entity on that side when
 * the change commits at top level; a role name already given is kept.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// A new association gets role names from the entities it joins when none are given.
	/// </summary>
	[RuleOn(typeof(Association), FireTime = TimeToFire.TopLevelCommit)]
	public class AssociationInsertRule : AddRule
	{
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			Association association = e.ModelElement as Association;
			// Skips links already deleted and undo, redo or rollback, where the store replays
			// values it already recorded instead of running rules again.
			if (association == null || association.IsDeleted || association.Store.InUndoRedoOrRollback)
			{
				return;
			}
			if (string.IsNullOrEmpty(association.SourceRoleName) && association.Source != null)
			{
				association.SourceRoleName = association.Source.Name;
			}
			if (string.IsNullOrEmpty(association.TargetRoleName) && association.Target != null)
			{
				association.TargetRoleName = association.Target.Name;
			}
		}
	}
}
