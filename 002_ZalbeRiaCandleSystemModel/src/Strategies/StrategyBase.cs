using System;
using System.Xml.Serialization;

namespace ZalbeRia.Candle.SystemModel.Strategies
{
	/// <summary>
	/// Base class of the strategies listed in a <see cref="StrategyCollection"/>.
	/// </summary>
	[Serializable]
	public abstract class StrategyBase : IPackagedStrategy
	{
		/// <summary>
		/// Name of the strategy package (the repository's strategy zip) that holds this strategy.
		/// </summary>
		[XmlAttribute("packageName")]
		public string PackageName { get; set; }
	}
}
