namespace ZalbeRia.VSDM.VisualStudio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using ZalbeRia.VSDM.DependenciesModel;
    using ZalbeRia.VSDM.Utilities.Reflection;

    /// <summary>
    /// Selects assembly files and reads their references, for an import into a model.
    /// </summary>
    internal class AssemblySelectorDialog : VSDMBaseDialog
    {
        private ListBox _files;
        private int _maxCount;

        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        public AssemblySelectorDialog(IServiceProvider serviceProvider)
        {
            this.SelectedAssemblies = new List<CLRAssemblyDependencies>();
        }

        /// <summary>
        /// Gets the selected assemblies with the assemblies they reference.
        /// </summary>
        public IList<CLRAssemblyDependencies> SelectedAssemblies { get; private set; }

        /// <summary>
        /// Shows the dialog; true when assemblies were selected and read.
        /// </summary>
        /// <param name="maxCount">Number of assemblies the user may select, 0 for any.</param>
        public bool ShowDialog(int maxCount)
        {
            _maxCount = maxCount;
            this.SetDescription(maxCount == 1 ? "Select the assembly to add to the model." : "Select the assemblies to import into the model.");
            if (this.ShowDialog() != DialogResult.OK || _files.Items.Count == 0)
            {
                return false;
            }
            this.SelectedAssemblies.Clear();
            foreach (string file in _files.Items)
            {
                this.SelectedAssemblies.Add(AssemblyReflectionHelper.GetDependentAssemblies(file, false));
            }
            return true;
        }

        /// <summary>
        /// The list of files, with a button to add files and one to remove the selected one.
        /// </summary>
        protected override void InitializeBodyPanel(Panel bodyPanel)
        {
            this.SetTitle("Select assemblies");
            _files = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            var add = new Button { Text = "Browse...", AutoSize = true };
            var remove = new Button { Text = "Remove", AutoSize = true };
            add.Click += (s, e) => this.Browse();
            remove.Click += (s, e) =>
            {
                if (_files.SelectedIndex >= 0)
                {
                    _files.Items.RemoveAt(_files.SelectedIndex);
                }
            };
            buttons.Controls.Add(add);
            buttons.Controls.Add(remove);
            bodyPanel.Controls.Add(_files);
            bodyPanel.Controls.Add(buttons);
        }

        private void Browse()
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.CheckFileExists = true;
                dlg.Multiselect = _maxCount != 1;
                dlg.Filter = "Assemblies (*.dll;*.exe)|*.dll;*.exe|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (string file in dlg.FileNames)
                {
                    if (_maxCount == 1)
                    {
                        _files.Items.Clear();
                    }
                    if (!_files.Items.Contains(file) && (_maxCount == 0 || _files.Items.Count < _maxCount))
                    {
                        _files.Items.Add(Path.GetFullPath(file));
                    }
                }
            }
        }
    }
}
