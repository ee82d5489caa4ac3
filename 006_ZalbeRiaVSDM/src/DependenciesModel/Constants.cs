using System;
using System.ComponentModel.Design;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Identifiers of the designer package: editor factory, command set and the menus of the .vsct file.
    /// </summary>
    internal static partial class Constants
    {
        /// <summary>
        /// Editor factory Id.
        /// </summary>
        public const string VisualStudioDependenciesManagerEditorFactoryId = "e3b7a2c4-5d1f-4f6a-9b8e-0c2d4a6f8e13";

        /// <summary>
        /// Command set Id, the command group of every VSDM command (see the .vsct file).
        /// </summary>
        public const string VisualStudioDependenciesManagerCommandSetId = "7c6acd9a-326f-4f26-8df9-10e06832e499";

        /// <summary>
        /// Extension of the model files.
        /// </summary>
        public const string DesignerFileExtension = ".cdm";

        /// <summary>
        /// Extension added to the model file name for its diagram file.
        /// </summary>
        public const string DefaultDiagramExtension = ".diagram";

        public static readonly Guid VisualStudioDependenciesManagerCommandSetGuid = new Guid(VisualStudioDependenciesManagerCommandSetId);

        /// <summary>
        /// Context menu of the model explorer.
        /// </summary>
        public static readonly CommandID VisualStudioDependenciesManagerExplorerMenu = new CommandID(VisualStudioDependenciesManagerCommandSetGuid, 0x10001);

        /// <summary>
        /// View / Other windows / explorer command.
        /// </summary>
        public static readonly CommandID ViewVisualStudioDependenciesManagerExplorerCommand = new CommandID(VisualStudioDependenciesManagerCommandSetGuid, 0x0001);
    }
}
