using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalbeRia.VSDM.VisualStudio
{
    /// <summary>
    /// The VSDM entries of Visual Studio's Error List, written through the VSDM output pane as task items.
    /// </summary>
    internal class ErrorListWindow
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly VSShelUtilities _shell;

        public ErrorListWindow(IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(serviceProvider, "serviceProvider");
            _serviceProvider = serviceProvider;
            _shell = new VSShelUtilities(serviceProvider);
        }

        /// <summary>
        /// Removes the VSDM entries (and the VSDM pane's text).
        /// </summary>
        public void ClearErrors()
        {
            _shell.ClearOutputWindow();
        }

        /// <summary>
        /// Brings the Error List to the front.
        /// </summary>
        public void Show()
        {
            var errorList = _serviceProvider.GetService(typeof(SVsErrorList)) as IVsErrorList;
            if (errorList != null)
            {
                errorList.BringToFront();
            }
        }

        /// <summary>
        /// Adds an entry: an error, or a warning for the other levels.
        /// </summary>
        public void WriteError(string message, EventLogEntryType level)
        {
            var pane = _shell.OutputPane;
            if (pane == null)
            {
                return;
            }

            var priority = level == EventLogEntryType.Error || level == EventLogEntryType.FailureAudit
                ? VSTASKPRIORITY.TP_HIGH : VSTASKPRIORITY.TP_NORMAL;
            pane.OutputTaskItemString(message + Environment.NewLine, priority, VSTASKCATEGORY.CAT_BUILDCOMPILE,
                "VSDM", (int)_vstaskbitmap.BMP_COMPILE, string.Empty, 0, message);
        }
    }
}
