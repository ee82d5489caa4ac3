using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Provides a param-less constructor for the DomainModelHelpKeywordProvider class.
	/// </summary>
	public class VisualStudioDependenciesManagerHelpKeywordHelper : VisualStudioDependenciesManagerHelpKeywordHelperBase
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		protected VisualStudioDependenciesManagerHelpKeywordHelper()
		{ }

		/// <summary>
		/// Protected constructor, so only a derived type can create this helper.
		/// </summary>
		public static VisualStudioDependenciesManagerHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}
		
	}
}
