using System;

namespace ZalbeRia.Candle.SystemModel.Strategies
{
	/// <summary>
	/// Reference to a strategy type, passed to the generation logic
	/// (see <see cref="StrategyCollection"/>).
	/// </summary>
	[Serializable]
	public struct StrategyTypeReference
	{
		/// <summary>The strategy type.</summary>
		public Type StrategyType;
		/// <summary>Name of the package that holds the strategy.</summary>
		public string PackageName;
		/// <summary>Type name to resolve the strategy with (full name, plus ",Assembly" outside this assembly).</summary>
		public string StrategyTypeName;
	}
}
