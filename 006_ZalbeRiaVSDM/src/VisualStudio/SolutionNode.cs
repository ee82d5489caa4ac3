using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// The solution node: its children are the top level projects and solution folders.
    /// </summary>
    public class SolutionNode : HierarchyNode, ISolutionNode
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
