namespace ZalbeRia.Candle.SystemModel
{
	// Domain enumerations of the Candle model; only the
	// values that the model's files name (in code or as serialized defaults) are listed.

	/// <summary>Visibility of a model, an assembly or a configuration part.</summary>
	public enum Visibility
	{
		Public,
		Internal
	}

	/// <summary>Hosting context of a layer.</summary>
	public enum HostingContext
	{
		None
	}

	/// <summary>Kind of database object an entity maps to.</summary>
	public enum DatabaseType
	{
		Table
	}

	/// <summary>Sort of an association.</summary>
	public enum AssociationSort
	{
		Normal
	}

	/// <summary>Direction of an operation's argument.</summary>
	public enum ArgumentDirection
	{
		In
	}

	/// <summary>Kind of file an artifact is.</summary>
	public enum ArtifactType
	{
	}

	/// <summary>Kind of component a model describes.</summary>
	public enum ComponentType
	{
	}
}

namespace ZalbeRia.Candle.SystemModel.Dependencies
{
	/// <summary>Scope of a reference walk (see <see cref="ReferenceWalker"/>); a reference may carry several ("Compilation,Runtime").</summary>
	[System.Flags]
	public enum ReferenceScope
	{
		Compilation = 1,
		Runtime = 2,
		Publish = 4,
		All = Compilation | Runtime | Publish
	}
}
