using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel.Rules
{
	/// <summary>
	/// Renaming a contract of an interface layer renames the links using it that bore its old name.
	/// </summary>
	[RuleOn(typeof(ServiceContract), FireTime = TimeToFire.TopLevelCommit)]
	public class LayerServicePortChangeRule : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ServiceContract contract = e.ModelElement as ServiceContract;
			if (contract == null || e.DomainProperty.Id != NamedElement.NameDomainPropertyId || contract.Store.InUndoRedoOrRollback)
			{
				return;
			}
			string oldName = e.OldValue as string;
			foreach (ClassUsesOperations link in DomainRoleInfo.GetElementLinks<ClassUsesOperations>(contract, ClassUsesOperations.TargetServiceDomainRoleId))
			{
				if (string.IsNullOrEmpty(link.Name) || link.Name == oldName)
				{
					link.Name = contract.Name;
				}
			}
		}
	}
}
