namespace ZalbeRia.Candle.SystemModel.NameProvider
{
	/// <summary>
	/// Name provider of the Candle elements, named by NamedElement's ElementName attribute
	/// (the stand-in's ElementNameAttribute keeps the type only).
	/// </summary>
	public class SpecificNameProvider
	{
	}
}
