namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Service for Visual Studio specific operation
    /// </summary>
    public interface IVSShelUtilities
    {
        /// <summary>
        /// Clear content of VSDM output window
        /// </summary>
        void ClearOutputWindow();
        /// <summary>
        /// Display a "quick info" dialog in the visual studio environment status bar
        /// </summary>
        /// <param name="message"></param>
        void DisplayStatusBarMessage(string message);
        /// <summary>
        /// Executes a custom tool within VisualStudio environment (mage.exe, Msbuild.exe etc)
        /// </summary>
        /// <param name="workingDir">Working directory for process to be executed</param>
        /// <param name="cmdLine">Command line to execute</param>
        /// <returns></returns>
        bool ExecProcess(string workingDir, string cmdLine);
        /// <summary>
        /// Opens a default browser window on the specific url
        /// </summary>
        /// <param name="url"></param>
        void NavigateToUrl(string url);
        /// <summary>
        /// Writes a message on the VSDM Output window
        /// </summary>
        /// <param name="message"></param>
        void WriteOutputWindow(string message);
    }
}
