using System;
using System.IO;
using System.Windows.Forms;
using ZalbeRia.VSDM.Utilities;
using ZalbeRia.VSDM.VisualStudio;
using EnvDTE;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Event interceptor for the Merge event.
    /// </summary>
    internal class MergeInterceptor : IDisposable
    {
        #region Private fields

        /// <summary>
        /// Stores the document.
        /// </summary>
        private VisualStudioDependenciesManagerDocData _docData;

        /// <summary>
        /// Stores the solution manager service.
        /// </summary>
        private ISolutionManagerService _solutionManagerService;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeInterceptor"/> class.
        /// </summary>
        /// <param name="docData">The document.</param>
        public MergeInterceptor(VisualStudioDependenciesManagerDocData docData)
        {
            // docData must not be null, because the store, services and file name all come from
            // it.
            Guard.ArgumentNotNull(docData, "docData");

            // Store datas
            this._docData = docData;
            this._solutionManagerService = _docData.Store.GetService<ISolutionManagerService>();

            // Get all existing DependencyModel instances and listen to their MergeElement event
            foreach (var elem in _docData.Store.ElementDirectory.FindElements<DependencyModel>(true))
            {
                // Only DependencyModel instances present at construction are subscribed; models
                // created later get no handler.
                elem.MergeElement += new EventHandler<MergeElementEventArgs>(elem_MergeElement);
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="MergeInterceptor"/> class.
        /// </summary>
        ~MergeInterceptor()
        {
            // The finalizer passes false, so no store access happens during finalization.
            this.Dispose(false);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private void Dispose(bool disposing)
        {
            // Unsubscribing touches the store, so it happens only on an explicit Dispose.
            if (disposing)
            {
                // Unsubscribe
                foreach (var elem in this._docData.Store.ElementDirectory.FindElements<DependencyModel>(true))
                {
                    elem.MergeElement -= new EventHandler<MergeElementEventArgs>(elem_MergeElement);
                }
            }
        }
        #endregion

        #region Event handler

        /// <summary>
        /// Treat the Merge event according to the kind of the merged element
        /// </summary>
        /// <param name="sender">Object where event is initiated</param>
        /// <param name="e">Event args</param>
        private void elem_MergeElement(object sender, MergeElementEventArgs e)
        {
            // The order of the checks matters when one element type derives from another: the
            // first match wins and the rest are skipped.
            if (e.Element is VSWebSiteElement)
            {
                this.MergeVSWebProject(e.Element as VSWebSiteElement);
                return;
            }

            if (e.Element is VSProjectElement)
            {
                this.MergeVSProject(e.Element as VSProjectElement);
                return;
            }

            if (e.Element is AssemblyElement)
            {
                this.MergeAssembly(e.Element as AssemblyElement);
                return;
            }

            if (e.Element is Installer)
            {
                this.MergeInstaller(e.Element as Installer);
                return;
            }

            if (e.Element is ArtifactElement)
            {
                this.MergeArtifact(e.Element as ArtifactElement);
                return;
            }
        }

        /// <summary>
        /// Allows user to add a new artifact to a model
        /// </summary>
        /// <param name="artifactElement">Artifact element</param>
        private void MergeArtifact(ArtifactElement artifactElement)
        {
            // The dropped (empty) artifact gives way to the one created from the chosen file.
            var model = artifactElement.DependencyModel;
            artifactElement.Delete();
            var dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.DereferenceLinks = true;
            dlg.Multiselect = false;
            dlg.Filter = "All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A null result from CreateArtifact aborts the merge. Cancelling the dialog leaves
                // the model as it was.
                if (DependenciesModelDiagram.CreateArtifact(model, dlg.FileName) == null)
                {
                    // If no artifact could be created, cancel merge
                    throw new Microsoft.VisualStudio.Modeling.MergeAbortedException();
                }
            }
        }

        /// <summary>
        /// Allows user to add a new Installer to a model
        /// </summary>
        /// <param name="element">Installer element</param>
        private void MergeInstaller(Installer element)
        {
            var dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.DereferenceLinks = true;
            dlg.Multiselect = false;
            // The filter index order decides which file type the dialog shows first; the msi
            // filter comes first.
            dlg.Filter = "Installer (*.msi)|*.msi|Executable (*.exe)|*.exe|Command file (*.bat,e.cmd)|*.bat;*.cmd|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                element.Command = dlg.FileName;
                element.Name = Path.GetFileName(element.Command);

                // Add a reference to the publication root            
                if (element.DependencyModel.PublicationRoot != null)
                {
                    var reference = new Reference(element.DependencyModel.PublicationRoot, element);
                    reference.Scope = ReferenceScope.Next;
                }
            }
            else
            {
                // If no installer was selected, cancel merge
                throw new Microsoft.VisualStudio.Modeling.MergeAbortedException();
            }
        }

        /// <summary>
        /// Allows user to add a new external assembly to a model
        /// </summary>
        /// <param name="element">Assembly element.</param>
        private void MergeAssembly(AssemblyElement element)
        {
            // Open assembly selector
            var dlg = new VisualStudio.AssemblySelectorDialog(this._docData.Store);
            // Cancelling the assembly selector aborts the merge, so no empty assembly element
            // remains.
            if (!dlg.ShowDialog(1))
            {
                // If no assembly was selected, cancel merge
                throw new Microsoft.VisualStudio.Modeling.MergeAbortedException();
            }

            ImportAssemblyHelper.ImportAssemblies(element.DependencyModel, element, dlg.SelectedAssemblies, true, false);
        }

        /// <summary>
        /// Allows user to add a new external VSProject to a model
        /// </summary>
        /// <param name="project">VSProject element</param>
        private void MergeVSProject(VSProjectElement project)
        {
            var root = this._solutionManagerService.GetModelFolderNode(_docData.FileName);
            // The loop walks up past project and Solution Items nodes to the first folder that can
            // host a new project; a non-IProjectNode parent gives null and fails on Select.
            while (root.IsProject || root.IsSolutionItemsFolder)
            {
                root = root.Parent as IProjectNode;
            }

            // The target folder is selected first so that File.AddNewProject puts the project
            // under it.
            root.Select(this._docData.Store);
            try
            {
                var dte = this._docData.Store.GetService<DTE>();
                dte.Application.ExecuteCommand("File.AddNewProject", string.Empty);
            }
            catch
            {
                // Any failure of the shell command aborts the merge.
                throw new Microsoft.VisualStudio.Modeling.MergeAbortedException();
            }
            finally
            {
                // Delete element as already imported
                project.Delete();
            }
        }

        /// <summary>
        /// Allows user to add a new external VSSWebProject to a model
        /// </summary>
        /// <param name="element">WebSite element.</param>
        private void MergeVSWebProject(VSWebSiteElement element)
        {
            var root = this._solutionManagerService.GetModelFolderNode(_docData.FileName);
            while (root.IsProject || root.IsSolutionItemsFolder)
            {
                root = root.Parent as IProjectNode;
            }

            // The folder is selected so the new web site is created under it.
            root.Select(this._docData.Store);
            try
            {
                var dte = this._docData.Store.GetService<DTE>();
                dte.Application.ExecuteCommand("File.AddNewWebSite", string.Empty);

                if (element.DependencyModel != null)
                {
                    // An element still attached to a model aborts the merge; this abort is caught
                    // just below and thrown again as a new abort.
                    throw new Microsoft.VisualStudio.Modeling.MergeAbortedException();
                }
            }
            catch
            {
                throw new Microsoft.VisualStudio.Modeling.MergeAbortedException();
            }
        }
        #endregion
    }
}
