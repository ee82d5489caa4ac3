/*
 * BinaryComponent implements IBindable by exposing its Name as both binding value and identifier,
 * and finds its owning SystemModel either directly or through its SolutionRole.
 */
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.ComponentModel.Design;
using DslDesignUtility = Microsoft.VisualStudio.Modeling.Design.DesignUtility;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	///  BinaryComponent
	/// </summary>
	/// This is the Business entity.
	/// <BusinessAlias>BusinessEntityAlias</BusinessAlias>
	public partial class BinaryComponent : IBindable
	{
		#region IBindable Members
		
		public string SourceValue
		{
			get { return Name; }
		}

		/// <summary>
		/// Returns the same Name as SourceValue, so the name also serves as the binding key.
		/// </summary>
		public object BindingSourceIdentifier
		{
			get { return Name; }
		}

		//------------------------------------------------------------
		// Return Parent as a SystemModel
		public SystemModel ParentModel
		{
			get
			{
				SystemModel systemModel = this.Parent as SystemModel;
				if (systemModel == null)
				{
					// Fallback path is Role, then its Parent, then that Parent's Parent; null if
					// any step is missing or not a SystemModel.
					SolutionRole role = this.Role as SolutionRole;
					if ((role != null) && (role.Parent != null))
						systemModel = role.Parent.Parent as SystemModel;
				}

				return systemModel;
			}
		}
		#endregion

	}
}
