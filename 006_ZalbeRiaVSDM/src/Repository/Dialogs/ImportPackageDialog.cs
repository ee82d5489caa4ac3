namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Asks for the URL of a model package to import into the local repository.
    /// </summary>
    public class ImportPackageDialog : PromptDialog
    {
        public ImportPackageDialog()
            : base("Import a model", "URL of the model package")
        {
        }

        public string PackageUrl
        {
            get { return Value; }
        }
    }
}
