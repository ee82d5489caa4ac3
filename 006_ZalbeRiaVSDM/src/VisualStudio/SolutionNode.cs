using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// The solution node: its children are the top level projects and solution folders. It is also the root folder
    /// (an IProjectNode that is no project) of a model kept in the Solution Items folder.
    /// </summary>
    public class SolutionNode : HierarchyNode, ISolutionNode, IProjectNode
    {
        private readonly Solution _solution;

        internal SolutionNode(SolutionManagerService manager, Solution solution)
            : base(manager, null, null)
        {
            _solution = solution;
        }

        public override string Name
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(_solution.FullName); }
        }

        public override string Path
        {
            get { return _solution.FullName; }
        }

        public override string ProjectDir
        {
            get { return System.IO.Path.GetDirectoryName(_solution.FullName); }
        }

        public override Guid ProjectGuid
        {
            get { return Guid.Empty; }
        }

        public override IEnumerable<IHierarchyNode> Children
        {
            get
            {
                foreach (Project project in _solution.Projects)
                {
                    yield return new ProjectNode(Manager, this, project);
                }
            }
        }

        private IEnumerable<ProjectNode> AllProjects
        {
            get
            {
                var projects = new List<ProjectNode>();
                RecursiveForEach(n => { if (n is ProjectNode) projects.Add((ProjectNode)n); });
                return projects;
            }
        }

        public IProjectNode GetProject(Guid projectGuid)
        {
            return AllProjects.FirstOrDefault(p => p.IsProject && p.ProjectGuid == projectGuid);
        }

        public IProjectNode GetProject(string uniqueName)
        {
            return AllProjects.FirstOrDefault(p => uniqueName.CompareEqualsIgnoreCase(p.UniqueName));
        }

        public string GetProjectOutputFileName(Guid projectGuid)
        {
            var project = GetProject(projectGuid);
            return project == null ? null : project.OutputFileName;
        }

        public IProjectNode FindSolutionItems()
        {
            return AllProjects.FirstOrDefault(p => p.IsSolutionItemsFolder);
        }

        /// <summary>
        /// An item can be added when no file of that name exists beside the solution and the name is valid.
        /// </summary>
        public bool CanAddItem(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && fileName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0
                && !File.Exists(System.IO.Path.Combine(ProjectDir, System.IO.Path.GetFileName(fileName)));
        }

        /// <summary>
        /// Adds a copy of the template file to the "Solution Items" folder (created when missing).
        /// </summary>
        public IHierarchyNode AddFromTemplate(string templateFile, string name)
        {
            return SolutionItems.AddFromTemplate(templateFile, name);
        }

        /// <summary>
        /// Writes the file and adds it to the "Solution Items" folder (created when missing).
        /// </summary>
        public IHierarchyNode AddFile(string fileName, string content)
        {
            return SolutionItems.AddFile(fileName, content);
        }

        #region The root folder
        public string UniqueName { get { return _solution.FullName; } }
        public string Namespace { get { return null; } set { } }
        public string OutputFileName { get { return null; } }
        public bool IsUnloaded { get { return false; } }
        public bool IsWebProject { get { return false; } }
        public bool IsReferancable { get { return false; } }
        public IEnumerable<IProjectReference> References { get { return Enumerable.Empty<IProjectReference>(); } }
        public void AddProjectReference(IProjectNode project) { }
        public void AddProjectReference(Guid projectGuid) { }
        public void AddAssemblyReference(string assemblyPath, string version) { }
        public void RemoveReference(string name) { }
        public void SetInternalsVisibleAttribute(IProjectNode project, bool delete) { }
        public void Remove() { }

        public IProjectNode AddExistingProject(string projectFileName)
        {
            return new ProjectNode(Manager, this, _solution.AddFromFile(projectFileName, false));
        }

        public void OpenItem(IHierarchyNode item)
        {
            Manager.OpenFile(item.Path);
        }

        /// <summary>
        /// Selects the solution in the solution explorer (new projects then go to its root).
        /// </summary>
        public void Select(IServiceProvider serviceProvider)
        {
            var dte = (DTE)serviceProvider.GetService(typeof(SDTE));
            var explorer = (UIHierarchy)dte.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer).Object;
            var item = explorer.GetItem(Name);
            if (item != null)
            {
                item.Select(vsUISelectionType.vsUISelectionTypeSelect);
            }
        }
        #endregion

        private IProjectNode SolutionItems
        {
            get
            {
                var folder = FindSolutionItems();
                if (folder == null)
                {
                    folder = new ProjectNode(Manager, this, ((Solution2)_solution).AddSolutionFolder(ProjectNode.SolutionItemsName));
                }

                return folder;
            }
        }
    }
}
