namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Interface for custom actions handling during solution installation process
    /// </summary>
    public interface IInstaller
    {
        /// <summary>
        /// Installer Description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Determines if the install is already done or not
        /// </summary>
        bool IsInstalled { get; }

        /// <summary>
        /// Run code to install the solution
        /// </summary>
        /// <returns></returns>
        bool Install();
    }
}
