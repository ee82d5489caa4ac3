namespace ZalbeRia.Candle.SystemModel.Properties
{
	/// <summary>Resources of the assembly (ClassImplementationShape imports this namespace).</summary>
	internal static class Resources
	{
	}
}
