namespace ZalbeRia.VSDM.VisualStudio
{
    using EnvDTE;

    /// <summary>
    /// Settings of Visual Studio read through its automation model.
    /// </summary>
    internal static class DteHelper
    {
        /// <summary>
        /// Gets the folder of the user's project templates (Tools / Options / Projects and Solutions).
        /// </summary>
        public static string GetProjectTemplatesLocation(DTE dte)
        {
            Properties properties = dte.get_Properties("Environment", "ProjectsAndSolution");
            return (string)properties.Item("UserProjectTemplatesLocation").Value;
        }
    }
}
