using System;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Environment of a code generation: the element selected for generation (Guid.Empty while the
	/// children of a selected element generate).
	/// </summary>
	public class GenerationContext
	{
		public GenerationContext(Guid selectedElement)
		{
			SelectedElement = selectedElement;
		}

		public Guid SelectedElement { get; set; }

		/// <summary>True when the given element is the one selected for generation.</summary>
		public bool IsModelSelected(Guid id)
		{
			return SelectedElement == id;
		}
	}
}
