// Stand-in for Visual Studio (a host that cannot run here): its automation model (EnvDTE, VSLangProj) over a solution folder
// on disk. The .sln (projects, solution folders, solution items) and the .csproj files (items, references, output path) are
// read when the solution opens; later changes (references, items, folders) stay in memory. Only the members the parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using EnvDTE;
using VSLangProj;

namespace VisualStudioHost
{
    /// <summary>
    /// Host classes hold the state and reach callers wrapped by StandIn.Create as the matching
    /// EnvDTE or VSLangProj interface, their get_ and set_ methods standing for its properties;
    /// StandIn.Target turns such an interface back into its Host object. HostSolution parses the
    /// .sln with regular expressions, nests projects under solution folders as items whose Sub is
    /// the child, and loads each project file's properties, items and references. Adding or
    /// removing projects and references raises the matching events on HostEvents and
    /// HostReferencesEvents. A project reference resolves its name and output file through the
    /// solution's project list each time it is read.
    /// </summary>
    public class HostDte
    {
        internal readonly VsHost Host;
        internal HostDte(VsHost host) { Host = host; EventsObject = new HostEvents(); }
        public HostSolution SolutionObject { get; internal set; }
        public Solution get_Solution() { return SolutionObject == null ? null : SolutionObject.Proxy; }
        public HostEvents EventsObject { get; private set; }
        public EnvDTE.Events get_Events() { return StandIn.Create<EnvDTE.Events>(EventsObject); }
        public ItemOperations get_ItemOperations() { return StandIn.Create<ItemOperations>(this); }
        /// <summary>ItemOperations.OpenFile: the host opens the file in its editor.</summary>
        public Window OpenFile(string fileName, string viewKind) { Host.OpenDocument(fileName); return null; }
        /// <summary>The node selected in the solution explorer: VsHost.SelectedProject (null for the solution).</summary>
        public SelectedItems get_SelectedItems()
        {
            var project = Host.SelectedProject == null ? null : SolutionObject.Find(Host.SelectedProject);
            return StandIn.Create<SelectedItems>(new HostCollection<SelectedItem>(new[] { StandIn.Create<SelectedItem>(new HostSelectedItem(project)) }));
        }
        public EnvDTE.Windows get_Windows() { return StandIn.Create<EnvDTE.Windows>(new HostWindows(Host)); }
        public DTE get_Application() { return Host.Dte; }
        /// <summary>A command of the shell (File.AddNewProject...): its dialog is the user's, here only logged.</summary>
        public void ExecuteCommand(string name, string args) { Host.Log("Command", name); }
        /// <summary>Tools / Options pages (any category and page): VsHost.Options.</summary>
        public Properties get_Properties(string category, string page) { return StandIn.Create<Properties>(new HostProperties(Host.Options)); }
    }

    /// <summary>Windows.Item(solution explorer).Object: its UIHierarchy, whose items select a project (or the solution).</summary>
    public class HostWindows
    {
        private readonly VsHost host;
        public HostWindows(VsHost host) { this.host = host; }
        /// <summary>
        /// Any kind gives this same window, whose Object is the solution explorer's hierarchy,
        /// whereas in Visual Studio the argument chooses which window is returned.
        /// </summary>
        public Window Item(object kind) { return StandIn.Create<Window>(this); }
        public object get_Object() { return StandIn.Create<UIHierarchy>(this); }
        public UIHierarchyItem GetItem(string names) { return StandIn.Create<UIHierarchyItem>(new HostUIHierarchyItem(host, names)); }
    }

    public class HostUIHierarchyItem
    {
        private readonly VsHost host;
        private readonly string names;
        public HostUIHierarchyItem(VsHost host, string names) { this.host = host; this.names = names; }
        /// <summary>
        /// The selection type is ignored and the path is not walked: its last segment is matched
        /// against the names of all projects at any depth, and a path with no backslash, or whose
        /// last name matches nothing, selects the solution; in Visual Studio Select follows the
        /// full path and the type decides whether the selection is replaced, extended or toggled.
        /// </summary>
        public void Select(vsUISelectionType how)
        {
            var name = names.Substring(names.LastIndexOf('\\') + 1);
            var project = names.Contains("\\") ? host.DteObject.SolutionObject.All.FirstOrDefault(p => p.Name == name) : null;
            host.SelectedProject = project == null ? null : project.UniqueName;
            host.Log("Solution Explorer", (project == null ? "the solution" : name) + " selected");
        }
    }

    public class HostSelectedItem
    {
        private readonly HostProject project;
        public HostSelectedItem(HostProject project) { this.project = project; }
        public Project get_Project() { return project == null ? null : project.Proxy; }
    }

    public class HostEvents
    {
        public readonly HostSolutionEvents Solution = new HostSolutionEvents();
        public readonly HostBuildEvents Build = new HostBuildEvents();
        public SolutionEvents get_SolutionEvents() { return StandIn.Create<SolutionEvents>(Solution); }
        public BuildEvents get_BuildEvents() { return StandIn.Create<BuildEvents>(Build); }
    }

    public class HostSolutionEvents
    {
        public event _dispSolutionEvents_OpenedEventHandler Opened;
        public event _dispSolutionEvents_ProjectAddedEventHandler ProjectAdded;
        public event _dispSolutionEvents_ProjectRemovedEventHandler ProjectRemoved;
        public event _dispSolutionEvents_ProjectRenamedEventHandler ProjectRenamed;
        internal void RaiseOpened() { if (Opened != null) Opened(); }
        internal void RaiseAdded(Project p) { if (ProjectAdded != null) ProjectAdded(p); }
        internal void RaiseRemoved(Project p) { if (ProjectRemoved != null) ProjectRemoved(p); }
        internal void RaiseRenamed(Project p, string old) { if (ProjectRenamed != null) ProjectRenamed(p, old); }
    }

    public class HostBuildEvents
    {
        public event _dispBuildEvents_OnBuildBeginEventHandler OnBuildBegin;
        public event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone;
        internal void Raise(bool done)
        {
            if (!done && OnBuildBegin != null) OnBuildBegin(vsBuildScope.vsBuildScopeSolution, vsBuildAction.vsBuildActionBuild);
            if (done && OnBuildDone != null) OnBuildDone(vsBuildScope.vsBuildScopeSolution, vsBuildAction.vsBuildActionBuild);
        }
    }

    /// <summary>A solution read from its .sln file.</summary>
    public class HostSolution
    {
        public const string FolderKind = "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}";
        private const string SlnFolderKind = "{2150E333-8FDC-42A3-9474-1A3956D46DE8}";
        internal readonly HostDte Dte;
        internal readonly List<HostProject> TopLevel = new List<HostProject>();
        internal readonly List<HostProject> All = new List<HostProject>();
        public string FullName { get; private set; }
        public string ConfigurationName = "Debug";
        internal Solution Proxy;

        internal HostSolution(HostDte dte, string fileName)
        {
            Dte = dte;
            FullName = Path.GetFullPath(fileName);
            Proxy = StandIn.Create<Solution>(this, typeof(EnvDTE80.Solution2));
            string dir = Path.GetDirectoryName(FullName), text = File.ReadAllText(FullName);
            var byGuid = new Dictionary<string, HostProject>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Regex.Matches(text, @"Project\(""(?<kind>[^""]+)""\)\s*=\s*""(?<name>[^""]+)"",\s*""(?<path>[^""]+)"",\s*""(?<guid>[^""]+)""(?<body>.*?)EndProject\b", RegexOptions.Singleline))
            {
                bool folder = m.Groups["kind"].Value.Equals(SlnFolderKind, StringComparison.OrdinalIgnoreCase);
                var project = folder ? new HostProject(this, m.Groups["name"].Value, null, new Guid(m.Groups["guid"].Value))
                    : new HostProject(this, m.Groups["name"].Value, Path.Combine(dir, m.Groups["path"].Value.Replace('\\', Path.DirectorySeparatorChar)), new Guid(m.Groups["guid"].Value));
                foreach (Match item in Regex.Matches(m.Groups["body"].Value, @"^\s*(?<file>[^=\r\n]+?)\s*=\s*\k<file>\s*$", RegexOptions.Multiline))
                    project.AddItem(Path.Combine(dir, item.Groups["file"].Value.Replace('\\', Path.DirectorySeparatorChar)));
                byGuid[m.Groups["guid"].Value] = project;
                All.Add(project);
            }
            var nested = new Dictionary<HostProject, HostProject>();
            foreach (Match m in Regex.Matches(text, @"^\s*(?<child>\{[^}]+\})\s*=\s*(?<parent>\{[^}]+\})\s*$", RegexOptions.Multiline))
                if (byGuid.ContainsKey(m.Groups["child"].Value) && byGuid.ContainsKey(m.Groups["parent"].Value))
                    nested[byGuid[m.Groups["child"].Value]] = byGuid[m.Groups["parent"].Value];
            foreach (var project in All)
            {
                HostProject parent;
                if (nested.TryGetValue(project, out parent)) parent.Items.Add(new HostProjectItem(parent, project.Name, null) { Sub = project });
                else TopLevel.Add(project);
            }
            foreach (var project in All.Where(p => p.FullName != null)) project.Load();
        }

        public Projects get_Projects() { return StandIn.Create<Projects>(new HostCollection<Project>(TopLevel.Select(p => p.Proxy))); }
        public SolutionBuild get_SolutionBuild() { return StandIn.Create<SolutionBuild>(this); }
        public SolutionConfiguration get_ActiveConfiguration() { return StandIn.Create<SolutionConfiguration>(this); }
        public string get_Name() { return ConfigurationName; }

        public Project AddSolutionFolder(string name)
        {
            var folder = new HostProject(this, name, null, Guid.NewGuid());
            All.Add(folder);
            TopLevel.Add(folder);
            Dte.EventsObject.Solution.RaiseAdded(folder.Proxy);
            return folder.Proxy;
        }

        /// <summary>
        /// The exclusive flag is ignored, so the project always joins the open solution at top
        /// level, whereas Visual Studio, given true, closes the current solution and opens the
        /// project in a new one.
        /// </summary>
        public Project AddFromFile(string fileName, bool exclusive) { return Add(null, fileName); }

        internal Project Add(HostProject folder, string fileName)
        {
            var project = new HostProject(this, Path.GetFileNameWithoutExtension(fileName), Path.GetFullPath(fileName), Guid.NewGuid());
            project.Load();
            All.Add(project);
            if (folder == null) TopLevel.Add(project);
            else folder.Items.Add(new HostProjectItem(folder, project.Name, null) { Sub = project });
            Dte.EventsObject.Solution.RaiseAdded(project.Proxy);
            return project.Proxy;
        }

        public void Remove(Project proxy)
        {
            var project = (HostProject)StandIn.Target(proxy);
            TopLevel.Remove(project);
            All.Remove(project);
            foreach (var p in All) p.Items.RemoveAll(i => i.Sub == project);
            Dte.EventsObject.Solution.RaiseRemoved(proxy);
        }

        internal HostProject Find(string uniqueName) { return All.FirstOrDefault(p => p.UniqueName.Equals(uniqueName, StringComparison.OrdinalIgnoreCase)); }
    }

    /// <summary>A project read from its .csproj (a solution folder when it has no file).</summary>
    public class HostProject
    {
        internal readonly HostSolution Solution;
        internal readonly List<HostProjectItem> Items = new List<HostProjectItem>();
        internal readonly List<HostReference> References = new List<HostReference>();
        internal readonly Dictionary<string, object> Props = new Dictionary<string, object>();
        internal readonly HostReferencesEvents ReferencesEvents = new HostReferencesEvents();
        internal readonly Project Proxy;
        public readonly Guid Guid;
        public string Name { get; set; }
        public string FullName { get; private set; }

        internal HostProject(HostSolution solution, string name, string fullName, Guid guid)
        {
            Solution = solution;
            Name = name;
            FullName = fullName;
            Guid = guid;
            Proxy = StandIn.Create<Project>(this);
        }

        public string UniqueName
        {
            get { return FullName == null ? Name : FullName.Substring(Path.GetDirectoryName(Solution.FullName).Length + 1).Replace('/', '\\'); }
        }

        /// <summary>
        /// Every project that has a file reports the C# project kind, whatever project type its
        /// .sln line named; in Visual Studio Kind reflects the project's actual type.
        /// </summary>
        public string Kind { get { return FullName == null ? HostSolution.FolderKind : "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}"; } }
        public DTE get_DTE() { return Solution.Dte.Host.Dte; }
        public ProjectItems get_ProjectItems() { return StandIn.Create<ProjectItems>(new HostProjectItems(this)); }
        public Properties get_Properties() { return StandIn.Create<Properties>(new HostProperties(Props)); }
        public ConfigurationManager get_ConfigurationManager() { return StandIn.Create<ConfigurationManager>(this); }
        public Configuration get_ActiveConfiguration() { return StandIn.Create<Configuration>(this); }
        public object get_Object()
        {
            return FullName == null ? (object)StandIn.Create<EnvDTE80.SolutionFolder>(this) : StandIn.Create<VSProject>(this);
        }

        // Solution folder (EnvDTE80.SolutionFolder)
        public Project AddFromFile(string fileName) { return Solution.Add(this, fileName); }

        // VSProject
        public VSLangProj.References get_References() { return StandIn.Create<VSLangProj.References>(new HostReferences(this)); }
        public VSProjectEvents get_Events() { return StandIn.Create<VSProjectEvents>(this); }
        public VSLangProj.ReferencesEvents get_ReferencesEvents() { return StandIn.Create<VSLangProj.ReferencesEvents>(ReferencesEvents); }

        internal string Directory { get { return FullName == null ? Path.GetDirectoryName(Solution.FullName) : Path.GetDirectoryName(FullName); } }

        internal void AddItem(string path) { Items.Add(new HostProjectItem(this, Path.GetFileName(path), path)); }

        internal void Load()
        {
            var doc = XDocument.Load(FullName);
            Func<string, string> value = n => doc.Descendants().Where(e => e.Name.LocalName == n).Select(e => e.Value).FirstOrDefault();
            string assemblyName = value("AssemblyName") ?? Name, outputType = value("OutputType") ?? "Library";
            Props["RootNamespace"] = value("RootNamespace") ?? Name;
            Props["OutputType"] = outputType.Equals("Library", StringComparison.OrdinalIgnoreCase) ? (int)prjOutputType.prjOutputTypeLibrary : outputType.Equals("WinExe", StringComparison.OrdinalIgnoreCase) ? (int)prjOutputType.prjOutputTypeWinExe : (int)prjOutputType.prjOutputTypeExe;
            Props["OutputFileName"] = assemblyName + ((int)Props["OutputType"] == (int)prjOutputType.prjOutputTypeLibrary ? ".dll" : ".exe");
            Props["OutputPath"] = (value("OutputPath") ?? @"bin\$(Configuration)\").Replace("$(Configuration)", Solution.ConfigurationName).Replace('\\', Path.DirectorySeparatorChar);
            foreach (var item in doc.Descendants().Where(e => new[] { "Compile", "None", "Content", "EmbeddedResource" }.Contains(e.Name.LocalName) && e.Attribute("Include") != null))
                AddItem(Path.Combine(Directory, item.Attribute("Include").Value.Replace('\\', Path.DirectorySeparatorChar)));
            foreach (var reference in doc.Descendants().Where(e => e.Name.LocalName == "Reference" && e.Attribute("Include") != null))
            {
                var hint = reference.Elements().Where(e => e.Name.LocalName == "HintPath").Select(e => e.Value).FirstOrDefault();
                References.Add(new HostReference(this, reference.Attribute("Include").Value, hint == null ? null : Path.GetFullPath(Path.Combine(Directory, hint.Replace('\\', Path.DirectorySeparatorChar))), null));
            }
            foreach (var reference in doc.Descendants().Where(e => e.Name.LocalName == "ProjectReference" && e.Attribute("Include") != null))
                References.Add(new HostReference(this, null, null, Path.GetFullPath(Path.Combine(Directory, reference.Attribute("Include").Value.Replace('\\', Path.DirectorySeparatorChar)))));
        }

        internal string OutputFile { get { return Path.Combine(Path.Combine(Directory, (string)Props["OutputPath"]), (string)Props["OutputFileName"]); } }
    }

    public class HostProperties
    {
        private readonly Dictionary<string, object> values;
        public HostProperties(Dictionary<string, object> values) { this.values = values; }
        /// <summary>
        /// Any name gives a property: an unset one reads as null and setting it adds the value,
        /// whereas Visual Studio's Properties.Item throws for a name the object does not have.
        /// </summary>
        public Property Item(object name) { return StandIn.Create<Property>(new HostProperty(values, (string)name)); }
    }

    public class HostProperty
    {
        private readonly Dictionary<string, object> values;
        private readonly string name;
        public HostProperty(Dictionary<string, object> values, string name) { this.values = values; this.name = name; }
        public string get_Name() { return name; }
        public object get_Value() { object v; values.TryGetValue(name, out v); return v; }
        public void set_Value(object v) { values[name] = v; }
    }

    public class HostCollection<T> : IEnumerable
    {
        private readonly List<T> items;
        public HostCollection(IEnumerable<T> items) { this.items = items.ToList(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public int get_Count() { return items.Count; }
        public T Item(object index) { return index is int ? items[(int)index - 1] : items.FirstOrDefault(i => i.ToString() == index.ToString()); }
    }

    public class HostProjectItems : HostCollection<ProjectItem>
    {
        private readonly HostProject project;
        public HostProjectItems(HostProject project) : base(project.Items.Select(i => i.Proxy)) { this.project = project; }

        public ProjectItem AddFromFile(string fileName)
        {
            var item = new HostProjectItem(project, Path.GetFileName(fileName), Path.GetFullPath(fileName));
            project.Items.Add(item);
            return item.Proxy;
        }

        /// <summary>Copies the template into the project's folder under that name.</summary>
        public ProjectItem AddFromTemplate(string fileName, string name)
        {
            var target = Path.Combine(project.Directory, name);
            File.Copy(fileName, target, true);
            return AddFromFile(target);
        }
    }

    public class HostProjectItem
    {
        internal readonly HostProject Project;
        internal readonly ProjectItem Proxy;
        internal HostProject Sub;
        private readonly string path;
        public string Name { get; private set; }
        internal HostProjectItem(HostProject project, string name, string path)
        {
            Project = project;
            Name = name;
            this.path = path;
            Proxy = StandIn.Create<ProjectItem>(this);
        }
        /// <summary>
        /// Any index gives the single stored path (null for a node that holds a nested project),
        /// whereas in Visual Studio the index, starting at 1, chooses among the item's files.
        /// </summary>
        public string get_FileNames(short index) { return path; }
        public ProjectItems get_ProjectItems() { return null; }
        public Project get_SubProject() { return Sub == null ? null : Sub.Proxy; }
        public Project get_ContainingProject() { return Project.Proxy; }
        public override string ToString() { return Name; }
    }

    public class HostReferences : HostCollection<VSLangProj.Reference>
    {
        private readonly HostProject project;
        public HostReferences(HostProject project) : base(project.References.Select(r => r.Proxy)) { this.project = project; }
        public VSLangProj.Reference Add(string path) { return project.ReferencesEvents.Add(new HostReference(project, null, Path.GetFullPath(path), null)).Proxy; }
        public VSLangProj.Reference AddProject(Project target) { return project.ReferencesEvents.Add(new HostReference(project, null, null, ((HostProject)StandIn.Target(target)).FullName)).Proxy; }
    }

    /// <summary>An assembly reference (strong name and file) or a project reference (project file).</summary>
    public class HostReference
    {
        internal readonly HostProject Project;
        internal readonly VSLangProj.Reference Proxy;
        private readonly AssemblyName assemblyName;
        private readonly string path, projectFile;

        internal HostReference(HostProject project, string include, string path, string projectFile)
        {
            Project = project;
            this.path = path;
            this.projectFile = projectFile;
            assemblyName = include != null ? new AssemblyName(include) : path != null && File.Exists(path) ? AssemblyName.GetAssemblyName(path) : null;
            Proxy = StandIn.Create<VSLangProj.Reference>(this);
        }

        private HostProject Source { get { return projectFile == null ? null : Project.Solution.All.FirstOrDefault(p => p.FullName == projectFile); } }
        public string get_Name() { return Source != null ? Source.Name : assemblyName.Name; }
        public string get_Identity() { return get_Name(); }
        public string get_Path() { return Source != null ? Source.OutputFile : path; }
        public string get_Version() { return Source != null ? "1.0.0.0" : (assemblyName.Version ?? new Version(0, 0, 0, 0)).ToString(); }
        public string get_Culture() { return Source != null || string.IsNullOrEmpty(assemblyName.CultureName) ? "neutral" : assemblyName.CultureName; }
        public string get_PublicKeyToken()
        {
            var token = Source == null ? assemblyName.GetPublicKeyToken() : null;
            return token == null || token.Length == 0 ? null : string.Concat(token.Select(b => b.ToString("x2")));
        }
        public Project get_SourceProject() { return Source == null ? null : Source.Proxy; }
        public Project get_ContainingProject() { return Project.Proxy; }
        public void Remove() { Project.ReferencesEvents.Remove(this); }
    }

    public class HostReferencesEvents
    {
        public event _dispReferencesEvents_ReferenceAddedEventHandler ReferenceAdded;
        public event _dispReferencesEvents_ReferenceRemovedEventHandler ReferenceRemoved;
        internal HostReference Add(HostReference reference)
        {
            reference.Project.References.Add(reference);
            if (ReferenceAdded != null) ReferenceAdded(reference.Proxy);
            return reference;
        }
        internal void Remove(HostReference reference)
        {
            reference.Project.References.Remove(reference);
            if (ReferenceRemoved != null) ReferenceRemoved(reference.Proxy);
        }
    }
}
