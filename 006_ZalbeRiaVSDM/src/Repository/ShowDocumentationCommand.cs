using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Provides the command for ShowDocumentation.
    /// </summary>
    public class ShowDocumentationCommand : VSDMBaseCommand
    {
        #region Constants

        /// <summary>
        /// Command Id.
        /// </summary>
        private const int cmdidShowDocumentation = 258;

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

        #endregion

        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowDocumentationCommand"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="metadata">The selected metadata.</param>
        public ShowDocumentationCommand(IServiceProvider serviceProvider, ModelInfo metadata)
            : base(serviceProvider, cmdidShowDocumentation)
        {
            this._metadata = metadata;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowDocumentationCommand"/> class.
        /// </summary>
        /// <param name="commandSet">The commandSet.</param>
        /// <param name="serviceProvider">The provider.</param>
        public ShowDocumentationCommand(CommandSet commandSet, IServiceProvider serviceProvider)
            : base(serviceProvider, cmdidShowDocumentation)
        {
            this._commandSet = commandSet;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Called when query status.
        /// </summary>
        protected override void OnQueryStatus()
        {
            var metadata = this.GetMetadata();
            this.Visible = metadata != null;
            // The command stays visible for any metadata but is enabled only when a documentation
            // URL exists.
            this.Enabled = metadata != null && !string.IsNullOrEmpty(metadata.DocUrl);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the metadata.
        /// </summary>
        /// <returns></returns>
        private ModelInfo GetMetadata()
        {
            // The fixed metadata is the fallback when there is no command set or the selection
            // carries no metadata.
            var metadata = this._metadata;

            // Cannot use tree node because the Metadata and MetadataHierarchyNode must not have a reference up to VisualStudio
            if (this._commandSet != null)
            {
                var nodeShape = this.CurrentSelection(this._commandSet, "SingleSelection") as NodeShape;
                if (nodeShape != null && nodeShape.ModelElement is IHasMetadata)
                {
                    metadata = ((IHasMetadata)nodeShape.ModelElement).Metadata;
                }
            }

            return metadata;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Called when command invoked.
        /// </summary>
        public override void Execute()
        {
            var metadata = this.GetMetadata();
            // The same check as the query status, so a stale enabled state never starts a browser
            // without a URL.
            if (metadata != null && !string.IsNullOrEmpty(metadata.DocUrl))
            {
                // The URL is passed as the argument to IEXPLORE.EXE, so this relies on that
                // executable being resolvable on the machine.
                Process.Start("IEXPLORE.EXE", metadata.DocUrl);
            }
        }

        #endregion
    }
}
