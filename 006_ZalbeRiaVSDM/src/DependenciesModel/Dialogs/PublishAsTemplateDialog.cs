namespace ZalbeRia.VSDM.DependenciesModel
{
    using System.Windows.Forms;

    /// <summary>
    /// Asks the name and the language of the project template a model is published as.
    /// </summary>
    internal class PublishAsTemplateDialog : VSDMBaseDialog
    {
        private TextBox _name;
        private ComboBox _language;
        private CheckBox _publishOnRepository;

        /// <summary>
        /// Initializes the dialog for a model; the template is named after it.
        /// </summary>
        public PublishAsTemplateDialog(DependencyModel model)
        {
            if (model != null)
            {
                _name.Text = model.Name;
            }
            this.FormClosing += (s, e) =>
            {
                if (this.DialogResult == DialogResult.OK && string.IsNullOrEmpty(_name.Text.Trim()))
                {
                    MessageBox.Show(this, "The template name is mandatory", this.Text);
                    e.Cancel = true;
                }
            };
        }

        /// <summary>Gets the name of the template.</summary>
        public string TemplateName { get { return _name.Text.Trim(); } }

        /// <summary>Gets the language (project type) of the template.</summary>
        public string Language { get { return (string)_language.SelectedItem; } }

        /// <summary>Gets whether the template is also published on the repository.</summary>
        public bool PublishOnRepository { get { return _publishOnRepository.Checked; } }

        /// <summary>
        /// Name, language and the repository choice.
        /// </summary>
        protected override void InitializeBodyPanel(Panel bodyPanel)
        {
            this.SetTitle("Publish as template");
            this.SetDescription("The model is published as a Visual Studio project template; a solution created from it gets the model's projects.");
            this.ClientSize = new System.Drawing.Size(420, 220);
            _name = new TextBox { Dock = DockStyle.Top };
            _language = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            _language.Items.AddRange(new object[] { "CSharp", "VisualBasic" });
            _language.SelectedIndex = 0;
            _publishOnRepository = new CheckBox { Dock = DockStyle.Top, Text = "Publish on the repository" };
            bodyPanel.Controls.Add(_publishOnRepository);
            bodyPanel.Controls.Add(_language);
            bodyPanel.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Language :" });
            bodyPanel.Controls.Add(_name);
            bodyPanel.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Template name :" });
        }
    }
}
