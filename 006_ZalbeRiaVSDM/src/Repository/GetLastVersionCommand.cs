using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeRia.VSDM.DependenciesModel;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Provides the command for GetLastVersion.
    /// </summary>
    public class GetLastVersionCommand : VSDMBaseCommand
    {
        #region Constants

        /// <summary>
        /// Command Id.
        /// </summary>
        private const int cmdidGetLastVersionCommand = 259;

        #endregion

        #region Private fields

        /// <summary>
        /// Valid metadata.
        /// </summary>
        private readonly ModelInfo _metadata;

        /// <summary>
        /// CommandSet.
        /// </summary>
        private readonly CommandSet _commandSet;

        /// <summary>
        /// Force exents.
        /// </summary>
        private readonly bool? _force;

        #endregion

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GetLastVersionCommand"/> class.
        /// </summary>
        /// <param name="commandSet">The commandSet.</param>
        /// <param name="serviceProvider">The service provider.</param>
        public GetLastVersionCommand(CommandSet commandSet, IServiceProvider serviceProvider)
            : base(serviceProvider, cmdidGetLastVersionCommand)
        {
            // A null force flag makes Execute derive it from the selected model's IsLastVersion
            // state instead.
            this._commandSet = commandSet;
            // Selection-driven instances always start with no force value, so each invocation
            // decides it afresh.
            this._force = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetLastVersionCommand"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="metadata">The selected metadata.</param>
        /// <param name="force">The force flag.</param>
        public GetLastVersionCommand(IServiceProvider serviceProvider, ModelInfo metadata, bool force)
            : base(serviceProvider, cmdidGetLastVersionCommand)
        {
            // This instance works only on the given metadata, because no command set is kept and
            // GetMetadata returns it directly.
            this._metadata = metadata;
            this._force = force;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Called when query status.
        /// </summary>
        protected override void OnQueryStatus()
        {
            // The command is shown and enabled only when either the fixed metadata or the selected
            // shape provides metadata.
            var metadata = this.GetMetadata();
            this.Enabled = this.Visible = metadata != null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the metadata.
        /// </summary>
        /// <returns></returns>
        private ModelInfo GetMetadata()
        {
            var metadata = this._metadata;
            // Without a command set, the stored metadata is the only source, and it may be null.
            if (this._commandSet == null)
            {
                return metadata;
            }

            // Get current selection, then get the shape
            var nodeShape = this.CurrentSelection(this._commandSet, "SingleSelection") as NodeShape;

            // Must be correct kind of shape
            if (nodeShape != null && nodeShape.ModelElement is IHasMetadata
                && !(nodeShape is Diagram))
            {
                // Only a node shape whose element carries metadata, and which is not the diagram
                // itself, yields metadata; otherwise the command has nothing to act on.
                return ((IHasMetadata)nodeShape.ModelElement).Metadata;
            }

            return null;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Called when command invoked.
        /// </summary>
        public override void Execute()
        {
            ModelInfo metadata;
            bool force;
            IRepositoryService repository;
            ILogger logger;
            IVSDMModel model;
            ExternalComponentShape currentShape;
            metadata = this.GetMetadata();
            if (metadata == null)
            {
                return;
            }

            // An explicit force flag wins; otherwise an update is forced only when the model is
            // not already the last version, so that case is still offered for reload.
            force = this._force.HasValue ? this._force.Value : !metadata.IsLastVersion;
            repository = this.GetService<IRepositoryService>();
            logger = this.GetService<ILogger>();
            if (repository == null)
            {
                return;
            }

            // The model is loaded from the local repository; a missing or invalid model stops here
            // after telling the user.
            model = repository.LoadModel(metadata, true, false);
            if (model == null)
            {
                if (logger != null)
                {
                    logger.ShowMessage("Model not found or invalid in the local repository");
                }

                return;
            }

            // The reference walk and any user choice of models to update happen before the
            // selected shape is refreshed.
            this.EnsureLastVersionForModel(model, repository, force);
            if (this._commandSet != null)
            {
                // This cast assumes the single selection is an ExternalComponentShape; any other
                // shape gives null and the next line throws.
                currentShape = this.CurrentSelection(this._commandSet, "SingleSelection") as ExternalComponentShape;
                ((ExternalComponent)currentShape.Subject).UpdateFromModel(true);
            }
        }
        #endregion

        #region Visitor method
        /// <summary>
        /// Ensures we have the last version.
        /// </summary>
        /// <param name="model">DependencyModel to ensure.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="force">The force flag.</param>
        private void EnsureLastVersionForModel(IVSDMModel model, IRepositoryService repository, bool force)
        {
            // Add the model itself
            var lastVersionVisitor = new LastVersionVisitor(((IHasMetadata)model).Store, force);

            // Walk the references
            ZalbeRia.VSDM.DependenciesModel.ReferenceWalker walker;
            Dictionary<ModelInfo, System.Collections.Generic.IList<IInstaller>> resultModels;
            SelectModelForm form;
            ILogger logger;
            // The walk covers every reference scope and the wildcard filter, so all reachable
            // models are checked.
            walker = new ZalbeRia.VSDM.DependenciesModel.ReferenceWalker(lastVersionVisitor, ZalbeRia.VSDM.DependenciesModel.ReferenceScope.ALL_SCOPES, "*");
            walker.Traverse(model);

            // Manage result
            if (lastVersionVisitor.Models.Count > 0)
            {
                resultModels = lastVersionVisitor.Models;
                form = new SelectModelForm(resultModels);
                // Closing the dialog with anything but OK cancels all updates.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // Only the subset the user ticked in the form gets reloaded.
                resultModels = form.SelectedModels;

                // Update models
                logger = this.GetService<ILogger>();
                foreach (var couple in resultModels)
                {
                    // Each model is handled on its own, so one failing load or installer is logged
                    // and the rest continue.
                    try
                    {
                        // Force loading model
                        repository.LoadModel(couple.Key, true, true);

                        // Call installers, if any
                        foreach (var installer in couple.Value)
                        {
                            installer.Install();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (logger != null)
                        {
                            logger.LogEventException("Loading model error ", ex);
                        }
                    }
                }
            }
        }
        #endregion

        #region Inner class
        /// <summary>
        /// Inner class LastVersionVisitor is used to find references which needs to be updated
        /// </summary>
        private class LastVersionVisitor : ZalbeRia.VSDM.DependenciesModel.BaseReferenceVisitor
        {
            #region Private fields
            /// <summary>
            /// The repository service.
            /// </summary>
            private IRepositoryService _repository;

            /// <summary>
            /// The force flag.
            /// </summary>
            private bool _force;
            #endregion

            #region Public properties
            /// <summary>
            /// Gets the selected Models.
            /// </summary>
            /// <value>The selected Models.</value>
            public Dictionary<ModelInfo, System.Collections.Generic.IList<IInstaller>> Models { get; private set; }
            #endregion

            #region Constructor
            /// <summary>
            /// Initializes a new instance of the <see cref="LastVersionVisitor"/> class.
            /// </summary>
            /// <param name="serviceProvider">The service provider.</param>
            /// <param name="force">The force flag.</param>
            public LastVersionVisitor(IServiceProvider serviceProvider, bool force)
                : base(serviceProvider)
            {
                // Keyed by ModelInfo (Id and version): a component reached through several ports is
                // listed once.
                this.Models = new Dictionary<ModelInfo, System.Collections.Generic.IList<IInstaller>>();
                this._repository = serviceProvider.GetService<IRepositoryService>();
                this._force = force;
            }
            #endregion
            #region BaseReferenceVisitor
            /// <summary>
            /// Called when [start visit].
            /// </summary>
            /// <param name="model">The model.</param>
            public override void StartVisit(DependencyModel model)
            {
                ModelInfo metadata;
                metadata = model.Metadata;
                // A model already at its last version is queued only when forced; otherwise it is
                // left as it is.
                if (metadata != null && metadata.IsLastVersion)
                {
                    if (this._force)
                    {
                        this.Models.Add(metadata, model.GetInstallers());
                    }

                    return;
                }

                // An out-of-date model is fetched from the remote server before it is queued with
                // its installers.
                metadata = this._repository.LoadModelFromRemoteServer(model.Id, model.Version, true);
                this.Models.Add(metadata, model.GetInstallers());
            }

            /// <summary>
            /// Gets a new external model from an external component.
            /// </summary>
            /// <param name="port">current port.</param>
            /// <returns>Loaded model.</returns>
            public override DependencyModel GetExternalModel(ZalbeRia.VSDM.DependenciesModel.ExternalComponentPort port)
            {
                var component = port.ExternalComponent;
                var metadata = component.Metadata;

                // Already Loaded, just return the model
                if (metadata != null && metadata.IsLastVersion)
                {
                    if (this._force)
                    {
                        this.Models[metadata] = component.ReferencedModel.GetInstallers();
                    }

                    return component.ReferencedModel;
                }

                metadata = this._repository.LoadModelFromRemoteServer(component.ModelMoniker, component.Version, true);
                var model = this._repository.LoadModel(metadata.ModelFileName, metadata.Id, metadata.Version, false, true);
                this.Models[metadata] = model == null ? new List<IInstaller>() : model.GetInstallers();
                return model as DependencyModel;
            }
            #endregion
        }
        #endregion
    }
}
