/*
 * Wraps an EnvDTE Project as a tree node, either a real project or a solution folder, and answers
 * the project's questions through the automation model. It reads settings such as the namespace,
 * output file and references, and it edits the project by adding references, files, templates and
 * nested projects and by changing AssemblyInfo.cs. Values are read live from the Project on each
 * access, and the project guid is asked of IVsSolution each time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using ProjectReference = ZalbeRia.VSDM.Reflection.ProjectReference;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// A project of the solution, or a solution folder (<see cref="IsProject"/> false), over an EnvDTE Project.
    /// </summary>
    public class ProjectNode : HierarchyNode, IProjectNode
    {
        /// <summary>
        /// Name of the "Solution Items" folder.
        /// </summary>
        public const string SolutionItemsName = "Solution Items";

        /// <summary>
        /// Compared case-insensitively with the project's Kind to tell an unloaded project (no
        /// children) and a web site (never referenceable).
        /// </summary>
        private const string UnloadedKind = "{67294A52-A4F0-11D2-AA88-00C04F688DDE}";
        private const string WebSiteKind = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

        private readonly Project _project;

        /// <summary>
        /// The base item is null: Name, Path, Children, ProjectDir and ProjectGuid are all
        /// overridden here, so the base never reads it.
        /// </summary>
        internal ProjectNode(SolutionManagerService manager, HierarchyNode parent, Project project)
            : base(manager, parent, null)
        {
            _project = project;
        }

        internal Project Project
        {
            get { return _project; }
        }

        private bool IsFolder
        {
            get { return ProjectKinds.vsProjectKindSolutionFolder.CompareEqualsIgnoreCase(_project.Kind); }
        }

        public override string Name
        {
            get { return _project.Name; }
        }

        public override string Path
        {
            // A solution folder has no file, so its Path is null and RecursiveFindByPath passes
            // over it.
            get { return IsFolder ? null : _project.FullName; }
        }

        public override string ProjectDir
        {
            // A solution folder has no folder of its own and uses its parent's.
            get { return IsFolder ? Parent.ProjectDir : System.IO.Path.GetDirectoryName(_project.FullName); }
        }

        /// <summary>
        /// The project's guid as the solution knows it (IVsSolution).
        /// </summary>
        public override Guid ProjectGuid
        {
            get
            {
                // Gives Guid.Empty when the solution service is missing or the unique name is not
                // found.
                var solution = Manager.ServiceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
                IVsHierarchy hierarchy;
                Guid guid = Guid.Empty;
                if (solution != null && solution.GetProjectOfUniqueName(_project.UniqueName, out hierarchy) == VSConstants.S_OK)
                {
                    solution.GetGuidOfProject(hierarchy, out guid);
                }

                return guid;
            }
        }

        public override IEnumerable<IHierarchyNode> Children
        {
            // An unloaded project's items are not queried at all.
            get { return IsUnloaded ? Enumerable.Empty<IHierarchyNode>() : ChildrenOf(_project.ProjectItems); }
        }

        public override bool IsProject
        {
            get { return !IsFolder; }
        }

        public override bool IsSolutionItemsFolder
        {
            get { return IsFolder && _project.Name == SolutionItemsName; }
        }

        public string UniqueName
        {
            get { return _project.UniqueName; }
        }

        public string Namespace
        {
            // Reads and writes the project's "RootNamespace" property directly, so a set changes
            // the project at once.
            get { return (string)_project.Properties.Item("RootNamespace").Value; }
            set { _project.Properties.Item("RootNamespace").Value = value; }
        }

        /// <summary>
        /// Project folder + output path of the active configuration + output file name.
        /// </summary>
        public string OutputFileName
        {
            get
            {
                // With ProjectDir "C:\src\Lib", OutputPath "bin\Debug\" and OutputFileName
                // "Lib.dll", the result is "C:\src\Lib\bin\Debug\Lib.dll"; an absolute OutputPath
                // replaces ProjectDir, as Path.Combine does.
                var outputPath = (string)_project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value;
                var fileName = (string)_project.Properties.Item("OutputFileName").Value;
                return System.IO.Path.Combine(System.IO.Path.Combine(ProjectDir, outputPath), fileName);
            }
        }

        public bool IsUnloaded
        {
            get { return UnloadedKind.CompareEqualsIgnoreCase(_project.Kind); }
        }

        public bool IsWebProject
        {
            get { return WebSiteKind.CompareEqualsIgnoreCase(_project.Kind); }
        }

        public bool IsReferancable
        {
            // OutputType comes back as an object, so it is converted before being compared with
            // the library output type.
            get { return IsProject && !IsWebProject && Convert.ToInt32(_project.Properties.Item("OutputType").Value) == (int)prjOutputType.prjOutputTypeLibrary; }
        }

        private VSProject VSProject
        {
            get { return _project.Object as VSProject; }
        }

        public IEnumerable<IProjectReference> References
        {
            get
            {
                var vsProject = VSProject;
                // Projects whose Object is not a VSLangProj project yield no references.
                if (vsProject == null)
                {
                    yield break;
                }

                foreach (Reference reference in vsProject.References)
                {
                    yield return ToProjectReference(reference);
                }
            }
        }

        /// <summary>
        /// A reference as IProjectReference: a project reference when it points to a project of the solution.
        /// </summary>
        internal ProjectReference ToProjectReference(Reference reference)
        {
            var result = new ProjectReference { FullPath = reference.Path, Version = reference.Version };
            if (reference.SourceProject != null)
            {
                // Assumes the current solution is a SolutionNode; when the source project is not
                // found there, the reference keeps Guid.Empty.
                var target = ((SolutionNode)Manager.CurrentSolution).GetProject(reference.SourceProject.UniqueName);
                result.Type = ReferenceType.Project;
                result.ReferencedProjectUniqueName = reference.SourceProject.UniqueName;
                result.ReferencedProjectGuid = target == null ? Guid.Empty : target.ProjectGuid;
            }
            else
            {
                result.Type = ReferenceType.Assembly;
                result.StrongName = string.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}", reference.Name, reference.Version,
                    string.IsNullOrEmpty(reference.Culture) ? "neutral" : reference.Culture,
                    string.IsNullOrEmpty(reference.PublicKeyToken) ? "null" : reference.PublicKeyToken);
            }

            return result;
        }

        public void AddProjectReference(IProjectNode project)
        {
            // The cast requires a ProjectNode, since only it holds the EnvDTE Project.
            VSProject.References.AddProject(((ProjectNode)project).Project);
        }

        public void AddProjectReference(Guid projectGuid)
        {
            var project = Manager.CurrentSolution.GetProject(projectGuid);
            // An unknown guid adds nothing and raises no error.
            if (project != null)
            {
                AddProjectReference(project);
            }
        }

        public void AddAssemblyReference(string assemblyPath, string version)
        {
            VSProject.References.Add(assemblyPath);
        }

        /// <summary>
        /// Removes the reference with that name or that path.
        /// </summary>
        public void RemoveReference(string name)
        {
            foreach (Reference reference in VSProject.References)
            {
                // Matches the name ignoring case, or the reference's path.
                if (name.CompareEqualsIgnoreCase(reference.Name) || (reference.Path != null && Utilities.Utils.IsSamePath(reference.Path, name)))
                {
                    reference.Remove();
                    // Only the first match is removed, and leaving at once stops the loop from
                    // going on over the collection it has just changed.
                    return;
                }
            }
        }

        /// <summary>
        /// Adds (or, with delete, removes) [assembly: InternalsVisibleTo("project")] in Properties\AssemblyInfo.cs.
        /// </summary>
        public void SetInternalsVisibleAttribute(IProjectNode project, bool delete)
        {
            var file = System.IO.Path.Combine(System.IO.Path.Combine(ProjectDir, "Properties"), "AssemblyInfo.cs");
            // The attribute names the other project's assembly, the output file name without its
            // extension: "C:\src\Tests\bin\Debug\Lib.Tests.dll" gives "Lib.Tests".
            var assemblyName = System.IO.Path.GetFileNameWithoutExtension(project.OutputFileName);
            var attribute = string.Format("[assembly: System.Runtime.CompilerServices.InternalsVisibleTo(\"{0}\")]", assemblyName);
            var text = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
            // Matches a whole line carrying the attribute for that assembly, written with or
            // without the System.Runtime.CompilerServices prefix, together with its line break;
            // the name is escaped, so "Lib.Tests" matches only literally.
            var pattern = @"^\s*\[assembly:\s*(System\.Runtime\.CompilerServices\.)?InternalsVisibleTo\(\s*""" + Regex.Escape(assemblyName) + @"""\s*\)\]\s*$\n?";
            var exists = Regex.IsMatch(text, pattern, RegexOptions.Multiline);
            // Deleting removes every matching line; adding appends only when none exists, so
            // repeated calls change nothing.
            if (delete && exists)
            {
                File.WriteAllText(file, Regex.Replace(text, pattern, string.Empty, RegexOptions.Multiline));
            }
            else if (!delete && !exists)
            {
                // A missing Properties folder or AssemblyInfo.cs is created, and the new file
                // holds only the attribute.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
                File.WriteAllText(file, text + attribute + Environment.NewLine);
            }
        }

        /// <summary>
        /// Adds an existing project under this solution folder.
        /// </summary>
        public IProjectNode AddExistingProject(string projectFileName)
        {
            // The cast requires this node to be a solution folder, whose Object is a
            // SolutionFolder.
            return new ProjectNode(Manager, this, ((SolutionFolder)_project.Object).AddFromFile(projectFileName));
        }

        /// <summary>
        /// Adds a copy of the template file, named name, to the project (to the folder of the
        /// project, or beside the solution for a solution folder).
        /// </summary>
        public IHierarchyNode AddFromTemplate(string templateFile, string name)
        {
            var item = _project.ProjectItems.AddFromTemplate(templateFile, name);
            // Only direct children are searched, by name ignoring case; null when the template
            // added nothing.
            return item == null ? null : Children.FirstOrDefault(n => name.CompareEqualsIgnoreCase(n.Name));
        }

        /// <summary>
        /// Writes the file with that content and adds it to the project.
        /// </summary>
        public IHierarchyNode AddFile(string fileName, string content)
        {
            // The file is written, overwriting any existing one, before it is added, because
            // AddFromFile needs it on disk; the node is then found by path anywhere below this
            // project.
            File.WriteAllText(fileName, content);
            _project.ProjectItems.AddFromFile(fileName);
            return RecursiveFindByPath(fileName);
        }

        public void OpenItem(IHierarchyNode item)
        {
            Manager.OpenFile(item.Path);
        }

        public void Select(IServiceProvider serviceProvider)
        {
            var dte = (DTE)serviceProvider.GetService(typeof(SDTE));
            var explorer = (UIHierarchy)dte.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer).Object;
            // The Solution Explorer path is built from the solution file's name and the project's
            // name: "C:\src\App.sln" and project Lib give "App\Lib"; nothing is selected when no
            // item has that path.
            var item = explorer.GetItem(System.IO.Path.GetFileNameWithoutExtension(dte.Solution.FullName) + "\\" + Name);
            if (item != null)
            {
                item.Select(vsUISelectionType.vsUISelectionTypeSelect);
            }
        }

        public void Remove()
        {
            // Removes the project from the solution through its DTE.
            _project.DTE.Solution.Remove(_project);
        }
    }
}
