using System;
using System.Diagnostics;

namespace ZalbeRia.VSDM
{
    /// <summary>
    /// Defines the log interface to use in order to trace actions within VSDM
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs the events in the error list and the output windows if needed (for warnings & errors only)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="level"></param>
        void LogEvent(string message, EventLogEntryType level);

        /// <summary>
        /// Logs an Exception in the ErrorList and show an informative message to the user
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        void LogEventException(string message, Exception ex);

        /// <summary>
        /// Displays a message on the user environment
        /// </summary>
        /// <param name="message"></param>
        void ShowMessage(string message);

        /// <summary>
        /// Clear All errors present in the application ErrorList
        /// </summary>
        void ClearErrorList();

        /// <summary>
        /// Show the errorlist (in IDE)
        /// </summary>
        void ShowErrorList();
    }
}
