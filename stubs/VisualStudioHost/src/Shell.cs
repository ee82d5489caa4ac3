// Stand-in for Visual Studio (a host that cannot run here): the shell services the parts call (solution, UI shell and
// tool window frames, output window, error list, status bar, browser, settings store). What they show goes to the console
// (and to VsHost's lists); tool windows open as WinForms forms. Only the members the parts call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

namespace VisualStudioHost
{
    /// <summary>IVsSolution: the projects' hierarchies and guids.</summary>
    public class HostVsSolution
    {
        private readonly VsHost host;
        public HostVsSolution(VsHost host) { this.host = host; }
        public int GetProjectOfUniqueName(string uniqueName, out IVsHierarchy hierarchy)
        {
            var project = host.Dte.Solution == null ? null : ((HostSolution)StandIn.Target(host.Dte.Solution)).Find(uniqueName);
            hierarchy = project == null ? null : StandIn.Create<IVsHierarchy>(project);
            return project == null ? VSConstants.E_FAIL : 0;
        }
        public int GetGuidOfProject(IVsHierarchy hierarchy, out Guid guid)
        {
            guid = ((HostProject)StandIn.Target(hierarchy)).Guid;
            return 0;
        }
    }

    /// <summary>IVsUIShell: tool window frames and message boxes.</summary>
    public class HostUIShell
    {
        private readonly VsHost host;
        public HostUIShell(VsHost host) { this.host = host; }
        public int CreateToolWindow(uint flags, uint toolWindowId, object pane, ref Guid clsid, ref Guid persistenceSlot, ref Guid autoActivate,
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp, string caption, int[] position, out IVsWindowFrame frame)
        {
            frame = StandIn.Create<IVsWindowFrame>(new HostWindowFrame(host, pane, caption));
            return 0;
        }
        public int SetWaitCursor() { return 0; }
        /// <summary>
        /// Unlike Visual Studio, which shows a modal box and returns the button pressed, this stub
        /// only logs the title and text and always answers 1 (IDOK), whatever buttons were asked
        /// for.
        /// </summary>
        public int ShowMessageBox(uint compRole, ref Guid clsid, string title, string text, string helpFile, uint helpContextId,
            OLEMSGBUTTON buttons, OLEMSGDEFBUTTON defaultButton, OLEMSGICON icon, int sysAlert, out int result)
        {
            host.Log("MessageBox", title + ": " + text);
            result = 1;
            return 0;
        }
    }

    /// <summary>IVsWindowFrame: shows the pane's window (its WinForms control) in a form.</summary>
    public class HostWindowFrame
    {
        private readonly VsHost host;
        private readonly object pane;
        private readonly Dictionary<int, object> properties = new Dictionary<int, object>();
        private string caption;
        public Form Form { get; private set; }
        public HostWindowFrame(VsHost host, object pane, string caption) { this.host = host; this.pane = pane; this.caption = caption; }
        public int Show()
        {
            if (Form == null)
            {
                var window = (Control)((Microsoft.VisualStudio.Shell.WindowPane)pane).Window;
                Form = new Form { Text = caption, ClientSize = new Size(520, 360) };
                window.Dock = DockStyle.Fill;
                Form.Controls.Add(window);
                host.Frames.Add(this);
            }
            Form.Show();
            host.Log("Window", caption + " shown");
            return 0;
        }
        /// <summary>Frame properties (VSFPROPID): the caption goes to the form's title, the others are kept.</summary>
        public int SetProperty(int id, object value)
        {
            properties[id] = value;
            if (id == (int)__VSFPROPID.VSFPROPID_Caption) { caption = (string)value; if (Form != null) Form.Text = caption; }
            return 0;
        }
        public int GetProperty(int id, out object value) { return properties.TryGetValue(id, out value) ? 0 : VSConstants.E_FAIL; }
        public int Hide() { if (Form != null) Form.Hide(); return 0; }
        public int CloseFrame(uint options) { if (Form != null) Form.Close(); return 0; }
        public int IsVisible() { return Form != null && Form.Visible ? VSConstants.S_OK : VSConstants.S_FALSE; }
    }

    /// <summary>IVsOutputWindow and its panes.</summary>
    public class HostOutputWindow
    {
        private readonly VsHost host;
        private readonly Dictionary<Guid, IVsOutputWindowPane> panes = new Dictionary<Guid, IVsOutputWindowPane>();
        public HostOutputWindow(VsHost host) { this.host = host; }
        public int CreatePane(ref Guid guid, string name, int initVisible, int clearWithSolution)
        {
            panes[guid] = StandIn.Create<IVsOutputWindowPane>(new HostOutputPane(host, name));
            return 0;
        }
        public int GetPane(ref Guid guid, out IVsOutputWindowPane pane)
        {
            return panes.TryGetValue(guid, out pane) ? 0 : VSConstants.E_FAIL;
        }
    }

    public class HostOutputPane
    {
        private readonly VsHost host;
        private readonly string name;
        public HostOutputPane(VsHost host, string name) { this.host = host; this.name = name; }
        public int OutputString(string text) { host.Log("Output " + name, text.TrimEnd()); return 0; }
        /// <summary>
        /// Clear does nothing here, so earlier text stays in the host's entries, whereas the real
        /// pane empties its text.
        /// </summary>
        public int Clear() { return 0; }
        public int Activate() { return 0; }
        public int OutputTaskItemString(string text, VSTASKPRIORITY priority, VSTASKCATEGORY category, string subcategory, int bitmap,
            string fileName, uint line, string taskItemText)
        {
            host.Log("Error List", taskItemText);
            return 0;
        }
    }

    /// <summary>IVsStatusbar, IVsErrorList, IVsWebBrowsingService.</summary>
    public class HostShellParts
    {
        private readonly VsHost host;
        public HostShellParts(VsHost host) { this.host = host; }
        public int SetText(string text) { host.Log("Status bar", text); return 0; }
        public int Clear() { return 0; }
        public int Animation(int on, ref object icon) { return 0; }
        public int BringToFront() { host.Log("Error List", "shown"); return 0; }
        /// <summary>
        /// Logs the address and gives a null frame instead of opening a browser window as Visual
        /// Studio does.
        /// </summary>
        public int Navigate(string url, uint flags, out IVsWindowFrame frame) { host.Log("Browser", url); frame = null; return 0; }
    }

    /// <summary>IVsRegisterEditors: the editor factories of the packages, by their GUID.</summary>
    public class HostRegisterEditors
    {
        public readonly Dictionary<Guid, IVsEditorFactory> Factories = new Dictionary<Guid, IVsEditorFactory>();
        public int RegisterEditor(ref Guid editor, IVsEditorFactory factory, out uint cookie)
        {
            Factories[editor] = factory;
            cookie = (uint)Factories.Count;
            return 0;
        }
        /// <summary>
        /// Ignores the cookie and keeps the factory in Factories, unlike Visual Studio, which drops
        /// that registration.
        /// </summary>
        public int UnregisterEditor(uint cookie) { return 0; }
    }

    /// <summary>IVsSettingsManager and its user settings store, in memory.</summary>
    public class HostSettings
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> collections = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public int GetWritableSettingsStore(uint scope, out IVsWritableSettingsStore store)
        {
            store = StandIn.Create<IVsWritableSettingsStore>(this);
            return 0;
        }
        public int CollectionExists(string path, out int exists) { exists = collections.Contains(path) ? 1 : 0; return 0; }
        public int CreateCollection(string path) { collections.Add(path); return 0; }
        public int GetStringOrDefault(string path, string name, string defaultValue, out string value)
        {
            if (!Values.TryGetValue(path + "\\" + name, out value)) value = defaultValue;
            return 0;
        }
        public int SetString(string path, string name, string value) { Values[path + "\\" + name] = value; return 0; }
    }
}
