using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZalbeRia.VSDM.VisualStudio;

namespace ZalbeRia.VSDM.DependenciesModel
{
    /// <summary>
    /// Logger, specific to VisualStudio
    /// </summary>
    internal class VSLogger : ILogger
    {
        #region Private fields

        /// <summary>
        /// Stores the Error List window.
        /// </summary>
        private ErrorListWindow _errorList;

        /// <summary>
        /// Stores the Service provider.
        /// </summary>
        private IServiceProvider _serviceProvider;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VSLogger"/> class.
        /// </summary>
        /// <param name="serviceProvider">The Service provider.</param>
        public VSLogger(IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            this._serviceProvider = serviceProvider;
            // Error and failure-audit entries go to this Error List wrapper; the other levels go
            // to the output window.
            this._errorList = new ErrorListWindow(serviceProvider);
        }
        #endregion

        #region ILogger implementation

        /// <summary>
        /// Clears the error list content.
        /// </summary>
        public void ClearErrorList()
        {
            this._errorList.ClearErrors();
        }

        /// <summary>
        /// Shows the error list.
        /// </summary>
        public void ShowErrorList()
        {
            this._errorList.Show();
        }

        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="message">Event message.</param>
        /// <param name="level">Event type.</param>
        public void LogEvent(string message, EventLogEntryType level)
        {
            // Levels not listed in this switch are dropped without any output.
            switch (level)
            {
                case EventLogEntryType.Error:
                case EventLogEntryType.FailureAudit:
                    this._errorList.WriteError(message, level);
                    break;

                case EventLogEntryType.Information:
                case EventLogEntryType.Warning:
                case EventLogEntryType.SuccessAudit:
                    // The shell utilities are looked up on each call; without them, informational
                    // messages are silently lost.
                    var shellUtilities = this._serviceProvider.GetService<IVSShelUtilities>();
                    if (shellUtilities != null)
                    {
                        shellUtilities.WriteOutputWindow(message);
                    }

                    break;
            }
        }

        /// <summary>
        /// Logs an exception.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="ex">Exception catched.</param>
        public void LogEventException(string message, Exception ex)
        {
            // Only ex.Message is kept, so the stack trace and inner exceptions are lost, and a
            // null exception throws here.
            this._errorList.WriteError(string.Format("{0} - Error {1}", message, ex.Message), EventLogEntryType.Error);
        }

        /// <summary>
        /// Shows a message.
        /// </summary>
        /// <param name="message">Message to show.</param>
        public void ShowMessage(string message)
        {
            // The caption is always "Error" and the icon the hand icon, whatever kind of message
            // is passed.
            MessageBox.Show(
                    message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
        }
        #endregion
    }
}
