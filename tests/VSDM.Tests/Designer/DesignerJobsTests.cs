/*
 * Drives the dependencies designer without Visual Studio. Host is a service provider holding a
 * faked solution manager, a selection monitor and a menu command service, and the designer's
 * editor factory opens .cdm files against it. SaveModel writes a model with the project Core and a
 * Debug reference to Log through ComponentLoader. Open loads that file into doc data, builds and
 * initializes the diagram view and makes it the current view. The solution fake records created
 * projects, hands out a model folder node and keeps the ProjectChanged subscribers, so a test can
 * raise that event as the solution would. Each test then checks the model, the files written or
 * the commands after one designer job.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Xunit;
using ZalbeRia.VSDM;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.Utilities.Reflection;
using ZalbeRia.VSDM.VisualStudio;
using DM = ZalbeRia.VSDM.DependenciesModel;

namespace VSDM.Tests.Designer
{
    /// <summary>
    /// Jobs M7 and M10 of the dependencies designer, headless: .cdm files opened by the designer's editor factory
    /// in a host made of a few services; the solution is a fake answering what the designer asks.
    /// </summary>
    public class DesignerJobsTests : IDisposable
    {
        /// <summary>
        /// Answers only the services put in its dictionary and null for any other type.
        /// </summary>
        private sealed class Host : IServiceProvider
        {
            public readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
            public object GetService(Type serviceType)
            {
                object service;
                return Services.TryGetValue(serviceType, out service) ? service : null;
            }
        }

        /// <summary>
        /// A fresh temporary folder for the .cdm files of one test, deleted with its contents in
        /// Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "vsdm006-" + Guid.NewGuid().ToString("N"));
        private readonly Host _host = new Host();
        /// <summary>
        /// The argument array of each CreateProject call, in call order; the template test expects
        /// exactly one call.
        /// </summary>
        private readonly List<object[]> _createdProjects = new List<object[]>();
        private readonly Guid _coreGuid = Guid.NewGuid();
        /// <summary>
        /// The combined delegate of the designer's subscribers. It becomes null once every handler
        /// has been removed, which the sync test checks after Close.
        /// </summary>
        private EventHandler<ProjectChangedEventArg> _projectChanged;
        private IProjectNode _modelFolder;

        public DesignerJobsTests()
        {
            Directory.CreateDirectory(_folder);
            _modelFolder = Project("Solution Items", Guid.NewGuid());
            _host.Services[typeof(ISolutionManagerService)] = Fake<ISolutionManagerService>.Of((name, args) =>
            {
                switch (name)
                {
                    case "add_ProjectChanged": _projectChanged += (EventHandler<ProjectChangedEventArg>)args[0]; return null;
                    case "remove_ProjectChanged": _projectChanged -= (EventHandler<ProjectChangedEventArg>)args[0]; return null;
                    case "get_ConfigurationName": return "Debug";
                    case "GetModelFolderNode": return _modelFolder;
                    case "IsProjectInModelUIHierarchy": return true;
                    // The second argument of CreateProject is taken as the new project's name, and
                    // a fake project with a fresh guid is returned.
                    case "CreateProject": _createdProjects.Add(args); return Project((string)args[1], Guid.NewGuid());
                    // Whatever was dropped, the dropped item resolves to notes.txt inside the test
                    // folder; the drop test relies on this.
                    case "GetProjectItemDropped": return Fake<IHierarchyNode>.Of((member, a) => member == "get_Path" ? Path.Combine(_folder, "notes.txt") : null);
                    default: return null;
                }
            });
            _host.Services[typeof(IMonitorSelectionService)] = new MonitorSelectionService();
            _host.Services[typeof(IMenuCommandService)] = new MenuCommandService(_host);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Fake project answering only the name, a unique name of the form
        /// "&lt;name&gt;/&lt;name&gt;.csproj", the guid and IsProject; every other member gives
        /// null.
        /// </summary>
        private static IProjectNode Project(string name, Guid guid)
        {
            return Fake<IProjectNode>.Of((member, args) =>
            {
                switch (member)
                {
                    case "get_Name": return name;
                    case "get_UniqueName": return name + "/" + name + ".csproj";
                    case "get_ProjectGuid": return guid;
                    case "get_IsProject": return true;
                    default: return null;
                }
            });
        }

        /// <summary>
        /// Runs action inside a Store transaction and commits it. If action throws, Commit is
        /// skipped and the transaction is disposed without being committed.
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

        /// <summary>A model with the project Core (referencing the assembly Log twice: Debug and Release) saved in a .cdm file.</summary>
        private string SaveModel(string name, Action<DependencyModel> more)
        {
            // The loader is disposed when the method returns, after the model has been saved.
            using (var loader = new ComponentLoader(_host))
            {
                var model = (DependencyModel)loader.CreateModel(name, "1.0.0.0", Guid.Empty);
                InTransaction(model.Store, () =>
                {
                    var core = new VSProjectElement(model.Store) { Name = "Core", ProjectGuid = _coreGuid };
                    // The relative location "lib/Log.dll" is the same path that the removed
                    // references report in the sync test.
                    var log = new AssemblyElement(model.Store) { Name = "Log", Version = "2.0.0.0", InitialLocation = "lib/Log.dll" };
                    model.InternalElements.Add(core);
                    model.InternalElements.Add(log);
                    new Reference(core, log) { Scope = DM.ReferenceScope.Compilation, ConfigurationName = "Debug" };
                    // more may be null; when given, it runs inside the same transaction, so extra
                    // elements are committed together with Core and Log.
                    more?.Invoke(model);
                    // The value is discarded and exists only because InTransaction needs a result.
                    return 0;
                });
                string file = Path.Combine(_folder, name + ".cdm");
                loader.Save(model, file);
                return file;
            }
        }

        /// <summary>
        /// Loads file into new doc data and requires S_OK, then creates the view from that doc data
        /// and requires Initialize to succeed. Finally it makes the view the monitor's current
        /// document view, so anything asking the selection service for the active view gets this
        /// one.
        /// </summary>
        private ModelingDocData Open(string file, out DiagramDocView view)
        {
            var factory = new VisualStudioDependenciesManagerEditorFactory(_host);
            ModelingDocData docData = factory.CreateDocData(file, null, 0);
            Assert.Equal(VSConstants.S_OK, docData.LoadDocData(file));
            string caption;
            view = (DiagramDocView)factory.CreateDocView(docData, null, out caption);
            Assert.True(view.Initialize());
            ((MonitorSelectionService)_host.Services[typeof(IMonitorSelectionService)]).CurrentDocumentView = view;
            return docData;
        }

        // M10: the designer opens a .cdm (its diagram is created when the file has none), saves an edit with the
        // diagram file beside it, and reopens the saved model.
        [Fact]
        public void M10_DocDataOpensSavesAndReopensModel()
        {
            string file = SaveModel("App", null);
            DiagramDocView view;
            ModelingDocData docData = Open(file, out view);
            // The root element of the loaded doc data is the model read from the file, and the
            // diagram must point back at it.
            var model = (DependencyModel)docData.RootElement;
            Assert.Equal("App", model.Name);
            Assert.Equal(file, model.ModelFileName);
            Assert.Same(model, view.Diagram.ModelElement);

            // The edit must run in a transaction, as every change to the Store does.
            InTransaction(model.Store, () => model.Description = "edited in the designer");
            Assert.Equal(VSConstants.S_OK, docData.Save(file, 1, 0));
            docData.Close();
            // The diagram is saved to a separate file named after the model file with ".diagram"
            // appended.
            Assert.True(File.Exists(file + ".diagram"));

            ModelingDocData reopened = Open(file, out view);
            var again = (DependencyModel)reopened.RootElement;
            Assert.Equal("edited in the designer", again.Description);
            // The project guid survives the save and the reopen.
            Assert.Equal(_coreGuid, ((VSProjectElement)again.FindVSProject("Core")).ProjectGuid);
            reopened.Close();
        }

        // M10: a file written by version 0.9.0.0 fails the first read; the designer upgrades the file and opens it.
        [Fact]
        public void M10_OldModelFileIsUpgradedOnOpen()
        {
            string file = SaveModel("Old", null);
            // Rewrites the dslVersion attribute so the file claims the older version; the
            // assertion after Open expects the newer value in the file on disk.
            File.WriteAllText(file, File.ReadAllText(file).Replace("dslVersion=\"0.9.1.0\"", "dslVersion=\"0.9.0.0\""));
            DiagramDocView view;
            ModelingDocData docData = Open(file, out view);
            Assert.Equal("Old", ((DependencyModel)docData.RootElement).Name);
            Assert.Contains("dslVersion=\"0.9.1.0\"", File.ReadAllText(file));
            docData.Close();
        }

        // M10: a model made from a template creates its projects through the solution (an empty project namespace
        // falls back to the model's namespace plus the project name), ties each element to its new project and
        // stops being a template.
        [Fact]
        public void M10_TemplateModelCreatesItsProjects()
        {
            string file = SaveModel("FromTemplate", model =>
            {
                model.DefaultNamespace = "Acme";
                // Web has no project guid and no namespace of its own, so opening the template has
                // to create its project from WebApp.vstemplate in the folder "src".
                model.InternalElements.Add(new VSProjectElement(model.Store) { Name = "Web", Template = "WebApp.vstemplate", SolutionFolder = "src" });
            });
            // As the published template's copy of a model: template="true".
            File.WriteAllText(file, File.ReadAllText(file).Replace("template=\"false\"", "template=\"true\""));
            DiagramDocView view;
            ModelingDocData docData = Open(file, out view);
            var model = (DependencyModel)docData.RootElement;

            object[] created = _createdProjects.Single();
            // CreateProject's arguments in order: the solution folder, the name, the template and
            // the namespace, built as the model namespace "Acme" plus "." and the project name.
            Assert.Equal(new object[] { "src", "Web", "WebApp.vstemplate", "Acme.Web" }, created);
            // The element takes the guid of the project that CreateProject returned.
            Assert.NotEqual(Guid.Empty, ((VSProjectElement)model.FindVSProject("Web")).ProjectGuid);
            Assert.False(model.Template);
            docData.Close();
        }

        // M10: a reference removed from a project in the solution leaves the model, but only the link valid for the
        // current configuration (Debug); the Release link stays.
        [Fact]
        public void M10_ReferenceRemovedInSolutionLeavesModel()
        {
            string file = SaveModel("Sync", model =>
            {
                var core = (VSProjectElement)model.FindVSProject("Core");
                var log2 = new AssemblyElement(model.Store) { Name = "Log", Version = "3.0.0.0" };
                model.InternalElements.Add(log2);
                new Reference(core, log2) { Scope = DM.ReferenceScope.Compilation, ConfigurationName = "Release" };
            });
            DiagramDocView view;
            ModelingDocData docData = Open(file, out view);
            var model = (DependencyModel)docData.RootElement;
            var core2 = (VSProjectElement)model.FindVSProject("Core");
            Assert.Equal(2, Reference.GetLinksToReferences(core2).Count);

            // Raises RemoveReference once for each version. Both removals carry the same path and
            // type and differ only by version, so the configuration decides which link goes.
            foreach (string version in new[] { "2.0.0.0", "3.0.0.0" })
            {
                IProjectReference removed = Fake<IProjectReference>.Of((member, args) =>
                    member == "get_Type" ? (object)ReferenceType.Assembly : member == "get_FullPath" ? "lib/Log.dll" : member == "get_Version" ? version : null);
                // Invokes the handler the designer subscribed when the document opened; without
                // that subscription the delegate would be null and this call would throw.
                _projectChanged(this, new ProjectChangedEventArg(EventAction.RemoveReference, Project("Core", _coreGuid), removed));
            }

            Assert.Equal("3.0.0.0", ((AssemblyElement)Reference.GetLinksToReferences(core2).Single().ReferenceTarget).Version);
            docData.Close();
            // Closing the document must unsubscribe the designer's handler.
            Assert.Null(_projectChanged);
        }

        // M6: a project referencing a project that is not in the solution is reversed all the same; that reference is skipped.
        [Fact]
        public void M6_ReverseSkipsReferenceToProjectMissingFromSolution()
        {
            // A solution that answers null to every member, so the referenced project cannot be
            // found in it.
            ISolutionNode solution = Fake<ISolutionNode>.Of((member, args) => null);
            _host.Services[typeof(ISolutionManagerService)] = Fake<ISolutionManagerService>.Of((member, args) =>
                member == "get_CurrentSolution" ? solution : member == "get_ConfigurationName" ? (object)"Debug" : null);
            // A project reference to a guid that no project has.
            IProjectReference missing = Fake<IProjectReference>.Of((member, args) =>
                member == "get_Type" ? (object)ReferenceType.Project : member == "get_ReferencedProjectGuid" ? (object)Guid.NewGuid() : null);
            IProjectNode app = null;
            // app starts as null because its own lambda returns it from CastToProjectNode and
            // passes it to the RecursiveForEach and RecursiveFind callbacks.
            app = Fake<IProjectNode>.Of((member, args) =>
            {
                switch (member)
                {
                    case "get_IsProject": return true;
                    case "get_ProjectGuid": return _coreGuid;
                    case "get_OutputFileName": return Path.Combine("bin", "App.exe");
                    case "get_References": return new[] { missing };
                    case "CastToProjectNode": return app;
                    // The hierarchy holds only app, so a walk visits it alone and a search either
                    // finds it or returns null.
                    case "RecursiveForEach": ((Action<IHierarchyNode>)args[0])(app); return null;
                    case "RecursiveFind": return ((Predicate<IHierarchyNode>)args[0])(app) ? app : null;
                    default: return null;
                }
            });
            using (var loader = new ComponentLoader(_host))
            {
                var model = (DependencyModel)loader.CreateModel("Reversed", "1.0.0.0", Guid.Empty);
                // The model is switched to the solution kind before being reversed.
                InTransaction(model.Store, () => model.Kind = ComponentKind.Solution);

                // The reversal reports success even though the reference cannot be resolved.
                Assert.True(new DependenciesSynchronizer("Debug").ReverseSolution(model, app, null));
                // The project element is named after the output file name "App.exe" and keeps the
                // project's guid.
                Assert.Equal(_coreGuid, ((VSProjectElement)model.FindVSProject("App.exe")).ProjectGuid);
            }
        }

        // M10: a file dropped on the diagram becomes an artifact with its shape (the designer's fixup rules); the command
        // set's commands join the menu command service; Delete removes the selected shape's element.
        [Fact]
        public void M10_CommandSetDeletesSelectedElement()
        {
            string file = SaveModel("Commands", null);
            DiagramDocView view;
            ModelingDocData docData = Open(file, out view);
            var model = (DependencyModel)docData.RootElement;
            // The text data "notes.txt" is dropped at point (1, 1); the solution fake's
            // GetProjectItemDropped maps the drop to the file in the test folder.
            view.Diagram.OnDragDrop(new DiagramDragEventArgs(null, null, new PointD(1, 1), new System.Windows.Forms.DataObject("Text", "notes.txt")));
            var extra = model.ExternalElements.OfType<ArtifactElement>().Single();
            // The new artifact must have exactly one shape on this diagram.
            ShapeElement shape = PresentationViewsSubject.GetPresentation(extra).OfType<ShapeElement>().Single(s => s.Diagram == view.Diagram);
            view.SetSelectedComponents(new object[] { shape });

            // The command set type is found by name and built with its host constructor, public or
            // not.
            var commandSet = (CommandSet)Activator.CreateInstance(
                typeof(VisualStudioDependenciesManagerEditorFactory).Assembly.GetType("ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerCommandSet", true),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { _host }, null);
            commandSet.Initialize();
            var commands = (IMenuCommandService)_host.Services[typeof(IMenuCommandService)];
            MenuCommand delete = commands.FindCommand(StandardCommands.Delete);
            // A non-zero OleStatus and Enabled show that Delete is available for the selected
            // shape.
            Assert.True(delete.OleStatus != 0 && delete.Enabled);
            delete.Invoke();

            Assert.True(extra.IsDeleted);
            // Only the dropped artifact is removed; Core, an internal element, stays.
            Assert.Empty(model.ExternalElements);
            Assert.NotNull(model.FindVSProject("Core"));
            docData.Close();
        }

        // M7: importing an assembly adds it with its version and strong name, and (without a repository) its
        // references as internal assembly elements linked topologically; the common version is returned.
        [Fact]
        public void M7_ImportAssemblyHelperImportsAssemblyAndReferences()
        {
            string file = SaveModel("Import", null);
            DiagramDocView view;
            ModelingDocData docData = Open(file, out view);
            var model = (DependencyModel)docData.RootElement;
            // A real assembly on disk whose name, version and references can be read back.
            string location = typeof(Guard).Assembly.Location;
            AssemblyName name = AssemblyName.GetAssemblyName(location);

            string version = ImportAssemblyHelper.ImportAssemblies(model, new List<CLRAssemblyDependencies> { AssemblyReflectionHelper.GetDependentAssemblies(location, false) }, true);

            // The returned version is the imported assembly's own version.
            Assert.Equal(name.Version.ToString(), version);
            var imported = (AssemblyElement)model.FindAssembly(name.Name, version, false);
            Assert.Equal(name.FullName, imported.StrongName);
            Assert.Equal(DM.Visibility.Public, imported.Visibility);
            var links = Reference.GetLinksToReferences(imported);
            Assert.Contains(links, l => ((Element)l.ReferenceTarget).Name == "mscorlib");
            // Every reference link of the imported assembly is topological and points at an
            // internal assembly element.
            Assert.All(links, l =>
            {
                Assert.Equal(DM.ReferenceScope.Topological, l.Scope);
                Assert.Equal(DM.Visibility.Internal, ((AssemblyElement)l.ReferenceTarget).Visibility);
            });

            // Dropped on the diagram again (the merge path raises the error): refused, and the model is unchanged.
            int count = model.InternalElements.Count;
            // This overload is called with null as its first argument and an extra false at the
            // end; the call must throw.
            Assert.ThrowsAny<Exception>(() => ImportAssemblyHelper.ImportAssemblies(model, null,
                new List<CLRAssemblyDependencies> { AssemblyReflectionHelper.GetDependentAssemblies(location, false) }, true, false));
            Assert.Equal(count, model.InternalElements.Count);
            docData.Close();
        }
    }
}
