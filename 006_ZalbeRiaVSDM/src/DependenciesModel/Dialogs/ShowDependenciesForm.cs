/*
 * Lists the references that a reference walker collects from one model element or from a whole
 * model, for a scope chosen in a combo box. Both public constructors pass their root to the
 * private one, which builds the scope combo box and the details list. Choosing a scope runs the
 * walk again. Each walk clears the list and refills it from the visitor's references. An exception
 * becomes an error row instead of leaving the form.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
    using System;
    using System.Drawing;
    using Microsoft.VisualStudio.Modeling;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the references of a model or of one of its elements, for the reference scope chosen in the form,
    /// as the reference walker finds them.
    /// </summary>
    internal class ShowDependenciesForm : Form
    {
        /// <summary>
        /// The combo box lists the scopes in this order, so index 0, Compilation, is the scope
        /// shown first.
        /// </summary>
        private static readonly ReferenceScope[] Scopes = { ReferenceScope.Compilation, ReferenceScope.Runtime, ReferenceScope.Publish, ReferenceScope.Topological };
        private readonly InternalElement _element;
        private readonly DependencyModel _model;
        private ComboBox _scope;
        private ListView _references;

        /// <summary>
        /// Shows the references of an element.
        /// </summary>
        public ShowDependenciesForm(InternalElement element)
            : this(element, null, element.Name)
        {
        }

        /// <summary>
        /// Shows the references of a whole model.
        /// </summary>
        public ShowDependenciesForm(DependencyModel model)
            : this(null, model, model.Name)
        {
        }

        /// <summary>
        /// Exactly one of element and model is non-null, and name is used only for the window
        /// title.
        /// </summary>
        private ShowDependenciesForm(InternalElement element, DependencyModel model, string name)
        {
            _element = element;
            _model = model;
            this.Text = "Dependencies of " + name;
            this.ClientSize = new Size(640, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            _scope = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (ReferenceScope scope in Scopes)
            {
                _scope.Items.Add(scope);
            }
            _references = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            _references.Columns.Add("Type", 80);
            _references.Columns.Add("Reference", 420);
            _references.Columns.Add("Version", 100);
            this.Controls.Add(_references);
            // WinForms docks the last added control first, so the combo box takes the top strip
            // and the list fills the rest.
            this.Controls.Add(_scope);
            _scope.SelectedIndexChanged += (s, e) => this.ShowReferences((ReferenceScope)_scope.SelectedItem);
            // Moving from -1 to 0 raises SelectedIndexChanged, and the handler is already
            // attached, so this line produces the first listing.
            _scope.SelectedIndex = 0;
        }

        /// <summary>
        /// Walks the references for a scope and lists them.
        /// </summary>
        private void ShowReferences(ReferenceScope scope)
        {
            _references.Items.Clear();
            try
            {
                // The element wins when set, and the visitor works on that root's store.
                ModelElement root = (ModelElement)_element ?? _model;
                var visitor = new ReferenceVisitor(root.Store);
                var walker = new ReferenceWalker(visitor, scope, "*");
                if (_element != null)
                {
                    walker.Traverse(_element);
                }
                else
                {
                    walker.Traverse(_model);
                }
                foreach (IProjectReference reference in visitor.References)
                {
                    var item = new ListViewItem(reference.Type.ToString());
                    // Project references show the referenced project's unique name, and the others
                    // show their file path.
                    item.SubItems.Add(reference.Type == ReferenceType.Project ? reference.ReferencedProjectUniqueName : reference.FullPath);
                    item.SubItems.Add(reference.Version);
                    _references.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in the list, and the error message follows
                // them as one more row.
                _references.Items.Add(new ListViewItem(new[] { "Error", ex.Message, string.Empty }));
            }
        }
    }
}
