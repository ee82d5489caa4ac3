using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// The solution opened in Visual Studio, seen through its automation model (DTE) and IVsSolution:
    /// its hierarchy of nodes, its active configuration, and project and reference events.
    /// </summary>
    public class SolutionManagerService : ISolutionManagerService
    {
        private readonly DTE _dte;

        // The event sources are kept so that their handlers stay connected.
        private readonly SolutionEvents _solutionEvents;
        private readonly BuildEvents _buildEvents;
        private ReferencesEvents[] _referencesEvents = new ReferencesEvents[0];

        private string _configurationName;

        /// <summary>
        /// Unique name of the project whose reference events are not raised ("*" for all), null when none.
        /// </summary>
        private string _disabledProject;

        public SolutionManagerService(IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            ServiceProvider = serviceProvider;
            _dte = (DTE)serviceProvider.GetService(typeof(SDTE));
            _solutionEvents = _dte.Events.SolutionEvents;
            _solutionEvents.Opened += AdviseReferencesEvents;
            _solutionEvents.ProjectAdded += project => { AdviseReferencesEvents(); OnProjectChanged(EventAction.Add, project, null); };
            _solutionEvents.ProjectRemoved += project => OnProjectChanged(EventAction.Remove, project, null);
            _solutionEvents.ProjectRenamed += (project, oldName) => OnProjectChanged(EventAction.Rename, project, null);
            _buildEvents = _dte.Events.BuildEvents;
            _buildEvents.OnBuildBegin += (scope, action) => CheckConfiguration();
            AdviseReferencesEvents();
        }

        internal IServiceProvider ServiceProvider { get; private set; }

        public event EventHandler<ProjectChangedEventArg> ProjectChanged;

        public event EventHandler ConfigurationChanged;

        public ISolutionNode CurrentSolution
        {
            get { return _dte.Solution == null || string.IsNullOrEmpty(_dte.Solution.FullName) ? null : new SolutionNode(this, _dte.Solution); }
        }

        public string ConfigurationName
        {
            get { return _dte.Solution.SolutionBuild.ActiveConfiguration.Name; }
        }

        /// <summary>
        /// The project or solution folder holding the model file; the solution itself for a model in the Solution Items
        /// folder (such a model covers the whole solution).
        /// </summary>
        public IProjectNode GetModelFolderNode(string modelFileName)
        {
            var solution = CurrentSolution;
            var node = solution == null ? null : solution.RecursiveFindByPath(modelFileName);
            while (node != null && (!(node is IProjectNode) || node.IsSolutionItemsFolder))
            {
                node = node.Parent;
            }

            return (IProjectNode)node;
        }

        /// <summary>
        /// True when the project is under the folder (or project) holding the model.
        /// </summary>
        public bool IsProjectInModelUIHierarchy(string modelFileName, Guid projectGuid)
        {
            var folder = GetModelFolderNode(modelFileName);
            return folder != null && folder.RecursiveFind(n => n.IsProject && n.ProjectGuid == projectGuid) != null;
        }

        /// <summary>
        /// Creates a project from the template in a folder beside the solution, under the solution folder
        /// of that name (created when missing; at the solution's root when empty).
        /// </summary>
        public IProjectNode CreateProject(string solutionFolder, string projectName, string templateFile, string defaultNamespace)
        {
            var solution = (Solution2)_dte.Solution;
            var destination = Path.Combine(CurrentSolution.ProjectDir, projectName);
            Project project;
            if (string.IsNullOrEmpty(solutionFolder))
            {
                project = solution.AddFromTemplate(templateFile, destination, projectName, false);
            }
            else
            {
                var folder = solution.Projects.Cast<Project>().FirstOrDefault(p => p.Name == solutionFolder
                    && ProjectKinds.vsProjectKindSolutionFolder.CompareEqualsIgnoreCase(p.Kind)) ?? solution.AddSolutionFolder(solutionFolder);
                project = ((SolutionFolder)folder.Object).AddFromTemplate(templateFile, destination, projectName);
            }

            var node = CurrentSolution.GetProject(project.UniqueName);
            if (node != null && !string.IsNullOrEmpty(defaultNamespace))
            {
                node.Namespace = defaultNamespace;
            }

            return node;
        }

        public void OpenFile(string fileName)
        {
            _dte.ItemOperations.OpenFile(fileName, EnvDTE.Constants.vsViewKindPrimary);
        }

        public void ShowMessageBox(string title, string message, string helpKeyword)
        {
            var shell = (IVsUIShell)ServiceProvider.GetService(typeof(SVsUIShell));
            var empty = Guid.Empty;
            int result;
            shell.ShowMessageBox(0, ref empty, title, message, helpKeyword, 0, OLEMSGBUTTON.OLEMSGBUTTON_OK,
                OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST, OLEMSGICON.OLEMSGICON_INFO, 0, out result);
        }

        public void DisableReferenceEventsOnProject(string projectUniqueName)
        {
            _disabledProject = projectUniqueName;
        }

        public void EnableReferenceEventsOnProject()
        {
            _disabledProject = null;
        }

        public bool IsProjectItemDragged(IDataObject data)
        {
            return data.GetDataPresent("CF_VSSTGPROJECTITEMS") || data.GetDataPresent("CF_VSREFPROJECTITEMS");
        }

        public bool IsProjectDragged(IDataObject data)
        {
            return data.GetDataPresent("CF_VSSTGPROJECTS") || data.GetDataPresent("CF_VSREFPROJECTS");
        }

        /// <summary>
        /// The first item of the drop: the data is a DROPFILES block of project references
        /// ("{project guid}|project file|item path"); the node is found by the last path.
        /// </summary>
        public IHierarchyNode GetProjectItemDropped(IDataObject data)
        {
            var format = new[] { "CF_VSSTGPROJECTITEMS", "CF_VSREFPROJECTITEMS", "CF_VSSTGPROJECTS", "CF_VSREFPROJECTS" }.FirstOrDefault(data.GetDataPresent);
            var stream = format == null ? null : data.GetData(format) as Stream;
            if (stream == null || CurrentSolution == null)
            {
                return null;
            }

            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            var offset = BitConverter.ToInt32(bytes, 0);
            var reference = Encoding.Unicode.GetString(bytes, offset, bytes.Length - offset).Split('\0').FirstOrDefault();
            if (string.IsNullOrEmpty(reference))
            {
                return null;
            }

            var path = reference.Split('|').Last();
            return CurrentSolution.RecursiveFindByPath(Path.IsPathRooted(path) ? path : Path.Combine(CurrentSolution.ProjectDir, path));
        }

        /// <summary>
        /// Raises ConfigurationChanged when the active configuration is no longer the one last seen.
        /// </summary>
        private void CheckConfiguration()
        {
            var name = ConfigurationName;
            if (_configurationName != null && _configurationName != name && ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);
            }

            _configurationName = name;
        }

        /// <summary>
        /// Connects the reference events of every project of the solution.
        /// </summary>
        private void AdviseReferencesEvents()
        {
            var solution = CurrentSolution;
            _configurationName = solution == null ? null : ConfigurationName;
            foreach (var events in _referencesEvents)
            {
                events.ReferenceAdded -= OnReferenceAdded;
                events.ReferenceRemoved -= OnReferenceRemoved;
            }

            _referencesEvents = solution == null ? new ReferencesEvents[0] : Projects(solution)
                .Select(p => p.Project.Object as VSProject).Where(p => p != null).Select(p => p.Events.ReferencesEvents).ToArray();
            foreach (var events in _referencesEvents)
            {
                events.ReferenceAdded += OnReferenceAdded;
                events.ReferenceRemoved += OnReferenceRemoved;
            }
        }

        private static ProjectNode[] Projects(ISolutionNode solution)
        {
            var projects = new System.Collections.Generic.List<ProjectNode>();
            solution.RecursiveForEach(n => { var p = n as ProjectNode; if (p != null && p.IsProject && !p.IsUnloaded) projects.Add(p); });
            return projects.ToArray();
        }

        private void OnReferenceAdded(Reference reference)
        {
            OnReferenceChanged(EventAction.AddReference, reference);
        }

        private void OnReferenceRemoved(Reference reference)
        {
            OnReferenceChanged(EventAction.RemoveReference, reference);
        }

        private void OnReferenceChanged(EventAction action, Reference reference)
        {
            var project = reference.ContainingProject;
            if (_disabledProject == "*" || project.UniqueName.CompareEqualsIgnoreCase(_disabledProject))
            {
                return;
            }

            var node = (ProjectNode)CurrentSolution.GetProject(project.UniqueName);
            if (node != null)
            {
                OnProjectChanged(action, node, node.ToProjectReference(reference));
            }
        }

        private void OnProjectChanged(EventAction action, Project project, IProjectReference reference)
        {
            // A removed project may be gone from the solution already: its node is then made directly.
            var solution = (SolutionNode)CurrentSolution;
            OnProjectChanged(action, solution == null ? null : solution.GetProject(project.UniqueName) ?? new ProjectNode(this, solution, project), reference);
        }

        private void OnProjectChanged(EventAction action, IHierarchyNode project, IProjectReference reference)
        {
            if (ProjectChanged != null)
            {
                ProjectChanged(this, new ProjectChangedEventArg(action, project, reference));
            }
        }
    }
}
