/*
 * Mirrors changes to Reference links in the model onto Visual Studio projects through
 * ISolutionManagerService, adding or removing project and assembly references. Store events for
 * added, deleted and property-changed Reference elements feed PerformReferenceAdded,
 * PerformRemoveReference and the property handler. Each of these builds a ReferenceContext for the
 * Instantiation scope and the current configuration. Each then walks back to the root
 * VSProjectElements behind the reference and calls AddReference or RemoveReference on them. Those
 * methods resolve the target to a project or to a file path and version, and edit the project
 * inside a ProjectEventsDisabler scope, logging and swallowing any error. Dispose detaches the
 * store handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using System.IO;
using ZalbeRia.VSDM.VisualStudio;
using System.Diagnostics;

namespace ZalbeRia.VSDM.DependenciesModel.Listeners
{
    public class ReferenceListener : IDisposable
    {
        Store _store;
        ISolutionManagerService _solutionManager;
        /// <summary>
        /// Set to true only by the public constructor when it attaches the store handlers. Dispose
        /// detaches them only when this is true.
        /// </summary>
        Boolean _standalone;
        /// <summary>
        /// Active configuration name, compared against each Reference's ConfigurationName. A
        /// reference whose ConfigurationName is "*" matches every configuration.
        /// </summary>
        String _configurationMode;

        #region Constructor/Destructor
        /*
         * Class ReferenceListener: replays the reference operations of the model on the projects.
         * 
         * Dependencies : ISolutionManagerService
         */
        internal ReferenceListener(Store store, ISolutionManagerService solutionManager)
        {
            // This constructor attaches no store handlers, so _standalone stays false and projects
            // change only when callers invoke PerformReferenceAdded or PerformRemoveReference.
            Guard.ArgumentNotNull(store, "store");
            Guard.ArgumentNotNull(solutionManager, "solutionManager");
            _store = store;
            _solutionManager = solutionManager;
            // The configuration name is captured here and refreshed by the property handler
            // before its configuration checks, while new contexts read the current
            // configuration name.
            _configurationMode = _solutionManager.ConfigurationName;
        }
        public ReferenceListener(Store store, bool standalone)
        {
            Guard.ArgumentNotNull(store, "store");
            _store = store;
            _solutionManager = _store.GetService<ISolutionManagerService>();
            _configurationMode = _solutionManager.ConfigurationName;
            // Handlers are attached only when the standalone argument is false. _standalone then
            // records that they were attached, so that Dispose can detach them.
            if (!standalone)
            {
                _standalone = true;
                var referenceDomainClass = _store.DomainDataDirectory.FindDomainClass(typeof(Reference));
                // Registered for the Reference domain class, so added, deleted and
                // property-changed events of Reference elements reach the handlers below.
                _store.EventManagerDirectory.ElementAdded.Add(referenceDomainClass, new EventHandler<ElementAddedEventArgs>(ReferenceAddedHandler));
                _store.EventManagerDirectory.ElementDeleted.Add(referenceDomainClass, new EventHandler<ElementDeletedEventArgs>(ReferenceDeletedHandler));
                _store.EventManagerDirectory.ElementPropertyChanged.Add(referenceDomainClass, new EventHandler<ElementPropertyChangedEventArgs>(ReferencePropertyChangedHandler));
            }
        }

        /// <summary>
        /// Decides whether a change to ConfigurationName or Scope makes a reference start or stop
        /// applying to the active configuration. It then adds or removes that reference on each
        /// root project.
        /// </summary>
        private void ReferencePropertyChangedHandler(object sender, ElementPropertyChangedEventArgs e)
        {
            if (!VSProjectModelListener.IsContextValid(e.ModelElement)) return;
            _configurationMode = _solutionManager.ConfigurationName;
            var reference = e.ModelElement as Reference;
            var configurationNameRemoved = false;
            var configurationNameAdded = false;
            if (e.DomainProperty.Id == Reference.ConfigurationNameDomainPropertyId)
            {
                var oldConfiguration = (string)e.OldValue;
                var newConfiguration = (string)e.NewValue;
                //	case if the configuration changes
                if (oldConfiguration != newConfiguration)
                {
                    // Example with active configuration Release: Debug to "*" sets
                    // configurationNameAdded, because the new value matches and the old did not.
                    // "*" to Debug sets configurationNameRemoved, Debug to Release sets added, and
                    // Release to "*" sets neither because both values match.
                    if ((newConfiguration == "*") || (newConfiguration.CompareEqualsIgnoreCase(_configurationMode)))
                    {
                        if (!(oldConfiguration == "*") &&
                            !(oldConfiguration.CompareEqualsIgnoreCase(_configurationMode)))
                        {
                            configurationNameAdded = true;
                        }
                    }
                    if ((oldConfiguration == "*") || (oldConfiguration.CompareEqualsIgnoreCase(_configurationMode)))
                    {
                        if (!(newConfiguration == "*") &&
                            !(newConfiguration.CompareEqualsIgnoreCase(_configurationMode)))
                        {
                            configurationNameRemoved = true;
                        }
                    }
                }
            }
            if (e.DomainProperty.Id == Reference.ScopeDomainPropertyId)
            {
                var oldScope = (ReferenceScope)e.OldValue;
                var newScope = (ReferenceScope)e.NewValue;
                // A scope change matters only when Instantiation is in the old or the new value.
                // For example, Specification to Specification|Instantiation sets added, the
                // reverse sets removed, and a change that keeps Instantiation on both sides sets
                // neither.
                if (((newScope & ReferenceScope.Instantiation) == ReferenceScope.Instantiation) ||
                    ((oldScope & ReferenceScope.Instantiation) == ReferenceScope.Instantiation))
                {
                    // A reference for another configuration has no counterpart in the projects of
                    // the active configuration, so a scope change on it leaves the projects
                    // untouched.
                    if ((reference.ConfigurationName != "*") && (!reference.ConfigurationName.CompareEqualsIgnoreCase(_configurationMode)))
                    {
                        return;
                    }

                    configurationNameRemoved = ((oldScope & ReferenceScope.Instantiation) == ReferenceScope.Instantiation) &&
                                               ((newScope & ReferenceScope.Instantiation) != ReferenceScope.Instantiation);
                    configurationNameAdded = ((oldScope & ReferenceScope.Instantiation) != ReferenceScope.Instantiation) &&
                                             ((newScope & ReferenceScope.Instantiation) == ReferenceScope.Instantiation);


                }
            }
            // Changes to other properties, or ones that keep the reference in or out of the active
            // configuration, end here without touching any project.
            if (!configurationNameAdded &&  !configurationNameRemoved) return;
            var context = new ReferenceContext(_store, _store.GetDependencyModel(), ReferenceScope.Instantiation, _solutionManager.ConfigurationName);

            foreach (VSProjectElement rootProject in FindRootProjects(reference))
            {
                if (configurationNameRemoved)
                {
                    // Removal passes force true because the reference still exists in the model.
                    // Without it, the shared-port check in RemoveReference would find this same
                    // reference and keep the project reference.
                    RecursiveRemoveReference(reference, rootProject, context, true);
                }
                if (configurationNameAdded)
                {
                    RecursiveAddReference(reference, rootProject, context);
                }
            }

        }

        /// <summary>
        /// Walks the Reference chain backward from the reference's source to the VSProjectElements
        /// that start it. A project source is returned directly; otherwise every Reference pointing
        /// at the source is followed recursively. Example: for Project -R-&gt; DependencyModel
        /// -R-&gt; InternalElement, a reference whose source is the InternalElement yields the
        /// Project. A source that nothing references yields an empty list.
        /// </summary>
        private IList<VSProjectElement> FindRootProjects(Reference reference)
        {
            var result = new List<VSProjectElement>();
            if (reference.ReferenceSource is VSProjectElement)
            {
                result.Add(reference.ReferenceSource as VSProjectElement);
            }
            else
            {
                // transitive search of links DependencyModel -R-> InternalElement|Installer -R-> install
                foreach (var link in Reference.GetLinksToReferencedBy(reference.ReferenceSource))
                {
                    result.AddRange(FindRootProjects(link));
                }
            }

            return result;
        }
        private void ReferenceAddedHandler(object sender, ElementAddedEventArgs e)
        {
            var reference = e.ModelElement as Reference;
            if (reference == null) return;
            PerformReferenceAdded(reference);
        }
        /// <summary>
        /// Returns without change for a reference in an invalid context, one already deleted, or
        /// one rejected by CheckValidReferenceInContext for the Instantiation scope and active
        /// configuration. Otherwise it adds the reference to every root project.
        /// </summary>
        public void PerformReferenceAdded(Reference reference)
        {
            if (!VSProjectModelListener.IsContextValid(reference) || reference.IsDeleted)
                return;
            var context = new ReferenceContext(_store, _store.GetDependencyModel(), ReferenceScope.Instantiation, _solutionManager.ConfigurationName);
            if (!context.CheckValidReferenceInContext(reference))
            {
                return;
            }

            // transitive search of links VSProjectElement -R-> DependencyModel -R-> InternalElement|Installer -R-> install
            foreach (VSProjectElement rootProject in FindRootProjects(reference))
            {
                RecursiveAddReference(reference, rootProject, context);
            }
        }

        /// <summary>
        /// Passes straight to AddReference for the given root project.
        /// </summary>
        private void RecursiveAddReference(Reference reference, VSProjectElement rootProject, ReferenceContext context)
        {
            AddReference(reference, rootProject, context);
        }
        /// <summary>
        /// Adds the reference's target to the Visual Studio project whose GUID matches project,
        /// returning quietly when project is null or absent from the current solution. A project
        /// target becomes a project reference, and an assembly target becomes an assembly reference
        /// with the path and version from the context. An external port is resolved through the
        /// port it references; other target kinds change nothing.
        /// </summary>
        private void AddReference(Reference reference, VSProjectElement project, ReferenceContext context)
        {
            if (project == null)
                return;
            var projNode = _solutionManager.CurrentSolution.GetProject(project.ProjectGuid);
            if (projNode == null)
                return;

            var logger = project.Store.GetService<ILogger>();
            if (logger != null)
                logger.LogEvent(string.Format("Add reference from project {0} to {1}", project.Name ?? project.ProjectGuid.ToString(), reference.ReferenceTarget.Name ?? "(name is null)"), EventLogEntryType.Information);
            try
            {
                // The project edits run inside a ProjectEventsDisabler scope keyed by the
                // project's UniqueName. The using block disposes it even when an edit throws.
                using (var ProjectEventsDisabler = new ProjectEventsDisabler(_solutionManager, projNode.UniqueName))
                {
                    if (reference.ReferenceTarget is VSProjectElement)
                    {
                        var refProjNode =
                            _solutionManager.CurrentSolution.GetProject(((VSProjectElement) reference.ReferenceTarget).
                                                                            ProjectGuid);
                        projNode.AddProjectReference(refProjNode);
                    }
                    else if (reference.ReferenceTarget is AssemblyElement)
                    {
                        IProjectReference projectRef = context.CreateProjectReference(reference.ReferenceTarget as AssemblyElement);
                        projNode.AddAssemblyReference(projectRef.FullPath, projectRef.Version);
                    }
                    else if (reference.ReferenceTarget is ExternalComponentPort)
                    {
                        // as the external component is empty, we need to recreate the latest context for explore the referenced model
                        // (because referenced DependencyModel changed in the source model).
                        var externalPort = (ExternalComponentPort)reference.ReferenceTarget;
                        var referencedPort = externalPort.ReferencedPort;
                        // This exception lands in the catch below, so an unresolved port is logged
                        // rather than propagated.
                        if (referencedPort == null) throw new Exception(string.Format("Unable to resolve port {0} on component {1},{2}", externalPort.Name, externalPort.ExternalComponent.Name, externalPort.ExternalComponent.Version));
                        var externalContext = new ReferenceContext(_store, externalPort.ExternalComponent.ReferencedModel, ReferenceScope.Instantiation, _solutionManager.ConfigurationName);
                        if (referencedPort is VSProjectElement)
                        {
                            IProjectReference projectRef = externalContext.CreateProjectReference((referencedPort) as VSProjectElement);
                            // A referenced project may resolve to a project reference, added by
                            // its GUID, or to a built output, added by path and version.
                            if (projectRef.Type == ReferenceType.Project)
                            {
                                projNode.AddProjectReference(projectRef.ReferencedProjectGuid);
                            }
                            else
                            {
                                projNode.AddAssemblyReference(projectRef.FullPath, projectRef.Version);

                            }
                        }
                        else if (referencedPort is AssemblyElement)
                        {
                            IProjectReference projectRef = externalContext.CreateProjectReference((referencedPort) as AssemblyElement);
                            projNode.AddAssemblyReference(projectRef.FullPath, projectRef.Version);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Every failure, including the unresolved-port exception, is logged as "Add
                // reference error" and swallowed. Without a logger, nothing reports it.
                if (logger != null)
                    logger.LogEventException("Add reference error", e);
            }
        }

        private void ReferenceDeletedHandler(object sender, ElementDeletedEventArgs e)
        {
            var reference = e.ModelElement as Reference;
            if (reference != null)
                PerformRemoveReference(reference);
        }
        /// <summary>
        /// Runs the same context checks as PerformReferenceAdded but accepts a deleted reference,
        /// as the delete handler passes one. Only references whose Scope includes Instantiation are
        /// removed, and force is false, so a port still shared with another reference is kept.
        /// </summary>
        public void PerformRemoveReference(Reference reference)
        {
            if (!VSProjectModelListener.IsContextValid(reference)) return;
            var context = new ReferenceContext(_store, _store.GetDependencyModel(), ReferenceScope.Instantiation, _solutionManager.ConfigurationName);
            if (!context.CheckValidReferenceInContext(reference))
            {
                return;
            }

            // transitive search of links VSProjectElement -R-> DependencyModel -R-> InternalElement -R-> install
            foreach (VSProjectElement rootProject in FindRootProjects(reference))
            {
                if ((reference.Scope & ReferenceScope.Instantiation) == ReferenceScope.Instantiation)
                {
                    RecursiveRemoveReference(reference, rootProject, context, false);
                }

            }

        }
        private void RecursiveRemoveReference(Reference reference, VSProjectElement rootProject, ReferenceContext context, Boolean force)
        {
            RemoveReference(reference, rootProject, context, force);
        }
        /// <summary>
        /// Removes the reference's target from the Visual Studio project matching project, doing
        /// nothing when the target is null, the project element is deleted, or the project is not
        /// in the current solution.
        /// </summary>
        private void RemoveReference(Reference reference, VSProjectElement project, ReferenceContext context, Boolean force)
        {
            var logger = project.Store.GetService<ILogger>();
            try
            {
                if (project != null && reference.ReferenceTarget != null)
                {
                    if (project.IsDeleted)
                        return;
                    // Without force, an external port is kept while any Reference from the same
                    // source still targets a port with the same PortMoniker. For example, if two
                    // references lead to one port and one is deleted, the project reference stays.
                    if (!force && reference.ReferenceTarget is ExternalComponentPort)
                    {
                        var externalPort = reference.ReferenceTarget as ExternalComponentPort;
                        if ((from r in Reference.GetLinksToReferences(reference.ReferenceSource)
                             where r.ReferenceTarget is ExternalComponentPort &&
                                   ((ExternalComponentPort)r.ReferenceTarget).PortMoniker == externalPort.PortMoniker
                             select r).Any()) return;
                    }


                    if (logger != null)
                        logger.LogEvent(string.Format("Delete reference from project {0} to {1}", project.Name ?? project.ProjectGuid.ToString(), reference.ReferenceTarget.Name ?? "(name is null)"), EventLogEntryType.Information);
                    var projNode = _solutionManager.CurrentSolution.GetProject(project.ProjectGuid);
                    if (projNode != null)
                    {
                        using (var ProjectEventsDisabler = new ProjectEventsDisabler(_solutionManager, projNode.UniqueName))
                        {
                            if (reference.ReferenceTarget is VSProjectElement)
                            {
                                var cmeProjectElement = (VSProjectElement)reference.ReferenceTarget;
                                var proj = _solutionManager.CurrentSolution.GetProject(cmeProjectElement.ProjectGuid);
                                // Project targets are removed by the referenced project's
                                // OutputFileName.
                                projNode.RemoveReference(proj.OutputFileName);
                                // If the link had InternalsVisible set, the InternalsVisibleTo
                                // attribute is removed too (delete true). Any failure there is
                                // ignored, so the reference removal itself still completes.
                                if (reference is ProjectReference && ((ProjectReference)reference).InternalsVisible)
                                {
                                    try
                                    {
                                        Rules.InternalsVisibleToChangeRule.SetInternalsVisibleToAttribute((ProjectReference)reference, true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else if (reference.ReferenceTarget is ExternalComponentPort)
                            {
                                var externalPort = reference.ReferenceTarget as ExternalComponentPort;
                                var referencedPort = externalPort.ReferencedPort;
                                if (referencedPort == null) return;
                                var component = externalPort.ExternalComponent;
                                // If no component can be found here or among deleted components,
                                // the port cannot be resolved and nothing is removed.
                                if (component == null)
                                {
                                    // try to get old component from a delete element
                                    component = externalPort.TryToGetExternalComponentFromDeletedComponents();
                                    if (component == null)
                                    {
                                        return;
                                    }
                                }
                                var externalContext = new ReferenceContext(reference.Store,component.ReferencedModel, ReferenceScope.Instantiation, _solutionManager.ConfigurationName);
                                if (referencedPort is VSProjectElement)
                                {
                                     IProjectReference projectRef = externalContext.CreateProjectReference((referencedPort) as VSProjectElement);
                                     if (projectRef.Type == ReferenceType.Project)
                                     {
                                         // Project references are removed by the referenced
                                         // project's unique name without directory or extension;
                                         // for example, Lib\Lib.csproj removes Lib. Assembly
                                         // outputs are removed by full path.
                                         projNode.RemoveReference(Path.GetFileNameWithoutExtension(projectRef.ReferencedProjectUniqueName));    
                                     }
                                     else
                                     {
                                         projNode.RemoveReference(projectRef.FullPath);
                                     }
                                     
                                }
                                else if (referencedPort is AssemblyElement)
                                {
                                    IProjectReference projectRef = externalContext.CreateProjectReference((referencedPort) as AssemblyElement);
                                    projNode.RemoveReference(projectRef.FullPath);
                                }
                            }
                            else if (reference.ReferenceTarget is AssemblyElement)
                            {
                                var target = reference.ReferenceTarget as AssemblyElement;
                                IProjectReference projectRef = context.CreateProjectReference(reference.ReferenceTarget as AssemblyElement);
                                projNode.RemoveReference(projectRef.FullPath);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged as "Delete reference error" and swallowed.
                if (logger != null)
                    logger.LogEventException("Delete reference error", e);
            }
        }

        #endregion


        #region IDisposable Members

        /// <summary>
        /// The finalizer passes false, so store handlers are detached only by an explicit Dispose.
        /// </summary>
        ~ReferenceListener()
        {
            Dispose(false);
        }

        public void Dispose(bool disposing)
        {
            if (disposing && _standalone)
            {
                var referenceDomainClass = _store.DomainDataDirectory.FindDomainClass(typeof(Reference));
                // A new delegate for the same method and instance compares equal to the registered
                // one, so these Remove calls detach the handlers added in the constructor.
                _store.EventManagerDirectory.ElementAdded.Remove(referenceDomainClass, new EventHandler<ElementAddedEventArgs>(ReferenceAddedHandler));
                _store.EventManagerDirectory.ElementDeleted.Remove(referenceDomainClass, new EventHandler<ElementDeletedEventArgs>(ReferenceDeletedHandler));
                _store.EventManagerDirectory.ElementPropertyChanged.Remove(referenceDomainClass, new EventHandler<ElementPropertyChangedEventArgs>(ReferencePropertyChangedHandler));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
