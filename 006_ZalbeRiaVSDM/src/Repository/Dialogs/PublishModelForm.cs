using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Confirms the publication of a model (its name, next version and description) and asks whether
    /// it goes to the remote repository too, which is offered only when one is set.
    /// </summary>
    public class PublishModelForm : Form
    {
        private readonly CheckBox _onServer = new CheckBox { Text = "Publish on the remote repository too", AutoSize = true, Location = new Point(12, 64) };

        public PublishModelForm(IVSDMModel model, IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(model, "model");
            Text = "Publish model";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(380, 124);
            var settings = serviceProvider.GetService<IVSDMRepositorySettings>();
            _onServer.Enabled = _onServer.Checked = settings != null && settings.RemoteRepositoryUrl != null;
            var text = string.Format("Model {0}, version {1}{2}{3}", model.Metadata.Name, model.Version, Environment.NewLine, model.Description);
            var ok = new Button { Text = "Publish", DialogResult = DialogResult.OK, Location = new Point(212, 92) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(296, 92) };
            Controls.AddRange(new Control[] { new Label { Text = text, Location = new Point(12, 9), Size = new Size(356, 48) }, _onServer, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Gets a value indicating whether the model goes to the remote repository too.
        /// </summary>
        public bool PublishOnServer
        {
            get { return _onServer.Checked; }
        }
    }
}
