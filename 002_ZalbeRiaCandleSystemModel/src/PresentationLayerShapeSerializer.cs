namespace ZalbeRia.Candle.SystemModel
{
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializes PresentationLayerShape instances
	/// </summary>
	public class PresentationLayerShapeSerializer : PresentationLayerShapeSerializerBase
	{
		/// <summary>
		/// PresentationLayerShapeSerializer constructor
		/// </summary>
		public PresentationLayerShapeSerializer()
		{
		}
	}
}
