namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Representation of a publish location.
    /// </summary>
    public enum RepositoryLocation
    {
        /// <summary>
        /// On the local machine (file on disk)
        /// </summary>
        Local = 0,
        /// <summary>
        /// On the internal/private server
        /// </summary>
        Server = 1,
        /// <summary>
        /// Nowhere (the model does not exist)
        /// </summary>
        None = 2,
        /// <summary>
        /// Same as <see cref="Server"/> (serialized as Server)
        /// </summary>
        Remote = Server,
        /// <summary>
        /// Same as <see cref="Local"/>: the local repository caches models (serialized as Local)
        /// </summary>
        Cache = Local,
        /// <summary>
        /// Same as <see cref="Local"/>: a model file on disk (serialized as Local)
        /// </summary>
        LocalFileSystem = Local
    }

    /// <summary>
    /// Result from repository "select model" dialog
    /// </summary>
    public enum RepositoryDialogResult
    {
        /// <summary>
        /// Cancel clicked in dialog
        /// </summary>
        Cancel = 0,
        /// <summary>
        /// OK clicked in dialog (selection exists)
        /// </summary>
        OK = 1,
        /// <summary>
        /// Create new clicked in dialog
        /// </summary>
        CreateNew = 2
    }
}
