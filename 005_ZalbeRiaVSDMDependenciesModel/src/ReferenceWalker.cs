/*
 * Walks a dependency graph depth-first from a start element, model or external component port, and
 * hands each distinct element to an IReferenceVisitor. The visitor can stop the walk below an
 * element by rejecting it. A stack of ReferenceContext objects, one for each DependencyModel
 * entered, supplies the scope and configuration used by the visitor and by the check on which
 * references are followed. TraverseModel picks the starting elements inside a model, and
 * TraverseInternal removes repeats, asks the visitor and dispatches on the element's kind; the two
 * methods call each other.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.VisualStudio;

namespace ZalbeRia.VSDM.DependenciesModel
{
    public class ReferenceWalker
    {
        private System.IServiceProvider _serviceProvider;
        private readonly string _configurationName;
        private readonly ReferenceScope _scope;
        private IReferenceVisitor _visitor;
        private Stack<ReferenceContext> _context = new Stack<ReferenceContext>();
        /// <summary>
        /// Holds the ids of elements already offered to the visitor. It is never cleared, so a
        /// second Traverse on the same walker skips everything the first one reached.
        /// </summary>
        private HashSet<Guid> _idList = new HashSet<Guid>();
        /// <summary>
        /// Sub-component models already walked, by id and version: the versions of one model share
        /// its id, so _idList cannot tell a sub-component from the model that holds it.
        /// </summary>
        private HashSet<string> _walkedModels = new HashSet<string>();
        private ISolutionManagerService _solutionManagerService = null;
        private ILogger _log;
        private IModelLoader _loader = null;

        /// <summary>
        /// Services are not resolved here; each Traverse resolves them again from the start
        /// element's Store.
        /// </summary>
        public ReferenceWalker(IReferenceVisitor visitor, ReferenceScope scope, string configurationName)
        {
            Guard.ArgumentNotNullOrEmptyString(configurationName , "configurationName");
            Guard.ArgumentNotNull(visitor, "visitor");

            _visitor = visitor;
            _scope = scope;
            _configurationName = configurationName;
        }

        private void Initialize(System.IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _solutionManagerService = _serviceProvider.GetService<ISolutionManagerService>(); ;
            _log = _serviceProvider.GetService<ILogger>();
            _loader = _serviceProvider.GetService<IModelLoader>();
        }

        public void Traverse(InternalElement element)
        {
            Guard.ArgumentNotNull(element, "element");

            Initialize(element.Store);
            
            // The start element's model becomes the outer context, which Accept and the reference
            // check use for the start element. PushContext throws if the element has no
            // DependencyModel.
            PushContext(element.DependencyModel);
            _visitor.StartVisit(element.DependencyModel);
            TraverseInternal(element);
            _visitor.EndVisit();
        }

        public void Traverse(IVSDMModel model)
        {
            Guard.ArgumentNotNull(model, "model");

            Initialize(model.Store);
          
            // A model that is not a DependencyModel becomes null here, and PushContext throws.
            // Otherwise the DependencyModel branch of TraverseInternal pushes a second context for
            // the same model.
            PushContext(model as DependencyModel);
            _visitor.StartVisit(model as DependencyModel);
            TraverseInternal(model as DependencyModel);
            _visitor.EndVisit();
        }

        public void Traverse(ExternalComponentPort port)
        {
            Guard.ArgumentNotNull(port, "port");
            Initialize(port.Store);
            
            // When the visitor resolves no model, nothing is visited and StartVisit is not called.
            // Passing the port limits the walk to the internal element the port names.
            DependencyModel externalModel = _visitor.GetExternalModel(port);
            if (externalModel != null)
            {
                _visitor.StartVisit(externalModel);
                TraverseModel(externalModel, port);
                _visitor.EndVisit();
            }
        }

        void TraverseInternal(ModelElement element)
        {
            if (element == null)
                return;

            try
            {
                // The id is marked before the visitor is asked, so a rejected element is never
                // offered again either, and a cycle of references stops here.
                if (_idList.Contains(element.Id))
                    return;
                _idList.Add(element.Id);
                
                if (!_visitor.Accept(Context, element))
                    return;

                if (element is InternalElement)
                {
                    ReferenceContext context = this.Context;
                    // Only outgoing references that the current model's context accepts are
                    // followed, each to its target.
                    foreach (Reference reference in Reference.GetLinksToReferences((InternalElement)element))
                    {
                        if(context.CheckValidReferenceInContext(reference)) 
                            TraverseInternal(reference.ReferenceTarget);
                    }
                }
                else if(element is Installer)
                {
                    TraverseInternal(element);
                }
                else if (element is ArtifactElement)
                {
                    TraverseInternal(element);
                }
                else if (element is SubModel)
                {
                    SubModel subModel = element as SubModel;
                    TraverseInternal(subModel.ReferencedModel);
                }
                else if(element is ExternalComponentPort)
                {
                    ExternalComponentPort port = element as ExternalComponentPort;
                    // If the visitor finds no model, PushContext inside TraverseModel throws, and
                    // the catch below logs the error.
                    DependencyModel model = _visitor.GetExternalModel(port);                    
                    TraverseModel(model, port);
                }
                else if(element is DependencyModel)
                {
                    TraverseModel(element as DependencyModel, null);
                }
                
            }
            catch (Exception ex)
            {
                // Each recursive call has its own catch, so a failure cuts off only the branch
                // below that element, and the walk goes on with its siblings.
                LogError("Error {0}", ex.Message);
            }
        }

        void TraverseModel(DependencyModel model, ExternalComponentPort port)
        {
            PushContext(model);
            try
            {
                // A Package model contributes only its SubModel external elements. Other kinds
                // walk their internal elements and, when there is no port, their external elements
                // and installers too.
                if (model.Kind != ComponentKind.Package)
                {
                    foreach (InternalElement ie in model.InternalElements)
                    {
                        // With a port, only the internal element whose Id equals PortMoniker is
                        // walked. Without a port, every internal element is walked, unless the
                        // installers scope is set and the model has a PublicationRoot; then only
                        // that root is walked.
                        if ((port != null && port.PortMoniker == ie.Id)
                            || (port == null
                                && ((_scope & ReferenceScope.SCOPE_INSTALLERS) != ReferenceScope.SCOPE_INSTALLERS
                                    || model.PublicationRoot == null
                                    || model.PublicationRoot == ie)))
                        {
                            TraverseInternal(ie);
                        }
                    }
                    if (port == null)
                    {
                        foreach (ExternalElement ee in model.ExternalElements)
                        {
                            if (ee is ExternalComponent)
                            {
                                ExternalComponent ec = ee as ExternalComponent;
                                if (ec.IsSubComponent)
                                {
                                    DependencyModel ecModel = ec.ReferencedModel;
                                    // Add returns false for a repeat, so each Id and Version pair,
                                    // joined by a space, is walked once. Another version of the
                                    // same model gives a different key.
                                    if (ecModel != null && _walkedModels.Add(ecModel.Id + " " + ecModel.Version))
                                    {
                                        TraverseModel(ecModel, port);
                                    }
                                }
                            }
                            else if ((ee is ArtifactElement) && (Reference.GetReferencedBy(ee as ArtifactElement).Count == 0))
                            {
                                // An artifact that nothing references is walked as an extra
                                // starting point, since no reference would reach it.
                                TraverseInternal(ee);
                            }
                        }
                        if((_scope & ReferenceScope.SCOPE_INSTALLERS) == ReferenceScope.SCOPE_INSTALLERS)
                        {
                            foreach(Installer installer in model.Installers)
                            {
                                if (Reference.GetReferencedBy(installer).Count == 0) {
                                    TraverseInternal(installer);
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (ExternalElement ee in model.ExternalElements)
                    {
                        if (ee is SubModel)
                        {
                            TraverseInternal(ee);
                        }
                    }
                }
            }
            finally
            {
                // Popping in finally keeps the stack in step with the nesting of models, even when
                // the loops throw.
                PopContext();
            }
        }

        ReferenceContext Context
        {
            get { return _context.Peek(); }
        }

        void PopContext()
        {
            _context.Pop();
        }

        void PushContext(DependencyModel model)
        {
            // Throwing here aborts the current Traverse, or, when called inside TraverseInternal,
            // the error is caught and logged.
            if(model == null)
                throw new Exception("Model must be a DependencyModel");
                
            _context.Push(new ReferenceContext(_serviceProvider, model, _scope, _configurationName));
        }

        void LogError(string message, params string[] args)
        {
            // Without an ILogger service, errors are dropped.
            if(_log != null)
                _log.LogEvent(string.Format(message, args), System.Diagnostics.EventLogEntryType.Error);
        }
    }
}
