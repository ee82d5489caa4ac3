using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel.Strategies
{
	/// <summary>
	/// The strategies of a store's model; one instance per store.
	/// </summary>
	public class StrategyManager
	{
		private static readonly Dictionary<Store, StrategyManager> instances = new Dictionary<Store, StrategyManager>();

		private StrategyManager()
		{
			NamingStrategy = new NamingStrategy();
		}

		public static StrategyManager GetInstance(Store store)
		{
			lock (instances)
			{
				StrategyManager manager;
				if (!instances.TryGetValue(store, out manager))
				{
					manager = new StrategyManager();
					instances[store] = manager;
				}
				return manager;
			}
		}

		public NamingStrategy NamingStrategy { get; set; }
	}

	/// <summary>
	/// Naming rules of the generated projects and namespaces.
	/// </summary>
	public class NamingStrategy
	{
		/// <summary>The namespace every package name begins with, or empty for none.</summary>
		public string DefaultNamespace { get; set; }

		public bool IsNamespaceValid(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			foreach (string part in name.Split('.'))
			{
				if (part.Length == 0 || !(char.IsLetter(part[0]) || part[0] == '_'))
					return false;
				foreach (char c in part)
				{
					if (!(char.IsLetterOrDigit(c) || c == '_'))
						return false;
				}
			}
			return true;
		}

		/// <summary>The project folder of a layer: its layer package name, else the layer name.</summary>
		public string CreateProjectFolderName(AbstractLayer layer, string layerPackageName)
		{
			return string.IsNullOrEmpty(layerPackageName) ? layer.Name : layerPackageName;
		}
	}
}
