using System;

namespace ZalbeRia.Candle.SystemModel
{
	/// <summary>Shell services the designer calls (set by the package).</summary>
	public interface IShellHelper
	{
		void Navigate(string url);
	}

	/// <summary>
	/// Finds the services of the host: set up by the package class, read by the commands.
	/// </summary>
	public class ServiceLocator
	{
		private static readonly ServiceLocator instance = new ServiceLocator();

		public static ServiceLocator Instance
		{
			get { return instance; }
		}

		/// <summary>The host's service provider.</summary>
		public IServiceProvider ServiceProvider { get; set; }

		public IShellHelper ShellHelper { get; set; }

		public T GetService<T>() where T : class
		{
			return ServiceProvider == null ? null : ServiceProvider.GetService(typeof(T)) as T;
		}
	}
}
