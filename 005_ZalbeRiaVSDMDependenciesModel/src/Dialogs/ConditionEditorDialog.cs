namespace ZalbeRia.VSDM.DependenciesModel
{
    using System.Windows.Forms;

    /// <summary>
    /// Edits the install condition of an installer (see <see cref="ZalbeRia.VSDM.Utilities.ConditionExecutor"/>
    /// for its syntax).
    /// </summary>
    internal class ConditionEditorDialog : VSDMBaseDialog
    {
        private TextBox _condition;

        /// <summary>
        /// Gets or sets the edited condition.
        /// </summary>
        public string Condition
        {
            get { return _condition.Text; }
            set { _condition.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// A multi-line text box for the condition.
        /// </summary>
        protected override void InitializeBodyPanel(Panel bodyPanel)
        {
            this.SetTitle("Install condition");
            this.SetDescription(@"The prerequisite is installed when the condition holds: a file path, 'file:<path>', 'dir:<path>', 'reg:<key>[@<value>]', 'env:<name>[=<value>]'; ! negates, && and || combine.");
            _condition = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
            bodyPanel.Controls.Add(_condition);
        }
    }
}
