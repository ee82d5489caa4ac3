/*
 * Publishes a dependencies model, opened either from the model explorer with given metadata or
 * from the current document through a command set. CurrentModel resolves the model for both status
 * queries and Execute: by loading the given metadata from the repository service, or from the root
 * element of the current doc data. From the explorer, Execute publishes straight to the server.
 * From the editor it checks the metadata, asks the user through a form, raises the version, saves
 * a dirty document, and then publishes locally and optionally to the server. Only during those
 * publish calls are the service's PublishEvent notifications passed on to the logger.
 */
using System;
using System.Windows.Forms;
using ZalbeRia.VSDM.DependenciesModel;
using ZalbeRia.VSDM.VisualStudio;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Provides the command for PublishDependenciesModel.
    /// </summary>
    internal class PublishModelCommand : VSDMBaseCommand
    {
        #region Constants

        /// <summary>
        /// Command Id.
        /// </summary>
        private const int cmdidPublishModel = 256;

        #endregion

        #region Private fields

        /// <summary>
        /// CommandSet.
        /// </summary>
        private CommandSet _commandSet;
        /// <summary>
        /// Valid metadata.
        /// </summary>
        private ModelInfo _metadata;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishModelCommand"/> class.
        /// </summary>
        /// <param name="commandSet">The commandSet.</param>
        /// <param name="serviceProvider">The service provider.</param>
        public PublishModelCommand(CommandSet commandSet, IServiceProvider serviceProvider)
            : base(serviceProvider, cmdidPublishModel)
        {
            // Used from the editor; _metadata stays null, so CurrentModel reads the current doc
            // data through this command set.
            this._commandSet = commandSet;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishModelCommand"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="metadata">The selected metadata.</param>
        public PublishModelCommand(IServiceProvider serviceProvider, ModelInfo metadata)
            : base(serviceProvider, cmdidPublishModel)
        {
            // Used from the model explorer; a non-null _metadata makes CurrentModel load the model
            // from the repository and makes Execute publish straight to the server.
            this._metadata = metadata;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Called when query status.
        /// </summary>
        protected override void OnQueryStatus()
        {
            // Each status query resolves CurrentModel again, which loads the model through the
            // repository service when _metadata is set.
            var model = this.CurrentModel;
            this.Visible = model != null;
            // Publishing is offered only for models whose metadata places them in the local
            // repository; a model without metadata stays disabled.
            this.Enabled = model != null && model.Metadata != null && model.Metadata.Location == RepositoryLocation.Local;
        }
        #endregion

        #region Event handler

        /// <summary>
        /// Handles the PublishEvent event of the service.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void service_PublishEvent(object sender, PublishEventArgs e)
        {
            ILogger logger = this.ServiceProvider.GetService<ILogger>();
            // Building and PackagingSuccess are ignored, Failed logs the exception,
            // InitializingErrorList empties the list before new errors arrive, and the three error
            // or warning outcomes bring the error list forward.
            switch (e.EventType)
            {
                case PublishEventType.Building:
                    break;
                case PublishEventType.Failed:
                    logger.LogEventException("Publication error ", e.Exception);
                    break;
                case PublishEventType.InitializingErrorList:
                    logger.ClearErrorList();
                    break;
                case PublishEventType.PackagingErrors:
                    logger.ShowErrorList();
                    break;
                case PublishEventType.PackagingSuccess:
                    break;
                case PublishEventType.PackagingWarnings:
                    logger.ShowErrorList();
                    break;
                case PublishEventType.PublishingErrors:
                    logger.ShowErrorList();
                    break;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Ours CurrentModel
        /// </summary>
        /// <value>The current model.</value>
        private IVSDMModel CurrentModel
        {
            get
            {
                IRepositoryService repository;
                // Given metadata takes precedence over any current selection.
                if (this._metadata != null)
                {
                    repository = this.ServiceProvider.GetService<IRepositoryService>();
                    return repository.LoadModel(this._metadata, true, false);
                }

                var modelingDocData = this.CurrentSelection(
                        this._commandSet,
                        "CurrentDocData") as ModelingDocData;
                if (modelingDocData == null)
                {
                    return null;
                }

                // A root element that is not an IVSDMModel yields null, which hides the command.
                return modelingDocData.RootElement as IVSDMModel;
            }
        }
        
        /// <summary>
        /// Called when command invoked.
        /// </summary>
        public override void Execute()
        {
            var service = this.ServiceProvider.GetService<IRepositoryService>();
            var model = this.CurrentModel;
            // Without a model or a repository service the command ends silently.
            if (model == null || service == null)
            {
                return;
            }
            
            // Command invoked from ModelExplorer
            if (this._metadata != null)
            {
                // Explorer path: no validity check, no form and no version change; the model is
                // published to the server only, behind a wait dialog.
                using (var wait = new WaitDialog(model.Store, "Publication", "Publishing..."))
                {
                    if (model != null)
                    {
                        service.PublishModel(model, RepositoryLocation.Server, false);
                    }
                }
            }
            else
            {
                // Editor path: metadata must exist and pass CheckValidity, otherwise an error box
                // is shown and nothing is changed.
                if (model.Metadata == null || !model.Metadata.CheckValidity())
                {
                    VsShellUtilities.ShowMessageBox(this.ServiceProvider, ZalbeRia.VSDM.DependenciesModel.Package.Resources.E1000CannotPublish, ZalbeRia.VSDM.DependenciesModel.Package.Resources.E1001CaptionError, OLEMSGICON.OLEMSGICON_CRITICAL, OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST);
                    return;
                }

                PublishModelForm form = new PublishModelForm(model, this.ServiceProvider);
                // Cancelling stops before the version is raised, so the model stays as it was.
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                using (WaitDialog wait = new WaitDialog(model.Store, "Publication", "Publishing..."))
                {
                    // The version is raised before the save below, so the saved document includes
                    // it.
                    model.IncrementVersion(false);

                    // Force saving the current document
                    var ddt = this.CurrentSelection(
                        this._commandSet, 
                        "CurrentDocData") as ModelingDocData;
                    int pfDocDataDirty;
                    // The document is saved when IsDocDataDirty fails with a non-zero result or
                    // reports dirty as 1; a clean document is published as it is.
                    if (ddt.IsDocDataDirty(out pfDocDataDirty) != 0 || pfDocDataDirty == 1)
                    {
                        if (ddt.Save(ddt.FileName, 0, 0) != VSConstants.S_OK)
                        {
                            // A failed save ends the command before anything is published.
                            return;
                        }
                    }

                    // Start publishing
                    service.PublishEvent += new EventHandler<PublishEventArgs>(this.service_PublishEvent);
                    // The handler is attached only around these calls, and the finally block
                    // detaches it even when publishing throws.
                    try
                    {
                        service.PublishModel(model, RepositoryLocation.Local, false);
                        // Server publication follows the local one, and only when the user asked
                        // for it in the form.
                        if (form.PublishOnServer)
                        {
                            service.PublishModel(model, RepositoryLocation.Server, false);
                        }
                    }
                    finally
                    {
                        // Removing with a new delegate works because delegates compare equal when
                        // their target and method match.
                        service.PublishEvent -= new EventHandler<PublishEventArgs>(this.service_PublishEvent);
                    }
                }
            }
        }
        #endregion
    }
}
