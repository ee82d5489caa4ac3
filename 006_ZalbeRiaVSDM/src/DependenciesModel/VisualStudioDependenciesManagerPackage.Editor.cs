using Microsoft.VisualStudio.Modeling.Shell;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// The designer part of the package.
    /// </summary>
    public sealed partial class VisualStudioDependenciesManagerPackage
    {
        /// <summary>
        /// Creates the designer's command set, which adds its commands (and the package's menu commands,
        /// with the designer's selection) to the menu command service. The .cdm documents
        /// (VisualStudioDependenciesManagerDocData) are created by the designer's editor factory, registered here too.
        /// </summary>
        partial void InitializeEditor()
        {
            RegisterEditorFactory(new VisualStudioDependenciesManagerEditorFactory(this));
            var commandSet = new VisualStudioDependenciesManagerCommandSet(this);
            commandSet.Initialize();
            _commandSet = commandSet;
        }
    }
}
