using System;
using System.Windows.Forms;
using Galleto.Forms.PopupForms;

namespace Galleto.Helpers
{
    /// <summary>
    /// Logs exceptions and shows them to the user
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Logs the exception and shows its message; the user may copy the details. With autoDispose
        /// the message closes itself after a few seconds and asks nothing.
        /// </summary>
        public static void ShowExceptionMessage(this Exception ex, string message = null, string details = null, bool autoDispose = false)
        {
            ex.LogException();

            var text = LanguageHelper.GetText("ErrorOccured") + "\n\n" + (message ?? ex.Message) + (details == null ? string.Empty : "\n\n" + details);

            if (autoDispose)
            {
                var dialog = new frmDialogBox(text, MessageType.Error, MessageBoxMode.Information, LanguageHelper.GetText("Error"));
                var timer = new Timer { Interval = 5000 };
                timer.Tick += (s, e) => { timer.Dispose(); dialog.Close(); };
                timer.Start();
                dialog.Show();
                return;
            }

            var result = UIHelper.ShowDialogMessageBox(text + "\n\n" + LanguageHelper.GetText("DoYouWantToCopyErrorMessage"), MessageType.Error, MessageBoxMode.YesNo);
            if (result.FormDialogResult == DialogResult.Yes)
            {
                Clipboard.SetText(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the exception to the application log
        /// </summary>
        public static void LogException(this Exception ex)
        {
            AppLogger.Instance.LogException(ex);
        }
    }
}
