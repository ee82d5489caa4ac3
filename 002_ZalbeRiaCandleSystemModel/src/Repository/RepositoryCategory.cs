namespace ZalbeRia.Candle.SystemModel.Repository
{
    /// <summary>
    /// Folders of the repository; each category is a folder under the repository root.
    /// </summary>
    public enum RepositoryCategory
    {
        Models,
        Strategies
    }
}
