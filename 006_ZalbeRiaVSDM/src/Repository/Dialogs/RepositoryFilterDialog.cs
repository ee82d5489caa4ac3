namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Asks for the beginning of the model names to show in the repository tree.
    /// </summary>
    public class RepositoryFilterDialog : PromptDialog
    {
        public RepositoryFilterDialog()
            : base("Filter", "Show the models whose name starts with")
        {
        }

        public string StartsWith
        {
            get { return Value; }
        }
    }
}
