/*
 * Runs an action on a BackgroundWorker thread while an optional PictureBox fills its parent as a
 * busy indicator. When the work ends, any exception from the action goes to ExceptionHelper and
 * the picture is hidden again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galleto.Helpers
{
    public static class ThreadHelper
    {
        public static void RunMethodInBackgroundWorker(Action method, PictureBox loadingGif = null)
        {
            var backgroundWorker = new BackgroundWorker();

            if (loadingGif != null)
            {
                loadingGif.Visible = true;
                loadingGif.Dock = DockStyle.Fill;
            }

            backgroundWorker.DoWork +=
                (sender, args) =>
                {
                    method();
                };

            // When the worker is started from a WinForms UI thread, this handler runs back on that
            // thread, which lets it touch the PictureBox.
            backgroundWorker.RunWorkerCompleted +=
                (sender, args) =>
                {
                    if (args.Error != null)
                        ExceptionHelper.ShowExceptionMessage(args.Error, null, null);

                    if (loadingGif != null)
                        loadingGif.Visible = false;
                };

            // Returns at once; the caller gets no completion signal besides the hidden picture.
            backgroundWorker.RunWorkerAsync();
        }
    }
}
