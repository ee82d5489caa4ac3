namespace ZalbeRia.Candle.SystemModel
{
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// The component shape arranges its nested layer shapes (after a layer is deleted, see LayerDeleteRule).
	/// </summary>
	public partial class SoftwareComponentShape : ISupportArrangeShapes
	{
		/// <summary>
		/// Stacks the nested shapes in one column inside the component, then resizes it to them.
		/// </summary>
		public void ArrangeShapes()
		{
			ShapeHelper.ArrangeChildShapes(this, this.NestedChildShapes, 0, 1, new PointD(0.2, 0.4), 0.1, 0.1);
		}
	}
}
