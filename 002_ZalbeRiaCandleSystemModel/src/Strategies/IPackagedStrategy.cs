namespace ZalbeRia.Candle.SystemModel.Strategies
{
	/// <summary>
	/// A strategy delivered in a strategy package.
	/// </summary>
	public interface IPackagedStrategy
	{
		/// <summary>
		/// Name of the package that holds the strategy.
		/// </summary>
		string PackageName { get; }
	}
}
