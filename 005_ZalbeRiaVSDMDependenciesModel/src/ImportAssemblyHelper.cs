namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using ZalbeRia.VSDM.Repository;
    using ZalbeRia.VSDM.Utilities;
    using ZalbeRia.VSDM.VisualStudio;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using System.Reflection;
    using ZalbeRia.VSDM.Utilities.Reflection;

    /// <summary>
    /// Imports assemblies into a dependency model. Framework assemblies are routed to shared .NET
    /// framework models, and the user is asked how to resolve any other unknown dependency.
    /// </summary>
    public static class ImportAssemblyHelper
    {
        #region Constants
        /// <summary>
        /// Name and fixed identifier under which the shared framework models are stored in the
        /// repository, one model per version.
        /// </summary>
        private const string DotNetFrameworkName = ".Net Framework";
        /// <summary>
        /// Lowercase names of framework assemblies that do not start with "system", compared
        /// against lowercased assembly names.
        /// </summary>
        private static readonly string[] _assemblies30 = new string[] {"presentationcore","presentationframework","windowsbase", "windowsformsintegration",  "presentationframework.aero",  "presentationframework.luna",  "presentationframework.classic",  "presentationframework.royale",  "uiautomationprovider",  "uiautomationtypes",  "smdiagnostics",  "reachframework"};
        /// <summary>
        /// Identifier of the .NET framework models.
        /// </summary>
        public static readonly Guid DotNetFrameworkGuid = new Guid("00000001-0001-0001-0001-000000000001");
        #endregion Constants

        /// <summary>
        /// Imports the assemblies.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="assembliesToImport">The assemblies to import.</param>
        /// <param name="importReferencedAssemblies">if set to <c>true</c> [import referenced assemblies].</param>
        public static string ImportAssemblies(DependencyModel model, IList<CLRAssemblyDependencies> assembliesToImport, bool importReferencedAssemblies)
        {
            // Import the assemblies
            ImportAssemblies(model, null, assembliesToImport, false, importReferencedAssemblies);

            // Find which version of the .NET framework should be imported (empty string if more than one version is selected for import)
            string targetFramewokVersion = null;
            // Returns null when no assembly was given, the common version when all assemblies
            // share one, and an empty string when the versions differ.
            foreach (var asmdep in assembliesToImport)
            {
                if (asmdep != null)
                {
                    var asmName = asmdep.Name;
                    if (targetFramewokVersion == null)
                    {
                        // A null version on the first assembly throws here. Later assemblies are
                        // null-checked, and a null version among them also yields an empty string.
                        targetFramewokVersion = asmName.Version.ToString();
                    }
                    else if (asmName.Version == null || targetFramewokVersion != asmName.Version.ToString())
                    {
                        // different versions of framework selected
                        targetFramewokVersion = String.Empty;
                    }
                }
            }
            return targetFramewokVersion;
        }

        /// <summary>
        /// Imports the assemblies.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="element">The element.</param>
        /// <param name="assembliesToImport">The assemblies to import.</param>
        /// <param name="raiseErrorEvent">if set to <c>true</c> [raise error event].</param>
        /// <param name="importReferencedAssemblies">if set to <c>true</c> [import referenced assemblies].</param>
        public static void ImportAssemblies(DependencyModel model, AssemblyElement element, IList<CLRAssemblyDependencies> assembliesToImport, bool raiseErrorEvent, bool importReferencedAssemblies)
        {
            // Dependencies already handled are meant to be skipped by full name.
            var processedAssemblies = new List<string>();
            var repositoryService = model.Store.GetService<IRepositoryService>();
            // Step 1 : assemblies are created
            using (var transaction = model.Store.TransactionManager.BeginTransaction("Import assemblies"))
            {
                foreach (var asmdep in assembliesToImport)
                {
                    if (asmdep != null)
                    {
                        var asmName = asmdep.Name;
                        var version = asmName.Version != null ? asmName.Version.ToString() : "1.0.0.0";
                        // An assembly that is already present is skipped silently, unless
                        // raiseErrorEvent is set, in which case it throws and the whole
                        // transaction rolls back.
                        if (model.FindAssembly(asmName.Name, version, true) != null)
                        {
                            if (raiseErrorEvent)
                            {
                                throw new Exception("This assembly already exists in the model");
                            }
                        }
                        else
                        {
                            // The element passed in is reused for the first new assembly only.
                            // After that it is cleared, so later assemblies get fresh elements.
                            if (element == null)
                            {
                                element = new AssemblyElement(model.Store);
                                model.InternalElements.Add(element);
                            }
                            CreateAssemblyFromReflection(model, element, asmdep);
                            element = null;
                        }
                    }
                }
                transaction.Commit();
            }
            // Step 2 : references for all assemblies are created afterwards
            // Reference creation could need going outside the DSL domain model to create external components from a factory model
            var transactionReference = model.Store.TransactionManager.BeginTransaction("Import references");
            try
            {
                // References are created in a second pass, so that a dependency on another
                // assembly in the same batch finds that assembly already created.
                foreach (var asmdep in assembliesToImport)
                {
                    if (asmdep != null)
                    {
                        var asmName = asmdep.Name;
                        var version = asmName.Version != null ? asmName.Version.ToString() : "1.0.0.0";
                        AssemblyElement asmToReference = model.FindAssembly(asmName.Name, version, false) as AssemblyElement;
                        if (asmToReference != null && asmdep.Dependencies != null)
                        {
                            foreach (var dependency in asmdep.Dependencies)
                            {
                                if (dependency != null)
                                {
                                    var name = dependency.Name;
                                    if (!processedAssemblies.Contains(name.FullName))
                                    {
                                        var isAssemblyMissing = false;
                                        // Unlike the assembly version above, a dependency with no
                                        // version throws here.
                                        var shallowAssembly = model.FindAssembly(name.Name, name.Version.ToString(), true);
                                        if (shallowAssembly == null)
                                        {
                                            // Without importReferencedAssemblies, dependencies
                                            // that are not already in the model are left without a
                                            // reference.
                                            if (importReferencedAssemblies)
                                            {
                                                shallowAssembly = InsertAssembly(model, asmName, name, dependency.Location, out isAssemblyMissing);
                                            }
                                        }
                                        if (asmToReference != null && shallowAssembly != null)
                                        {
                                            // An existing link is kept unchanged, so importing the
                                            // same assembly twice does not duplicate or rescope
                                            // its references.
                                            var reference = Reference.GetLink(asmToReference, shallowAssembly);
                                            if (reference == null)
                                            {
                                                reference = new Reference(asmToReference, shallowAssembly) { Scope = ReferenceScope.Topological };
                                                // Every new link is topological. It is also
                                                // external, and so shipped, only when it points to a
                                                // plain assembly element that is not in the GAC.
                                                // Links to external components or framework models
                                                // are never external.
                                                if (!isAssemblyMissing && !name.FullName.IsInGac())
                                                {
                                                    reference.Scope |= ReferenceScope.External;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs inside the reference transaction, so the merge of sub components commits or
                // rolls back together with the new references.
                DependenciesSynchronizer.MergeSubComponents(model);

                transactionReference.Commit();
            }
            finally
            {
                if (transactionReference != null)
                {
                    transactionReference.Dispose();
                }
            }
        }

        #region Insert assembly from different sources
        /// <summary>
        /// Inserts the assembly.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="sourceName">Name of the source (project or assembly name).</param>
        /// <param name="asmref">The assembly reference of the element to insert.</param>
        /// <param name="location">The location.</param>
        /// <param name="externalAssemblyInserted"><c>true</c> if an external assembly is actually inserted in the model.</param>
        /// <returns>The inserted element</returns>
        internal static Element InsertAssembly(DependencyModel model, string sourceName, AssemblyName asmref,
            string location, out bool externalAssemblyInserted)
        {
            // Resolves one missing dependency into an element of the model.
            // externalAssemblyInserted tells the caller whether the result stands outside the
            // model's own shippable assemblies.
            var repositoryService = model.Store.GetService<IRepositoryService>();
            externalAssemblyInserted = false;
            if (repositoryService != null)
            {
                // don't check framework usage for the framework model itself
                if (model.Id != DotNetFrameworkGuid)
                {
                    // In case the assembly is a CLR system assembly, use the existing framework model (or create it if needed)
                    Version frameworkVersion = CheckIfFramework(asmref);
                    if (frameworkVersion != null)
                    {
                        // Get the existing matching framework model (or build one)
                        var frameworkModelInfo = CreateFrameworkModel(repositoryService,
                            frameworkVersion);
                        externalAssemblyInserted = true;
                        return EnsurePortInExternalComponent(model, asmref, location, repositoryService,
                            frameworkModelInfo);
                    }
                }
                // Selection of models window
                var selector = new ComponentSelectorDialog(model, sourceName, asmref);
                // Blocks on a modal dialog, so this path needs an interactive UI thread.
                selector.ShowDialog();
                ComponentSelectorDialog.ComponentSelectorDialogResult result = selector.Result;
                if (result == ComponentSelectorDialog.ComponentSelectorDialogResult.ModelSelected)
                {
                    // Model with this name and version already exists
                    var selectedModelInfo = selector.SelectedModel;
                    externalAssemblyInserted = true;
                    // Create an external component from the model
                    return EnsurePortInExternalComponent(model, asmref, location, repositoryService, selectedModelInfo);
                }
                if (result == ComponentSelectorDialog.ComponentSelectorDialogResult.CreateAsNewExternalComponent)
                {
                    // Client has requested generation of a new model from assemblies
                    var newModelInfo = new ModelInfo
                        {
                            Name = selector.ExternalComponentName,
                            Version = selector.ExternalComponentVersion,
                            Id = selector.ExternalComponentID
                        };
                    // Create an external component from the model
                    ExternalComponentPort port = EnsurePortInExternalComponent(model, asmref, location,
                        repositoryService, newModelInfo);
                    externalAssemblyInserted = true;
                    return port;
                }
                // Only this choice creates a plain local element, and it is the only one that
                // leaves externalAssemblyInserted false.
                if (result == ComponentSelectorDialog.ComponentSelectorDialogResult.CreateAssemblyElement)
                {
                    // Create an assembly element in the current model
                    var elementToCreate = new AssemblyElement(model.Store);
                    model.InternalElements.Add(elementToCreate);
                    elementToCreate.Name = asmref.Name;
                    elementToCreate.Version = asmref.Version.ToString();
                    elementToCreate.InitialLocation = location;
                    return elementToCreate;
                }
            }
            else
            {
                // Create an external assembly element in the current model
                var assembly = new AssemblyElement(model.Store);
                model.InternalElements.Add(assembly);
                assembly.StrongName = asmref.FullName;
                assembly.Name = asmref.Name;
                assembly.Version = asmref.Version.ToString();
                assembly.Visibility = Visibility.Internal;
                externalAssemblyInserted = true;
                return assembly;
            }
            // Reached when the dialog is cancelled or closed. The caller then creates no
            // reference.
            return null;
        }

        /// <summary>
        /// Checks the type of the assembly if it is usually located in the framework.
        /// </summary>
        /// <param name="asmref">The asmref.</param>
        /// <returns>The assembly version if the assembly is a framework one; null if not</returns>
        private static Version CheckIfFramework(AssemblyName asmref)
        {
            // Returns null : not a framework assembly
            var lowerName = asmref.Name.ToLower();
            if (lowerName.StartsWith("system.") || lowerName == "system")
            {
                return asmref.Version;
            }
            if (_assemblies30.Contains(lowerName))
            {
                return asmref.Version;
            }
            return null;
        }

        /// <summary>
        /// Ensures the external component exists and has a port named after the assembly. If the
        /// port is missing, the assembly is imported into the component's own model and the model
        /// is republished.
        /// </summary>
        private static ExternalComponentPort EnsurePortInExternalComponent(DependencyModel model, AssemblyName asmref,
            string location, IRepositoryService repository, ModelInfo mi)
        {
            var ecExtElement = AddExternalComponent(model, mi, false);
            ExternalComponentPort port;
            port =
                ecExtElement.Ports.Find(
                    delegate(ExternalComponentPort p) { return p.Name == asmref.Name; });
            if (port == null)
            {
                // The referenced model does not exist
                // Step 1 : Look for an existing model in the repository
                // Step 2 : Otherwise, create one in a content store
                DependencyModel ecModel = ecExtElement.ReferencedModel;
                if (ecModel == null)
                {
                    // Model is not known
                    // Step 2 : create the model
                    ecModel = (DependencyModel) repository.CreateModel(ecExtElement.Name, ecExtElement.Version, Guid.Empty, false);
                    ecExtElement.ModelMoniker = ecModel.Id;
                }
                // Step 3 : update the model with assembly information
                using (var transaction = ecModel.Store.TransactionManager.BeginTransaction("Add assembly"))
                {
                    // Import the assemblies
                    ImportAssemblies(ecModel, null,
                                     new List<CLRAssemblyDependencies> { AssemblyReflectionHelper.GetDependentAssemblies(location, false) }, false, false);
                    transaction.Commit();
                }
                // Step 3 : publish (only publishes the superdiagram but also uses synchronizer to update the content of the model, e.g. sub components)
                // We don't need to re-publish references since they have not changed.
                repository.PublishModel(ecModel, RepositoryLocation.Cache, true);
                // Step 4 : update the external component from the model
                ecExtElement.UpdateFromModel(true);
                port =
                    ecExtElement.Ports.Find(
                        delegate(ExternalComponentPort p) { return p.Name == asmref.Name; });
            }
            // Can still be null if the refreshed model exposes no port with this name.
            return port;
        }

        /// <summary>
        /// Components are matched on both name and version, so two versions of one component get
        /// separate elements.
        /// </summary>
        internal static ExternalComponent AddExternalComponent(DependencyModel model, ModelInfo mi, bool subComponent)
        {
            Guard.ArgumentNotNull(model, "model");
            Guard.ArgumentNotNull(mi, "mi");

            var ecExtElement =
                model.ExternalElements.Find(
                    delegate(ExternalElement e)
                        {
                            var ec = e as ExternalComponent;
                            return ec != null && ec.Name == mi.Name && ec.Version == mi.Version;
                        }) as ExternalComponent;
            if (ecExtElement == null)
            {
                ecExtElement = new ExternalComponent(model.Store);
                model.ExternalElements.Add(ecExtElement);
                ecExtElement.IsSubComponent = subComponent;
                ecExtElement.Name = mi.Name;
                ecExtElement.Version = mi.Version;
                ecExtElement.ModelMoniker = mi.Id;
                // Refreshing from the model is attempted only when a model identity is known.
                if (mi.Id != Guid.Empty)
                    ecExtElement.UpdateFromModel(true);
            }
            return ecExtElement;
        }

        private static void CreateAssemblyFromReflection(DependencyModel model, AssemblyElement element, CLRAssemblyDependencies dep)
        {
            element.InitialLocation = dep.Location;
            element.Name = dep.Name.Name;
            element.Version = dep.Name.Version != null ? dep.Name.Version.ToString() : "1.0.0.0";
            element.StrongName = dep.Name.FullName;
            element.Visibility = Visibility.Public;
        }

        /// <summary>
        /// Get the model containing the specific version of the .NET framework
        /// </summary>
        /// <param name="repository">repository service</param>
        /// <param name="targetFwk">asked framework version</param>
        /// <returns>the framework model</returns>
        internal static ModelInfo CreateFrameworkModel(IRepositoryService repository, Version targetFwk)
        {
            Guard.ArgumentNotNull(repository, "repository");

            // 2.0 model has no sub component
            var model20Info = CreateFrameworkModelIfNotExists(repository, "2.0.0.0", null);
            var model30Info = CreateFrameworkModelIfNotExists(repository, "3.0.0.0", model20Info);
            var model35Info = CreateFrameworkModelIfNotExists(repository, "3.5.0.0", model30Info);
            if (targetFwk.Major == 2)
            {
                return model20Info;
            }
            if (targetFwk.Major == 3 && targetFwk.Minor == 0)
            {
                return model30Info;
            }
            if (targetFwk.Major == 3 && targetFwk.Minor == 5)
            {
                return model35Info;
            }
            return CreateFrameworkModelIfNotExists(repository, targetFwk.ToString(), null);
        }

        private static ModelInfo CreateFrameworkModelIfNotExists(IRepositoryService repository, string version, ModelInfo subComponent)
        {
            var modelInfo = repository.ReadMetadata(DotNetFrameworkGuid, version);
            if (modelInfo == null)
            {
                // Create the model to synchronize
                var fwkModel = (DependencyModel)repository.CreateModel(DotNetFrameworkName, version, DotNetFrameworkGuid, false);
                if (subComponent != null)
                {
                    using (var transaction = fwkModel.Store.TransactionManager.BeginTransaction("Add sub component"))
                    {
                        AddExternalComponent(fwkModel, subComponent, true);
                        transaction.Commit();
                    }
                }
                // Publish the model to the repository
                repository.PublishModel(fwkModel, RepositoryLocation.Cache, true);
                modelInfo = fwkModel.Metadata;
            }
            return modelInfo;
        }
        #region Stubs for tests
        /// <summary>
        /// The source label is only used as text in the selection dialog.
        /// </summary>
        internal static Element InsertAssembly(DependencyModel model, IProjectNode project, AssemblyName asmref, string location, out bool externalAssemblyInserted)
        {
            var projname = " project : " + project.Name;
            return InsertAssembly(model, projname, asmref, location, out externalAssemblyInserted);
        }
        private static Element InsertAssembly(DependencyModel model, AssemblyName sourceAssemblyName, AssemblyName asmref, string location, out bool externalAssemblyInserted)
        {
            var asmName = string.Format (" assembly : {0}, {1}", sourceAssemblyName.Name, sourceAssemblyName.Version);
            return InsertAssembly(model, asmName, asmref, location, out externalAssemblyInserted);
        }
        #endregion
        #endregion Insert assembly from different sources
    }
}
