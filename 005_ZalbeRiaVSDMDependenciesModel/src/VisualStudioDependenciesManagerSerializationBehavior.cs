namespace ZalbeRia.VSDM.DependenciesModel
{
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// The behavior needed to (de)serialize VisualStudioDependenciesManager domain model. 
	/// </summary>
	public sealed class VisualStudioDependenciesManagerSerializationBehavior : VisualStudioDependenciesManagerSerializationBehaviorBase
	{
		#region Constructor/Destructor/Singleton

		/// <summary>
		/// Stores the instance (singleton pattern). 
		/// </summary>
		private static VisualStudioDependenciesManagerSerializationBehavior instance = null;

		/// <summary>
		/// Prevents a default instance of the <see cref="VisualStudioDependenciesManagerSerializationBehavior"/> class from being created. Initializes a new instance of the <see cref="VisualStudioDependenciesManagerSerializationBehavior"/> class. 
		/// </summary>
		private VisualStudioDependenciesManagerSerializationBehavior()
			: base()
		{
		}

		/// <summary>
		/// Gets the ( singleton ) instance of the <see cref="VisualStudioDependenciesManagerSerializationBehavior"/> class. </summary>
		/// <value>The instance.</value>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static VisualStudioDependenciesManagerSerializationBehavior Instance
		{
			get
			{
				// The private constructor makes this property the only way to get an instance. It
				// is created on first access and reused after that.
				if (instance == null)
				{
					instance = new VisualStudioDependenciesManagerSerializationBehavior();
				}
				return instance;
			}
		}
		#endregion //Constructor/Destructor/Singleton
	}
}
