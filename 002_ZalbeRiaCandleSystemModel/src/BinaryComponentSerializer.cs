using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Provides custom xml serialization behavior for binary component.
	/// </summary>		
	public partial class BinaryComponentSerializer : ComponentSerializer
	{
		#region public Properties

		/// <summary>
		/// Specifies the element name to use when serializing a BinaryComponent.
		/// </summary>
		public override string XmlTagName
		{
			// The tag name must match the element name that TryCreateInstance compares against, or
			// saved files will not load back.
			[DebuggerStepThrough]
			get { return "binaryComponent"; }
		}
		/// <summary>
		/// Specifies the element name to use when serializing a moniker reference to a binaryComponent.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "binaryComponentMoniker"; }
		}
		/// <summary>
		/// Derived classes indexed by their xml tag name, used to pick up derived types (if any).
		/// </summary>
		private Dictionary<String, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Derived classes indexed by their moniker tag name.
		/// </summary>
		private Dictionary<String, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// The name of the XML attribute used when persisting a moniker reference to a BinaryComponent.
		/// </summary>
		public override string MonikerAttributeName
		{
			// Moniker references store the element Guid under this attribute, the same attribute
			// name that Write uses for the element's own id.
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion

	}
}
