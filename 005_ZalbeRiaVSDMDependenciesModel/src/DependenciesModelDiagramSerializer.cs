namespace ZalbeRia.VSDM.DependenciesModel
{
	using Microsoft.VisualStudio.Modeling;
		
	/// <summary>
	/// Diagram Serializer class DependenciesModelDiagram.
	/// </summary>
	public class DependenciesModelDiagramSerializer : DependenciesModelDiagramSerializerBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DependenciesModelDiagramSerializer"/> class.
		/// </summary>
		public DependenciesModelDiagramSerializer()
		{
		}

		#endregion Constructor
	}
}
