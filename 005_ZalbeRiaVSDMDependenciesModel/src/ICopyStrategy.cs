namespace ZalbeRia.VSDM.DependenciesModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Copies a list of artifacts to output folder
    /// <remarks>The algorithm of copying must store the
    /// date of the file at moment of copying
    /// </remarks>
    /// </summary>
    internal interface ICopyStrategy
    {
        /// <summary>
        /// Copies to output folder.
        /// </summary>
        /// <param name="outputFolder">The output folder.</param>
        /// <param name="references">The references.</param>
        void CopyToOutputFolder(ILogger logger, string outputFolder, IEnumerable<IProjectReference> references);
    }
}
