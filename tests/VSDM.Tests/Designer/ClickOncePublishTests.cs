/*
 * Publishes a project's ClickOnce files through ClickOnceService to a deployment server, which
 * ClickOnceServer starts with a shell script on two free loopback ports. That server is shared by
 * every test of the class as an xUnit class fixture. Each test writes a dependency model file
 * describing the project and a runtime reference to an assembly. It also builds fake hierarchy
 * nodes so the service can find that model beside the project, and it hands over a
 * FolderManifestUpdater pointing at a folder of published files. The updater records each manifest
 * call, and the tests check that list, the versions the server lists and a file downloaded back
 * over HTTP.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.VisualStudio.Modeling;
using Xunit;
using ZalbeRia.VSDM;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.Deployment.ClickOnce;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.VisualStudio;
using DM = ZalbeRia.VSDM.DependenciesModel;

namespace VSDM.Tests.Designer
{
    /// <summary>
    /// The ClickOnce deployment server started by its README command (serve.sh) on free ports of its own, for the tests of this class.
    /// </summary>
    public sealed class ClickOnceServer : IDisposable
    {
        /// <summary>
        /// Both ports come from FreePort and reach the script in Run as the PORT and FCGI_PORT
        /// environment variables.
        /// </summary>
        private readonly int _port = FreePort();
        private readonly int _fcgiPort = FreePort();
        private readonly string _script;
        /// <summary>
        /// A fresh run folder for each server, passed as RUN_DIR and named in the message when the
        /// start fails.
        /// </summary>
        private readonly string _runDir = Path.Combine(Path.GetTempPath(), "vsdm-d3-" + Guid.NewGuid().ToString("N"));

        public ClickOnceServer()
        {
            // Walks up from the test binaries' folder until one holds the solution file, and the
            // script and the site storage are found relative to that folder. If no ancestor holds
            // the file, GetDirectoryName reaches null at the root and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "ZalbeRia.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            _script = Path.Combine(dir, "004_ZalbeRiaVSDMDeployment", "serve.sh");
            Storage = Path.Combine(dir, "004_ZalbeRiaVSDMDeployment", "site", "App_Data", "ClickOnce");
            Run("start");
        }

        /// <summary>
        /// The trailing slash makes relative URIs such as "&lt;app&gt;/App.exe.deploy?version=..."
        /// resolve under /clickonce/ rather than replace it.
        /// </summary>
        public Uri Url { get { return new Uri("http://127.0.0.1:" + _port + "/clickonce/"); } }

        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused port; the port is read back
        /// and the listener is stopped so the server can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The site's storage folder (no clickOnceStorage setting).</summary>
        public string Storage { get; private set; }

        private void Run(string command)
        {
            // The script path is quoted so that a path with spaces stays one argument; the command
            // ("start" or "stop") follows it.
            var start = new ProcessStartInfo("bash", "\"" + _script + "\" " + command) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["PORT"] = _port.ToString();
            start.EnvironmentVariables["FCGI_PORT"] = _fcgiPort.ToString();
            start.EnvironmentVariables["RUN_DIR"] = _runDir;
            using (Process process = Process.Start(start))
            {
                // Reading all of the output before WaitForExit keeps a full output pipe from
                // blocking the script.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Only a failed start throws; a stop that fails during Dispose goes unreported.
                if (command == "start" && process.ExitCode != 0)
                    throw new InvalidOperationException("The ClickOnce server did not start (" + _runDir + ")");
            }
        }

        public void Dispose()
        {
            Run("stop");
        }
    }

    /// <summary>
    /// D3: the extension publishes a project's ClickOnce files to the deployment server (IClickOnceService).
    /// </summary>
    public class ClickOncePublishTests : IClassFixture<ClickOnceServer>, IDisposable
    {
        /// <summary>The publish folder of a project, as the caller hands it in; records what the service asks.</summary>
        private sealed class FolderManifestUpdater : IManifestUpdater
        {
            /// <summary>
            /// Each call appends one entry. File and assembly entries keep only the file name, so
            /// tests compare against entries such as "file Log.dll".
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            public IProjectNode Project { get; set; }
            public bool IsValid { get { return true; } }
            public string ApplicationName { get; set; }
            public string ApplicationVersion { get; set; }
            public string ApplicationFolder { get; set; }
            public void OpenManifest() { Calls.Add("open"); }
            public void AddFileReference(string fileName) { Calls.Add("file " + Path.GetFileName(fileName)); }
            public void AddAssemblyReference(string fileName) { Calls.Add("assembly " + Path.GetFileName(fileName)); }
            public void Save() { Calls.Add("save"); }
            public void ClearLocalFolder() { Calls.Add("clear"); }
        }

        private readonly ClickOnceServer _server;
        /// <summary>
        /// Holds App.cdm, the lib folder with Log.dll and the publish folder; Dispose deletes it
        /// with everything inside.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "vsdm-d3-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A random application name keeps each test's publication apart in the server storage,
        /// which every test shares.
        /// </summary>
        private readonly string _application = "D3App" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();
        private readonly Guid _projectGuid = Guid.NewGuid();

        public ClickOncePublishTests(ClickOnceServer server)
        {
            _server = server;
            Directory.CreateDirectory(Path.Combine(_folder, "publish"));
            Directory.CreateDirectory(Path.Combine(_folder, "lib"));
            // The repository settings answer only the ClickOnce repository URL, pointing at the
            // fixture's server, and the solution manager answers only the configuration name. Both
            // lambdas give null for any other member.
            _services[typeof(IVSDMRepositorySettings)] = Fake<IVSDMRepositorySettings>.Of((m, a) => m == "get_ClickOnceRepositoryUrl" ? server.Url : null);
            _services[typeof(ISolutionManagerService)] = Fake<ISolutionManagerService>.Of((m, a) => m == "get_ConfigurationName" ? "Release" : null);
            // The provider reads the shared dictionary on every call, so the loader registered
            // after it is still found by the service.
            var provider = new Provider(_services);
            _services[typeof(IModelLoader)] = new ComponentLoader(provider);
            // The ".cdm" passed here matches the extension of the model file that PublishedProject
            // writes beside the project.
            Service = new ClickOnceService(provider, ".cdm");
        }

        private sealed class Provider : IServiceProvider
        {
            private readonly Dictionary<Type, object> _services;
            public Provider(Dictionary<Type, object> services) { _services = services; }
            public object GetService(Type serviceType) { object s; return _services.TryGetValue(serviceType, out s) ? s : null; }
        }

        private IClickOnceService Service { get; set; }

        public void Dispose()
        {
            // Also removes the application's folder from the server storage when a publication put
            // one there, so a later run does not find it.
            Directory.Delete(_folder, true);
            string published = Path.Combine(_server.Storage, _application);
            if (Directory.Exists(published)) Directory.Delete(published, true);
        }

        /// <summary>
        /// children is a delegate invoked on every read of Children, so it can return nodes
        /// assigned after this one was built.
        /// </summary>
        private static IHierarchyNode Node(string name, string path, IHierarchyNode parent, Func<IList<IHierarchyNode>> children)
        {
            return Fake<IHierarchyNode>.Of((m, a) => m == "get_Name" ? name : m == "get_Path" ? path : m == "get_Parent" ? parent
                : m == "get_Children" ? (object)children() : null);
        }

        /// <summary>
        /// The solution folder holding App.cdm (project App referencing Log.dll at run time) and the project App,
        /// whose published files are in a folder.
        /// </summary>
        private FolderManifestUpdater PublishedProject()
        {
            File.WriteAllText(Path.Combine(_folder, "lib", "Log.dll"), "log");
            string modelFile = Path.Combine(_folder, "App.cdm");
            var loader = (ComponentLoader)_services[typeof(IModelLoader)];
            var model = (DependencyModel)loader.CreateModel("App", "1.0.0.0", Guid.Empty);
            using (Transaction t = model.Store.TransactionManager.BeginTransaction("model"))
            {
                var app = new VSProjectElement(model.Store) { Name = "App", ProjectGuid = _projectGuid };
                var log = new AssemblyElement(model.Store) { Name = "Log", Version = "1.0.0.0", InitialLocation = Path.Combine(_folder, "lib", "Log.dll") };
                model.InternalElements.Add(app);
                model.InternalElements.Add(log);
                // A runtime reference valid for every configuration ("*"); the publication turns
                // it into a manifest file entry for Log.dll.
                new Reference(app, log) { Scope = DM.ReferenceScope.Runtime, ConfigurationName = "*" };
                t.Commit();
            }
            loader.Save(model, modelFile);

            // folder and project start as null because each one's lambda captures the other. The
            // folder's children include the project, and the project's parent is the folder. The
            // lambdas read the variables only when called, after both are assigned.
            IHierarchyNode folder = null;
            IProjectNode project = null;
            IHierarchyNode modelNode = Node("App.cdm", modelFile, null, () => new IHierarchyNode[0]);
            folder = Node("Solution", _folder, null, () => new IHierarchyNode[] { modelNode, project });
            // The project's guid equals that of the App element in the model, and this is what
            // ties the project to the model.
            project = Fake<IProjectNode>.Of((m, a) => m == "get_Name" ? "App" : m == "get_ProjectGuid" ? (object)_projectGuid : m == "get_Parent" ? folder
                : m == "get_IsProject" ? (object)true : m == "get_Children" ? new IHierarchyNode[0] : null);

            string publish = Path.Combine(_folder, "publish");
            // The published files that the upload sends; App.exe.deploy's content "app" is what
            // the download in the first test expects back.
            File.WriteAllText(Path.Combine(publish, _application + ".application"), "<deployment of " + _application + "/>");
            File.WriteAllText(Path.Combine(publish, "App.exe.deploy"), "app");
            // ApplicationVersion is left unset, so the first test can check that the publication
            // sets it.
            return new FolderManifestUpdater { Project = project, ApplicationName = _application, ApplicationFolder = publish };
        }

        // D3: the manifest is filled from the dependencies walk of the project's model element, the published
        // files go to the server and the version is committed: the server lists it and serves its files.
        [Fact]
        public void D3_PublishClickOnceArtefactsUploadsAndCommits()
        {
            FolderManifestUpdater updater = PublishedProject();

            Service.PublishClickOnceArtefacts(updater, "Release", "1.2.0.0");

            // The runtime walk hands the referenced assembly's file to the manifest (as a file, as the walk names it).
            Assert.Equal("open", updater.Calls.First());
            Assert.Contains("file Log.dll", updater.Calls);
            // The last two calls must be save and then clear, in that order.
            Assert.Equal(new[] { "save", "clear" }, updater.Calls.Skip(updater.Calls.Count - 2));
            Assert.Equal("1.2.0.0", updater.ApplicationVersion);
            var versions = Service.GetClickOnceVersions(_application);
            // Single also asserts that the server lists exactly one version of this application.
            Assert.Equal("1.2.0.0", versions.Single().Version);
            using (var client = new WebClient())
            {
                Assert.Equal("app", client.DownloadString(new Uri(_server.Url, _application + "/App.exe.deploy?version=1.2.0.0")));
            }
        }

        // D3: a project that no model of its solution describes is not published.
        [Fact]
        public void D3_ProjectOutsideModelIsNotPublished()
        {
            FolderManifestUpdater updater = PublishedProject();
            IHierarchyNode folder = updater.Project.Parent;
            // A fresh guid matches no element of App.cdm; the fake answers only its guid and its
            // parent, which is the folder holding the model.
            IProjectNode other = Fake<IProjectNode>.Of((m, a) => m == "get_ProjectGuid" ? (object)Guid.NewGuid() : m == "get_Parent" ? folder : null);
            updater.Project = other;

            Service.PublishClickOnceArtefacts(updater, "Release", "1.0.0.0");

            // No manifest call at all and no version on the server: the publication stops before
            // opening the manifest.
            Assert.Empty(updater.Calls);
            Assert.Empty(Service.GetClickOnceVersions(_application));
        }

        // D3: a second version committed on its own (CommitClickOncePublication) is listed first.
        [Fact]
        public void D3_CommitClickOncePublicationListsNewestFirst()
        {
            FolderManifestUpdater updater = PublishedProject();
            Service.PublishClickOnceArtefacts(updater, "Release", "1.0.0.0");
            // ApplicationFolder is set back to the publish folder for the second publication; the
            // files are still there because the fake's ClearLocalFolder only records the call.
            updater.ApplicationFolder = Path.Combine(_folder, "publish");
            Service.PublishClickOnceArtefacts(updater, "Release", "2.0.0.0");
            Service.CommitClickOncePublication("Release", _application, "2.0.0.0");

            // Versions come back newest first.
            Assert.Equal(new[] { "2.0.0.0", "1.0.0.0" }, Service.GetClickOnceVersions(_application).Select(v => v.Version));
        }
    }
}
