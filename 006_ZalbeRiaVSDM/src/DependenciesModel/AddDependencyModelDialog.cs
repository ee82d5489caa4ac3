/*
 * Collects either a name and kind for a new model or a model picked from a repository tree, and
 * the caller reads the choice through the public properties once the modal form closes. The
 * constructor builds the designer controls first, then adds the repository tree to the lower group
 * box and subscribes to its ModelSelected event, which keeps _selectedModel current. The OK
 * handler closes the dialog only when a name is typed or a repository model is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ZalbeRia.VSDM.DependenciesModel
{
    public class AddDependencyModelDialog : Form
    {
        private ZalbeRia.VSDM.Repository.ModelInfo _selectedModel;
        private ZalbeRia.VSDM.Repository.RepositoryTreeControl repositoryControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TextBox txtModelName;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.GroupBox mainGroupBox;
        private System.Windows.Forms.ComboBox lstKind;
        private System.Windows.Forms.GroupBox grpMain;

        public AddDependencyModelDialog(IServiceProvider serviceProvider, string modelName)
        {
            InitializeComponent();
            this.txtModelName.Text = modelName;
            // The tree is created here rather than in InitializeComponent. Because it is docked
            // with DockStyle.Fill, grpMain's client area decides its bounds, and the Location and
            // Size set next have no visible effect.
            this.repositoryControl = new ZalbeRia.VSDM.Repository.RepositoryTreeControl(true);
            this.repositoryControl.Location = new System.Drawing.Point(6, 118);
            this.repositoryControl.Name = "repositoryControl";
            this.repositoryControl.Size = new System.Drawing.Size(294, 166);
            this.repositoryControl.TabIndex = 2;
            this.repositoryControl.Dock = DockStyle.Fill;
            // Each selection in the tree overwrites _selectedModel, so SelectedModel reports the
            // last model picked. It stays null if nothing is picked.
            this.repositoryControl.ModelSelected += new EventHandler<ZalbeRia.VSDM.Repository.ModelSelectedEventArgs>(repositoryControl_ModelSelected);
            this.grpMain.Controls.Add(this.repositoryControl);
            // Index 0 is "Dynamic", so ModelKind returns ComponentKind.Dynamic until the user
            // changes the drop-down.
            this.lstKind.SelectedIndex = 0;
            this.repositoryControl.Initialize(serviceProvider, null);
        }

        public ComponentKind ModelKind
        {
            get
            {
                // The cases follow the item order added in InitializeComponent (Dynamic, Static,
                // Package). Index 2 and any other index, including -1, fall to Package.
                switch (this.lstKind.SelectedIndex)
                {
                    case 0:
                        return ComponentKind.Dynamic;
                    case 1:
                        return ComponentKind.Static;
                    default:
                        return ComponentKind.Package;
                }
            }
        }

        public ZalbeRia.VSDM.Repository.ModelInfo SelectedModel
        {
            get { return _selectedModel; }
        }

        public string ModelName
        {
            get { return this.txtModelName.Text; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Validation fails only when both inputs are empty. In that case the error icon
            // appears beside the name box and the dialog stays open.
            if (string.IsNullOrEmpty(this.txtModelName.Text) && _selectedModel == null)
            {
                this.errorProvider.SetError(this.txtModelName, "This field is mandatory");
                return;
            }
            // btnOK has no DialogResult of its own, so this assignment is what closes the modal
            // dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void repositoryControl_ModelSelected(object sender, ZalbeRia.VSDM.Repository.ModelSelectedEventArgs e)
        {
            _selectedModel = e.Item;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtModelName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.grpMain = new System.Windows.Forms.GroupBox();
            this.lstKind = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.mainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 25);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(71, 13);
            label1.TabIndex = 0;
            label1.Text = "Model name :";
            // 
            // txtModelName
            // 
            this.txtModelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtModelName.Location = new System.Drawing.Point(84, 22);
            this.txtModelName.Name = "txtModelName";
            this.txtModelName.Size = new System.Drawing.Size(236, 20);
            this.txtModelName.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(432, 339);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(351, 339);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainGroupBox.Controls.Add(label2);
            this.mainGroupBox.Controls.Add(this.lstKind);
            this.mainGroupBox.Controls.Add(this.grpMain);
            this.mainGroupBox.Controls.Add(this.txtModelName);
            this.mainGroupBox.Controls.Add(label1);
            this.mainGroupBox.Location = new System.Drawing.Point(12, 12);
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.Size = new System.Drawing.Size(495, 321);
            this.mainGroupBox.TabIndex = 0;
            this.mainGroupBox.TabStop = false;
            this.mainGroupBox.Text = "Create a new model";
            // 
            // grpMain
            // 
            this.grpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMain.Location = new System.Drawing.Point(12, 59);
            this.grpMain.Name = "grpMain";
            this.grpMain.Size = new System.Drawing.Size(476, 256);
            this.grpMain.TabIndex = 4;
            this.grpMain.TabStop = false;
            this.grpMain.Text = "Or select an existing one for update";
            // 
            // lstKind
            // 
            this.lstKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstKind.FormattingEnabled = true;
            this.lstKind.Items.AddRange(new object[] {
            "Dynamic",
            "Static",
            "Package"});
            this.lstKind.Location = new System.Drawing.Point(399, 21);
            this.lstKind.Name = "lstKind";
            this.lstKind.Size = new System.Drawing.Size(89, 21);
            this.lstKind.TabIndex = 5;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(328, 25);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(65, 13);
            label2.TabIndex = 6;
            label2.Text = "Model kind :";
            // 
            // AddDependencyModelDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(513, 374);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.mainGroupBox);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AddDependencyModelDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add dependency model";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.mainGroupBox.ResumeLayout(false);
            this.mainGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
