using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Iterator that visits all the linked artifacts, including the ones defined transitively.
    /// Implement the visitor pattern.
    /// </summary>
    public abstract class BaseReferenceVisitor : IReferenceVisitor
    {
        /// <summary>
        /// The logger may be null. LogError then does nothing.
        /// </summary>
        private readonly ILogger _log;
        private readonly IServiceProvider _serviceProvider;

        public abstract DependencyModel GetExternalModel(ExternalComponentPort port);
        protected BaseReferenceVisitor(IServiceProvider serviceProvider, ILogger logger)
        {
            _serviceProvider = serviceProvider;
            _log = logger;
        }

        /// <summary>
        /// Takes the logger from the service provider. A null provider throws here.
        /// </summary>
        protected BaseReferenceVisitor(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _log = serviceProvider.GetService<ILogger>();
        }

        public T GetService<T>() where T : class
        {
            return _serviceProvider.GetService<T>();
        }

        /// <summary>
        /// Log the message as an error.
        /// </summary>
        protected void LogError(string message, params string[] args)
        {
            if (_log == null) return;
            _log.LogEvent(string.Format(message, args),EventLogEntryType.Error);
        }

        #region Visitor Pattern
        /// <summary>
        /// Centralize the dispatch to override functions.
        /// </summary>
        public bool Accept(ReferenceContext context, ModelElement element)
        {
            // Order matters for subclasses. ExternalComponentPort and VSProjectElement are tested
            // before AssemblyElement and ArtifactElement, so the most specific handler wins. Any
            // other element type is never visited.
            if (element is ExternalComponentPort) return AcceptExternalComponentPort(context, element as ExternalComponentPort);
            if (element is VSProjectElement) return AcceptProject(context, element as VSProjectElement);
            if (element is AssemblyElement) return AcceptAssembly(context, element as AssemblyElement);
            if (element is ArtifactElement) return AcceptArtifact(context, element as ArtifactElement);
            if (element is Installer) return AcceptInstaller(context, element as Installer);
            if (element is DependencyModel) return AcceptModel(context, element as DependencyModel);
            if (element is SubModel) return AcceptSubModel(context, element as SubModel);
            return false;
        }

        /// <summary>
        /// Accept a sub model reference to explore.
        /// </summary>
        private bool AcceptSubModel(ReferenceContext context, SubModel subModel)
        {
            return (context.Scope & ReferenceScope.Specification) == ReferenceScope.Specification;
        }

        /// <summary>
        /// virtual member function to override that accept an install reference to explore.
        /// </summary>
        protected virtual bool AcceptInstaller(ReferenceContext context, Installer installer)
        {
            // Installers are not explored by default.
            return false;
        }

        /// <summary>
        /// virtual member function to override that accept a port reference.
        /// </summary>
        protected virtual bool AcceptExternalComponentPort(ReferenceContext context, ExternalComponentPort port)
        {
            return true;
        }
        /// <summary>
        /// virtual member function to override that accept a model reference.
        /// </summary>
        protected virtual bool AcceptModel(ReferenceContext context, DependencyModel dependencyModel)
        {
            return true;
        }
        /// <summary>
        /// virtual member function to override that accept an artifact reference.
        /// </summary>
        protected virtual bool AcceptArtifact(ReferenceContext context, ArtifactElement artifact)
        {
            // Plain artifacts are not explored by default, while ports, models, assemblies and
            // projects are.
            return false;
        }
        /// <summary>
        /// virtual member function to override that accept an assembly reference.
        /// </summary>
        protected virtual bool AcceptAssembly(ReferenceContext context, AssemblyElement assembly)
        {
            return true;
        }

        /// <summary>
        /// virtual member function to override that accept a project reference.
        /// </summary>
        protected virtual bool AcceptProject(ReferenceContext context, VSProjectElement vSProject)
        {
            return true;
        }
        /// <summary>
        /// Member function to override that be called before the first reference.
        /// </summary>
        public virtual void StartVisit(DependencyModel dependencyModel)
        {
            
        }
        /// <summary>
        /// Member function to override that be called after the last reference.
        /// </summary>
        public virtual void EndVisit()
        {
            
        }

        #endregion
    }
}
