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
            var solutionManager = services.GetService<ISolutionManagerService>();

            // The user answers the dialogs the commands open with their default button.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) if (f.Modal && f.AcceptButton != null) f.AcceptButton.PerformClick(); };
            timer.Start();

            // M6: a solution model reversed from the projects, saved in the solution's items.
            var model = ReverseSolution(services, root);
            Console.WriteLine("M6 reverse: " + string.Join(", ", model.InternalElements.Select(e => e.Name).ToArray()));

            // M5: after a build, the runtime binaries of the model go to the projects' output folders.
            host.Build();
            var output = Path.Combine(root, "Sample", "App", "bin", "Debug");
            Console.WriteLine("M5 copy runtime binaries: " + string.Join(", ", Directory.Exists(output) ? Directory.GetFiles(output).Select(Path.GetFileName).ToArray() : new string[0]));

            // Models in the repositories: one published locally and remotely (with a documentation URL), one local only.
            Publish(repository, "Framework", "http://127.0.0.1/doc/framework", RepositoryLocation.Local, RepositoryLocation.Server);
            Publish(repository, "Tools", null, RepositoryLocation.Local);

            // M9: the package's commands by their ids (the designer's commands need an open .cdm and its selection).
            foreach (var id in new[] { VisualStudioDependenciesManagerPackage.cmdidRepositoryExplorer, VisualStudioDependenciesManagerPackage.cmdidPublishModel,
                VisualStudioDependenciesManagerPackage.cmdidShowDocumentation, VisualStudioDependenciesManagerPackage.cmdidGetLastVersion })
                Console.WriteLine("command 0x{0:x}: status {1}", id, host.QueryStatus(package, VSDMBaseCommand.CommandSetGuid, (uint)id));
            host.Exec(package, VSDMBaseCommand.CommandSetGuid, VisualStudioDependenciesManagerPackage.cmdidRepositoryExplorer);
            var tree = host.Frames.Select(f => Find<TreeView>(f.Form)).First(t => t != null);
            Pump(() => tree.Nodes.Count > 0 && tree.Nodes[0].Text != "Loading...");
            Console.WriteLine("Repository explorer:" + Environment.NewLine + Dump(tree.Nodes, "  "));

            // The repository window's menu on the models: show documentation, publish, get last version.
            var menu = tree.ContextMenu;
            foreach (var name in new[] { "Framework", "Tools" })
            {
                tree.SelectedNode = Nodes(tree.Nodes).First(n => n.Tag is ModelInfo && ((ModelInfo)n.Tag).Name == name);
                menu.GetType().GetMethod("OnPopup", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(menu, new object[] { EventArgs.Empty });
                foreach (MenuItem item in menu.MenuItems)
                    if (item.Visible && item.Enabled && new[] { "Show documentation", "Publish", "Get last version" }.Contains(item.Text))
                    {
                        Console.WriteLine("{0}: {1}", name, item.Text);
                        item.PerformClick();
                        Pump(() => true);
                    }
            }

            Pump(() => true);
            Console.WriteLine("Repository explorer after:" + Environment.NewLine + Dump(tree.Nodes, "  "));
            if (args.Length > 0) Screenshot(host.Frames[0].Form, args[0]);
            timer.Stop();
            return 0;
        }

        /// <summary>The sample solution, the settings, the package sited.</summary>
        public static VisualStudioDependenciesManagerPackage Start(VsHost host, string root)
        {
            var sln = SampleSolution.Create(Path.Combine(root, "Sample"));
            host.Settings.SetString(VSDMRepositorySettings.CollectionPath, "LocalRepositoryBasePath", Path.Combine(root, "Local"));
            host.Settings.SetString(VSDMRepositorySettings.CollectionPath, "RemoteRepositoryUrl", new Uri(Path.Combine(root, "Remote") + Path.DirectorySeparatorChar).AbsoluteUri);
            host.Settings.SetString(VSDMRepositorySettings.CollectionPath, "TempFolder", Path.Combine(root, "Temp"));
            Directory.CreateDirectory(Path.Combine(root, "Remote"));
            host.OpenSolution(sln);
            var package = new VisualStudioDependenciesManagerPackage();
            host.SitePackage(package);
            return package;
        }

        /// <summary>M6: a solution model (Sample.cdm beside the solution) reversed from the solution, as the designer does on load.</summary>
        public static DependencyModel ReverseSolution(IServiceProvider services, string root)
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

        public static void Publish(IRepositoryService repository, string name, string docUrl, params RepositoryLocation[] locations)
        {
            var model = (DependencyModel)repository.CreateModel(name, "1.0.0.0", Guid.NewGuid(), true);
            using (var t = model.Store.TransactionManager.BeginTransaction("Doc"))
            {
                model.DocUrl = docUrl;
                t.Commit();
            }
            foreach (var location in locations) repository.PublishModel(model, location, true);
        }

        static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 100 && (i < 3 || !done()); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
        }

        static T Find<T>(Control control) where T : Control
        {
            if (control is T) return (T)control;
            return control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        static string Dump(TreeNodeCollection nodes, string indent)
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
