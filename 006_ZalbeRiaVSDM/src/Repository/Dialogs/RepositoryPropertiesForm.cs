/*
 * Shows every public, non-indexed property of a ModelInfo as one "Name: value" line in a
 * read-only, scrollable text box, under the model's name and version as the title.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Shows the metadata of a repository model, read only.
    /// </summary>
    public class RepositoryPropertiesForm : Form
    {
        public RepositoryPropertiesForm(ModelInfo metadata)
        {
            Text = string.Format("{0} {1}", metadata.Name, metadata.Version);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 300);
            // Reflection lists the properties, so ones added to ModelInfo appear without changes
            // here; properties that need index parameters are left out because GetValue with no
            // index would throw for them.
            var lines = typeof(ModelInfo).GetProperties().Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => string.Format("{0}: {1}", p.Name, p.GetValue(metadata, null)));
            var text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill,
                Text = string.Join(Environment.NewLine, lines.ToArray()) };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docking runs in reverse z-order, so the button (added last) takes the bottom strip
            // first and the text box fills the rest.
            Controls.AddRange(new Control[] { text, ok });
            // One button is both accept and cancel, so Enter and Esc both close the form with OK.
            AcceptButton = CancelButton = ok;
        }
    }
}
