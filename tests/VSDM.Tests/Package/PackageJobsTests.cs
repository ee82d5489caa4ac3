using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Shell;
using OLECMDF = Microsoft.VisualStudio.OLE.Interop.OLECMDF;
using VisualStudioHost;
using VSDMHost;
using Xunit;
using ZalbeRia.VSDM;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.VisualStudio;

namespace VSDM.Tests.Package
{
    /// <summary>
    /// The package as the example (examples/VSDMHost) joins it: sited in the host stand-in with a sample solution (Lib, with
    /// lib/Vendor.Log.dll, and App referencing Lib and lib/Ext.dll), a local and a file-URI remote repository. The user answers the
    /// dialogs (VSDMHost.User). WinForms: run under Xvfb (xvfb-run -a dotnet test).
    /// </summary>
    public class PackageJobsTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "VSDM.Tests.Package-" + Guid.NewGuid().ToString("N"));
        private readonly VsHost _host = new VsHost { Quiet = true };
        private readonly VisualStudioDependenciesManagerPackage _package;

        public PackageJobsTests()
        {
            _package = Program.Start(_host, _root);
            User.Start();
        }

        public void Dispose()
        {
            foreach (var frame in _host.Frames) frame.Form.Close();
            Directory.Delete(_root, true);
        }

        private T Service<T>() where T : class
        {
            return ((IServiceProvider)_package).GetService<T>();
        }

        // M6: the solution's projects become the model's elements; App's third-party reference becomes an assembly of the
        // model (the user's choice), referenced from App; the model is saved beside the solution.
        [Fact]
        public void M6_ReverseSolutionBuildsModelFromProjects()
        {
            DependencyModel model = Program.ReverseSolution(_package);

            Assert.Equal(new[] { "App.exe", "Ext", "Lib.dll" }, model.InternalElements.Select(e => e.Name).OrderBy(n => n).ToArray());
            var app = (VSProjectElement)model.FindVSProject("App.exe");
            Assert.Equal(SampleSolution.AppGuid, app.ProjectGuid);
            Assert.Equal(new[] { "Ext", "Lib.dll" }, Reference.GetLinksToReferences(app).Select(r => ((Element)r.ReferenceTarget).Name).OrderBy(n => n).ToArray());
            Assert.True(File.Exists(Path.Combine(_root, "Sample", "Sample.cdm")));
        }

        // M6/M7: Lib's Vendor.Log.dll, which no model publishes, becomes a new external component (the user's choice) with its
        // port, referenced from Lib; a second reverse changes nothing and makes no second Vendor.Log model.
        [Fact]
        public void M6_ReverseGivesNewExternalComponentItsPortOnce()
        {
            DependencyModel model = Program.ReverseSolution(_package);

            var log = model.ExternalElements.OfType<ExternalComponent>().Single(c => c.Name == "Vendor.Log");
            Assert.Equal(new[] { "Vendor.Log" }, log.Ports.Select(p => p.Name).ToArray());
            Assert.Contains(Reference.GetLinksToReferences((InternalElement)model.FindVSProject("Lib.dll")), r => r.ReferenceTarget == log.Ports[0]);
            Assert.False(Service<IDependenciesSynchronizer>().ReverseSolution(model, Service<ISolutionManagerService>().CurrentSolution, null));
            Assert.Single(Service<IRepositoryService>().ListAllMetadata(false), m => m.Name == "Vendor.Log");
        }

        // M5: after a build, the runtime binaries of the solution's model (the third-party Ext.dll) are in App's output folder.
        [Fact]
        public void M5_BuildCopiesRuntimeBinariesToOutputFolder()
        {
            Program.ReverseSolution(_package);

            _host.Build();

            Assert.True(File.Exists(Path.Combine(_root, "Sample", "App", "bin", "Debug", "Ext.dll")));
            Assert.False(File.Exists(Path.Combine(_root, "Sample", "Lib", "bin", "Debug", "Ext.dll")));
            // Ext.dll comes without a .pdb: the copy reports no error.
            Assert.DoesNotContain(_host.Entries, e => e.Contains("Error when copying"));
        }

        // M5: an output folder written as in MSBuild, the target directory followed by a folder name, gets the binaries.
        [Fact]
        public void M5_BuildCopiesToFolderAfterTargetDir()
        {
            DependencyModel model = Program.ReverseSolution(_package);
            using (var t = model.Store.TransactionManager.BeginTransaction("Output folder"))
            {
                ((VSProjectElement)model.FindVSProject("App.exe")).OutputFolder = "$(TargetDir)lib";
                t.Commit();
            }
            Service<IModelLoader>().Save(model);

            _host.Build();

            Assert.True(File.Exists(Path.Combine(_root, "Sample", "App", "bin", "Debug", "lib", "Ext.dll")));
        }

        // M9: the commands by their ids: the explorer lists local and remote models; in the designer, show documentation
        // opens the selected model's URL (disabled without one), publish model puts the open model in the repository.
        [Fact]
        public void M9_CommandsByIdWorkOnModels()
        {
            var repository = Service<IRepositoryService>();
            Program.Publish(repository, "Framework", "http://127.0.0.1/doc/framework", RepositoryLocation.Local);
            Program.Publish(repository, "Tools", null, RepositoryLocation.Local);
            repository.RemoveLocal(Program.Publish(repository, "Shared", null, RepositoryLocation.Local, RepositoryLocation.Server).Metadata);
            DependencyModel model = Program.ReverseSolution(_package);

            var tree = Program.ShowRepositoryExplorer(_host, _package);
            var versions = tree.Nodes[0].Nodes.Cast<System.Windows.Forms.TreeNode>().ToDictionary(n => n.Text, n => n.Nodes[0].Text);
            Assert.Equal("1.0.0.0 [" + RepositoryLocation.Local + "]", versions["Framework"]);
            Assert.Equal("1.0.0.0 [" + RepositoryLocation.Remote + "]", versions["Shared"]);

            var view = (DiagramDocView)_host.OpenDocument(model.ModelFileName);
            Program.Select(view, Program.Drop(view, repository, "Tools"));
            Assert.Equal((uint)OLECMDF.OLECMDF_SUPPORTED, _host.QueryStatus(_package, VSDMBaseCommand.CommandSetGuid, VisualStudioDependenciesManagerPackage.cmdidShowDocumentation) & (uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED));
            Program.Select(view, Program.Drop(view, repository, "Framework"));
            Program.Exec(_host, _package, VisualStudioDependenciesManagerPackage.cmdidShowDocumentation);
            Program.Pump(() => Browser.Urls.Length > 0);
            Assert.Equal(new[] { "http://127.0.0.1/doc/framework" }, Browser.Urls);

            Program.Select(view, null);
            Program.Exec(_host, _package, VisualStudioDependenciesManagerPackage.cmdidPublishModel);
            Assert.Contains(repository.ListAllMetadata(true), m => m.Name == "Sample" && m.Location == RepositoryLocation.Local);
        }

        // M9: a model whose repository path is apps\web sits in nested folders of the repository window; selecting its version
        // reports the model once.
        [Fact]
        public void M9_RepositoryWindowNestsPathAndReportsSelectionOnce()
        {
            var repository = Service<IRepositoryService>();
            var web = (DependencyModel)repository.CreateModel("Web", "1.0.0.0", Guid.NewGuid(), true);
            using (var t = web.Store.TransactionManager.BeginTransaction("Path"))
            {
                web.RepositoryPath = @"apps\web";
                t.Commit();
            }
            repository.PublishModel(web, RepositoryLocation.Local, true);

            var tree = Program.ShowRepositoryExplorer(_host, _package);
            var version = tree.Nodes[0].Nodes["apps"].Nodes["web"].Nodes["Web"].Nodes[0];
            int selected = 0;
            ((RepositoryTreeControl)tree.Parent.Parent).ModelSelected += (s, e) => selected++;
            tree.SelectedNode = version;
            Assert.Equal(1, selected);
        }

        // M9: a model of a local repository whose folder path is shorter than the solution's, added to the solution, opens
        // as its copy in the temporary folder.
        [Fact]
        public void M9_OpenModelFromRepositoryShorterThanSolutionFolder()
        {
            string local = Path.Combine(Path.GetTempPath(), "r" + Guid.NewGuid().ToString("N").Substring(0, 4));
            Service<IVSDMRepositorySettings>().LocalRepositoryBasePath = local;
            try
            {
                var repository = Service<IRepositoryService>();
                var metadata = Program.Publish(repository, "X", null, RepositoryLocation.Local).Metadata;
                string file = repository.GetPhysicalFileName(metadata.Id, metadata.Version);
                Service<ISolutionManagerService>().CurrentSolution.AddFile(file, File.ReadAllText(file));
                string opened = null;
                _host.DocumentOpened += f => opened = f;

                repository.OpenModel(metadata);

                Assert.StartsWith(Path.Combine(_root, "Temp"), opened);
            }
            finally
            {
                Directory.Delete(local, true);
            }
        }

        // M9/M10: a model whose App references both ports of Framework (already the last version): get last version lists
        // each model once and reloads them without error; a repository drop of that model ensures the installers it reaches.
        [Fact]
        public void M9_LastVersionOfModelReferencingCurrentComponent()
        {
            var repository = Service<IRepositoryService>();
            var framework = (DependencyModel)repository.CreateModel("Framework", "1.0.0.0", Guid.NewGuid(), true);
            using (var t = framework.Store.TransactionManager.BeginTransaction("Export"))
            {
                framework.InternalElements.Add(new AssemblyElement(framework.Store) { Name = "Fw", Version = "1.0.0.0", Visibility = ZalbeRia.VSDM.DependenciesModel.Visibility.Exported });
                framework.InternalElements.Add(new AssemblyElement(framework.Store) { Name = "Fw2", Version = "1.0.0.0", Visibility = ZalbeRia.VSDM.DependenciesModel.Visibility.Exported });
                t.Commit();
            }
            repository.PublishModel(framework, RepositoryLocation.Local, true);
            DependencyModel model = Program.ReverseSolution(_package);
            var view = (DiagramDocView)_host.OpenDocument(model.ModelFileName);
            var component = (ExternalComponent)Program.Drop(view, repository, "Framework").ModelElement;
            using (var t = component.Store.TransactionManager.BeginTransaction("Reference"))
            {
                foreach (var port in component.Ports) new Reference((InternalElement)component.DependencyModel.FindVSProject("App.exe"), port);
                t.Commit();
            }
            view.DocData.Save(model.ModelFileName, 1, 0);
            Program.Select(view, null);
            Program.Exec(_host, _package, VisualStudioDependenciesManagerPackage.cmdidPublishModel);

            string listed = null;
            User.Choices["SelectModelForm"] = f => listed = string.Join("; ", User.Find<System.Windows.Forms.CheckedListBox>(f).Single().Items.Cast<object>());
            int logged = _host.Entries.Count;
            Program.Menu(Program.ShowRepositoryExplorer(_host, _package), "Sample", "Get last version");
            User.Choices.Remove("SelectModelForm");
            Assert.Equal("Sample 1.0.0.0 (); Vendor.Log 1.0.0.0 (); Framework 1.0.0.0 ()", listed);
            Assert.DoesNotContain(_host.Entries.Skip(logged), e => e.Contains("Error"));

            var other = (DependencyModel)repository.CreateModel("Other", "1.0.0.0", Guid.NewGuid(), true);
            ModelInfo sample = repository.ListAllMetadata(false).First(m => m.Name == "Sample");
            using (other.Store.TransactionManager.BeginTransaction("Drop"))
            {
                var dropped = new ExternalComponent(other.Store) { ModelMoniker = sample.Id, Name = sample.Name, Version = sample.Version };
                other.ExternalElements.Add(dropped);
                Assert.True(dropped.EnsureInstallers());
            }
        }

        // M10: Framework, dropped from the repository, publishes Ext, an assembly of the model; the user cancels its
        // replacement: the model keeps its Ext, and the component stays with its model.
        [Fact]
        public void M10_DropWithReplacementCancelledKeepsComponentModel()
        {
            var repository = Service<IRepositoryService>();
            var framework = (DependencyModel)repository.CreateModel("Framework", "1.0.0.0", Guid.NewGuid(), true);
            using (var t = framework.Store.TransactionManager.BeginTransaction("Export"))
            {
                framework.InternalElements.Add(new AssemblyElement(framework.Store) { Name = "Ext", Version = "1.2.0.0" });
                t.Commit();
            }
            repository.PublishModel(framework, RepositoryLocation.Local, true);
            DependencyModel model = Program.ReverseSolution(_package);
            var view = (DiagramDocView)_host.OpenDocument(model.ModelFileName);
            int asked = 0;
            User.Choices["ValidateReverseAssemblies"] = f => { asked++; f.AcceptButton = null; };
            try
            {
                var component = (ExternalComponent)Program.Drop(view, repository, "Framework").ModelElement;

                Assert.True(asked > 0);
                Assert.NotNull(component.ReferencedModel);
                Assert.NotNull(((DependencyModel)view.DocData.RootElement).FindAssembly("Ext", "1.2.0.0", false));
            }
            finally
            {
                User.Choices.Remove("ValidateReverseAssemblies");
            }
        }

        // M3: the designer validates the model it opens, and its Validate All command (by id) validates it again: the
        // violations reach the host's Error List.
        [Fact]
        public void M3_ViolationsOfOpenedModelReachErrorList()
        {
            DependencyModel model = Program.ReverseSolution(_package);
            var view = (DiagramDocView)_host.OpenDocument(model.ModelFileName);
            Assert.Contains("Error List: Model must have exactly one publication root", _host.Entries);

            var opened = (DependencyModel)view.DocData.RootElement;
            using (var t = opened.Store.TransactionManager.BeginTransaction("Artifact without file"))
            {
                opened.ExternalElements.Add(new ArtifactElement(opened.Store) { Name = "notes" });
                t.Commit();
            }
            Program.Exec(_host, _package, CommonModelingCommands.ValidateAll.ID, CommonModelingCommands.CommandSetGuid);
            Assert.Contains("Error List: File Name cannot be null or empty", _host.Entries);
        }

        // M9: get last version of Sample, whose Vendor.Log is newer on the remote but fails to load from there: it is listed
        // (with no installers) and updated without a NullReferenceException.
        [Fact]
        public void M9_LastVersionWithModelThatFailsToLoad()
        {
            var repository = Service<IRepositoryService>();
            DependencyModel model = Program.ReverseSolution(_package);
            var log = (DependencyModel)repository.LoadModel(repository.ListAllMetadata(false).First(m => m.Name == "Vendor.Log"), false, false);
            // Vendor.Log: model version 1 on the remote, 0 in the local repository; then the remote's file broken.
            foreach (var modelVersion in new[] { 1, 0 })
            {
                using (var t = log.Store.TransactionManager.BeginTransaction("Version"))
                {
                    log.ModelVersion = modelVersion;
                    t.Commit();
                }
                repository.PublishModel(log, RepositoryLocation.Local, true);
                if (modelVersion == 1) repository.PublishModel(log, RepositoryLocation.Server, false);
            }
            repository.PublishModel(model, RepositoryLocation.Local, true);
            var tree = Program.ShowRepositoryExplorer(_host, _package);
            File.WriteAllText(Path.Combine(_root, "Remote", log.Id.ToString(), "1.0.0", "Vendor.Log.cdm"), "not a model");

            string listed = null;
            User.Choices["SelectModelForm"] = f => listed = string.Join("; ", User.Find<System.Windows.Forms.CheckedListBox>(f).Single().Items.Cast<object>());
            Program.Menu(tree, "Sample", "Get last version");
            User.Choices.Remove("SelectModelForm");
            Assert.Contains("Loading error : Vendor.Log", listed);
            Assert.DoesNotContain(_host.Entries, e => e.Contains("Object reference not set"));
        }

        // M10: the designer's commands by the ids its command set registers (explorer, point of view, show dependencies,
        // add dependency model, import assemblies, publish as template) and toolbox drops merged through the interceptor.
        [Fact]
        public void M10_DesignerCommandsByIdAndToolboxDrops()
        {
            DependencyModel model = Program.ReverseSolution(_package);
            var view = (DiagramDocView)_host.OpenDocument(model.ModelFileName);
            var opened = (DependencyModel)view.DocData.RootElement;
            Assert.Equal(3, opened.InternalElements.Count);

            Program.Designer(_host, _package, view, _root);
            Program.ToolboxDrops(_host, view, _root);

            Assert.True(File.Exists(Path.Combine(_root, "Sample", "Base.cdm")));
            Assert.True(File.Exists(Path.Combine(_root, "Templates", "Base.zip")));
            Assert.Contains(opened.ExternalElements, e => e is ArtifactElement && e.Name == "README.txt");
            Assert.Contains(opened.Installers, i => i.Name == "setup.msi");
            Assert.Contains(opened.InternalElements, e => e.Name == "Plugin");
            Assert.Contains("Command: File.AddNewProject", _host.Entries);
        }
    }
}
