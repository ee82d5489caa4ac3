// Stand-in for Visual Studio (a host that cannot run here; see the README): it opens a solution folder on disk, serves the
// shell services the parts call, sites a package and runs its commands by their ids, raises build events, and shows tool
// windows as WinForms forms. Siting: Visual Studio calls IVsPackage.SetSite, whose Microsoft.VisualStudio.Shell code needs
// WPF (missing under Mono); the host instead adds its services to the package (IServiceContainer) and runs Initialize.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using EnvDTE;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudioHost
{
    public class VsHost : System.IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        internal readonly HostDte DteObject;

        public VsHost()
        {
            DteObject = new HostDte(this);
            Dte = StandIn.Create<DTE>(DteObject, typeof(SDTE));
            var parts = new HostShellParts(this);
            services[typeof(SDTE)] = Dte; // DTE has the same GUID
            services[typeof(SVsSolution)] = StandIn.Create<IVsSolution>(new HostVsSolution(this), typeof(SVsSolution));
            services[typeof(SVsUIShell)] = StandIn.Create<IVsUIShell>(new HostUIShell(this), typeof(SVsUIShell));
            services[typeof(SVsOutputWindow)] = StandIn.Create<IVsOutputWindow>(new HostOutputWindow(this), typeof(SVsOutputWindow));
            services[typeof(SVsStatusbar)] = StandIn.Create<IVsStatusbar>(parts, typeof(SVsStatusbar));
            services[typeof(SVsErrorList)] = StandIn.Create<IVsErrorList>(parts, typeof(SVsErrorList));
            services[typeof(SVsWebBrowsingService)] = StandIn.Create<IVsWebBrowsingService>(parts, typeof(SVsWebBrowsingService));
            services[typeof(SVsRegisterEditors)] = StandIn.Create<IVsRegisterEditors>(Editors, typeof(SVsRegisterEditors));
            services[typeof(SVsSettingsManager)] = StandIn.Create<IVsSettingsManager>(Settings, typeof(SVsSettingsManager));
            // The package's service table is keyed by type GUID: a type without one (Guid.Empty under Mono) would clash.
            if (typeof(IMonitorSelectionService).GUID != Guid.Empty) services[typeof(IMonitorSelectionService)] = Selection;
        }

        public DTE Dte { get; private set; }
        public readonly HostSettings Settings = new HostSettings();
        public readonly HostRegisterEditors Editors = new HostRegisterEditors();
        public readonly MonitorSelectionService Selection = new MonitorSelectionService();
        public readonly List<HostWindowFrame> Frames = new List<HostWindowFrame>();
        /// <summary>Unique name of the project selected in the solution explorer; null when the solution is selected.</summary>
        public string SelectedProject { get; set; }
        /// <summary>Tools / Options values by name (e.g. UserProjectTemplatesLocation).</summary>
        public readonly Dictionary<string, object> Options = new Dictionary<string, object>();

        /// <summary>What the shell showed: "where: text" (output window, error list, status bar, browser, message boxes...).</summary>
        public readonly List<string> Entries = new List<string>();
        public bool Quiet { get; set; }

        /// <summary>Raised when a part asks the shell to open a document in its editor.</summary>
        public event Action<string> DocumentOpened;

        public object GetService(Type serviceType)
        {
            object service;
            return services.TryGetValue(serviceType, out service) ? service : null;
        }

        public void OpenSolution(string solutionFile)
        {
            DteObject.SolutionObject = new HostSolution(DteObject, solutionFile);
            DteObject.EventsObject.Solution.RaiseOpened();
            Log("Solution", solutionFile + " opened");
        }

        /// <summary>Sites and initializes the package (instead of IVsPackage.SetSite, see the top of the file).</summary>
        public void SitePackage(Package package)
        {
            foreach (var service in services)
            {
                ((IServiceContainer)package).AddService(service.Key, service.Value, false);
            }

            typeof(Package).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(package, null);
        }

        /// <summary>Runs a command through the package's command target, as a menu does.</summary>
        public int Exec(Package package, Guid group, uint id)
        {
            return ((IOleCommandTarget)package).Exec(ref group, id, 0, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>The status (OLECMDF flags) of a command.</summary>
        public uint QueryStatus(Package package, Guid group, uint id)
        {
            var commands = new[] { new OLECMD { cmdID = id } };
            ((IOleCommandTarget)package).QueryStatus(ref group, 1, commands, IntPtr.Zero);
            return commands[0].cmdf;
        }

        /// <summary>Builds the solution: raises the build events (no compilation here).</summary>
        public void Build()
        {
            DteObject.EventsObject.Build.Raise(false);
            Log("Build", "solution built (" + ((HostSolution)StandIn.Target(Dte.Solution)).ConfigurationName + ")");
            DteObject.EventsObject.Build.Raise(true);
        }

        /// <summary>
        /// Opens a document in the editor of the registered factories that makes documents (CreateDocData/CreateDocView, as
        /// IVsEditorFactory.CreateEditorInstance does): loads it, shows its view and makes the view the current one.
        /// </summary>
        public ModelingDocView OpenDocument(string fileName)
        {
            Log("Editor", fileName + " opened");
            ModelingDocView view = null;
            foreach (var factory in Editors.Factories.Values)
            {
                var createDocData = factory.GetType().GetMethod("CreateDocData", new[] { typeof(string), typeof(IVsHierarchy), typeof(uint) });
                if (createDocData == null) continue;
                var docData = (ModelingDocData)createDocData.Invoke(factory, new object[] { fileName, null, 0u });
                docData.LoadDocData(fileName);
                view = (ModelingDocView)factory.GetType().GetMethod("CreateDocView").Invoke(factory, new object[] { docData, null, null });
                view.Initialize();
                Selection.CurrentDocumentView = view;
                break;
            }
            if (DocumentOpened != null) DocumentOpened(fileName);
            return view;
        }

        public void Log(string where, string text)
        {
            Entries.Add(where + ": " + text);
            if (!Quiet) Console.WriteLine("[{0}] {1}", where, text);
        }
    }
}
