// Plays Visual Studio's part for the dependencies manager: loads and sites its package in the host stand-in, opens a sample
// solution (made in a temporary folder), makes models, runs the package's commands by their ids and the repository
// window's menu, builds. Run under Xvfb: xvfb-run -a mono examples/VSDMHost/bin/Debug/VSDMHost.exe [screenshot.png]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using OLECMDF = Microsoft.VisualStudio.OLE.Interop.OLECMDF;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using VisualStudioHost;
using ZalbeRia.VSDM;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.VisualStudio;

namespace VSDMHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var root = Path.Combine(Path.GetTempPath(), "VSDMHost-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            var host = new VsHost();
            var package = Start(host, root);
            var services = (IServiceProvider)package;
            var repository = services.GetService<IRepositoryService>();
            User.Start();

            // Models made here, in the repositories: Framework (with a documentation URL) local and remote, Tools (no URL)
            // local only, Shared remote only (its local copy removed).
            Publish(repository, "Framework", "http://127.0.0.1/doc/framework", RepositoryLocation.Local, RepositoryLocation.Server);
            Publish(repository, "Tools", null, RepositoryLocation.Local);
            repository.RemoveLocal(Publish(repository, "Shared", null, RepositoryLocation.Local, RepositoryLocation.Server).Metadata);

            // M6: a solution model reversed from the projects, saved in the solution's items.
            var model = ReverseSolution(services);
            Console.WriteLine("M6 reverse: " + string.Join(", ", model.InternalElements.Select(e => e.Name + " (" + e.GetType().Name + ")").ToArray()));
            // M6/M7: Lib's Vendor.Log.dll, which no model publishes, becomes a new external component (the user's choice) with
            // its port; reversing again changes nothing.
            var log = model.ExternalElements.OfType<ExternalComponent>().First(c => c.Name == "Vendor.Log");
            Console.WriteLine("M6 new external component Vendor.Log: ports {0}; Lib.dll references {1}", string.Join(", ", log.Ports.Select(p => p.Name).ToArray()),
                string.Join(", ", Reference.GetLinksToReferences((InternalElement)model.FindVSProject("Lib.dll")).Select(r => ((Element)r.ReferenceTarget).Name).ToArray()));
            var changed = services.GetService<IDependenciesSynchronizer>().ReverseSolution(model, services.GetService<ISolutionManagerService>().CurrentSolution, null);
            Console.WriteLine("M6 second reverse: changed {0}; models named Vendor.Log: {1}", changed, repository.ListAllMetadata(false).Count(m => m.Name == "Vendor.Log"));

            // M5: after a build, the runtime binaries of the model go to the projects' output folders.
            host.Build();
            var output = Path.Combine(root, "Sample", "App", "bin", "Debug");
            Console.WriteLine("M5 copy runtime binaries, App/bin/Debug: " + string.Join(", ", Directory.Exists(output) ? Directory.GetFiles(output).Select(Path.GetFileName).ToArray() : new string[0]));

            // M9: the package's commands by their ids. The repository explorer first.
            var tree = ShowRepositoryExplorer(host, package);
            Console.WriteLine("Repository explorer:" + Environment.NewLine + Dump(tree.Nodes, "  "));
            tree.ExpandAll();
            Pump(() => true);
            if (args.Length > 0) Screenshot(tree.FindForm(), args[0]);

            // The designer's commands act on the open .cdm and its selection: the user opens Sample.cdm, drops the models
            // Framework and Tools from the repository window on its diagram, selects each one and runs the commands.
            var view = (DiagramDocView)host.OpenDocument(model.ModelFileName);
            Select(view, Drop(view, repository, "Framework"));
            Exec(host, package, VisualStudioDependenciesManagerPackage.cmdidShowDocumentation);
            Exec(host, package, VisualStudioDependenciesManagerPackage.cmdidGetLastVersion);
            Select(view, Drop(view, repository, "Tools"));
            Exec(host, package, VisualStudioDependenciesManagerPackage.cmdidShowDocumentation);
            Select(view, null);
            Exec(host, package, VisualStudioDependenciesManagerPackage.cmdidPublishModel);

            // M10: the designer's own commands, by the ids its command set registers; toolbox drops on Sample.cdm.
            Designer(host, package, view, root);
            ToolboxDrops(host, view, root);

            // M3: Sample.cdm was validated when it opened (its Error List line above); the designer's Validate All, by its
            // id in the modeling command group, validates it again.
            host.Selection.CurrentDocumentView = view;
            Console.Write("Validate All: ");
            Exec(host, package, CommonModelingCommands.ValidateAll.ID, CommonModelingCommands.CommandSetGuid);

            // The repository window's menu on the models.
            Menu(tree, "Framework", "Show documentation");
            Menu(tree, "Tools", "Show documentation");
            Menu(tree, "Tools", "Publish");
            Menu(tree, "Shared", "Get last version");
            // M8: Shared, got from the remote, published back to it and got again.
            int logged = host.Entries.Count;
            Menu(tree, "Shared", "Publish");
            Menu(tree, "Shared", "Get last version");
            var errors = host.Entries.Skip(logged).Where(e => e.Contains("Error")).ToArray();
            Console.WriteLine("Shared get -> publish -> get: " + (errors.Length == 0 ? "no error" : string.Join("; ", errors)));
            Console.WriteLine("Browser: " + string.Join(", ", Browser.Urls));
            Func<string, string, bool> stored = (folder, name) => File.Exists(Path.Combine(root, folder, repository.ListAllMetadata(false).First(m => m.Name == name).Id.ToString(), "1.0.0", name + ".cdm"));
            Console.WriteLine("Tools in the remote repository: {0}; Shared in the local repository: {1}; Sample in the local repository: {2}",
                stored("Remote", "Tools"), stored("Local", "Shared"), stored("Local", "Sample"));
            User.Find<ToolStrip>(tree.FindForm()).SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == "Refresh").PerformClick();
            Pump(() => tree.Nodes.Count > 0 && tree.Nodes[0].Text != "Loading...");
            Console.WriteLine("Repository explorer after:" + Environment.NewLine + Dump(tree.Nodes, "  "));

            // The Candle designer's package in the same host (K1, K3, K4).
            CandleDesigner.Run(host, root);
            return 0;
        }

        /// <summary>The sample solution, the settings (local, remote and temporary folders), the package sited.</summary>
        public static VisualStudioDependenciesManagerPackage Start(VsHost host, string root)
        {
            var sln = SampleSolution.Create(Path.Combine(root, "Sample"));
            host.Settings.SetString(VSDMRepositorySettings.CollectionPath, "LocalRepositoryBasePath", Path.Combine(root, "Local"));
            host.Settings.SetString(VSDMRepositorySettings.CollectionPath, "RemoteRepositoryUrl", new Uri(Path.Combine(root, "Remote") + Path.DirectorySeparatorChar).AbsoluteUri);
            host.Settings.SetString(VSDMRepositorySettings.CollectionPath, "TempFolder", Path.Combine(root, "Temp"));
            Directory.CreateDirectory(Path.Combine(root, "Remote"));
            Browser.Install(Path.Combine(root, "Browser"));
            host.OpenSolution(sln);
            host.Options["UserProjectTemplatesLocation"] = Path.Combine(root, "Templates");
            var package = new VisualStudioDependenciesManagerPackage();
            host.SitePackage(package);
            return package;
        }

        /// <summary>M6: a solution model (Sample.cdm beside the solution) reversed from the solution, as the designer does on load.</summary>
        public static DependencyModel ReverseSolution(IServiceProvider services)
        {
            var solutionManager = services.GetService<ISolutionManagerService>();
            var model = (DependencyModel)services.GetService<IModelLoader>().CreateModel("Sample", "1.0.0.0", Guid.NewGuid());
            using (var t = model.Store.TransactionManager.BeginTransaction("Solution model"))
            {
                model.Kind = ComponentKind.Solution;
                model.ModelFileName = Path.Combine(solutionManager.CurrentSolution.ProjectDir, "Sample.cdm");
                t.Commit();
            }
            services.GetService<IDependenciesSynchronizer>().ReverseSolution(model, solutionManager.CurrentSolution, null);
            services.GetService<IModelLoader>().Save(model);
            solutionManager.CurrentSolution.AddFile(model.ModelFileName, File.ReadAllText(model.ModelFileName));
            return model;
        }

        /// <summary>
        /// M10: the designer's commands on Sample.cdm (explorer, point of view, show dependencies), then a new Static model
        /// (add dependency model) with assemblies imported, published as a project template.
        /// </summary>
        public static void Designer(VsHost host, VisualStudioDependenciesManagerPackage package, DiagramDocView view, string root)
        {
            Exec(host, package, CommandId("ViewVisualStudioDependenciesManagerExplorerCommand"));
            var explorer = host.Frames.Select(f => User.Find<TreeView>(f.Form).FirstOrDefault()).Last(t => t != null);
            Console.WriteLine("Model explorer: " + string.Join(", ", Nodes(explorer.Nodes).Select(n => n.Text).ToArray()));

            var model = (DependencyModel)view.DocData.RootElement;
            Select(view, PresentationViewsSubject.GetPresentation(model.InternalElements.First(e => e.Name == "App.exe")).OfType<ShapeElement>().First());
            Exec(host, package, CommandId("cmdidPointOfView"));
            var links = view.Diagram.NestedChildShapes.OfType<BinaryLinkShape>().ToList();
            var permit = view.Diagram.GetType().GetMethod("PermitLinkVisibility", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Console.WriteLine("Point of view App.exe: {0} of {1} links shown", links.Count(l => (bool)permit.Invoke(view.Diagram, new object[] { l })), links.Count);
            Exec(host, package, CommandId("cmdidShowDependencies"));

            // Add dependency model: the user names it Base, kind Static; then imports lib/Ext.dll into it.
            User.Choices["AddDependencyModelDialog"] = f =>
            {
                User.Find<TextBox>(f).First().Text = "Base";
                User.Find<ComboBox>(f).First().SelectedItem = "Static";
            };
            User.Choices["AssemblySelectorDialog"] = f => User.Find<ListBox>(f).First().Items.Add(Path.Combine(root, "Sample", "lib", "Ext.dll"));
            DiagramDocView added = null;
            Action<string> opened = file => added = (DiagramDocView)host.Selection.CurrentDocumentView;
            host.DocumentOpened += opened;
            Exec(host, package, CommandId("cmdidAddDependencyModel"));
            host.DocumentOpened -= opened;
            if (added == null) return;
            var baseModel = (DependencyModel)added.DocData.RootElement;
            Console.WriteLine("Added model: {0} ({1}), {2}", baseModel.Name, baseModel.Kind, added.DocData.FileName);
            Select(added, null);
            Exec(host, package, CommandId("cmdidImportAssemblies"));
            Console.WriteLine("Base after import: version {0}, {1}", baseModel.Version, string.Join(", ", baseModel.InternalElements.Select(e => e.Name + " " + ((AssemblyElement)e).Version).ToArray()));

            // Publish as template: the zip goes to the user's project templates folder.
            Exec(host, package, CommandId("cmdidPublishAsTemplate"));
            var templates = Path.Combine(root, "Templates");
            foreach (var zip in Directory.Exists(templates) ? Directory.GetFiles(templates, "*.zip") : new string[0])
                using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
                    Console.WriteLine("Template {0}: {1}", Path.GetFileName(zip), string.Join(", ", archive.Entries.Select(e => e.FullName).ToArray()));
        }

        /// <summary>
        /// M10: toolbox items dropped on the diagram; the merge interceptor asks for the file (artifact, installer) or the
        /// assembly, or opens the shell's new project dialog (File.AddNewProject) under the model's folder.
        /// </summary>
        public static void ToolboxDrops(VsHost host, DiagramDocView view, string root)
        {
            // The files the user picks in the open file dialogs, in turn: the artifact, then the installer.
            var files = new Queue<string>(new[] { "README.txt", "setup.msi" }.Select(n => Path.Combine(root, "Sample", n)));
            foreach (var file in files) File.WriteAllText(file, string.Empty);
            User.Choices["DialogForm"] = f => User.Find<ComboBox>(f).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = files.Dequeue();
            ToolboxDrop(view, store => new ArtifactElement(store));
            ToolboxDrop(view, store => new Installer(store));
            var plugin = SampleSolution.Library(Path.Combine(root, "Sample", "lib"), "Plugin", new Version(2, 0, 0, 0));
            User.Choices["AssemblySelectorDialog"] = f => User.Find<ListBox>(f).First().Items.Add(plugin);
            ToolboxDrop(view, store => new AssemblyElement(store));
            ToolboxDrop(view, store => new VSProjectElement(store));
        }

        /// <summary>A toolbox item (a new element) dropped on the diagram: the diagram merges its element group into the model.</summary>
        public static void ToolboxDrop(DiagramDocView view, Func<Store, ModelElement> item)
        {
            var model = (DependencyModel)view.DocData.RootElement;
            var before = model.InternalElements.Cast<ModelElement>().Concat(model.ExternalElements).Concat(model.Installers).ToList();
            string name = null, result;
            try
            {
                using (var t = model.Store.TransactionManager.BeginTransaction("Drop"))
                {
                    var element = item(model.Store);
                    name = element.GetType().Name;
                    var group = new ElementGroup(model.Store.DefaultPartition);
                    group.AddGraph(element, true);
                    view.Diagram.ElementOperations.MergeElementGroup(model, group);
                    t.Commit();
                }
                var added = model.InternalElements.Cast<ModelElement>().Concat(model.ExternalElements).Concat(model.Installers).Except(before);
                result = added.Any() ? "added " + string.Join(", ", added.Select(e => "'" + e + "'" + (PresentationViewsSubject.GetPresentation(e).Any() ? " with its shape" : " without a shape")).ToArray()) : "nothing added";
            }
            catch (Exception e)
            {
                result = "merge aborted (" + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message + ")";
            }
            Pump(() => true);
            Console.WriteLine("Toolbox drop {0}: {1}", name, result);
        }

        /// <summary>A command id of the designer's command set (its constants are the package's own).</summary>
        public static int CommandId(string name)
        {
            var assembly = typeof(VisualStudioDependenciesManagerPackage).Assembly;
            var field = assembly.GetType("ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerCommandSet").GetField(name)
                ?? assembly.GetType("ZalbeRia.VSDM.DependenciesModel.Constants").GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            var value = field.GetValue(null);
            return value is System.ComponentModel.Design.CommandID ? ((System.ComponentModel.Design.CommandID)value).ID : (int)value;
        }

        /// <summary>A new model (with a documentation URL or none) published in the repositories given.</summary>
        public static DependencyModel Publish(IRepositoryService repository, string name, string docUrl, params RepositoryLocation[] locations)
        {
            var model = (DependencyModel)repository.CreateModel(name, "1.0.0.0", Guid.NewGuid(), true);
            using (var t = model.Store.TransactionManager.BeginTransaction("Doc"))
            {
                model.DocUrl = docUrl;
                t.Commit();
            }
            foreach (var location in locations) repository.PublishModel(model, location, true);
            return model;
        }

        /// <summary>M9: the repository explorer, opened by its command id; its tree once loaded.</summary>
        public static TreeView ShowRepositoryExplorer(VsHost host, VisualStudioDependenciesManagerPackage package)
        {
            host.Exec(package, VSDMBaseCommand.CommandSetGuid, VisualStudioDependenciesManagerPackage.cmdidRepositoryExplorer);
            var tree = host.Frames.SelectMany(f => User.Find<TreeView>(f.Form)).First();
            Pump(() => tree.Nodes.Count > 0 && tree.Nodes[0].Text != "Loading...");
            return tree;
        }

        /// <summary>Drops the model's node of the repository window on the diagram; the shape of the new external component.</summary>
        public static ShapeElement Drop(DiagramDocView view, IRepositoryService repository, string name)
        {
            var info = repository.ListAllMetadata(false).First(m => m.Name == name);
            view.Diagram.OnDragDrop(new DiagramDragEventArgs(null, null, new PointD(1, 1), new DataObject(new DDXRepositoryData(info))));
            var component = ((DependencyModel)view.DocData.RootElement).ExternalElements.OfType<ExternalComponent>().First(c => c.Name == name);
            var shape = PresentationViewsSubject.GetPresentation(component).OfType<ShapeElement>().FirstOrDefault(s => s.Diagram == view.Diagram);
            Console.WriteLine("Drop {0}: {1}", name, shape == null ? "no shape" : shape.GetType().Name + " on the diagram");
            return shape;
        }

        /// <summary>Selects a shape in the designer (the diagram itself when null).</summary>
        public static void Select(DiagramDocView view, ShapeElement shape)
        {
            view.SetSelectedComponents(shape == null ? null : new[] { shape });
            Console.WriteLine("Designer: {0} selected", shape == null ? "the diagram" : shape.ModelElement.ToString());
        }

        /// <summary>Runs a command by its id (in the VSDM command group unless another is given) through the package's command target (status first, as a menu shows it).</summary>
        public static void Exec(VsHost host, VisualStudioDependenciesManagerPackage package, int id, Guid? group = null)
        {
            var status = host.QueryStatus(package, group ?? VSDMBaseCommand.CommandSetGuid, (uint)id);
            Console.WriteLine("command 0x{0:x}: {1}", id, (status & (uint)OLECMDF.OLECMDF_INVISIBLE) != 0 ? "invisible" : (status & (uint)OLECMDF.OLECMDF_ENABLED) == 0 ? "disabled" : "run");
            if ((status & (uint)OLECMDF.OLECMDF_ENABLED) != 0) host.Exec(package, group ?? VSDMBaseCommand.CommandSetGuid, (uint)id);
            Pump(() => true);
        }

        /// <summary>Selects the model's node in the repository window and clicks the item of its context menu.</summary>
        public static void Menu(TreeView tree, string model, string text)
        {
            tree.SelectedNode = Nodes(tree.Nodes).First(n => n.Tag is ModelInfo && ((ModelInfo)n.Tag).Name == model);
            var menu = tree.ContextMenu;
            menu.GetType().GetMethod("OnPopup", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(menu, new object[] { EventArgs.Empty });
            var item = menu.MenuItems.Cast<MenuItem>().First(i => i.Text == text);
            Console.WriteLine("{0}: {1}{2}", model, text, !item.Visible ? " (not offered)" : !item.Enabled ? " (disabled)" : string.Empty);
            if (item.Visible && item.Enabled) item.PerformClick();
            Pump(() => true);
        }

        public static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 100 && (i < 3 || !done()); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        internal static string Dump(TreeNodeCollection nodes, string indent)
        {
            return string.Concat(nodes.Cast<TreeNode>().Select(n => indent + n.Text + Environment.NewLine + Dump(n.Nodes, indent + "  ")));
        }

        static void Screenshot(Form form, string file)
        {
            using (var bitmap = new Bitmap(form.Width, form.Height))
            {
                using (var g = Graphics.FromImage(bitmap)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            Console.WriteLine("Screenshot: " + file);
        }
    }
}
