namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Repository data holding the metadata of a model
    /// </summary>
    public class DDXRepositoryData
    {
        /// <summary>
        /// Constructor for DDXRepositoryData
        /// </summary>
        /// <param name="metaData">Model metadata</param>
        public DDXRepositoryData(ModelInfo metaData)
        {
            // Holds the reference as given. Null is not rejected.
            MetaData = metaData;
        }

        /// <summary>
        /// Gets the model metadata.
        /// </summary>
        public ModelInfo MetaData { get; private set; }
    }
}
