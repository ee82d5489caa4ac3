namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using ZalbeRia.VSDM.Repository;

    /// <summary>
    /// Asks what to do with an imported assembly that references an assembly missing from the model:
    /// take it from a model of the repository, create a new external component for it, or create an
    /// assembly element in the current model.
    /// </summary>
    internal class ComponentSelectorDialog : VSDMBaseDialog
    {
        /// <summary>
        /// The choice made in the dialog.
        /// </summary>
        public enum ComponentSelectorDialogResult
        {
            /// <summary>Cancelled: nothing is created.</summary>
            None,
            /// <summary>A model of the repository was selected (<see cref="SelectedModel"/>).</summary>
            ModelSelected,
            /// <summary>A new external component is to be created (name, version and id given).</summary>
            CreateAsNewExternalComponent,
            /// <summary>An assembly element is to be created in the current model.</summary>
            CreateAssemblyElement,
        }

        private ListView _models;
        private RadioButton _selectModel;
        private RadioButton _newComponent;
        private RadioButton _newAssembly;
        private TextBox _componentName;
        private TextBox _componentVersion;

        /// <summary>
        /// Initializes the dialog for the assembly <paramref name="assemblyName"/> referenced by <paramref name="sourceName"/>.
        /// </summary>
        public ComponentSelectorDialog(DependencyModel model, string sourceName, AssemblyName assemblyName)
        {
            this.Result = ComponentSelectorDialogResult.None;
            this.ExternalComponentID = Guid.NewGuid();
            this.SetDescription(string.Format("{0} references {1} {2}, which is not in the model. Select the model that publishes it, or create it.", sourceName, assemblyName.Name, assemblyName.Version));
            _componentName.Text = assemblyName.Name;
            _componentVersion.Text = assemblyName.Version != null ? assemblyName.Version.ToString() : "1.0.0.0";

            IRepositoryService repository = model != null ? model.Store.GetService<IRepositoryService>() : null;
            if (repository != null)
            {
                foreach (ModelInfo info in repository.ListAllMetadata(false))
                {
                    var item = new ListViewItem(info.Name) { Tag = info };
                    item.SubItems.Add(info.Version);
                    item.SubItems.Add(info.Description);
                    _models.Items.Add(item);
                }
            }
            this.FormClosing += OnFormClosing;
        }

        /// <summary>Gets the choice made in the dialog.</summary>
        public ComponentSelectorDialogResult Result { get; private set; }

        /// <summary>Gets the selected model of the repository.</summary>
        public ModelInfo SelectedModel { get; private set; }

        /// <summary>Gets the name of the external component to create.</summary>
        public string ExternalComponentName { get { return _componentName.Text; } }

        /// <summary>Gets the version of the external component to create.</summary>
        public string ExternalComponentVersion { get { return _componentVersion.Text; } }

        /// <summary>Gets the id of the external component to create.</summary>
        public Guid ExternalComponentID { get; private set; }

        /// <summary>
        /// The three choices, the list of models and the name and version of a new component.
        /// </summary>
        protected override void InitializeBodyPanel(Panel bodyPanel)
        {
            this.SetTitle("Missing referenced assembly");
            _models = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            _models.Columns.Add("Model", 200);
            _models.Columns.Add("Version", 80);
            _models.Columns.Add("Description", 300);
            _selectModel = new RadioButton { Dock = DockStyle.Top, Text = "Take it from this model of the repository:", Checked = true };
            var newComponentPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30 };
            _componentName = new TextBox { Width = 200 };
            _componentVersion = new TextBox { Width = 80 };
            newComponentPanel.Controls.Add(new Label { Text = "Name", AutoSize = true });
            newComponentPanel.Controls.Add(_componentName);
            newComponentPanel.Controls.Add(new Label { Text = "Version", AutoSize = true });
            newComponentPanel.Controls.Add(_componentVersion);
            _newComponent = new RadioButton { Dock = DockStyle.Bottom, Text = "Create a new external component:" };
            _newAssembly = new RadioButton { Dock = DockStyle.Bottom, Text = "Create an assembly in the current model" };
            bodyPanel.Controls.Add(_models);
            bodyPanel.Controls.Add(_selectModel);
            bodyPanel.Controls.Add(_newComponent);
            bodyPanel.Controls.Add(newComponentPanel);
            bodyPanel.Controls.Add(_newAssembly);
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                this.Result = ComponentSelectorDialogResult.None;
                return;
            }
            if (_selectModel.Checked)
            {
                if (_models.SelectedItems.Count == 0)
                {
                    // A model must be chosen before the dialog can close with OK.
                    e.Cancel = true;
                    return;
                }
                this.SelectedModel = (ModelInfo)_models.SelectedItems[0].Tag;
                this.Result = ComponentSelectorDialogResult.ModelSelected;
            }
            else if (_newComponent.Checked)
            {
                this.Result = ComponentSelectorDialogResult.CreateAsNewExternalComponent;
            }
            else
            {
                this.Result = ComponentSelectorDialogResult.CreateAssemblyElement;
            }
        }
    }
}
