/*
 * Shows a dialog that lists the assemblies of an inserted component that clash with existing ones,
 * and lets the user choose which ones to replace. The constructor fills a checked list from the
 * given port-to-element map. SelectedElements builds a new map from the rows still checked. The
 * constructor uses _assemblies, which is assigned only in InitializeBodyPanel, so the base dialog
 * must call that override before the constructor body runs.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using ZalbeRia.VSDM.VisualStudio;
    using Microsoft.VisualStudio.Modeling;

    internal class ValidateReverseAssemblies : VSDMBaseDialog
    {
        /// <summary>
        /// A list with checkboxes; the Tag of each row holds a Pair of port and assembly.
        /// </summary>
        private ListView _assemblies;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateReverseAssemblies"/> class.
        /// </summary>
        /// <param name="elementsToReplace">The elements to replace.</param>
        public ValidateReverseAssemblies(Dictionary<ExternalComponentPort, Element> elementsToReplace)
        {
            // Entries whose value is not an AssemblyElement get no row, so they never appear in
            // SelectedElements.
            foreach (var port in elementsToReplace.Keys)
            {
                var elem = elementsToReplace[port] as AssemblyElement;
                if (elem != null)
                {
                    var item = new ListViewItem();
                    // The Pair keeps the original port and element, so the result can be rebuilt
                    // without matching rows by their text.
                    item.Tag = new Pair() { Port = port, Element = elem };
                    item.Text = elem.Name;
                    // The sub-items follow the column order: assembly version, then component
                    // name, then component version.
                    item.SubItems.Add(elem.Version);
                    item.SubItems.Add(port.ExternalComponent.Name);
                    item.SubItems.Add(port.ExternalComponent.Version);
                    // Every row starts checked, which matches the starting state of the select-all
                    // box.
                    item.Checked = true;
                    this._assemblies.Items.Add(item);
                }
            }

            // Resizing is done after the rows are added, so the columns fit their content.
            this._assemblies.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Gets the selected elements.
        /// </summary>
        /// <value>The selected elements.</value>
        public Dictionary<ExternalComponentPort, Element> SelectedElements
        {
            get
            {
                // A new map is built on each read. Keys cannot repeat, because each row came from
                // one key of the original dictionary.
                var result = new Dictionary<ExternalComponentPort, Element>();

                foreach (ListViewItem item in this._assemblies.CheckedItems)
                {
                    var pair = (Pair)item.Tag;
                    result.Add(pair.Port, pair.Element);
                }

                return result;
            }
        }

        /// <summary>
        /// Initializes the body panel.
        /// </summary>
        /// <param name="bodyPanel">The body panel.</param>
        protected override void InitializeBodyPanel(Panel bodyPanel)
        {
            this.SetDescription("There is conflicts between existing assemblies and some assemblies includes in the inserted component. Select the assemblies to replace with the assemblies from the component");
            this.SetTitle("Assemblies conflicts detection");

            var mainPanel = new Panel();
            mainPanel.Dock = DockStyle.Fill;
            bodyPanel.Controls.Add(mainPanel);

            var chkbox = new CheckBox();
            chkbox.Dock = DockStyle.Bottom;
            // Checked is set before the handler is attached, so no event fires here, while
            // _assemblies is still unassigned.
            chkbox.Checked = true;
            chkbox.Text = "Select/Unselect All";
            chkbox.CheckedChanged += chkbox_CheckedChanged;
            mainPanel.Controls.Add(chkbox);

            // This is the only place the list is created, and the constructor and the handler both
            // depend on it.
            this._assemblies = new ListView();
            this._assemblies.CheckBoxes = true;
            this._assemblies.View = System.Windows.Forms.View.Details;
            this._assemblies.GridLines = true;
            this._assemblies.Columns.Add("Assembly", 200, HorizontalAlignment.Left);
            this._assemblies.Columns.Add("Version", 80, HorizontalAlignment.Center);
            this._assemblies.Columns.Add("External Component", 200, HorizontalAlignment.Left);
            this._assemblies.Columns.Add("Version", 80, HorizontalAlignment.Center);
            this._assemblies.Dock = DockStyle.Fill;
            mainPanel.Controls.Add(this._assemblies);
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkbox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void chkbox_CheckedChanged(object sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to the select-all checkbox.
            var chkBox = (CheckBox)sender;

            foreach (ListViewItem item in this._assemblies.Items)
            {
                // All rows follow the box. Checking rows one by one does not update the box, so it
                // can disagree with the list.
                item.Checked = chkBox.Checked;
            }
        }

        /// <summary>
        /// Holds the port and element that one row stands for.
        /// </summary>
        private class Pair
        {
            /// <summary>
            /// Gets or sets the port.
            /// </summary>
            /// <value>The port.</value>
            public ExternalComponentPort Port { get; set; }

            /// <summary>
            /// Gets or sets the element.
            /// </summary>
            /// <value>The element.</value>
            public Element Element { get; set; }
        }
    }
}
