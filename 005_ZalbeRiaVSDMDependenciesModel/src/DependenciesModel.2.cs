using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using ZalbeRia.VSDM.Repository;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using ZalbeRia.VSDM.VisualStudio;
using Path=System.IO.Path;

namespace ZalbeRia.VSDM.DependenciesModel
{
	#region DependencyModel

    [CLSCompliant(true)]
    [ValidationState(ValidationState.Enabled)]
	public class DependencyModel : DependencyModelBase, IVSDMModel, IHasMetadata
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="store">Store in which element is to be created</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created</param>
        public DependencyModel(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="partition">Partition in which element is to be created</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created</param>
        public DependencyModel(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        #endregion

        #region Custom validation

        [ValidationMethod(ValidationCategories.Custom | ValidationCategories.Open)]
        private void ValidatePublicationRoot(ValidationContext context)
        {
            // A missing publication root is reported as a warning only and does not block opening.
            if (this.PublicationRoot == null)
                DslValidationUtility.ReportViolation(
                    context,
                    DslViolationId.W1010ModelDoesntHavePublicationRoot,
                    this);
        }

        /// <summary>
        /// Perform custom validation for the current model
        /// </summary>
        /// <param name="context"></param>
        [ValidationMethod(ValidationCategories.Custom | ValidationCategories.Open)]
        private void ValidateProperties(ValidationContext context)
        {
            //Checking if the assembly's version is valid
            bool notValid = false;
            // Version parsing is used only as a validity test. Any exception from the constructor
            // counts as a violation, not just format errors.
            try
            {
                Version version = new Version(this.Version);
                // A two-part version such as "1.0" parses but has Build == -1, so it is reported
                // as invalid. At least three parts are required, for example "1.0.0". A null,
                // empty or malformed string throws and is also treated as invalid.
                notValid = version.Build < 0;
            }
            catch
            {
                notValid = true;
            }

            if (notValid)
                DslValidationUtility.ReportViolation(
                    context,
                    DslViolationId.E1001InvalidOrMissingVersionNumber,
                    this);

            // Only null or empty names are rejected. Whitespace-only names pass.
            if (string.IsNullOrEmpty(this.Name))
                DslValidationUtility.ReportViolation(
                    context,
                    DslViolationId.E1002MissingOrIncorectName,
                    this);
        }

        /// <summary>
        /// This event is used to modify the model when the current element is merged to another model
        /// </summary>
        public event EventHandler<MergeElementEventArgs> MergeElement;

        /// <summary>
        /// This method allows to raise the MergeElement event internally
        /// </summary>
        internal void OnMergeElement(MergeElementEventArgs e)
        {
            // The handler is raised synchronously on the caller's thread, and nothing happens when
            // no subscriber is attached.
            if (MergeElement != null)
                MergeElement(this, e);
        }

        #endregion

        #region Find methods

        /// <summary>
        /// Find a dependency in the dependencies assemblies list. Returns <c>null</c> if not found
        /// </summary>
        /// <param name="name">Name of the assembly to found, including extension. Required.</param>
        /// <param name="version">Version of the assembly to found </param>
        public Element FindAssembly(string name, string version, bool searchInExternalModel)
        {
            Guard.ArgumentNotNull(name, "name");
            Guard.ArgumentNotNull(version, "version");

            Element element = this.InternalElements.Find(
                delegate(InternalElement current)
                {
                    return current is AssemblyElement &&
                           current.Name.CompareEqualsIgnoreCase(name) &&
                           (version == null || ((AssemblyElement) current).Version == version);
                }
                                   );

            // Internal assemblies take precedence. External ports are searched only when no
            // internal match exists and the caller asks for it.
            if (element != null) return element;

            if (searchInExternalModel)
                return this.FindExternalPort(name, version);

            return null;
        }

        /// <summary>
        /// This method search for an element in the internal ports and the exteranl ports
        /// </summary>
        /// <param name="name">Name of the port</param>
        /// <param name="version">Version required (can be a null value). If null, the first port found without taking care of the version is returned.</param>
        /// <returns>An <see cref="ExternalComponentPort"/></returns>
        public ExternalComponentPort FindExternalPort(string name, string version)
        {
            // Only direct ExternalComponents of this model are scanned, not nested models. The
            // first matching port in collection order wins, so duplicate names with a null version
            // depend on that order.
            foreach (ExternalElement external in this.ExternalElements)
            {
                if (external is ExternalComponent)
                {
                    ExternalComponent component = (ExternalComponent)external;
                    foreach (ExternalComponentPort port in component.Ports)
                    {
                        // Port names are matched case-insensitively, and version is matched with
                        // exact string equality.
                        if (port.Name.CompareEqualsIgnoreCase(name))
                        {
                            if ((version == null || port.Version == version))
                                return port;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Find a project into the Vsdm Definition. Returns <c>null</c> if not found
        /// </summary>
        /// <param name="projectName">The name of the project</param>
        public Element FindVSProject(string projectName)
        {
            Guard.ArgumentNotNullOrEmptyString(projectName, "projectName");
            return this.InternalElements.Find(
                                                delegate(InternalElement current)
                                                {
                                                    // Unlike the assembly lookup, the project name
                                                    // comparison here is case-sensitive.
                                                    return current is VSProjectElement &&
                                                           ((VSProjectElement) current).Name == projectName;
                                                }
                                              );
        }

        /// <summary>
        /// Find a VSProject in the dependency model based on guid and output path
        /// </summary>
        /// <param name="project">Project for which a VSProject element is to be found</param>
        /// <param name="searchInExternalModel">Indicates whether we should also seach for the VSProject in ExternalElement</param>
        public Element FindVSProject(IProjectNode project, bool searchInExternalModel)
        {
            // ignore null and web projects because VSProjectElement created for Web projects does not have the output (DLL)
            if (project == null)
                return null;

            // Web projects skip the external lookup because their elements carry no output DLL
            // name to match a port against.
            if (searchInExternalModel && !project.IsWebProject)
            {
                // Only the output file name, with its extension, is used as the port name. For
                // example "bin\Debug\Lib.dll" becomes "Lib.dll".
                string path = Path.GetFileName(project.OutputFileName);

                // first check the external component with output path
                Element element = FindExternalPort(path, null/*version*/);

                if (element != null)
                    return element;
            }

            // Internal project elements are matched by project GUID, not name, so a rename in
            // Visual Studio still resolves.
            VSProjectElement vsElement = (VSProjectElement)this.InternalElements.Find(
                                                delegate(InternalElement current)
                                                {
                                                    return current is VSProjectElement &&
                                                           ((VSProjectElement)current).ProjectGuid == project.ProjectGuid;
                                                }
                                              );

            if (vsElement != null)
                return vsElement;
            return null;
        }

        #endregion

        #region IHasMetadata Members

        /// <summary>
        /// Gets metadata (local&server)
        /// </summary>
        public ModelInfo Metadata
        {
            get
            {
                ModelInfo info = GetMetadataFromModel();
                IRepositoryService repo = this.Store.GetService<IRepositoryService>();
                // Without a repository service the server version stays at the -1 set by
                // GetMetadataFromModel.
                if (repo != null)
                {
                    // Local metadata is always returned. The repository is only asked for the
                    // server version of this exact Id and Version, and -1 marks "not published",
                    // whether there is no server entry or the entry lacks that version.
                    ModelInfo infoServer = repo.ReadMetadata(this.Id, this.Version);
                    info.ServerVersion = infoServer == null ? -1 : infoServer.ServerVersion;
                }
                return info;
            }
        }

        Store IHasMetadata.Store
        {
            get { return base.Store; }
        }

        Guid IHasMetadata.Id
        {
            get { return base.Id; }
        }

        #endregion

        /// <summary>
        /// Gets local metadata (from model)
        /// </summary>
        internal ModelInfo GetMetadataFromModel()
        {
            ModelInfo metadata = new ModelInfo();
            // Only the file name part is stored, with no directory. For example "C:\models\A.vsdm"
            // becomes "A.vsdm".
            if (this.ModelFileName != null)
                metadata.ModelFileName = Path.GetFileName(this.ModelFileName);
            metadata.Id = this.Id;
            metadata.Version = this.Version;
            metadata.Name = this.Name;
            metadata.Path = this.RepositoryPath;
            // Null text properties are normalized to empty strings so consumers of ModelInfo never
            // see null here.
            metadata.DocUrl = this.DocUrl ?? string.Empty;
            metadata.Description = this.Description ?? string.Empty;
            metadata.Location = RepositoryLocation.LocalFileSystem;
            metadata.Visibility = (ZalbeRia.VSDM.Visibility)this.Visibility;
            // -1 means no server version is known. The Metadata property replaces it when a
            // repository is available.
            metadata.ServerVersion = metadata.ServerVersion = -1;
            metadata.LocalVersion = this.ModelVersion;
            return metadata;
        }

        #region IDependencyModel Members

        /// <summary>
        /// The model visibility as the contract gives it (same values as the domain enum).
        /// </summary>
        ZalbeRia.VSDM.Visibility IVSDMModel.Visibility
        {
            get { return (ZalbeRia.VSDM.Visibility)this.Visibility; }
        }

        /// <summary>
        /// The file name of the model (not stored in the model)
        /// </summary>
        public string ModelFileName { get; set; }

        /// <summary>
        /// Gets the list of dependencies referenced  Some of these dependencies may bot be in visibility
        /// </summary>
        /// <param name="referenceScope">Reference scope <see cref="ReferenceScope"/> </param>
        /// <param name="configurationName">Configuration name</param>
        public IEnumerable<IProjectReference> GetReferences(ZalbeRia.VSDM.ReferenceScope referenceScope, string configurationName)
        {
            IDependencyService service = this.Store.GetService<IDependencyService>();
            // A missing dependency service yields an empty list rather than null, so callers can
            // enumerate directly.
            if (service == null)
                return new List<IProjectReference>();


            return service.GetReferences(this, referenceScope, configurationName);
        }

        /// <summary>
        /// Increments the model version
        /// </summary>
        public void IncrementVersion(bool incrementRevisionNumber)
        {
            ISolutionManagerService vshService = this.Store.GetService<ISolutionManagerService>();
            // Without a solution manager service in the store, nothing is incremented and no error
            // is reported.
            if (vshService != null)
            {
                // The version change and the ModelVersion bump are made in one transaction, so
                // both are applied together or not at all.
                using (Transaction transaction = this.Store.TransactionManager.BeginTransaction("Increment model number"))
                {
                    if (incrementRevisionNumber && this.Kind == ComponentKind.Dynamic)
                    {
                        Version version = new Version(this.Version);
                        this.Version = new Version(version.Major, version.Minor, version.Build, version.Revision + 1).ToString();
                    }
                    // ModelVersion is bumped on every call, including Static models and calls
                    // where the revision is left unchanged.
                    this.ModelVersion++;
                    transaction.Commit();
                }
            }
        }

        internal ArtifactElement FindArtifact(string relativeFileName)
        {
            // File paths are matched with ComparePath. The first matching artifact is returned, or
            // null.
            return this.ExternalElements.Find(
                    delegate(ExternalElement elem) { return elem is ArtifactElement && ((ArtifactElement)elem).FilePath.ComparePath(relativeFileName); }) as ArtifactElement;
        }

        /// <summary>
        /// Retrieved all elements of the model and of all subcomponent models if any
        /// </summary>
        internal IEnumerable<InternalElement> GetPublicElements()
        {
            return GetPublicElements(new HashSet<string>());
        }

        /// <summary>
        /// models holds the id and version of each model already met, so a sub-component met again
        /// adds nothing.
        /// </summary>
        private IEnumerable<InternalElement> GetPublicElements(HashSet<string> models)
        {
            // The result is a new list each call. This model's internal elements come first,
            // followed depth-first by those of sub-component models, in external-element order.
            List<InternalElement> elements = new List<InternalElement>();
            if (!models.Add(this.Id + " " + this.Version))
            {
                return elements;
            }
            elements.AddRange(this.InternalElements);

            foreach (ExternalElement ext in this.ExternalElements)
            {
                ExternalComponent extComponent = ext as ExternalComponent;
                // Only components flagged as sub-components contribute their elements. Plain
                // external references do not.
                if (extComponent != null && extComponent.IsSubComponent)
                {
                    DependencyModel referencedModel = extComponent.ReferencedModel;
                    if (referencedModel != null)
                    {
                        elements.AddRange(referencedModel.GetPublicElements(models));
                    }
                }
            }
            return elements;
        }

        /// <summary>
        /// Gets if the version can be incremented at publish time.
        /// Model with Static kind cannot be incremented at publish time. 
        /// </summary>
        public bool CanIncrementRevisionOnPublish { get { return this.Kind == ComponentKind.Dynamic; } }

        /// <summary>
        /// The list is a copy, so adding to or removing from it does not change the model's
        /// installers.
        /// </summary>
        public IList<IInstaller> GetInstallers()
        {
            IList<IInstaller> list = new List<IInstaller>();
            foreach (IInstaller installer in this.Installers)
            {
                list.Add(installer);
            }
            return list;
        }

        /// <summary>
        /// Gets the target language to be used when building project.
        /// C# by default.
        /// </summary>
        internal string GetTargetLanguage()
        {
            // The target language is always "CSharp", whatever the model content.
            return "CSharp";
        }

        internal ExternalComponent FindExternalComponent(string name, string version, bool recursive)
        {
            foreach (ExternalElement ext in this.ExternalElements)
            {
                ExternalComponent extComponent = ext as ExternalComponent;
                if (extComponent != null)
                {
                    // A match on this level is returned before recursing. Version equality is
                    // exact and case-sensitive while the name is not.
                    if (extComponent.Name.CompareEqualsIgnoreCase(name) && extComponent.Version == version)
                    {
                        return extComponent;
                    }
                    // The search goes depth-first into referenced models, through any external
                    // component and not only sub-components. The first hit in traversal order is
                    // returned.
                    if (recursive && extComponent.ReferencedModel != null)
                    {
                        ExternalComponent subExt = extComponent.ReferencedModel.FindExternalComponent(name, version, recursive);
                        if (subExt != null)
                            return subExt;
                    }
                }
            }
            return null;
        }
        #endregion
    }

    #endregion

	#region AssemblyElement

    [CLSCompliant(true)]
    [DomainObjectId("e80a695c-2d10-41b6-92c3-8e4fb421ac46")]
    [ValidationState(ValidationState.Enabled)]
    [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
    public class AssemblyElement : InternalElement
    {
        /// <summary>
        /// AssemblyElement domain class Id.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("e80a695c-2d10-41b6-92c3-8e4fb421ac46");

        /// <summary>
        /// InitialLocation domain property Id.
        /// </summary>
        public static readonly Guid InitialLocationDomainPropertyId = new Guid("69061761-8142-42ce-956d-b89bcd12fdb9");

        /// <summary>
        /// Version domain property Id.
        /// </summary>
        public static readonly Guid VersionDomainPropertyId = new Guid("83de8259-5d8b-4fbe-a6ac-f0d42b4f526e");

        /// <summary>
        /// StrongName domain property Id.
        /// </summary>
        public static readonly Guid StrongNameDomainPropertyId = new Guid("24b948da-1d67-444d-a9e0-a536690ca8b6");

        private string initialLocationPropertyStorage = string.Empty;
        private string versionPropertyStorage = string.Empty;
        private string strongNamePropertyStorage = string.Empty;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="store">Store in which element is to be created</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created</param>
        public AssemblyElement(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null ? store.DefaultPartition : null), propertyAssignments)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="partition">Partition in which element is to be created</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created</param>
        public AssemblyElement(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }

        #endregion

        #region Domain properties

        /// <summary>
        /// Location from which the assembly was initially added
        /// </summary>
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement/InitialLocation.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement/InitialLocation.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [ReadOnly(true)]
        [DomainObjectId("69061761-8142-42ce-956d-b89bcd12fdb9")]
        public string InitialLocation
        {
            [DebuggerStepThrough]
            get { return initialLocationPropertyStorage; }
            [DebuggerStepThrough]
            set { InitialLocationPropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Version of the assembly
        /// </summary>
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement/Version.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement/Version.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DomainObjectId("83de8259-5d8b-4fbe-a6ac-f0d42b4f526e")]
        public string Version
        {
            [DebuggerStepThrough]
            get { return versionPropertyStorage; }
            [DebuggerStepThrough]
            set { VersionPropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Strong name of the assembly
        /// </summary>
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement/StrongName.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DomainObjectId("24b948da-1d67-444d-a9e0-a536690ca8b6")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.AssemblyElement/StrongName.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        public string StrongName
        {
            [DebuggerStepThrough]
            get { return strongNamePropertyStorage; }
            [DebuggerStepThrough]
            set { StrongNamePropertyHandler.Instance.SetValue(this, value); }
        }

        #endregion

        #region Custom Validation

        /// <summary>
        /// This validation runs only on open, unlike the model checks, which also run in the Custom
        /// category.
        /// </summary>
        [ValidationMethod(ValidationCategories.Open)]
        private void ValidateUnicity(ValidationContext context)
        {
            // An empty location and a location that does not exist on disk are distinct errors.
            // The file check runs against the machine doing validation, so it can fail on another
            // machine.
            if (string.IsNullOrEmpty(this.InitialLocation))
            {
                DslValidationUtility.ReportViolation(
                    context,
                    DslViolationId.E1007InvalidFileName,
                    this,
                    this.InitialLocation);                
            }
            else if (!File.Exists(this.InitialLocation))
            {
                DslValidationUtility.ReportViolation(
                    context,
                    DslViolationId.E1008IncorrectFileLocation,
                    this,
                    this.InitialLocation);                
            }

            // Uniqueness is by exact, case-sensitive name among all internal elements of any type,
            // excluding this element by Id. Each duplicate therefore reports its own violation.
            if (this.DependencyModel.InternalElements.Exists(delegate(InternalElement e) { return e != null && e.Id != Id && e.Name == Name; }))
                DslValidationUtility.ReportViolation(
                    context,
                    DslViolationId.E1004AssemblyNameMustBeUnique,
                    this,
                    this.Name);
        }
        #endregion

		/// <summary>
		/// Two assembly elements are equal if the versions and assembly names are equal
		/// </summary>
		public override bool Equals(object obj)
		{
			AssemblyElement other = obj as AssemblyElement;

			// Equality is by Name and Version with exact string comparison. Two elements that fail
			// this test can still be equal through the base comparison.
			if( other != null &&
				other.Name == this.Name &&
				other.Version == this.Version)
				return true;

			return base.Equals(obj);
		}

		/// <summary>
		/// To make sonar happy
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// The hash combines the same Name and Version used by Equals. Concatenation means
			// "ab"+"c" and "a"+"bc" hash alike, which only affects distribution.
			return (String.Concat(Name??"", Version??"")).GetHashCode();
		}

        #region Property handlers

        /// <summary>
        /// Value handler for the AssemblyElement.InitialLocation domain property.
        /// </summary>
        internal sealed class InitialLocationPropertyHandler : DomainPropertyValueHandler<AssemblyElement, string>
        {
            public static readonly InitialLocationPropertyHandler Instance = new InitialLocationPropertyHandler();

            private InitialLocationPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return InitialLocationDomainPropertyId; }
            }

            public sealed override string GetValue(AssemblyElement element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.initialLocationPropertyStorage;
            }

            public sealed override void SetValue(AssemblyElement element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                // The change notifications fire only when the value actually differs, so setting
                // the same value records no change in the store.
                if (newValue != oldValue)
                {
                    // ValueChanging must run before the field is written and ValueChanged after,
                    // so store rules and undo see both values in order.
                    ValueChanging(element, oldValue, newValue);
                    element.initialLocationPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Value handler for the AssemblyElement.Version domain property.
        /// </summary>
        internal sealed class VersionPropertyHandler : DomainPropertyValueHandler<AssemblyElement, string>
        {
            public static readonly VersionPropertyHandler Instance = new VersionPropertyHandler();

            private VersionPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return VersionDomainPropertyId; }
            }

            public sealed override string GetValue(AssemblyElement element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.versionPropertyStorage;
            }

            public sealed override void SetValue(AssemblyElement element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.versionPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Value handler for the AssemblyElement.StrongName domain property.
        /// </summary>
        internal sealed class StrongNamePropertyHandler : DomainPropertyValueHandler<AssemblyElement, string>
        {
            public static readonly StrongNamePropertyHandler Instance = new StrongNamePropertyHandler();

            private StrongNamePropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return StrongNameDomainPropertyId; }
            }

            public sealed override string GetValue(AssemblyElement element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.strongNamePropertyStorage;
            }

            public sealed override void SetValue(AssemblyElement element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.strongNamePropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        #endregion
    }

    #endregion

	#region ExternalComponentPort

    [CLSCompliant(true)]
	[DomainObjectId("a4073447-b299-40b9-8618-2d91ab6c68e2"), DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx"), DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
	public class ExternalComponentPort : Element
	{
        /// <summary>
        /// ExternalComponentPort domain class Id.
        /// </summary>
        public static readonly Guid DomainClassId = new Guid("a4073447-b299-40b9-8618-2d91ab6c68e2");

        /// <summary>
        /// PortMoniker domain property Id.
        /// </summary>
        public static readonly Guid PortMonikerDomainPropertyId = new Guid("968d6d49-990c-4fe6-958f-9c95b7c88b35");

        /// <summary>
        /// Version domain property Id.
        /// </summary>
        public static readonly Guid VersionDomainPropertyId = new Guid("5131ad46-cf2e-4061-abb6-b55c2c0d9ee2");

        private Guid portMonikerPropertyStorage;
        private string versionPropertyStorage = string.Empty;

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store in which element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created</param>
		public ExternalComponentPort(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition in which element is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element has been created</param>
		public ExternalComponentPort(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

        #region Domain properties

        /// <summary>
        /// Id of the referenced element in the referenced model
        /// </summary>
        [Browsable(false)]
        [DomainObjectId("968d6d49-990c-4fe6-958f-9c95b7c88b35")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort/PortMoniker.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort/PortMoniker.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        public Guid PortMoniker
        {
            [DebuggerStepThrough]
            get { return portMonikerPropertyStorage; }
            [DebuggerStepThrough]
            set { PortMonikerPropertyHandler.Instance.SetValue(this, value); }
        }

        /// <summary>
        /// Version of the port
        /// </summary>
        [DomainObjectId("5131ad46-cf2e-4061-abb6-b55c2c0d9ee2")]
        [DescriptionResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort/Version.Description", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        [DisplayNameResource("ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort/Version.DisplayName", typeof(global::ZalbeRia.VSDM.DependenciesModel.VisualStudioDependenciesManagerDomainModel), "ZalbeRia.VSDM.DependenciesModel.GeneratedCode.DomainModelResx")]
        public string Version
        {
            [DebuggerStepThrough]
            get { return versionPropertyStorage; }
            [DebuggerStepThrough]
            set { VersionPropertyHandler.Instance.SetValue(this, value); }
        }

        #endregion

        /// <summary>
        /// Parent
        /// </summary>
        public virtual ExternalComponent ExternalComponent
        {
            [DebuggerStepThrough]
            get { return DomainRoleInfo.GetLinkedElement(this, ExternalComponentHasPorts.PortDomainRoleId) as ExternalComponent; }
            [DebuggerStepThrough]
            set { DomainRoleInfo.SetLinkedElement(this, ExternalComponentHasPorts.PortDomainRoleId, value); }
        }

        /// <summary>
        /// Stores the id of External Component containing this port. 
        /// Required to be able to delete this port if it is not a subcomponent and the parent component is deleted
        /// </summary>
        internal Guid ExternalComponentId { private get; set; }

        public Element ReferencedPort
        {
            get
            {
                ExternalComponent extcomponent = this.ExternalComponent;
                if (extcomponent == null)
                {
                    // When the parent link is already gone because the component was deleted in
                    // the same transaction, the parent is looked up among deleted elements by the
                    // id stored in ExternalComponentId. If that id was never set, the lookup finds
                    // nothing and null is returned.
                    extcomponent = TryToGetExternalComponentFromDeletedComponents();
                    if (extcomponent == null)
                    {
                        // Can happen on child ports: this.ExternalComponent is deleted already.
                        // We can't get the referenced port in this case                        
                        // We have nothing better here but to return null, so the setter behaves as usual: do nothing.

                        return null;
                    }
                }

                DependencyModel model = extcomponent.ReferencedModel;
                if (model != null && model.InternalElements != null)
                {
                    // Port lookup goes through GetPublicElements, so a moniker can resolve to an
                    // element of a nested sub-component model as well as to one of the referenced
                    // model's own internal elements. The InternalElements null check only guards
                    // that call and does not filter anything.
                    return model.GetPublicElements().FirstOrDefault(p => p.Id.Equals(this.PortMoniker));
                }
                return null;
            }
        }

        internal ExternalComponent TryToGetExternalComponentFromDeletedComponents()
        {
            return this.Partition.ElementDirectory.FindDeletedElement(ExternalComponentId) as ExternalComponent;
        }

        internal override string GetDisplayNameValue()
        {
            string suffix = this.Name;
            // A null or empty name is returned as is, without the version suffix.
            if (String.IsNullOrEmpty(suffix))
                return suffix;

            // if file ext is .dll or .exe, remove that extension and then proceed with the other extensions
            string ext = Path.GetExtension(suffix);
            if (ext != null)
            {
                 ext = ext.ToLower();

                // Only ".dll" and ".exe" are stripped, in any case. The four characters removed
                // equal the length of either extension. For example "Lib.DLL" with version "1.0"
                // displays as "Lib (1.0)". Other extensions stay in the name.
                if (ext == ".dll" || ext == ".exe")
                {
                    suffix = suffix.Substring(0, suffix.Length - 4);
                }
            }
            return String.Format("{0} ({1})", suffix, this.Version);
        }

        #region Property handlers

        /// <summary>
        /// Value handler for the ExternalComponentPort.PortMoniker domain property.
        /// </summary>
        internal sealed class PortMonikerPropertyHandler : DomainPropertyValueHandler<ExternalComponentPort, Guid>
        {
            public static readonly PortMonikerPropertyHandler Instance = new PortMonikerPropertyHandler();

            private PortMonikerPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return PortMonikerDomainPropertyId; }
            }

            public sealed override Guid GetValue(ExternalComponentPort element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.portMonikerPropertyStorage;
            }

            public sealed override void SetValue(ExternalComponentPort element, Guid newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                Guid oldValue = GetValue(element);
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.portMonikerPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Value handler for the ExternalComponentPort.Version domain property.
        /// </summary>
        internal sealed class VersionPropertyHandler : DomainPropertyValueHandler<ExternalComponentPort, string>
        {
            public static readonly VersionPropertyHandler Instance = new VersionPropertyHandler();

            private VersionPropertyHandler()
            {
            }

            public sealed override Guid DomainPropertyId
            {
                [DebuggerStepThrough]
                get { return VersionDomainPropertyId; }
            }

            public sealed override string GetValue(ExternalComponentPort element)
            {
                if (element == null) throw new ArgumentNullException("element");
                return element.versionPropertyStorage;
            }

            public sealed override void SetValue(ExternalComponentPort element, string newValue)
            {
                if (element == null) throw new ArgumentNullException("element");

                string oldValue = GetValue(element);
                if (newValue != oldValue)
                {
                    ValueChanging(element, oldValue, newValue);
                    element.versionPropertyStorage = newValue;
                    ValueChanged(element, oldValue, newValue);
                }
            }
        }

        #endregion
    }

    #endregion
}
