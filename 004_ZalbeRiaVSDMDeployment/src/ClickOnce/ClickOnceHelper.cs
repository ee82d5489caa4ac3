/*
 * Publishes a built ClickOnce application to the repository server. PublishManifest first finds a
 * model file by searching the published project's ancestor folders, then the solution-items
 * folders. It loads that dependency model and picks the element whose project GUID matches the
 * project. UpdateManifest writes the project's transitive deployment references into the manifest
 * through the updater. Every file in the application folder is then uploaded through the
 * repository provider, and the commit's result becomes the return value.
 */
using System;
using System.IO;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.Repository;

namespace ZalbeRia.VSDM.Deployment.ClickOnce
{
    internal class ClickOnceHelper
    {
        private IServiceProvider _serviceProvider;

        private IClickOnceRepositoryProvider _clickOnceProvider;

        /// <summary>
        /// Build configuration name; it scopes the reference walk and is sent with every upload and
        /// with the commit.
        /// </summary>
        private string _configurationName;

        public ClickOnceHelper(IServiceProvider serviceProvider, IClickOnceRepositoryProvider clickOnceProvider, string configurationName)
        {
            Guard.ArgumentNotNullOrEmptyString(configurationName, "configurationName");
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");

            _clickOnceProvider = clickOnceProvider;
            _serviceProvider = serviceProvider;
            _configurationName = configurationName;
        }

        /// <summary>
        /// Publishes the project click once.
        /// </summary>
        /// <param name="applicationVersion">The application version.</param>
        /// <param name="updater">The manifest updater.</param>
        /// <returns></returns>
        internal bool PublishManifest(string applicationVersion, IManifestUpdater updater)
        {
            IHierarchyNode folder = updater.Project.Parent;
            //Add references
            IHierarchyNode modelNode = FindHigherModelInVSHierarchy(ref folder);
            if (modelNode != null)
            {
                VSProjectElement project = GetProjectModel(updater.Project, modelNode);
                if (project != null)
                {
                    // The version is set before UpdateManifest and read back from the updater for
                    // each upload and for the commit, so all of them use the same value.
                    updater.ApplicationVersion = applicationVersion;
                    this.UpdateManifest(updater, project);
                    var localDirectory = new DirectoryInfo(updater.ApplicationFolder);
                    // GetFiles is not recursive: only files directly in the application folder are
                    // uploaded, one call per file, before the single commit.
                    foreach (FileInfo file in localDirectory.GetFiles())
                    {
                        _clickOnceProvider.PublishClickOnceArtefact(_configurationName, updater.ApplicationName, updater.ApplicationVersion, file.FullName);
                    }
                    return _clickOnceProvider.CommitClickOncePublication(_configurationName, updater.ApplicationName, updater.ApplicationVersion);
                }
            }
            // False when no model is found or the model holds no element for this project; nothing
            // is uploaded or committed in that case.
            return false;
        }

        /// <summary>
        /// Updates the manifest.
        /// </summary>
        /// <param name="updater">The manifest updater.</param>
        /// <param name="project">The project.</param>
        private void UpdateManifest(IManifestUpdater updater, VSProjectElement project)
        {
            // The visitor collects references while the walker traverses from the project element;
            // its References are only read after Traverse returns.
            ReferenceVisitor visitor = new ReferenceVisitor(_serviceProvider);
            ReferenceWalker rw = new ReferenceWalker(visitor, DependenciesModel.ReferenceScope.TransitiveDeploymentReferenceScope, _configurationName);
            rw.Traverse(project);

            // The manifest is opened before any reference is added and saved once after all of
            // them; references whose type is neither File nor Assembly are skipped.
            updater.OpenManifest();
            foreach (var refe in visitor.References)
            {
                if (refe.Type == ReferenceType.File)
                {
                    updater.AddFileReference(refe.FullPath);
                }
                else if (refe.Type == ReferenceType.Assembly)
                {
                    updater.AddAssemblyReference(refe.FullPath);
                }
            }
            updater.Save();
        }

        /// <summary>
        /// Gets the project model.
        /// </summary>
        /// <param name="publishedProject">The published project.</param>
        /// <param name="modelNode">The model node.</param>
        /// <returns></returns>
        private VSProjectElement GetProjectModel(IProjectNode publishedProject, IHierarchyNode modelNode)
        {
            IModelLoader loader = _serviceProvider.GetService<IModelLoader>();
            if (loader != null)
            {
                // A loaded model that is not a DependencyModel is treated like a missing one and
                // yields null.
                var model = loader.LoadModel(modelNode.Path, true) as DependencyModel;

                if (model != null)
                {
                    foreach (var internalElement in model.InternalElements)
                    {
                        var project = internalElement as VSProjectElement;
                        // Elements are matched by project GUID, not by name, and the first match
                        // is returned.
                        if (project != null && project.ProjectGuid == publishedProject.ProjectGuid)
                        {
                            return project;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the higher model in VS hierarchy.
        /// </summary>
        /// <param name="folder">The folder to start from.</param>
        /// <returns></returns>
        private IHierarchyNode FindHigherModelInVSHierarchy(ref IHierarchyNode folder)
        {
            // The walk goes from the start folder up to the root and overwrites modelNode on every
            // match, so the highest folder holding a model wins; with models in both the project's
            // folder and its parent, the parent's model is returned.
            IHierarchyNode modelNode = null;
            while (folder != null)
            {
                foreach (IHierarchyNode child in folder.Children)
                {
                    if (this._clickOnceProvider.IsModel(child.Name))
                    {
                        modelNode = child;
                    }
                }
                // The loop ends with folder null, and because folder is passed by ref the caller's
                // variable is left null as well.
                folder = folder.Parent;
            }

            // Solution-items folders are searched only when no ancestor holds a model, and there
            // the first match is returned at once.
            if (modelNode == null)
            {
                ISolutionManagerService solutionManager = _serviceProvider.GetService<ISolutionManagerService>();
                foreach (IHierarchyNode child in solutionManager.CurrentSolution.Children)
                {
                    if (child.IsSolutionItemsFolder)
                    {
                        foreach (IHierarchyNode modelChildNode in child.Children)
                        {
                            if (this._clickOnceProvider.IsModel(modelChildNode.Name))
                            {
                                return modelChildNode;
                            }
                        }
                    }
                }
            }
            return modelNode;
        }
    }
}
