using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Asks for one line of text: a label, a text box, OK and Cancel. Base of the repository's small dialogs.
    /// </summary>
    public class PromptDialog : Form
    {
        private readonly TextBox _value = new TextBox();

        public PromptDialog(string title, string label)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 90);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 58) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(276, 58) };
            _value.SetBounds(12, 28, 336, 20);
            Controls.AddRange(new Control[] { new Label { Text = label, AutoSize = true, Location = new Point(12, 9) }, _value, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Gets or sets the text entered.
        /// </summary>
        public string Value
        {
            get { return _value.Text.Trim(); }
            set { _value.Text = value; }
        }
    }
}
