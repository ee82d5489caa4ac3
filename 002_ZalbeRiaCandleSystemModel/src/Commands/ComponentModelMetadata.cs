using System;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>
	/// Metadata of a component model in the repository (what ShowDocumentationCommand shows).
	/// </summary>
	public class ComponentModelMetadata
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public VersionInfo Version { get; set; }
		public string Description { get; set; }
		public string DocUrl { get; set; }
	}
}
