using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Handles reading, writing and manipulating the XML of instances of ImplementationLink
	/// These serializers are used to read/write the XML DSL files for the transient model.
	/// </summary>
	/// <seealso cref="ImplementationLinkSerializerBase"/>
	/// <seealso cref="CandleSerializationBehaviorSerializer"/>
	/// <seealso cref="DomainClassXmlSerializer"/>
	public class ImplementationLinkSerializer : ImplementationLinkSerializerBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ImplementationLinkSerializer
		/// </summary>
		public ImplementationLinkSerializer()
		{
		}
		#endregion
	}
}
