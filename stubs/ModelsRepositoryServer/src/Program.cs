// Stand-in: starts the models repository server that ServerRepositoryProvider talks to.
// Usage: ModelsRepositoryServer.exe [port (8083)] [models folder (./Models)]; listens on 127.0.0.1 only.
using System;
using System.Threading;
using ZalbeRia.VSDM.DependenciesModel;

namespace ModelsRepositoryServer
{
    /// <summary>
    /// Serves until Ctrl+C, which only signals the wait, so Main leaves the using block and
    /// disposing the host stops it.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8083;
            string folder = args.Length > 1 ? args[1] : "Models";
            var services = new ServiceProvider();
            var loader = new ComponentLoader(services);
            var url = new Uri(string.Format("http://127.0.0.1:{0}/", port));
            using (var host = ModelsRepositoryService.Open(url, folder, loader, services))
            {
                Console.WriteLine("Models repository at {0} over {1}", url, folder);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }

        class ServiceProvider : IServiceProvider
        {
            public object GetService(Type serviceType)
            {
                return null;
            }
        }
    }
}
