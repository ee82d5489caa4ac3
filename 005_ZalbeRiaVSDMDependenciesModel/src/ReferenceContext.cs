namespace ZalbeRia.VSDM.DependenciesModel
{
	using System;
	using ZalbeRia.VSDM.VisualStudio;
	using System.IO;
	using ZalbeRia.VSDM.Utilities;

	/// <summary>
	/// Holds what a reference must match to count in one resolution pass, namely a scope and a
	/// configuration name, and turns model elements into IProjectReference values whose relative
	/// paths are resolved against the folder of the model file.
	/// </summary>
	public class ReferenceContext
    {
		private string _basePath;
		private IServiceProvider _serviceProvider;
		public DependencyModel DependencyModel { get; private set;  }
        public string CurrentConfigurationName { get; private set; }
		public ReferenceScope Scope { get; private set; }
		
		public ReferenceContext(IServiceProvider serviceProvider, DependencyModel model, ReferenceScope scope, string configurationName)
		{
			Guard.ArgumentNotNull(model, "model");
			Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
			DependencyModel = model;
			// Directory of the model file, the base for every path ResolvePath combines.
			_basePath = Path.GetDirectoryName(model.ModelFileName);
			Scope = scope;
			_serviceProvider = serviceProvider;
            CurrentConfigurationName = configurationName;
		}

		/// <summary>
		/// Returns null when the solution manager service is missing or no solution is open, which
		/// sends the caller to the model-relative fallback path.
		/// </summary>
		private IProjectNode GetProjectInCurrentSolution(VSProjectElement project)
		{
			ISolutionManagerService name =_serviceProvider.GetService<ISolutionManagerService>();
			if (name != null && name.CurrentSolution != null)
				return name.CurrentSolution.GetProject(project.ProjectGuid);
			return null;
		}

		public string ResolvePath(string fileName)
		{
			// Relative names are joined to the model folder; Path.Combine returns a rooted
			// fileName unchanged.
			return Path.Combine(_basePath, fileName);
		}

        public bool CheckValidReferenceInContext(Reference reference)
        {
            // A reference counts only when both its scope and its configuration list match this
            // context.
            return CheckScope(reference.Scope) && CheckConfigurationName(reference.ConfigurationName);
        }

        private bool CheckConfigurationName(string configurationName)
        {
            return CheckConfigurationName(configurationName, CurrentConfigurationName);
        }

        /// <summary>
        /// configurationName is a comma-separated list, trimmed, where "!" negates an entry, and
        /// "*" on either side matches everything. For example, with "Debug, !Release" and current
        /// "Test", "Debug" fails, but "!Release" succeeds because "Test" differs from "Release". A
        /// lone "!" is kept as a literal entry.
        /// </summary>
        public static bool CheckConfigurationName(string configurationName, string currentConfigurationName)
        {
            if (configurationName == "*" || currentConfigurationName == "*")
                return true;
            foreach (string name in configurationName.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries))
            {
                string s = name.Trim();
                if (s.Length != 0)
                {
                    bool accept = true;
                    if (s[0] == '!' && s.Length > 1)
                    {
                        accept = false;
                        s = s.Substring(1).Trim();
                    }
                    // A plain entry matches when equal, ignoring case; a negated entry matches
                    // when not equal.
                    if (s.CompareEqualsIgnoreCase(currentConfigurationName) == accept)
                        return true;
                }
            }
            return false;
        }
        
        public bool CheckScope(ReferenceScope scope)
		{
			// The reference's scope flags must contain every flag of the context's Scope; extra
			// flags on the reference are allowed.
			return (scope & Scope) == Scope;
		}

        internal IProjectReference CreateProjectReference(Element element)
        {
            if (element is AssemblyElement)
                return CreateProjectReference((AssemblyElement) element);
            else
                return CreateProjectReference((VSProjectElement) element);
        }

        internal IProjectReference CreateProjectReference(AssemblyElement assembly)
        {
            // Outside the Runtime scope, an assembly found in the GAC is referenced by its strong
            // name with its plain name as path, and no file is needed.
            if (GacUtil.IsInGac(assembly.StrongName) && Scope != ReferenceScope.Runtime)
                return new Reflection.ProjectReference 
                { 
                    StrongName = assembly.StrongName,
                    FullPath = assembly.Name,
                    Version = assembly.Version, 
                    Type = ReferenceType.File 
                };
            else
            {
              // The original file is used when it exists, otherwise the name plus ".dll" beside
              // the model file.
              if (File.Exists(assembly.InitialLocation))
                return new Reflection.ProjectReference 
                { 
                    StrongName = assembly.StrongName,
                    FullPath = assembly.InitialLocation, 
                    Version = assembly.Version, 
                    Type = ReferenceType.File 
                };
              else
  	            return new Reflection.ProjectReference 
  	            { 
  	                StrongName = assembly.StrongName,
  	                FullPath = ResolvePath(assembly.Name + ".dll"), 
  	                Version = assembly.Version, 
  	                Type = ReferenceType.File 
  	            };
            }
        }

		internal IProjectReference CreateProjectReference(VSProjectElement project)
		{
			Guard.ArgumentNotNull(project, "project");
			IProjectNode node = GetProjectInCurrentSolution(project);
			if (node != null)
			{
				// In the Build scope, a project open in the solution becomes a project-to-project
				// reference by GUID; otherwise it becomes a file reference to that project's
				// current output.
				if (Scope == ReferenceScope.Build)
					return new Reflection.ProjectReference() { ReferencedProjectGuid = project.ProjectGuid, ReferencedProjectUniqueName = project.Name, Type = ReferenceType.Project };
				else
					return new Reflection.ProjectReference() { ReferencedProjectUniqueName = project.Name, FullPath = node.OutputFileName, Type = ReferenceType.File };
			}
			else
				return new Reflection.ProjectReference() { ReferencedProjectUniqueName = project.Name, FullPath = ResolvePath(project.OutputFileName), Type = ReferenceType.File };
		}
	}
}
