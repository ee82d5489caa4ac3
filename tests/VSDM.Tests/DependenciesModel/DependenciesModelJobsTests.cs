/*
 * Headless tests of the dependencies model driven through a ComponentLoader. Each test instance
 * gets its own temporary folder, a Services provider and a FolderRepository that maps an id and
 * version to a .cdm path; Dispose clears the loader cache and deletes the folder. Models come from
 * the loader and are changed only inside transactions, through InTransaction, AddProject and
 * AddAssembly, so the store's rules act on each change. The tests cover save-and-load round trips,
 * version upgrades, the effects of rules, validation messages and reference resolution. Libraries
 * used by external components are first saved into the repository folder with SaveLibrary, so they
 * can be loaded back through FolderRepository.LoadModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Xunit;
using ZalbeRia.VSDM;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.DependenciesModel.Services;
using ZalbeRia.VSDM.Repository;
using DM = ZalbeRia.VSDM.DependenciesModel;

namespace VSDM.Tests.DependenciesModel
{
    /// <summary>
    /// Jobs M1-M4 of the dependencies model, headless: models built in a store of the loader and
    /// .cdm files written in a temporary folder.
    /// </summary>
    public class DependenciesModelJobsTests : IDisposable
    {
        /// <summary>
        /// Answers only two service types: IRepositoryService from the field, and a new
        /// DependencyService on every IDependencyService request. Every other type gets null.
        /// </summary>
        private sealed class Services : IServiceProvider
        {
            /// <summary>
            /// Set after the loader is built, because FolderRepository needs that loader.
            /// </summary>
            internal IRepositoryService Repository;

            public object GetService(Type serviceType)
            {
                if (serviceType == typeof(IRepositoryService))
                    return Repository;
                return serviceType == typeof(IDependencyService) ? new DependencyService(this) : null;
            }
        }

        /// <summary>A repository of models saved in a folder as id/version/model.cdm (what the version rule asks of it).</summary>
        private sealed class FolderRepository : IRepositoryService
        {
            /// <summary>
            /// Root folder under which models are stored as id/version/model.cdm.
            /// </summary>
            private readonly string _root;
            private readonly ComponentLoader _loader;

            public FolderRepository(string root, ComponentLoader loader)
            {
                _root = root;
                _loader = loader;
            }

            /// <summary>
            /// Both events accept and drop handlers, so nothing is ever raised.
            /// </summary>
            public event EventHandler<PublishEventArgs> PublishEvent { add { } remove { } }
            public event EventHandler<MetadataChangedEventArgs> MetadataChanged { add { } remove { } }
            public string GetPhysicalFileName(Guid id, string version) { return Path.Combine(_root, id.ToString(), version, "model.cdm"); }
            /// <summary>
            /// Loads straight from the path through the loader; modelID, version and forceReload
            /// are ignored.
            /// </summary>
            public IVSDMModel LoadModel(string location, Guid modelID, string version, bool enableCache, bool forceReload) { return _loader.LoadModel(location, enableCache); }
            /// <summary>
            /// Every remaining member throws NotSupportedException, so any use of it fails the
            /// test.
            /// </summary>
            public List<ModelInfo> ListAllMetadata(bool forceReload) { throw new NotSupportedException(); }
            public ModelInfo ReadMetadata(Guid id, string version) { throw new NotSupportedException(); }
            public ModelInfo ReadMetadata(string location) { throw new NotSupportedException(); }
            public List<ModelInfo> ReadMetadatas(Guid id) { throw new NotSupportedException(); }
            public void PublishModel(IVSDMModel model, RepositoryLocation location, bool saveBefore) { throw new NotSupportedException(); }
            public void RemoveLocal(ModelInfo metadata) { throw new NotSupportedException(); }
            public ModelInfo LoadModelFromRemoteServer(Guid id, string version, bool loadInATemporaryPlace) { throw new NotSupportedException(); }
            public ModelInfo LoadModelFromUrl(string url) { throw new NotSupportedException(); }
            public IVSDMModel LoadModel(ModelInfo metadata, bool enableCache, bool forceReload) { throw new NotSupportedException(); }
            public string LoadModelInTemporaryPlace(ModelInfo metadata) { throw new NotSupportedException(); }
            public IVSDMModel CreateModel(string name, string version, Guid initialId, bool saveOnDisk) { throw new NotSupportedException(); }
            public void OpenModel(ModelInfo metadata) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// A new folder name per instance; xunit creates a new class instance for each test, so
        /// tests never share files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "vsdm005-" + Guid.NewGuid().ToString("N"));
        private readonly Services _services = new Services();
        private readonly ComponentLoader _loader;

        public DependenciesModelJobsTests()
        {
            Directory.CreateDirectory(_folder);
            // The loader is built from _services before Repository is set, since the repository is
            // given this same loader.
            _loader = new ComponentLoader(_services);
            _services.Repository = new FolderRepository(Path.Combine(_folder, "repository"), _loader);
        }

        public void Dispose()
        {
            // Clears the loader's cached models before the folder holding their files is removed.
            _loader.ClearCache();
            Directory.Delete(_folder, true);
        }

        private DependencyModel NewModel(string name)
        {
            return (DependencyModel)_loader.CreateModel(name, "1.2.0.0", Guid.Empty);
        }

        /// <summary>
        /// Returns the action's result after commit. If the action throws, the using block disposes
        /// the transaction uncommitted, which rolls the change back; M2 tests rely on this.
        /// </summary>
        private static T InTransaction<T>(Store store, Func<T> action)
        {
            using (Transaction t = store.TransactionManager.BeginTransaction("test"))
            {
                T result = action();
                t.Commit();
                return result;
            }
        }

        private static VSProjectElement AddProject(DependencyModel model, string name)
        {
            return InTransaction(model.Store, () =>
            {
                // Each project gets a fresh ProjectGuid, which the round trip in M1 checks.
                var p = new VSProjectElement(model.Store) { Name = name, ProjectGuid = Guid.NewGuid() };
                model.InternalElements.Add(p);
                return p;
            });
        }

        private static AssemblyElement AddAssembly(DependencyModel model, string name, string location)
        {
            return InTransaction(model.Store, () =>
            {
                var a = new AssemblyElement(model.Store) { Name = name, Version = "2.0.0.0", InitialLocation = location };
                model.InternalElements.Add(a);
                return a;
            });
        }

        // M1: a model with sub-models, projects, assemblies, artifacts, an external component and references
        // is saved by the loader and read back the same; a file of version 0.9.0.0 is upgraded on load.
        [Fact]
        public void M1_SavedModelLoadsBackAndOldVersionIsUpgraded()
        {
            DependencyModel model = NewModel("App");
            VSProjectElement web = AddProject(model, "Web");
            VSProjectElement core = AddProject(model, "Core");
            AssemblyElement log = AddAssembly(model, "Log", "lib/Log.dll");
            // The lambda returns 0 only because InTransaction needs a result.
            InTransaction(model.Store, () =>
            {
                new ProjectReference(web, core);
                // The assembly reference carries a non-default scope and configuration, so the
                // round trip can check both.
                new Reference(web, log) { Scope = DM.ReferenceScope.Runtime, ConfigurationName = "Release" };
                var art = new ArtifactElement(model.Store) { Name = "readme.txt", FilePath = "docs/readme.txt" };
                model.ExternalElements.Add(art);
                new Reference(web, art);
                var component = new ExternalComponent(model.Store) { Name = "Framework", ModelMoniker = Guid.NewGuid() };
                model.ExternalElements.Add(component);
                component.Ports.Add(new ExternalComponentPort(model.Store) { Name = "System.dll", Version = "4.0.0.0" });
                var first = new SubModel(model.Store) { Name = "Sub1" };
                var second = new SubModel(model.Store) { Name = "Sub2" };
                model.ExternalElements.Add(first);
                model.ExternalElements.Add(second);
                // A link from Sub1 to Sub2 that M1 finds again after loading.
                new SubModelReference(first, second);
                model.PublicationRoot = web;
                model.Kind = ComponentKind.Dynamic;
                model.Description = "desc";
                model.DocUrl = "http://doc";
                model.RepositoryPath = "apps/app";
                model.ModelVersion = 7;
                model.Visibility = DM.Visibility.ExposedToModel;
                model.DefaultNamespace = "App.Ns";
                core.OutputFolder = "$(SolutionDir)bin";
                core.SolutionFolder = "Libs";
                core.DefaultNamespace = "Core.Ns";
                core.Template = "lib.vstemplate";
                core.ProjectFileName = "Core/Core.csproj";
                core.Visibility = DM.Visibility.Internal;
                log.StrongName = "Log, Version=2.0.0.0";
                component.Version = "4.0.0.0";
                component.IsSubComponent = true;
                var setup = new Installer(model.Store) { Command = "setup.exe", Condition = "c", Arguments = "/q", Order = 3, Description = "d" };
                model.Installers.Add(setup);
                return 0;
            });

            string file = Path.Combine(_folder, "App.cdm");
            _loader.Save(model, file);
            Assert.Contains("dslVersion=\"0.9.1.0\"", File.ReadAllText(file));

            // The second argument turns the cache off, so a fresh model is read from disk.
            var loaded = (DependencyModel)_loader.LoadModel(file, false);
            Assert.NotNull(loaded);
            Assert.Equal("App", loaded.Name);
            Assert.Equal(model.Id, loaded.Id);
            var loadedWeb = (VSProjectElement)loaded.FindVSProject("Web");
            Assert.Equal(web.ProjectGuid, loadedWeb.ProjectGuid);
            // The loaded publication root is the very Web element, resolved through its moniker.
            Assert.Same(loadedWeb, loaded.PublicationRoot);
            var projectLink = ProjectReference.GetLinksToReferences(loadedWeb).Single();
            Assert.Equal("Core", projectLink.Reference.Name);
            var assemblyLink = Reference.GetLinksToReferences(loadedWeb).Single(r => r.ReferenceTarget is AssemblyElement);
            Assert.Equal(DM.ReferenceScope.Runtime, assemblyLink.Scope);
            Assert.Equal("Release", assemblyLink.ConfigurationName);
            Assert.Equal("2.0.0.0", ((AssemblyElement)assemblyLink.ReferenceTarget).Version);
            Assert.Equal("docs/readme.txt", loaded.ExternalElements.OfType<ArtifactElement>().Single().FilePath);
            // SubModel elements are also of type ExternalComponent, so they are skipped to reach
            // Framework.
            Assert.Equal("System.dll", loaded.ExternalElements.OfType<ExternalComponent>().First(c => !(c is SubModel)).Ports.Single().Name);
            SubModel loadedFirst = loaded.ExternalElements.OfType<SubModel>().Single(s => s.Name == "Sub1");
            Assert.Equal("Sub2", SubModelReference.GetLinksToSource(loadedFirst).Single().TargetSubModel.Name);
            // Every other property comes back as it was.
            Func<ModelElement, string> props = e => string.Join("|", e.GetDomainClass().AllDomainProperties
                .Where(d => d.Kind == DomainPropertyKind.Normal).OrderBy(d => d.Name).Select(d => d.Name + "=" + d.GetValue(e)));
            // Collects the model, its internal and external elements, installers and the
            // references from internal elements, and sorts their property strings, so the
            // comparison ignores collection order.
            Func<DependencyModel, string[]> all = m => new ModelElement[] { m }.Concat(m.InternalElements).Concat(m.ExternalElements).Concat(m.Installers)
                .Concat(m.InternalElements.SelectMany(ie => Reference.GetLinksToReferences(ie))).Select(props).OrderBy(x => x).ToArray();
            Assert.Equal(all(model), all(loaded));
            // The installer's Arguments and Order must be among the restored values.
            Assert.Contains(all(loaded), x => x.Contains("Arguments=/q") && x.Contains("Order=3"));

            // The same file as written by version 0.9.0.0 of the tool.
            string old = Path.Combine(_folder, "Old.cdm");
            // Rewriting only the version attribute imitates a file written by version 0.9.0.0.
            File.WriteAllText(old, File.ReadAllText(file).Replace("dslVersion=\"0.9.1.0\"", "dslVersion=\"0.9.0.0\""));
            var upgraded = (DependencyModel)_loader.LoadModel(old, false);
            Assert.NotNull(upgraded);
            Assert.Equal(2, upgraded.InternalElements.OfType<VSProjectElement>().Count());
            // Loading the old file rewrites it on disk with the current version.
            Assert.Contains("0.9.1.0", File.ReadAllText(old));
        }

        // M2: a reference closing a cycle between projects is refused when the host enables the rule.
        [Fact]
        public void M2_CyclicProjectReferenceIsRefused()
        {
            DependencyModel model = NewModel("Cycle");
            // Enabled as the designer (006) does; the rule is internal to 005.
            model.Store.RuleManager.EnableRule(typeof(DependencyModel).Assembly.GetType("ZalbeRia.VSDM.DependenciesModel.Rules.CyclicReferenceAddRule", true));
            VSProjectElement a = AddProject(model, "A");
            VSProjectElement b = AddProject(model, "B");
            VSProjectElement c = AddProject(model, "C");
            // Builds the chain A→B→C.
            InTransaction(model.Store, () => { a.References.Add(b); b.References.Add(c); return 0; });

            // C→A would close the cycle A→B→C→A; the rule throws, and the uncommitted transaction
            // rolls the add back.
            Assert.Throws<InvalidOperationException>(() => InTransaction(model.Store, () => { c.References.Add(a); return 0; }));
            Assert.Empty(c.References);
            // A reference that closes no cycle is kept.
            InTransaction(model.Store, () => { a.References.Add(c); return 0; });
            Assert.Equal(2, a.References.Count);
        }

        // M2: the name of an artifact and of an installer follows its file; deleting the publication root clears it.
        [Fact]
        public void M2_RenameIsCarriedAndDeletedPublicationRootIsCleared()
        {
            DependencyModel model = NewModel("Names");
            var art = InTransaction(model.Store, () =>
            {
                var a = new ArtifactElement(model.Store);
                model.ExternalElements.Add(a);
                // FilePath is set after the artifact is added, and the name follows it:
                // "docs/guide.pdf" gives "guide.pdf".
                a.FilePath = Path.Combine("docs", "guide.pdf");
                return a;
            });
            Assert.Equal("guide.pdf", art.Name);
            var installer = InTransaction(model.Store, () =>
            {
                var i = new Installer(model.Store);
                model.Installers.Add(i);
                // The installer's name follows Command the same way: "setup/vcredist.exe" gives
                // "vcredist.exe".
                i.Command = Path.Combine("setup", "vcredist.exe");
                return i;
            });
            Assert.Equal("vcredist.exe", installer.Name);

            VSProjectElement root = AddProject(model, "Root");
            InTransaction(model.Store, () => { model.PublicationRoot = root; return 0; });
            // Deleting the element that PublicationRoot points to clears the property instead of
            // leaving it dangling.
            InTransaction(model.Store, () => { root.Delete(); return 0; });
            Assert.Null(model.PublicationRoot);
        }

        // M1: the model and its .diagram saved and loaded together (as the designer does): each element keeps its one shape
        // and each reference its one connector, also after an upgrade of both files from version 0.9.0.0.
        [Fact]
        public void M1_DiagramIsSavedAndLoadedWithTheModel()
        {
            DependencyModel model = NewModel("Drawn");
            VSProjectElement web = AddProject(model, "Web");
            AssemblyElement log = AddAssembly(model, "Log", "lib/Log.dll");
            InTransaction(model.Store, () =>
            {
                SubModel sub = new SubModel(model.Store) { Name = "Sub" }, other = new SubModel(model.Store) { Name = "Other" };
                model.ExternalElements.Add(sub);
                model.ExternalElements.Add(other);
                new Reference(web, log);
                // Returns the link only because InTransaction needs a result.
                return new SubModelReference(sub, other);
            });
            string file = Path.Combine(_folder, "Drawn.cdm");
            _loader.Save(model, file);

            // Loads the model and its .diagram into the given store inside a transaction; any
            // serialization message fails the test.
            Func<Store, DependencyModel> load = store => InTransaction(store, () =>
            {
                var loadResult = new SerializationResult();
                DependencyModel m = VisualStudioDependenciesManagerSerializationHelper.Instance.LoadModelAndDiagram(loadResult, store, file, file + ".diagram", null, null);
                Assert.Empty(loadResult.Select(r => r.Message));
                return m;
            });
            // Maps element name to shape id, leaving out the diagram itself. ToDictionary throws
            // on a repeated name, so an element with two shapes fails the test.
            Func<DependencyModel, Dictionary<string, Guid>> shapes = m => m.Store.ElementDirectory.FindElements<Microsoft.VisualStudio.Modeling.Diagrams.NodeShape>()
                .Where(s => !(s is DependenciesModelDiagram)).ToDictionary(s => ((Element)s.ModelElement).Name, s => s.Id);
            // Describes each connector as "LinkType source>target" and sorts the list, so doubles
            // or losses show up in the comparison.
            Func<DependencyModel, string[]> connectors = m => m.Store.ElementDirectory.FindElements<Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape>()
                .Select(c => c.GetType().Name + " " + ((Element)((ElementLink)c.ModelElement).LinkedElements[0]).Name + ">" + ((Element)c.ToShape.ModelElement).Name)
                .OrderBy(c => c).ToArray();
            // Each load uses a new store with the diagram domain model and this model's domain
            // model.
            var store1 = new Store(typeof(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel), typeof(VisualStudioDependenciesManagerDomainModel));
            DependencyModel first = load(store1);
            var diagram = store1.ElementDirectory.FindElements<DependenciesModelDiagram>().Single();
            var result = new SerializationResult();
            // Saving the diagram of the first load fixes the shape ids, so the second load can be
            // compared id by id.
            VisualStudioDependenciesManagerSerializationHelper.Instance.SaveModelAndDiagram(result, first, file, diagram, file + ".diagram");
            Assert.False(result.Failed);

            DependencyModel second = load(new Store(typeof(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel), typeof(VisualStudioDependenciesManagerDomainModel)));
            Assert.Equal(new[] { "Log", "Other", "Sub", "Web" }, shapes(second).Keys.OrderBy(k => k));
            // Equal ids show that the shapes were read back, not created again.
            Assert.Equal(shapes(first).OrderBy(p => p.Key), shapes(second).OrderBy(p => p.Key));
            Assert.Equal(new[] { "ReferenceLink Web>Log", "SubModelReferenceLink Sub>Other" }, connectors(first));
            Assert.Equal(connectors(first), connectors(second));

            // Both files as written by version 0.9.0.0: the upgrade (the designer's way) makes them load again.
            foreach (string f in new[] { file, file + ".diagram" })
                File.WriteAllText(f, File.ReadAllText(f).Replace("dslVersion=\"0.9.1.0\"", "dslVersion=\"0.9.0.0\""));
            // Returns true once the model and its diagram have been upgraded.
            Assert.True(_loader.UpgradeModelIfNeeded(file, null));
            DependencyModel third = load(new Store(typeof(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel), typeof(VisualStudioDependenciesManagerDomainModel)));
            Assert.Equal(shapes(first).OrderBy(p => p.Key), shapes(third).OrderBy(p => p.Key));
            Assert.Equal(connectors(first), connectors(third));
        }

        // M1: a file whose publication root points nowhere fails to load with the message at its line and column;
        // the loader's metadata of it is a "Loading error" entry, not an exception.
        [Fact]
        public void M1_UnresolvedReferenceIsReportedWithLineAndColumn()
        {
            string file = Path.Combine(_folder, "Broken.cdm");
            Guid missing = Guid.NewGuid();
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<dependencyModel dslVersion=\"0.9.1.0\" Id=\"" + Guid.NewGuid() +
                "\" name=\"Broken\" xmlns=\"http://schemas.microsoft.com/dsltools/VisualStudioDependenciesManager\">\n" +
                "  <publicationRoot><projectMoniker Id=\"" + missing + "\" /></publicationRoot>\n</dependencyModel>");

            var result = new SerializationResult();
            var store = new Store(typeof(Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel), typeof(VisualStudioDependenciesManagerDomainModel));
            // The second argument marks the transaction as a serializing one, as loading needs.
            using (store.TransactionManager.BeginTransaction("load", true))
                VisualStudioDependenciesManagerSerializationHelper.Instance.LoadModel(result, store, file, null, null);

            Assert.True(result.Failed);
            SerializationMessage message = Assert.Single(result);
            Assert.Contains(missing.ToString(), message.Message);
            Assert.Equal(3, message.Line);
            Assert.Equal(21, message.Column);
            // GetMetadata does not throw on this file; it returns an entry named "Loading error :
            // " plus the model name.
            Assert.Equal("Loading error : Broken", _loader.GetMetadata(file).Name);
        }

        // M2: changing the version of an external component brings its ports in line with that version of the model; a
        // reference to LibA, published again under a new id, moves to its new port with its scope and configuration.
        [Fact]
        public void M2_VersionChangeOfExternalComponentSyncsItsPorts()
        {
            Guid libId = Guid.NewGuid();
            SaveLibrary(libId, "1.0.0.0", "LibA");
            SaveLibrary(libId, "2.0.0.0", "LibA", "LibB");
            DependencyModel app = NewModel("App");

            ExternalComponent component = InTransaction(app.Store, () =>
            {
                // ModelMoniker is set before Version; setting Version makes the rule load that
                // version from the repository and build the ports.
                var c = new ExternalComponent(app.Store) { ModelMoniker = libId };
                app.ExternalElements.Add(c);
                c.Version = "1.0.0.0";
                return c;
            });
            // The component's name comes from the loaded library model, "Lib".
            Assert.Equal("Lib", component.Name);
            Assert.Equal(new[] { "LibA" }, component.Ports.Select(p => p.Name));
            Assert.Equal("1.0.0.0", component.Ports.Single().Version);
            VSProjectElement web = AddProject(app, "Web");
            // The reference carries scope and configuration that must survive the move to the new
            // port.
            InTransaction(app.Store, () => new Reference(web, component.Ports.Single()) { Scope = DM.ReferenceScope.Build | DM.ReferenceScope.Publish, ConfigurationName = "Debug" });

            InTransaction(app.Store, () => { component.Version = "2.0.0.0"; return 0; });
            Assert.Equal(new[] { "LibA", "LibB" }, component.Ports.Select(p => p.Name).OrderBy(n => n));
            Assert.All(component.Ports, p => Assert.Equal("2.0.0.0", p.Version));
            Reference moved = Reference.GetLinksToReferences(web).Single();
            Assert.Equal("LibA", ((ExternalComponentPort)moved.ReferenceTarget).Name);
            Assert.Equal(DM.ReferenceScope.Build | DM.ReferenceScope.Publish, moved.Scope);
            Assert.Equal("Debug", moved.ConfigurationName);
        }

        // M2: a local project that the component's model publishes becomes a port of the component; the references
        // to it move onto the port and, as references to a port, lose the Runtime scope.
        [Fact]
        public void M2_ProjectPublishedByComponentIsReplacedByItsPort()
        {
            Guid libId = Guid.NewGuid();
            // The library model publishes a project named Core.dll, the same name as the local
            // project below.
            var lib = (DependencyModel)_loader.CreateModel("Lib", "1.0.0.0", libId);
            AddProject(lib, "Core.dll");
            // Saved at its repository path so the rule can find it by id and version.
            _loader.Save(lib, _services.Repository.GetPhysicalFileName(libId, "1.0.0.0"));
            DependencyModel app = NewModel("App");
            VSProjectElement web = AddProject(app, "Web");
            VSProjectElement core = AddProject(app, "Core.dll");
            // The reference has Build and Runtime scopes; only Build survives the move.
            InTransaction(app.Store, () => new Reference(web, core) { Scope = DM.ReferenceScope.Build | DM.ReferenceScope.Runtime, ConfigurationName = "Debug" });

            ExternalComponent component = InTransaction(app.Store, () =>
            {
                var c = new ExternalComponent(app.Store) { ModelMoniker = libId };
                app.ExternalElements.Add(c);
                c.Version = "1.0.0.0";
                return c;
            });

            // The local project with the published name is deleted once the component is added.
            Assert.True(core.IsDeleted);
            Reference moved = Reference.GetLinksToReferences(web).Single();
            Assert.Same(component.Ports.Single(), moved.ReferenceTarget);
            // Build|Runtime becomes Build, because references to a port lose the Runtime scope.
            Assert.Equal(DM.ReferenceScope.Build, moved.Scope);
            Assert.Equal("Debug", moved.ConfigurationName);
        }

        private void SaveLibrary(Guid id, string version, params string[] assemblies)
        {
            // Saves a library model with one assembly per name, all carrying the model's version,
            // at its repository path.
            var lib = (DependencyModel)_loader.CreateModel("Lib", version, id);
            foreach (string name in assemblies)
                InTransaction(lib.Store, () => { var a = new AssemblyElement(lib.Store) { Name = name, Version = version }; lib.InternalElements.Add(a); return a; });
            _loader.Save(lib, _services.Repository.GetPhysicalFileName(id, version));
        }

        // M2: a Default model turned Static is emptied; the other way keeps its elements.
        [Fact]
        public void M2_KindChangeFromDefaultToStaticEmptiesTheModel()
        {
            DependencyModel model = NewModel("Kinds");
            AddProject(model, "P");
            // Setting Kind to Default keeps the project.
            InTransaction(model.Store, () => { model.Kind = ComponentKind.Default; return 0; });
            Assert.Single(model.InternalElements);

            InTransaction(model.Store, () => { model.Kind = ComponentKind.Static; return 0; });
            Assert.Empty(model.InternalElements);
        }

        // M2: with no solution the internals-visible-to attribute cannot be set in the projects: the change is rolled back.
        [Fact]
        public void M2_InternalsVisibleWithoutSolutionIsRolledBack()
        {
            DependencyModel model = NewModel("Friends");
            VSProjectElement a = AddProject(model, "A");
            VSProjectElement b = AddProject(model, "B");
            ProjectReference link = InTransaction(model.Store, () => new ProjectReference(a, b));

            // No solution is open, so the change cannot reach the projects and is undone.
            InTransaction(model.Store, () => { link.InternalsVisible = true; return 0; });

            // The flag is back to false, and the link itself survives.
            Assert.False(link.InternalsVisible);
            Assert.Same(link, ProjectReference.GetLinksToReferences(a).Single());
        }

        // M3: validating an invalid model reports the ValidationStrings messages.
        [Fact]
        public void M3_InvalidModelReportsValidationMessages()
        {
            DependencyModel model = NewModel("Invalid");
            InTransaction(model.Store, () =>
            {
                // The faults: an empty name, version "1.0", no publication root, an artifact
                // without a file path and a reference with an empty configuration.
                model.Name = string.Empty;
                model.Version = "1.0";
                var art = new ArtifactElement(model.Store) { Name = "x" };
                model.ExternalElements.Add(art);
                var p = new VSProjectElement(model.Store) { Name = "P" };
                model.InternalElements.Add(p);
                return new Reference(p, art) { ConfigurationName = string.Empty };
            });

            var controller = new ValidationController();
            // Runs the Open, Menu and Custom validation categories over the whole default
            // partition.
            controller.Validate(model.Store.DefaultPartition, ValidationCategories.Open | ValidationCategories.Menu | ValidationCategories.Custom);
            var messages = controller.ValidationMessages.Select(m => m.Description).ToList();

            Assert.Contains("Missing or Invalid Version Number", messages);
            Assert.Contains("Missing or Incorect Name", messages);
            Assert.Contains("Model must have exactly one publication root", messages);
            Assert.Contains("File Name cannot be null or empty", messages);
            // The publication-root message is reported as a warning, not an error.
            Assert.Contains(controller.ValidationMessages, m => m.Type == ViolationType.Warning && m.Description.StartsWith("Model must have"));
            // A reference without configuration is reported against both its ends.
            ValidationMessage noConfiguration = controller.ValidationMessages.Single(m => m.Description == "Configuration Mode cannot be empty");
            // The message lists both the project and the artifact.
            Assert.Equal(new[] { "P", "x" }, noConfiguration.Elements.Select(e => ((Element)e).Name).OrderBy(n => n));
        }

        // M4: the references of each scope, for a model of assemblies only (no solution needed).
        [Fact]
        public void M4_ReferencesOfEachScope()
        {
            string bin = Path.Combine(_folder, "bin");
            Directory.CreateDirectory(bin);
            string logFile = Path.Combine(bin, "Log.dll");
            // An empty Log.dll is enough: only the file's existence is used.
            File.WriteAllText(logFile, string.Empty);

            DependencyModel model = NewModel("Scopes");
            // App has no import location, so its path falls back to the binary beside the model.
            AssemblyElement app = AddAssembly(model, "App", null);
            AssemblyElement log = AddAssembly(model, "Log", logFile);
            InTransaction(model.Store, () => { new Reference(app, log) { Scope = DM.ReferenceScope.Runtime }; return 0; });
            // The model's file name gives the folder for that fallback: _folder/App.dll.
            model.ModelFileName = Path.Combine(_folder, "Scopes.cdm");

            IVSDMModel contract = model;
            // Sorted full paths of the references for one scope.
            Func<ZalbeRia.VSDM.ReferenceScope, List<string>> paths = scope =>
                contract.GetReferences(scope, "*").Select(r => r.FullPath).OrderBy(p => p).ToList();

            // Each scope: the file the assembly was imported from, when it exists, else the binary beside the model.
            foreach (var scope in new[] { ZalbeRia.VSDM.ReferenceScope.Compilation, ZalbeRia.VSDM.ReferenceScope.Runtime, ZalbeRia.VSDM.ReferenceScope.All })
                Assert.Equal(new[] { Path.Combine(_folder, "App.dll"), logFile }.OrderBy(p => p), paths(scope));
            // All references are file references.
            Assert.All(contract.GetReferences(ZalbeRia.VSDM.ReferenceScope.All, "*"), r => Assert.Equal(ReferenceType.File, r.Type));
            Assert.Equal(2, contract.GetReferences(ZalbeRia.VSDM.ReferenceScope.All, "*").Count());
        }

        // M4: two versions of one model, each holding the other as its sub-component: the walk ends and reaches the
        // assemblies of both versions.
        [Fact]
        public void M4_SubComponentVersionsHoldingEachOtherAreBothWalked()
        {
            Guid id = Guid.NewGuid();
            foreach (string[] versions in new[] { new[] { "1.0.0.0", "2.0.0.0" }, new[] { "2.0.0.0", "1.0.0.0" } })
            {
                var model = (DependencyModel)_loader.CreateModel("App", versions[0], id);
                // versions[0][0] is the first character of the version, so the assemblies are Lib1
                // and Lib2.
                AddAssembly(model, "Lib" + versions[0][0], null);
                InTransaction(model.Store, () =>
                {
                    var c = new ExternalComponent(model.Store) { Name = "App", ModelMoniker = id, IsSubComponent = true };
                    model.ExternalElements.Add(c);
                    c.Version = versions[1];
                    return c;
                });
                _loader.Save(model, _services.Repository.GetPhysicalFileName(id, versions[0]));
            }
            // Clears the cache so both versions are read back from disk.
            _loader.ClearCache();
            // The cache is on for this load.
            IVSDMModel app = _loader.LoadModel(_services.Repository.GetPhysicalFileName(id, "2.0.0.0"), true);

            Assert.Equal(new[] { "Lib1.dll", "Lib2.dll" },
                app.GetReferences(ZalbeRia.VSDM.ReferenceScope.All, "*").Select(r => Path.GetFileName(r.FullPath)).OrderBy(n => n));
        }
    }
}
