namespace ZalbeRia.Candle.SystemModel
{
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// A text field whose text can't be edited in place (the name decorators of the external
	/// ports and contracts, whose names come from the external model).
	/// </summary>
	public class ReadOnlyTextField : TextField
	{
		public ReadOnlyTextField(string fieldName)
			: base(fieldName)
		{
		}
	}
}
