/*
 * A command that opens a component's documentation address through the shell helper from the
 * service locator. It takes the metadata directly, or reads it from a diagram node shape that
 * holds an ExternalComponent. Visible and Enabled report whether the command can be shown and
 * used.
 */
using ZalbeRia.Candle.SystemModel.Repository;

namespace ZalbeRia.Candle.SystemModel.Commands
{
    public class ShowDocumentationCommand : ICommand
    {
        // -----------------
        //   Fields
        // -----------------
        private readonly ComponentModelMetadata _metadata;

        // -----------------
        //   Constructors
        // -----------------        
        public ShowDocumentationCommand(ComponentModelMetadata metadata)
        {
            _metadata = metadata;
        }

        /// <summary>
        /// Any object that is not a node shape with an ExternalComponent leaves _metadata null, so
        /// Visible returns false.
        /// </summary>
        public ShowDocumentationCommand(object obj)
        {
            if (obj is Microsoft.VisualStudio.Modeling.Diagrams.NodeShape)
            {
                Microsoft.VisualStudio.Modeling.Diagrams.NodeShape shape = obj as Microsoft.VisualStudio.Modeling.Diagrams.NodeShape;

                if (shape.ModelElement is ExternalComponent)
                {
                    _metadata = ((ExternalComponent)shape.ModelElement).MetaData;
                }
            }
        }

        // -----------------
        //   Properties
        // -----------------
        public bool Enabled { get { return Visible() && !string.IsNullOrEmpty(_metadata.DocUrl); } }

        // -----------------
        //   Methods
        // -----------------
        public void Exec()
        {
            var shellHelper = ServiceLocator.Instance.ShellHelper;

            // With no shell helper registered, Exec does nothing.
            if (shellHelper != null)
                shellHelper.Navigate(_metadata.DocUrl);
        }

        /// <summary>
        /// Enabled calls this first, so a null _metadata stops the check before DocUrl is read.
        /// </summary>
        public bool Visible()
        {
            return _metadata != null;
        }
    }
}
