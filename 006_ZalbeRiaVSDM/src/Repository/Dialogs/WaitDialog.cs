using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalbeRia.VSDM.Repository
{
    /// <summary>
    /// Shows that a long operation runs, until disposed: the message in the status bar (with its
    /// animation) and the wait cursor.
    /// </summary>
    public sealed class WaitDialog : IDisposable
    {
        private readonly IVsStatusbar _statusBar;
        private object _icon = (short)Microsoft.VisualStudio.Shell.Interop.Constants.SBAI_General;

        public WaitDialog(IServiceProvider serviceProvider, string caption, string message)
        {
            Cursor.Current = Cursors.WaitCursor;
            _statusBar = serviceProvider == null ? null : serviceProvider.GetService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (_statusBar != null)
            {
                _statusBar.SetText(string.Format("{0}: {1}", caption, message));
                _statusBar.Animation(1, ref _icon);
            }
        }

        public void Dispose()
        {
            if (_statusBar != null)
            {
                _statusBar.Animation(0, ref _icon);
                _statusBar.Clear();
            }

            Cursor.Current = Cursors.Default;
        }
    }
}
