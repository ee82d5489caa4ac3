namespace ZalbeRia.Candle.SystemModel.Strategies
{
	/// <summary>
	/// A model element that carries strategy settings; the settings of an element are looked up
	/// along the chain of its owners.
	/// </summary>
	public interface ICustomizableElement
	{
		/// <summary>The next element up the customization chain, or null at the root.</summary>
		ICustomizableElement Owner { get; }
	}
}
