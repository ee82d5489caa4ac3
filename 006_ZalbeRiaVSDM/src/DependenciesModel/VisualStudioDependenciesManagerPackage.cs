using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalbeRia.VSDM.Deployment.ClickOnce;
using ZalbeRia.VSDM.DependenciesModel.Services;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.Repository.Package;
using ZalbeRia.VSDM.VisualStudio;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// The package of the dependencies manager, which Visual Studio loads: it creates the services of
    /// the extension and joins them, and registers its tool window, its editor and its menu commands.
    /// </summary>
    [Guid(PackageGuidString)]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideToolWindow(typeof(RepositoryWindow))]
    public sealed partial class VisualStudioDependenciesManagerPackage : ModelingPackage
    {
        public const string PackageGuidString = "b1f6e2a4-3c7d-4e8f-9a0b-5d2c4e6f8a13";

        /// <summary>
        /// Ids of the menu commands in the VSDM command group (<see cref="VSDMBaseCommand.CommandSetGuid"/>).
        /// </summary>
        public const int cmdidPublishModel = 0x100, cmdidRepositoryExplorer = 0x101, cmdidShowDocumentation = 0x102, cmdidGetLastVersion = 0x103;

        /// <summary>
        /// The services of the package: an instance, or the function that creates it on first request.
        /// </summary>
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        /// <summary>
        /// The designer's command set, which gives the selection to the menu commands (set by InitializeEditor).
        /// </summary>
        private CommandSet _commandSet;

        private BuildEvents _buildEvents;

        protected override void Initialize()
        {
            base.Initialize();

            AddService<IVSDMRepositorySettings>(() => new VSDMRepositorySettings(this));
            AddService<IProfileService>(() => new ProfileService());
            AddService<IVSShelUtilities>(() => new VSShelUtilities(this));
            AddService<ILogger>(() => new VSLogger(this));
            AddService<ISolutionManagerService>(() => new SolutionManagerService(this));
            AddService<IModelLoader>(() => new ComponentLoader(this));
            AddService<IRepositoryService>(() => new RepositoryModelsService(this));
            AddService<IDependencyService>(() => new DependencyService(this));
            AddService<IDependenciesSynchronizer>(() => new DependenciesSynchronizer(GetService<ISolutionManagerService>().ConfigurationName));
            AddService<IClickOnceService>(() => new ClickOnceService(this, ModelConstants.ModelExtension));

            InitializeEditor();

            // The command set adds these commands when the editor is there; otherwise the package does.
            var menuCommandService = GetService<IMenuCommandService>();
            foreach (var command in new MenuCommand[]
                {
                    new ShowRepositoryExplorerCommand(this), new PublishModelCommand(_commandSet, this),
                    new ShowDocumentationCommand(_commandSet, this), new GetLastVersionCommand(_commandSet, this)
                })
            {
                if (menuCommandService.FindCommand(command.CommandID) == null)
                {
                    menuCommandService.AddCommand(command);
                }
            }

            // After each build, the models' runtime binaries go to the output folders of their projects.
            _buildEvents = ((DTE)GetService(typeof(SDTE))).Events.BuildEvents;
            _buildEvents.OnBuildDone += (scope, action) => CopyRuntimeBinaries();
        }

        /// <summary>
        /// Registers the designer: its command set and its documents (the .cdm editor).
        /// </summary>
        partial void InitializeEditor();

        private void CopyRuntimeBinaries()
        {
            var solutionManager = GetService<ISolutionManagerService>();
            if (solutionManager.CurrentSolution != null)
            {
                GetService<IDependencyService>().CopyRuntimeBinaries(solutionManager, solutionManager.CurrentSolution, solutionManager.ConfigurationName);
            }
        }

        private void AddService<T>(Func<object> creator)
        {
            _services[typeof(T)] = creator;
        }

        private T GetService<T>() where T : class
        {
            return GetService(typeof(T)) as T;
        }

        /// <summary>
        /// The package's own services first (created on first request), then the shell's.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            object service;
            if (_services.TryGetValue(serviceType, out service))
            {
                var creator = service as Func<object>;
                if (creator != null)
                {
                    service = _services[serviceType] = creator();
                }

                return service;
            }

            // The shell's services are keyed by type GUID, which types without one share: the result
            // must be of the type asked.
            service = base.GetService(serviceType);
            return serviceType.IsInstanceOfType(service) ? service : null;
        }
    }
}
