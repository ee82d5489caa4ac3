using Microsoft.VisualStudio.Modeling;

namespace ZalbeRia.Candle.SystemModel.Commands
{
    /// <summary>
    /// Command to handle showing a form that informs the user about the dependencies
    /// </summary>
    public class ShowDependenciesCommand : ICommand
    {
        private readonly ModelElement _system;

        /// <summary>
        /// Command used to show the dependencies of certain elements in the DSL form a contect menu.
        /// </summary>
        /// <param name="obj">
        /// The object that the command targets during execution, or <b>null</b> to indicate that 
        /// no target object is available. For example, when an action object associated with a 
        /// sub menu item is created, it does not have an associated target object.
        /// </param>
        /// <param name="fileName">
        /// <seealso cref="ProjectSupport.RetrieveAbsoluteFileName"/>.
        /// </param>
        public ShowDependenciesCommand(object obj, string fileName)
        {
            // Only node shapes yield a target; any other object, including null, leaves _system
            // null and hides the command.
            var shape = obj as Microsoft.VisualStudio.Modeling.Diagrams.NodeShape;
            if (shape != null)
            {
                _system = shape.ModelElement;
            }
        }

        /// <summary>
        /// Determines if the command is enabled.
        /// </summary>
        /// <returns><b>true</b> if the command is enabled, <b>false</b> if otherwise.</returns>
        public bool Enabled
        {
            // Enabled and Visible share one test, so the command is never shown disabled: it is
            // either usable or hidden.
            get { return Visible(); }
        }

        /// <summary>
        /// Execs this command.
        /// </summary>
        public void Exec()
        {
            ShowDependenciesForm form = new ShowDependenciesForm(_system);
            // Modal: Exec returns only after the user closes the dependencies form.
            form.ShowDialog();
        }

        /// <summary>
        /// Returns the visibility state of this command. If the command is not to be shown, this 
        /// should return false.
        /// </summary>
        /// <returns><b>true</b> if the command is visible, <b>false</b> if otherwise.</returns>
        public bool Visible()
        {
            return _system != null;
        }
    }
}
