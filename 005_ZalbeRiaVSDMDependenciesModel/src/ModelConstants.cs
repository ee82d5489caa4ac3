/*
 * Holds fixed strings shared by the model: the product name, two forms of the Visual Studio
 * version, the version of the model, and the extension that marks a model file.
 * DependencyService.IsModel uses that extension to find model files.
 */
namespace ZalbeRia.VSDM.DependenciesModel
{
    public static class ModelConstants
    {
        #region Constants (5) 

        public const string SoftwareName = "Visual Studio Dependencies Manager";

        public const string VisualStudioVersion = "9.0.0.0";

        public const string VisualStudioRegKey = "9.0";

        /// <summary>
        /// Model extension
        /// </summary>
        public const string ModelExtension = ".cdm";

        /// <summary>
        /// Model version
        /// </summary>
        public const string ModelVersion = "0.9.1.0";

        #endregion Constants 
    }
}
