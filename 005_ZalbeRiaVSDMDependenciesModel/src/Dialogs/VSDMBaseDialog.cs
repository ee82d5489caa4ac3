namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the VSDM dialogs: a title and a description on top, a body panel filled by the
    /// derived dialog (<see cref="InitializeBodyPanel"/>), and OK / Cancel buttons at the bottom.
    /// </summary>
    internal class VSDMBaseDialog : Form
    {
        private Label _title;
        private Label _description;

        /// <summary>
        /// Builds the dialog; the body panel is handed to <see cref="InitializeBodyPanel"/> before the
        /// derived constructor runs.
        /// </summary>
        public VSDMBaseDialog()
        {
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(640, 420);

            var header = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = SystemColors.Window };
            _title = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(this.Font, FontStyle.Bold) };
            _description = new Label { Dock = DockStyle.Fill };
            header.Controls.Add(_description);
            header.Controls.Add(_title);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.AcceptButton = ok;
            this.CancelButton = cancel;

            var body = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            this.Controls.Add(body);
            this.Controls.Add(buttons);
            this.Controls.Add(header);
            InitializeBodyPanel(body);
        }

        /// <summary>
        /// Fills the body of the dialog.
        /// </summary>
        protected virtual void InitializeBodyPanel(Panel bodyPanel)
        {
        }

        /// <summary>
        /// Sets the title shown on top of the dialog (and in its caption).
        /// </summary>
        protected void SetTitle(string title)
        {
            _title.Text = title;
            this.Text = title;
        }

        /// <summary>
        /// Sets the description shown under the title.
        /// </summary>
        protected void SetDescription(string description)
        {
            _description.Text = description;
        }
    }
}
