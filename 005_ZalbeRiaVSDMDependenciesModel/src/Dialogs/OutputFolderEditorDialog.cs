namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Edits the output folder of a project element: a path relative to the solution, or a path
    /// made of the macros that the dependency service expands when it copies runtime binaries.
    /// </summary>
    internal class OutputFolderEditorDialog : VSDMBaseDialog
    {
        private static readonly string[] Macros = { "$(SolutionDir)", "$(ProjectDir)", "$(ConfigurationName)", "$(TargetDir)", "$(TargetFileName)", "$(TargetName)", "$(TargetExt)" };
        private TextBox _folder;
        private ComboBox _macros;

        /// <summary>
        /// Initializes the dialog for a project.
        /// </summary>
        public OutputFolderEditorDialog(IServiceProvider serviceProvider, VSProjectElement project)
        {
            if (project != null)
            {
                this.SetTitle("Output folder of " + project.Name);
            }
        }

        /// <summary>
        /// Gets or sets the edited output folder.
        /// </summary>
        public string OutputFolder
        {
            get { return _folder.Text; }
            set { _folder.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// A text box for the folder and a list of macros to insert.
        /// </summary>
        protected override void InitializeBodyPanel(Panel bodyPanel)
        {
            this.SetTitle("Output folder");
            this.SetDescription("Folder where the runtime binaries of the references are copied. Empty: the folder of the project's output.");
            _folder = new TextBox { Dock = DockStyle.Top };
            _macros = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            _macros.Items.AddRange(Macros);
            _macros.SelectedIndexChanged += (s, e) =>
            {
                if (_macros.SelectedItem != null)
                {
                    _folder.SelectedText = (string)_macros.SelectedItem;
                }
            };
            bodyPanel.Controls.Add(_macros);
            bodyPanel.Controls.Add(_folder);
        }
    }
}
