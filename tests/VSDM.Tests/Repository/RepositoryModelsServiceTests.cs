/*
 * Tests drive RepositoryModelsService end to end on real folders under a unique temporary root.
 * Each test builds a service through CreateService, creates and publishes model A (two versions
 * sharing one id) and model B, then checks the store folders and the metadata that listing,
 * reading and loading give back. CreateService wires a Package object that serves as the settings
 * and also hands out a loader, a dependency service and the repository service, so any code asking
 * that provider for those types gets these instances. The remote store is either a file URI under
 * the root or an http URL where nothing listens. Dispose deletes the root, so each test instance
 * removes its own files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.VisualStudio.Modeling;
using Xunit;
using ZalbeRia.VSDM;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.DependenciesModel.Services;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.Repository.Providers;

namespace VSDM.Tests.Repository
{
    /// <summary>
    /// The repository job (M8) through RepositoryModelsService: two models A and B, A in two versions,
    /// a local folder store and a remote store (a file URI or the http stand-in).
    /// </summary>
    public partial class RepositoryModelsServiceTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps tests from sharing folders; everything they write
        /// (local, remote, temp and download) goes below this root.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "VSDM.Tests.Repository." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Both versions of A share _idA, so the store groups them under one id folder; B gets its
        /// own id.
        /// </summary>
        readonly Guid _idA = Guid.NewGuid(), _idB = Guid.NewGuid();
        readonly List<IDisposable> _hosts = new List<IDisposable>();

        public void Dispose()
        {
            // Hosts are disposed before the folders are deleted.
            _hosts.ForEach(h => h.Dispose());
            // The check avoids an exception when a test failed before anything was written; the
            // delete is recursive.
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        /// <summary>The package's part: the settings, the loader, the services models ask their store for.</summary>
        class Package : IServiceProvider, IVSDMRepositorySettings
        {
            /// <summary>
            /// Lookup table behind GetService; an unregistered type yields null, because
            /// TryGetValue leaves s at null.
            /// </summary>
            public readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
            public object GetService(Type serviceType) { object s; Services.TryGetValue(serviceType, out s); return s; }
            public event EventHandler<EventArgs> SettingsChanged;
            public string LocalRepositoryBasePath { get; set; }
            public Uri RemoteRepositoryUrl { get; set; }
            public Uri ClickOnceRepositoryUrl { get; set; }
            public string TempFolder { get; set; }
        }

        /// <summary>
        /// Settings, loader and dependency service are registered before the service is
        /// constructed; the service registers itself only afterwards, so it is not yet in the table
        /// while its constructor runs. A null remote gives a local-only setup.
        /// </summary>
        RepositoryModelsService CreateService(Uri remote)
        {
            var package = new Package
            {
                LocalRepositoryBasePath = Path.Combine(_root, "local"),
                RemoteRepositoryUrl = remote,
                TempFolder = Path.Combine(_root, "temp")
            };
            package.Services[typeof(IVSDMRepositorySettings)] = package;
            package.Services[typeof(IModelLoader)] = new ComponentLoader(package);
            package.Services[typeof(IDependencyService)] = new DependencyService(package);
            var service = new RepositoryModelsService(package);
            package.Services[typeof(IRepositoryService)] = service;
            return service;
        }

        /// <summary>An http URL on this machine where nothing listens</summary>
        static Uri FreeLocalUrl()
        {
            // Port 0 lets the system pick a free port; stopping the listener releases it, so the
            // URL points at a port where nothing listens.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new Uri(string.Format("http://127.0.0.1:{0}/", port));
        }

        Uri RemoteFolder
        {
            // Uri over an absolute path gives a file URI, the form used for a folder-based remote
            // store.
            get { return new Uri(Path.Combine(_root, "remote")); }
        }

        /// <summary>A saved model with a diagram and one referenced assembly (with its .xml and .pdb) beside it.</summary>
        IVSDMModel CreateModel(RepositoryModelsService service, string name, string version, Guid id)
        {
            // The cast is needed to reach ModelFileName and Store.
            var model = (DependencyModel)service.CreateModel(name, version, id, true);
            var folder = Path.GetDirectoryName(model.ModelFileName);
            File.WriteAllText(model.ModelFileName + ".diagram", "<diagram/>");
            foreach (var ext in new[] { ".dll", ".xml", ".pdb" })
                File.WriteAllText(Path.Combine(folder, name + "Lib" + ext), name + version);
            // Store changes must happen inside a transaction; without Commit, the added element
            // and its properties are rolled back when the transaction is disposed.
            using (var t = model.Store.TransactionManager.BeginTransaction("Add assembly"))
            {
                var assembly = new AssemblyElement(model.Store);
                model.InternalElements.Add(assembly);
                assembly.Name = name + "Lib";
                assembly.Version = "1.0.0.0";
                t.Commit();
            }
            return model;
        }

        /// <summary>Publishes A 1.0, A 2.0 and B 1.0 to the local store</summary>
        List<IVSDMModel> PublishLocally(RepositoryModelsService service)
        {
            // The order matters: tests use models[0] as A 1.0 and models[2] as B 1.0.
            var models = new List<IVSDMModel> {
                CreateModel(service, "A", "1.0.0.0", _idA), CreateModel(service, "A", "2.0.0.0", _idA), CreateModel(service, "B", "1.0.0.0", _idB) };
            foreach (var model in models)
                service.PublishModel(model, RepositoryLocation.Local, true);
            return models;
        }

        [Fact]
        public void PublishLocally_ListsAndReadsMetadata()
        {
            var service = CreateService(null);
            var errors = new List<PublishEventArgs>();
            // Only events that carry an exception are collected, so an empty list means every
            // publish step succeeded.
            service.PublishEvent += (s, e) => { if (e.Exception != null) errors.Add(e); };
            PublishLocally(service);

            Assert.Empty(errors);
            var folder = Path.Combine(_root, "local", _idA.ToString(), "2.0.0");
            // Ordinal sorting makes the check independent of the order GetFiles returns; the
            // folder holds exactly the model, its diagram and the three assembly files.
            Assert.Equal(new[] { "A.cdm", "A.cdm.diagram", "ALib.dll", "ALib.pdb", "ALib.xml" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            // A fresh service (next session) finds the three versions in the folder
            service = CreateService(null);
            var all = service.ListAllMetadata(true);
            // Versions are counted separately: A 1.0, A 2.0 and B 1.0 give 3.
            Assert.Equal(3, all.Count);
            Assert.All(all, m => Assert.Equal(RepositoryLocation.Local, m.Location));
            Assert.Equal(2, service.ReadMetadatas(_idA).Count);
            var a2 = service.ReadMetadata(_idA, "2.0.0.0");
            Assert.Equal("A", a2.Name);
            Assert.Equal(Path.Combine(folder, "A.cdm"), service.GetPhysicalFileName(_idA, "2.0.0.0"));
            // This overload reads metadata straight from a model file path.
            Assert.Equal("B", service.ReadMetadata(Path.Combine(_root, "local", _idB.ToString(), "1.0.0", "B.cdm")).Name);
        }

        /// <summary>
        /// Publishes A 1.0 and B to the remote, removes the local A 1.0 (then listed as remote only),
        /// gets it back, and sees the merged list from a fresh service.
        /// </summary>
        void PublishRemotely_GetsRemoteOnlyModelBack(Uri remote)
        {
            var service = CreateService(remote);
            var models = PublishLocally(service);
            var errors = new List<PublishEventArgs>();
            service.PublishEvent += (s, e) => { if (e.Exception != null) errors.Add(e); };
            // Only A 1.0 and B go to the remote; A 2.0 stays local only, which the ExistsOnServer
            // check on A 2.0 confirms.
            service.PublishModel(models[0], RepositoryLocation.Remote, false);
            service.PublishModel(models[2], RepositoryLocation.Remote, false);
            Assert.Empty(errors);

            // A new service must rebuild its view from both stores rather than from state the
            // first one held.
            service = CreateService(remote);
            var all = service.ListAllMetadata(true);
            Assert.Equal(3, all.Count);
            var a1 = service.ReadMetadata(_idA, "1.0.0.0");
            Assert.True(a1.ExistsOnServer);
            // A model present in both stores is reported as Local with ExistsOnServer set.
            Assert.Equal(RepositoryLocation.Local, a1.Location);
            Assert.False(service.ReadMetadata(_idA, "2.0.0.0").ExistsOnServer);

            // After RemoveLocal the version folder is gone, yet A 1.0 is still listed, now as
            // Remote, and the total stays 3.
            service.RemoveLocal(a1);
            var localFolder = Path.Combine(_root, "local", _idA.ToString(), "1.0.0");
            Assert.False(Directory.Exists(localFolder));
            a1 = service.ReadMetadata(_idA, "1.0.0.0");
            Assert.Equal(RepositoryLocation.Remote, a1.Location);
            Assert.Equal(3, CreateService(remote).ListAllMetadata(true).Count);

            // Loading remote-only metadata downloads the model back into its local version folder,
            // assembly included.
            var model = service.LoadModel(a1, false, false);
            Assert.NotNull(model);
            Assert.Equal("A", ((DependencyModel)model).Name);
            Assert.True(File.Exists(Path.Combine(localFolder, "A.cdm")));
            Assert.True(File.Exists(Path.Combine(localFolder, "ALib.dll")));
            // An unknown id gives null rather than an exception.
            Assert.Null(service.LoadModelFromRemoteServer(Guid.NewGuid(), "1.0.0.0", false));
            // A service that has listed nothing yet gets a model from the server too
            Assert.Equal(_idB, CreateService(remote).LoadModelFromRemoteServer(_idB, "1.0.0.0", false).Id);
        }

        [Fact]
        public void PublishRemotely_ToAFileUri()
        {
            // The remote folder mirrors the local layout: remote/<id>/1.0.0/B.cdm.
            PublishRemotely_GetsRemoteOnlyModelBack(RemoteFolder);
            Assert.True(File.Exists(Path.Combine(_root, "remote", _idB.ToString(), "1.0.0", "B.cdm")));
        }

        /// <summary>A remote-only model got into the local store, published to the remote, then got again.</summary>
        [Fact]
        public void GotModel_PublishedToTheRemote_IsGotAgain()
        {
            var service = CreateService(RemoteFolder);
            // After this step and the RemoveLocal below, A 1.0 exists only on the remote.
            service.PublishModel(PublishLocally(service)[0], RepositoryLocation.Remote, false);
            service.RemoveLocal(service.ReadMetadata(_idA, "1.0.0.0"));

            var model = service.LoadModel(service.ReadMetadata(_idA, "1.0.0.0"), false, false);
            // Republishing the downloaded copy must leave the remote package readable, which the
            // final load checks by its id.
            service.PublishModel(model, RepositoryLocation.Remote, false);

            Assert.Equal(_idA, service.LoadModelFromRemoteServer(_idA, "1.0.0.0", false).Id);
        }

        /// <summary>A model published again, to both stores, with its model version raised: listed as the last version.</summary>
        [Fact]
        public void PublishedAgain_IsListedAsTheLastVersion()
        {
            var service = CreateService(RemoteFolder);
            var model = (DependencyModel)PublishLocally(service)[0];
            service.PublishModel(model, RepositoryLocation.Remote, false);
            // ModelVersion changes inside a transaction like any store property; the model is then
            // published to both stores with the raised value.
            using (var t = model.Store.TransactionManager.BeginTransaction("Version"))
            {
                model.ModelVersion = 1;
                t.Commit();
            }
            service.PublishModel(model, RepositoryLocation.Local, true);
            service.PublishModel(model, RepositoryLocation.Remote, false);

            Assert.True(service.ReadMetadata(_idA, "1.0.0.0").IsLastVersion);
        }

        /// <summary>A model gone from the remote since it was published there: its local copy is removed all the same.</summary>
        [Fact]
        public void RemoveLocal_OfModelGoneFromTheRemote()
        {
            var service = CreateService(RemoteFolder);
            service.PublishModel(PublishLocally(service)[0], RepositoryLocation.Remote, false);
            // Deleting the id folder from the remote folder directly means the service still holds
            // metadata saying A 1.0 is there.
            Directory.Delete(Path.Combine(_root, "remote", _idA.ToString()), true);

            // RemoveLocal must still delete the local copy although the remote one is missing.
            service.RemoveLocal(service.ReadMetadata(_idA, "1.0.0.0"));

            Assert.False(Directory.Exists(Path.Combine(_root, "local", _idA.ToString(), "1.0.0")));
        }

        [Fact]
        public void ServerDown_ListsLocalModelsAndReportsTheFailedUpload()
        {
            // Nothing listens at this URL, so every remote call fails.
            var service = CreateService(FreeLocalUrl());
            var model = PublishLocally(service)[0];
            var errors = new List<PublishEventArgs>();
            service.PublishEvent += (s, e) => { if (e.Exception != null) errors.Add(e); };

            // Listing still returns the three local models when the server cannot be reached.
            Assert.Equal(3, service.ListAllMetadata(true).Count);
            service.PublishModel(model, RepositoryLocation.Remote, false);
            // The failed upload raises exactly one event with an exception, and its FileName is
            // the package name models.cdmx.
            Assert.Equal("models.cdmx", Assert.Single(errors).FileName);
        }

        /// <summary>
        /// A model opened from the explorer is a copy in the temporary folder: a local one copied, a remote-only one
        /// downloaded; each time the asked model, also after another one was downloaded.
        /// </summary>
        [Fact]
        public void LoadModelInTemporaryPlace_GivesACopyOfTheAskedModel()
        {
            var service = CreateService(RemoteFolder);
            var models = PublishLocally(service);
            service.PublishModel(models[0], RepositoryLocation.Remote, false);
            service.PublishModel(models[2], RepositoryLocation.Remote, false);
            service.RemoveLocal(service.ReadMetadata(_idA, "1.0.0.0"));
            service.RemoveLocal(service.ReadMetadata(_idB, "1.0.0.0"));
            // The trailing separator keeps StartsWith from matching a sibling folder whose name
            // starts with "temp".
            var temp = Path.Combine(_root, "temp") + Path.DirectorySeparatorChar;

            // A 2.0 is local and copied; A 1.0 and B are remote only and downloaded. A 1.0 is
            // asked again after B's download, to check that an earlier download is not returned in
            // place of the model asked for.
            foreach (var asked in new[] { service.ReadMetadata(_idA, "2.0.0.0"), service.ReadMetadata(_idA, "1.0.0.0"), service.ReadMetadata(_idB, "1.0.0.0"), service.ReadMetadata(_idA, "1.0.0.0") })
            {
                string file = service.LoadModelInTemporaryPlace(asked);
                Assert.StartsWith(temp, file);
                var copy = service.ReadMetadata(file);
                // Joining id and version shows both in a failure message.
                Assert.Equal(asked.Id + " " + asked.Version, copy.Id + " " + copy.Version);
            }
        }

        /// <summary>Imports A 1.0, B, then A 1.0 again, each from the URL of its package: each one lands in the local store.</summary>
        [Fact]
        public void LoadModelFromUrl_ImportsTheModelLocally()
        {
            var service = CreateService(RemoteFolder);
            var models = PublishLocally(service);
            service.PublishModel(models[0], RepositoryLocation.Remote, false);
            service.PublishModel(models[2], RepositoryLocation.Remote, false);
            foreach (var id in new[] { _idA, _idB, _idA })
            {
                // Each round starts with the model removed locally, so the import must be what
                // puts it back; the second round of A removes what the first round imported.
                service.RemoveLocal(service.ReadMetadata(id, "1.0.0.0"));
                // The file provider writes the model's package as M.cdmx into the download folder
                // and returns its path.
                var package = new FileRepositoryProvider(null, RemoteFolder, new ComponentLoader(null))
                    .GetModel(id, "1.0.0.0", Path.Combine(_root, "download"), "M.cdmx");

                // AbsoluteUri turns that path into a file URL string, the input LoadModelFromUrl
                // takes.
                var info = service.LoadModelFromUrl(new Uri(package).AbsoluteUri);

                Assert.Equal(id, info.Id);
                Assert.Equal("1.0.0.0", info.Version);
                // The expected file is A.cdm or B.cdm depending on which id this round imports.
                Assert.True(File.Exists(Path.Combine(_root, "local", id.ToString(), "1.0.0", id == _idA ? "A.cdm" : "B.cdm")));
                Assert.Equal(RepositoryLocation.Local, service.ReadMetadata(id, "1.0.0.0").Location);
            }
        }
    }
}
