using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
	/// <summary>
	/// Provides serialization services for the VSProjectElement domain class.
	/// </summary>
	[DebuggerStepThrough]
	public class VSProjectElementSerializer : VSProjectElementSerializerBase
	{
	}
}
