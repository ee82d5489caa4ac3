/*
 * Registers and handles the designer's menu commands, and GetMenuCommands pairs each status
 * handler with its execute handler. The status handlers set Visible and Enabled from the current
 * selection, and most execute handlers depend on that check, casting the selection without testing
 * it again. Model-changing commands (import and delete) run inside a single store transaction.
 * Add-model and publish-as-template work on the file system and the solution instead, and their
 * failures go to the ILogger service rather than to the user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;

using EnvDTE;

using ZalbeRia.VSDM;
using ZalbeRia.VSDM.Utilities;
using ZalbeRia.VSDM.Repository;
using ZalbeRia.VSDM.VisualStudio;
using ZalbeRia.VSDM.DependenciesModel.Package;

namespace ZalbeRia.VSDM.DependenciesModel
{
    internal partial class VisualStudioDependenciesManagerCommandSet : VisualStudioDependenciesManagerCommandSetBase
	{
		/// <summary>
		/// Command IDs.
		/// Make sure that these IDs match the numbers used in the
		/// VisualStudioDependenciesManager.vsct file.
		/// </summary>
		#region Command ID definitions
		public const int cmdidAddDependencyModel = 0x1002;
		public const int cmdidShowDependencies = 0x1001;
        public const int cmdidImportAssemblies = 0x1000;
        public const int cmdidPublishAsTemplate = 0x1003;
		public const int cmdidPointOfView = 0x30000;
		#endregion

		#region Command handling
        /// <summary>
        /// The add-model command is always visible and enabled, whatever is selected.
        /// </summary>
        protected void OnStatusAddDependencyModel(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            Boolean enabled = true;
            command.Visible = command.Enabled = enabled;
        }

        /// <summary>
        /// Proposes a default name from the selected project, or from the solution when there is
        /// none. It then creates a .cdm file next to the solution, either copied from a repository
        /// model or generated from the default content resource, adds it to the project or to the
        /// solution, and opens it.
        /// </summary>
        protected void OnExecuteAddDependencyModel(object sender, EventArgs e)
        {
            try
            {
                ISolutionManagerService solutionManagerService = this.ServiceProvider.GetService<ISolutionManagerService>();
                DTE dte = this.ServiceProvider.GetService<DTE>();
                // When the first selected item is the solution rather than a project item, Project
                // is null and the solution name becomes the default.
                Project currentProject = dte.SelectedItems.Item(1).Project;
                ISolutionNode currentSolution = solutionManagerService.CurrentSolution;
                string defaultName = currentProject != null ? currentProject.Name : currentSolution.Name;
                AddDependencyModelDialog dialog = new AddDependencyModelDialog(this.ServiceProvider, defaultName);
                if (dialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                // The file always goes in the solution's folder with ".cdm" appended. For a
                // solution in folder D and the name "Core", the path is D\Core.cdm.
                defaultName = Path.Combine(Path.GetDirectoryName(dte.Solution.FullName), dialog.ModelName) + ".cdm";
                if (!solutionManagerService.CurrentSolution.CanAddItem(defaultName))
                {
                    solutionManagerService.ShowMessageBox("Warning", "Invalid file name", "");
                    return;
                }
                // The pattern is the file name followed by "*". For D\Core.cdm it matches Core.cdm
                // and any file whose name starts with it, such as Core.cdm.diagram, and all of
                // them are deleted before the new item is added.
                string[] files = Directory.GetFiles(Path.GetDirectoryName(defaultName),
                                                    Path.GetFileName(defaultName) + "*");
                foreach (string file in files)
                {
                    Utils.DeleteFile(file);
                }
                IHierarchyNode newItem = null;
                IProjectNode newProject = null;
                // A repository selection takes priority over the typed kind. The repository
                // model's file is used as a template, and the new item gets the chosen file name.
                if (dialog.SelectedModel != null)
                {
                    IRepositoryService rs = this.ServiceProvider.GetService<IRepositoryService>();
                    IVSDMModel model = rs.LoadModel(dialog.SelectedModel, false, true);
                    if (currentProject != null)
                    {
                        newProject = currentSolution.GetProject(currentProject.UniqueName);
                        newItem = newProject.AddFromTemplate(model.ModelFileName, Path.GetFileName(defaultName));
                    }
                    else
                    {
                        newItem = currentSolution.AddFromTemplate(model.ModelFileName, Path.GetFileName(defaultName));
                        // With no project selected, the item is added at solution level. The
                        // solution-items folder then serves as the project that opens it.
                        newProject = currentSolution.FindSolutionItems();
                    }
                }
                else
                {
                    string packageContent = string.Format(Resources.DefaultModelContent, Guid.NewGuid(), dialog.ModelName, dialog.ModelKind, "1.0.0.0");
                    if (currentProject != null)
                    {
                        newProject = currentSolution.GetProject(currentProject.UniqueName);
                        newItem = newProject.AddFile(defaultName, packageContent);
                    }
                    else
                    {
                        newItem = currentSolution.AddFile(defaultName, packageContent);
                        newProject = currentSolution.FindSolutionItems();
                    }
                }
                // The item is opened only when both the container and the item were obtained.
                if (newProject != null && newItem != null)
                {
                    newProject.OpenItem(newItem);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null service or selection, is only logged, so the
                // command ends without a message to the user.
                ILogger logger = this.ServiceProvider.GetService<ILogger>();
                logger.LogEventException("Add dependency model error", ex);
            }
        }

        /// <summary>
        /// Enabled for zero or one selected element, and disabled for multiple selection.
        /// </summary>
        protected void OnStatusShowDependencies(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            Boolean enabled = this.CurrentSelection.Count < 2;
            command.Visible = command.Enabled = enabled;
        }

        /// <summary>
        /// A selected shape whose subject is an InternalElement shows that element's dependencies.
        /// Any other selection, including the diagram itself, shows the dependencies of the whole
        /// model in the store.
        /// </summary>
        protected void OnExecuteShowDependencies(object sender, EventArgs e)
        {
            ShapeElement shapeElement = this.SingleSelection as ShapeElement;
            ShowDependenciesForm form;
            if (shapeElement != null && shapeElement.Subject is InternalElement)
            {
                form = new ShowDependenciesForm(shapeElement.Subject as InternalElement);
            }
            else
            {
                form = new ShowDependenciesForm(this.CurrentDocData.Store.GetDependencyModel());
            }
            form.ShowDialog();
        }

        /// <summary>
        /// Enabled only when the diagram itself is the single selection and its model is of kind
        /// Static.
        /// </summary>
        protected void OnStatusImportAssemblies(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            Boolean enabled = false;
            if (this.SingleSelection is DependenciesModelDiagram)
            {
                DependencyModel model = ((DependenciesModelDiagram)this.SingleSelection).Subject as DependencyModel;
                enabled = model != null && model.Kind == ComponentKind.Static;
            }
            command.Visible = command.Enabled = enabled;
        }

        protected void OnExecuteImportAssemblies(object sender, EventArgs e)
        {
            // The cast assumes the diagram is selected, which the status handler has already
            // checked.
            DependencyModel currentModel = ((DependenciesModelDiagram)this.SingleSelection).Subject as DependencyModel;
            if (currentModel == null)
            {
                return;
            }

            AssemblySelectorDialog dlg = new AssemblySelectorDialog(this.ServiceProvider);
            // This ShowDialog overload returns a bool, and the import runs only when it is true.
            if (dlg.ShowDialog(0))
            {
                try
                {
                    this.CurrentVisualStudioDependenciesManagerDocView.BeginLongOperation();
                    // If anything throws before Commit, disposing the uncommitted transaction
                    // rolls back every change made inside it.
                    using (Transaction t = this.CurrentDocData.Store.TransactionManager.BeginTransaction("Import assemblies"))
                    {
                        // This must be evaluated before the import, because importing adds
                        // internal elements and would make the count nonzero.
                        Boolean resetVersion = currentModel.InternalElements.Count == 0 || string.IsNullOrEmpty(currentModel.Version);
                        string version = ImportAssemblyHelper.ImportAssemblies(currentModel, dlg.SelectedAssemblies, true);
                        // If the model is empty (maybe a new one), initialize it with the assembly version.
                        if (resetVersion && !string.IsNullOrEmpty(version))
                        {
                            currentModel.Version = version;
                        }
                        Diagram diagram = this.CurrentVisualStudioDependenciesManagerDocView.Diagram;
                        // Auto-layout runs in the same transaction, so one undo reverts both the
                        // import and the new layout.
                        diagram.AutoLayoutShapeElements(diagram.NestedChildShapes);
                        t.Commit();
                    }
                }
                catch (Exception ex)
                {
                    ILogger logger = this.ServiceProvider.GetService<ILogger>();
                    logger.LogEventException("Import assemblies error", ex);
                }
            }
        }

        /// <summary>
        /// Enabled only when the diagram is selected and its model holds at least one internal or
        /// external element.
        /// </summary>
        protected void OnStatusPublishAsTemplate(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            Boolean enabled = false;
            if (this.SingleSelection is DependenciesModelDiagram)
            {
                DependencyModel model = ((DependenciesModelDiagram)this.SingleSelection).Subject as DependencyModel;
                enabled = model != null && (model.InternalElements.Count > 0 || model.ExternalElements.Count > 0);
            }
            command.Visible = command.Enabled = enabled;
        }

        /// <summary>
        /// Saves the document if needed and writes a copy of the model file marked as a template.
        /// It fills in the .vstemplate resource, zips both files and copies the zip to the user's
        /// project template folder. The temporary folder is removed afterwards whatever the
        /// outcome.
        /// </summary>
        protected void OnExecutePublishAsTemplate(object sender, EventArgs e)
        {
            DependencyModel model = ((DependenciesModelDiagram)this.SingleSelection).Subject as DependencyModel;
            PublishAsTemplateDialog dlg = new PublishAsTemplateDialog(model);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string tempLocation = Utils.GetTemporaryFolder();
                try
                {
                    this.CurrentVisualStudioDependenciesManagerDocView.BeginLongOperation();
                    int dirty;
                    // The document is saved when it is dirty or when its dirty state cannot be
                    // read. A failed save returns early, and the finally block still removes the
                    // temporary folder.
                    if (this.CurrentDocData.IsDocDataDirty(out dirty) != VSConstants.S_OK || dirty == 1)
                    {
                        if (this.CurrentDocData.Save(this.CurrentDocData.FileName, 0, 0) != VSConstants.S_OK)
                        {
                            return;
                        }
                    }
                    // Copy the dependencies model file to the temporary folder.
                    Directory.CreateDirectory(tempLocation);
                    string tempFilePath = Path.Combine(tempLocation, "dependenciesModel.cdm");
                    XmlDocument document = new XmlDocument();
                    // A null resolver keeps the XML loader from fetching external resources such
                    // as DTDs.
                    document.XmlResolver = null;
                    document.Load(this.CurrentDocData.FileName);
                    // The model's Id attribute is removed and the existing "template" attribute is
                    // set to "true". If the root element has no "template" attribute, the indexer
                    // returns null, the assignment throws, and the catch block logs the error.
                    XmlAttribute attribute = document.DocumentElement.Attributes["Id"];
                    document.DocumentElement.Attributes.Remove(attribute);
                    document.DocumentElement.Attributes["template"].Value = "true";

                    document.Save(tempFilePath);

                    string language = dlg.Language;
                    string templateContent = Resources.TemplateModel;
                    // The template resource contains the placeholders $(templateName), $(language)
                    // and $(safeTemplateName). The last one takes the normalized template name,
                    // which is also used as the zip name.
                    templateContent = templateContent.Replace("$(templateName)", dlg.TemplateName);
                    templateContent = templateContent.Replace("$(language)", language);
                    templateContent = templateContent.Replace("$(safeTemplateName)", Utils.NormalizeName(dlg.TemplateName));

                    string templateFilePath = Path.Combine(tempLocation, "vsdm.vstemplate");
                    File.WriteAllText(templateFilePath, templateContent);
                    string zipName = Utils.NormalizeName(dlg.TemplateName);
                    string zipFilePath = Path.Combine(tempLocation, zipName + ".zip");
                    // The archive holds exactly these two files, with the same names written above
                    // into tempLocation.
                    string[] files = new string[2] { "dependenciesModel.cdm", "vsdm.vstemplate" };
                    RepositoryZipFile zip = new RepositoryZipFile(zipFilePath);
                    zip.ArchiveFiles(tempLocation, files);

                    DTE dte = this.ServiceProvider.GetService<DTE>();

                    string projectTemplatePath = DteHelper.GetProjectTemplatesLocation(dte);
                    Directory.CreateDirectory(projectTemplatePath);
                    // File.Copy does not overwrite, so publishing a template whose zip name
                    // already exists throws and is logged.
                    File.Copy(zipFilePath, Path.Combine(projectTemplatePath, zipName + ".zip"));

                    if (dlg.PublishOnRepository)
                    {
                        MessageBox.Show("Repository publication not implemented");
                    }
                }
                catch (Exception ex)
                {
                    ILogger logger = this.ServiceProvider.GetService<ILogger>();
                    logger.LogEventException("Publish as template error", ex);
                }
                finally
                {
                    // Deletes the temporary folder and all its contents on success, on failure and
                    // on the early return after a failed save.
                    if (Directory.Exists(tempLocation))
                    {
                        Directory.Delete(tempLocation, true);
                    }
                }
            }
        }
		#endregion

        /// <summary>
        /// Returns the commands supported by this command set.
        /// </summary>
        /// <returns></returns>
        protected override IList<MenuCommand> GetMenuCommands()
        {
            // The base command list is extended rather than replaced, so inherited commands stay
            // registered.
            IList<MenuCommand> commands = base.GetMenuCommands();
            commands.Add(new DynamicStatusMenuCommand(new EventHandler(this.OnStatusImportAssemblies), new EventHandler(this.OnExecuteImportAssemblies), new CommandID(Constants.VisualStudioDependenciesManagerCommandSetGuid, VisualStudioDependenciesManagerCommandSet.cmdidImportAssemblies)));
            commands.Add(new DynamicStatusMenuCommand(new EventHandler(this.OnStatusPublishAsTemplate), new EventHandler(this.OnExecutePublishAsTemplate), new CommandID(Constants.VisualStudioDependenciesManagerCommandSetGuid, VisualStudioDependenciesManagerCommandSet.cmdidPublishAsTemplate)));
            commands.Add(new DynamicStatusMenuCommand(new EventHandler(this.OnStatusShowDependencies), new EventHandler(this.OnExecuteShowDependencies), new CommandID(Constants.VisualStudioDependenciesManagerCommandSetGuid, VisualStudioDependenciesManagerCommandSet.cmdidShowDependencies)));
            commands.Add(new DynamicStatusMenuCommand(new EventHandler(this.OnStatusAddDependencyModel), new EventHandler(this.OnExecuteAddDependencyModel), new CommandID(Constants.VisualStudioDependenciesManagerCommandSetGuid, VisualStudioDependenciesManagerCommandSet.cmdidAddDependencyModel)));
            commands.Add(new DynamicStatusMenuCommand(new EventHandler(this.OnStatusPointOfViewCommand), new EventHandler(this.OnExecutePointOfViewCommand), new CommandID(Constants.VisualStudioDependenciesManagerCommandSetGuid, VisualStudioDependenciesManagerCommandSet.cmdidPointOfView)));
            commands.Add(new ShowRepositoryExplorerCommand(this.ServiceProvider));

            // Repository related commands
            commands.Add(new PublishModelCommand(this, this.ServiceProvider));
            commands.Add(new ShowDocumentationCommand(this, this.ServiceProvider));
            commands.Add(new GetLastVersionCommand(this, this.ServiceProvider));

            return commands;
        }

        #region Handling deletion of elements within diagrams

        /// <summary>
        /// Maps a selected item to the element to delete. A non-shape is returned as is, while a
        /// diagram or a SingleReferenceLink gives null. Any other shape gives its model element, or
        /// the shape itself when it has none.
        /// </summary>
        private static ModelElement FindSubstiteElementForDeleteOperation(ModelElement element)
        {
            ShapeElement shapeElement = element as ShapeElement;
            if (shapeElement == null)
            {
                // Returns the model element to delete.
                return element;
            }

            if (shapeElement is Diagram)
            {
                return null;
            }

            // Handled in the OnDelete method of each link.
            if (shapeElement is SingleReferenceLink)
            {
                return null;
            }

            // Returns the model element associated to the diagram presentation element for deletion.
            ModelElement replacementElement = shapeElement.ModelElement;
            if (replacementElement == null)
            {
                return shapeElement;
            }

            return replacementElement;
        }

        /// <summary>
        /// Handles deletion of elements within diagrams.
        /// </summary>
        protected override void ProcessOnMenuDeleteCommand()
        {
            // With nothing selected, no transaction is opened.
            if (this.CurrentDocumentSelection.Count == 0)
            {
                return;
            }
            using (Transaction t = this.CurrentDocData.Store.TransactionManager.BeginTransaction("Delete"))
            {
                List<ModelElement> elementsToDelete = new List<ModelElement>();
                foreach (ModelElement element in this.CurrentDocumentSelection)
                {
                    // Null results are skipped, so a selection made only of the diagram or of
                    // links runs an empty transaction.
                    ModelElement elementToDelete = FindSubstiteElementForDeleteOperation(element);
                    if (elementToDelete != null)
                    {
                        elementsToDelete.Add(elementToDelete);
                    }
                }

                DiagramDocView view = this.CurrentDocView;
                if (view != null && view.SelectionCount > 0)
                {
                    // The designer selection is cleared before any element is deleted.
                    view.CurrentDesigner.Selection.Clear();
                }

                // Every target is collected before the first Delete, so the mapping above always
                // sees a complete, undeleted selection.
                for (int i = 0; i < elementsToDelete.Count; i++)
                {
                    elementsToDelete[i].Delete();
                }

                // Committing once makes the whole deletion a single undo step.
                t.Commit();
            }
        }
		#endregion

        #region PointOfViewCommand method implementations
        protected void OnStatusPointOfViewCommand(object sender, EventArgs e)
        {
            MenuCommand command = sender as MenuCommand;
            // Enabled only for a single VSProjectShape or AssemblyElementShape.
            Boolean enabled = this.SingleSelection is VSProjectShape || this.SingleSelection is AssemblyElementShape;
            command.Visible = command.Enabled = enabled;
        }

        protected void OnExecutePointOfViewCommand(object sender, EventArgs e)
        {
            // Relies on the status check. Both allowed shape types are treated here as NodeShape
            // on a DependenciesModelDiagram, which then receives the shape as its point of view.
            NodeShape selected = this.SingleSelection as NodeShape;
            ((DependenciesModelDiagram)selected.Diagram).SetPointOfView(selected);
        }
        #endregion

        public VisualStudioDependenciesManagerCommandSet(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
