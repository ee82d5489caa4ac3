/*
 * Copies the runtime binaries of solution projects into their output folders, and collects the
 * references of a model. CopyRuntimeBinaries gets an IModelLoader and hands it to PerformModel.
 * PerformModel walks the solution hierarchy recursively and loads each model file. For every
 * project element it finds, it walks the external references with a ReferenceWalker and a
 * ReferenceVisitor, works out the output folder, and passes the collected references to a copy
 * strategy. GetReferences runs the same walk on any model and returns the references without
 * copying them.
 */
namespace ZalbeRia.VSDM.DependenciesModel.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZalbeRia.VSDM.DependenciesModel.Strategies;
    using ZalbeRia.VSDM.Repository;
    using ZalbeRia.VSDM.VisualStudio;
    using Microsoft.VisualStudio.Modeling;

    public class DependencyService : IDependencyService
    {
        /// <summary>
        /// Resolves the loader and the logger, and is passed to every ReferenceVisitor this class
        /// creates.
        /// </summary>
        private IServiceProvider _serviceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyService"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        public DependencyService(IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            this._serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Copies the runtime binaries from dependency model, in the options.
        /// </summary>
        /// <param name="node">The hierarchy node (solution or folder).</param>
        /// <param name="configurationName">Name of the configuration.</param>
        public void CopyRuntimeBinaries(ISolutionManagerService solutionManagerService, IHierarchyNode node, string configurationName)
        {
            // This list of project GUIDs is shared by the whole recursive walk. A project listed
            // in several models is therefore handled only by the first model reached that lists
            // it.
            List<Guid> projects = new List<Guid>();

            var loader = this._serviceProvider.GetService<IModelLoader>();

            // Without a loader no model can be opened, so the call returns without doing anything.
            if (loader == null)
            {
                return;
            }

            this.PerformModel(solutionManagerService, node, configurationName, projects, loader);
        }

        /// <summary>
        /// Performs the model.
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <param name="projects">The projects.</param>
        /// <param name="loader">The loader.</param>
        private void PerformModel(ISolutionManagerService solutionManagerService, IHierarchyNode folder, string configurationName, List<Guid> projects, IModelLoader loader)
        {
            // The logger may be null. It is resolved again on each recursive call, and it is
            // passed to the copy strategy as it is.
            var logger = this._serviceProvider.GetService<ILogger>();

            foreach (IHierarchyNode node in folder.Children)
            {
                // A node that is not a model is searched only if it has children. A model file
                // node is never descended into.
                if (!IsModel(node))
                {
                    if (node.HasChildren)
                    {
                        this.PerformModel(solutionManagerService, node, configurationName, projects, loader);
                    }

                    continue;
                }

                // A node whose loaded model is not a DependencyModel is skipped.
                var model = loader.LoadModel(node.Path, true) as DependencyModel;

                if (model == null)
                {
                    continue;
                }

                // One strategy is created for each model and is reused for all of that model's
                // projects.
                var strategy = CreateCopyStrategyInstance(model);

                foreach (var element in model.InternalElements)
                {

                    // A failure inside this block is handled for one element only. It is logged
                    // when a logger exists and otherwise dropped, so the remaining elements and
                    // models still run.
                    try
                    {
                        var vsProject = element as VSProjectElement;

                        if (vsProject == null || projects.Contains(vsProject.ProjectGuid))
                        {
                            continue;
                        }

                        // The GUID is recorded before the project is looked up. A project missing
                        // from the solution, or one that throws later, is still marked as done and
                        // is not retried from another model.
                        projects.Add(vsProject.ProjectGuid);

                        var projectNode = solutionManagerService.CurrentSolution.GetProject(vsProject.ProjectGuid);

                        if (projectNode == null)
                        {
                            continue;
                        }

                        // A new visitor is made for each project, so the references of one project
                        // never mix with those of another.
                        var visitor = new ReferenceVisitor(this._serviceProvider);
                        var walker = new ReferenceWalker(visitor, ReferenceScope.External, configurationName);

                        walker.Traverse(vsProject);

                        var outputFolder = CalculateOutputFolder(solutionManagerService, vsProject, projectNode);

                        strategy.CopyToOutputFolder(logger, outputFolder, visitor.References);
                    }
                    catch (Exception ex)
                    {
                        if (logger != null)
                        {
                            logger.LogEventException("Copy runtime binaries error", ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the output folder.
        /// </summary>
        /// <param name="project">The vs project.</param>
        /// <param name="projectNode">The project node.</param>
        /// <returns></returns>
        private static string CalculateOutputFolder(ISolutionManagerService solutionManagerService, VSProjectElement project, IProjectNode projectNode)
        {
            // With no OutputFolder set, the folder of the project's output file is used. For
            // example, bin\Debug\App.exe gives bin\Debug.
            if (string.IsNullOrEmpty(project.OutputFolder))
            {
                return System.IO.Path.GetDirectoryName(projectNode.OutputFileName);
            }

            var outputFolder = project.OutputFolder;

            // With no "$(" in it, the folder is taken as relative to the solution's ProjectDir.
            // Path.Combine returns the folder unchanged if it is already rooted.
            if (outputFolder.IndexOf("$(") < 0)
            {
                return System.IO.Path.Combine(solutionManagerService.CurrentSolution.ProjectDir, outputFolder);
            }

            // The macros are replaced as literal text, and the replacement is case-sensitive.
            // $(ConfigurationName) comes from the service, not from the configurationName
            // parameter. For example, "$(SolutionDir)lib\$(ConfigurationName)" with ProjectDir
            // C:\Sln and configuration Release gives C:\Sln\lib\Release. Any other macro stays in
            // the string.
            outputFolder = outputFolder.Replace("$(ConfigurationName)", solutionManagerService.ConfigurationName);
            outputFolder = outputFolder.Replace("$(SolutionDir)", solutionManagerService.CurrentSolution.ProjectDir + System.IO.Path.DirectorySeparatorChar);
            outputFolder = outputFolder.Replace("$(ProjectDir)", projectNode.ProjectDir + System.IO.Path.DirectorySeparatorChar);
            outputFolder = outputFolder.Replace("$(TargetFileName)", System.IO.Path.GetFileName(projectNode.OutputFileName));
            outputFolder = outputFolder.Replace("$(TargetName)", System.IO.Path.GetFileNameWithoutExtension(projectNode.OutputFileName));
            outputFolder = outputFolder.Replace("$(TargetExt)", System.IO.Path.GetExtension(projectNode.OutputFileName));
            // $(TargetDir) is replaced after $(TargetFileName), $(TargetName) and $(TargetExt),
            // and yields a trailing separator.
            outputFolder = outputFolder.Replace("$(TargetDir)", System.IO.Path.GetDirectoryName(projectNode.OutputFileName) + System.IO.Path.DirectorySeparatorChar);

            // The result of the substitution is not combined with the solution folder, so a
            // relative result stays relative.
            return outputFolder;
        }

        /// <summary>
        /// Creates the copy strategy instance.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        private ICopyStrategy CreateCopyStrategyInstance(DependencyModel model)
        {
            // Every model is given a new LocalFileCopyStrategy.
            return new LocalFileCopyStrategy();
        }

        /// <summary>
        /// Determines whether the specified node is [dependencies model].
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        /// 	<c>true</c> if the specified node is [dependencies model]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsModel(IHierarchyNode node)
        {
            // Only the extension of the node's name is checked, so a node named Deps.cdm counts as
            // a model whatever its contents.
            return System.IO.Path.GetExtension(node.Name).CompareEqualsIgnoreCase(ModelConstants.ModelExtension);
        }

        /// <summary>
        /// Gets the references.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="referenceScope">The reference scope.</param>
        /// <param name="configurationName">Name of the configuration.</param>
        /// <returns></returns>
        public IEnumerable<IProjectReference> GetReferences(IVSDMModel model, ZalbeRia.VSDM.ReferenceScope referenceScope, string configurationName)
        {
            var visitor = new ReferenceVisitor(this._serviceProvider);
            // The cast converts between the two ReferenceScope enums by their numbers, so both
            // enums must keep matching values.
            var walker = new ReferenceWalker(visitor, (ReferenceScope)referenceScope, configurationName);

            walker.Traverse(model);

            // References is read only after Traverse has finished filling the visitor.
            return visitor.References;
        }
    }
}
