/*
 * Lists the models to update, each ticked at first and labelled with its name, version and
 * installer descriptions. The user's ticks are read back through SelectedModels, which looks each
 * ticked model up again in the dictionary given to the constructor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Lists the models to update (all ticked) with their installers; the ticked ones are <see cref="SelectedModels"/>.
    /// </summary>
    public class SelectModelForm : Form
    {
        /// <summary>
        /// The dictionary passed in, kept so SelectedModels can return each ticked model's
        /// installer list unchanged.
        /// </summary>
        private readonly Dictionary<ModelInfo, IList<IInstaller>> _models;
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public SelectModelForm(Dictionary<ModelInfo, IList<IInstaller>> models)
        {
            _models = models;
            Text = "Get last version";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 240);
            foreach (var model in models)
            {
                // A null list gives no suffix and null installers are skipped: installers
                // described as "MSI" and "Copy" give " (MSI, Copy)", while an empty list gives "
                // ()".
                var installers = model.Value == null ? string.Empty
                    : " (" + string.Join(", ", model.Value.Where(i => i != null).Select(i => i.Description).ToArray()) + ")";
                // The second argument ticks the entry as it is added, so by default every model is
                // updated.
                _list.Items.Add(new Item { Metadata = model.Key, Text = string.Format("{0} {1}{2}", model.Key.Name, model.Key.Version, installers) }, true);
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "Update", DialogResult = DialogResult.OK };
            // RightToLeft puts Cancel at the right edge and Update to its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // The list is added first, so it is docked last and fills what the top label and the
            // bottom button row leave.
            Controls.AddRange(new Control[] { _list, new Label { Text = "Models to update:", Dock = DockStyle.Top }, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Gets the ticked models with their installers.
        /// </summary>
        public Dictionary<ModelInfo, IList<IInstaller>> SelectedModels
        {
            // Rebuilt on each read from the current ticks; the keys must be ones found in the
            // constructor's dictionary.
            get { return _list.CheckedItems.Cast<Item>().ToDictionary(i => i.Metadata, i => _models[i.Metadata]); }
        }

        /// <summary>
        /// The checked list shows an item through ToString, so Text is the label and Metadata the
        /// key back into the dictionary.
        /// </summary>
        private class Item
        {
            public ModelInfo Metadata;
            public string Text;

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
