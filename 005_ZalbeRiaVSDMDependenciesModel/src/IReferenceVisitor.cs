using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Callback set for a reference walk: StartVisit opens a model, Accept is called per element,
	/// and EndVisit closes it.
	/// </summary>
	public interface IReferenceVisitor
	{
		/// <summary>
		/// Accepts the specified element.
		/// </summary>
		/// <param name="element">The element.</param>
		bool Accept( ReferenceContext context, ModelElement element );

		/// <summary>
		/// Gets the external model.
		/// </summary>
		/// <param name="port">The port.</param>
		/// <returns></returns>
		DependencyModel GetExternalModel( ExternalComponentPort port );

	    /// <summary>
	    /// Starts the visit.
	    /// </summary>
	    /// <param name="dependencyModel">The dependency model.</param>
	    void StartVisit(DependencyModel dependencyModel);

	    /// <summary>
		/// Ends the visit.
		/// </summary>
		void EndVisit();
	}
}
