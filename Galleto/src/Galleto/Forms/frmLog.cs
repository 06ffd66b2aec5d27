/*
 * Shows either the sync log or the error log in a read-only text box, chosen by
 * GlobalVariable.IsSyncLogForm, and keeps it current. OnLoad translates the labels, maximizes the
 * form, loads the log once and starts a timer whose ticks reload it. A right-click menu offers
 * select all, copy, clearing the current log, and switching the main window between borderless
 * full screen and its normal size; Escape also returns to normal size. Each handler catches
 * exceptions and passes them to ExceptionHelper, so a failure shows a message instead of escaping
 * the event.
 */
using System;
using System.Windows.Forms;
using Galleto.Helpers;
using System.Drawing;
using System.Media;

namespace Galleto.Forms
{
    public partial class frmLog : Form
    {
        /// <summary>
        /// Holds the last log text put into the box; GetLog compares only its length with the fresh
        /// text to decide whether to redraw.
        /// </summary>
        private string lastLogContent;

        public frmLog()
        {
            InitializeComponent();
            // KeyPreview lets the form's KeyDown see Escape even while the text box has focus.
            this.KeyPreview = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                LocalTranslate();
                this.ControlBox = false;
                WindowState = FormWindowState.Maximized;
                this.BringToFront();
                GetLog();
                tmrLog.Start();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void LocalTranslate()
        {
            this.Text = LanguageHelper.GetText("Logs");

            // The title starts as the sync-log text and is replaced when the form shows errors.
            if (!GlobalVariable.IsSyncLogForm)
                this.Text = LanguageHelper.GetText("Errors");

            cmClearLog.Text = LanguageHelper.GetText("ClearLog");
            cmCopy.Text = LanguageHelper.GetText("Copy");
            cmSelectAll.Text = LanguageHelper.GetText("SelectAll");
            cmFullScreen.Text = LanguageHelper.GetText("FullScreen");
            cmNormalScreen.Text = LanguageHelper.GetText("NormalScreen");
        }

        private void GetLog()
        {
            string logs;

            if (GlobalVariable.IsSyncLogForm)
                logs = LoggingHelper.GetSyncLogs();
            else
                logs = LoggingHelper.GetErrorLogs();

            // Seeding with a one-character string avoids reading Length on null and makes an empty
            // log differ on first load, so the box is still filled.
            if (this.lastLogContent == null)
                this.lastLogContent = "0";

            // Redraws only when the length differs from the last shown text. For example, 120
            // characters after 100 triggers a redraw and scroll, while 120 after 120 leaves the
            // box and the current selection untouched.
            if (this.lastLogContent.Length != logs.Length)
            {
                this.lastLogContent = logs;
                this.txtLog.Text = logs;

                // Placing the caret at the end and scrolling to it keeps the newest entries in
                // view.
                txtLog.SelectionStart = txtLog.Text.Length;
                txtLog.ScrollToCaret();
            }
        }

        private void fullScreen()
        {
            // Acts on the main window rather than this form: it hides rMain and stretches the
            // window borderless and topmost over the screen that contains this form.
            main.fMain.rMain.Visible = false;
            main.fMain.MaximumSize = new Size(Screen.FromControl(this).Bounds.Width, Screen.FromControl(this).Bounds.Height);
            main.fMain.Width = Screen.FromControl(this).Bounds.Width;
            main.fMain.Height = Screen.FromControl(this).Bounds.Height;
            main.fMain.TopMost = true;
            main.fMain.FormBorderStyle = FormBorderStyle.None;
            main.fMain.WindowState = FormWindowState.Maximized;

            cmFullScreen.Visible = false;
            cmNormalScreen.Visible = true;
        }

        private void normalScreen()
        {
            main.fMain.rMain.Visible = true;
            // Restores the width and height held in GlobalVariable and undoes each full-screen
            // change.
            main.fMain.Width = GlobalVariable.ClientWidth;
            main.fMain.Height = GlobalVariable.ClientHeight;
            main.fMain.FormBorderStyle = FormBorderStyle.Sizable;
            main.fMain.TopMost = false;
            main.fMain.WindowState = FormWindowState.Normal;

            cmNormalScreen.Visible = false;
            cmFullScreen.Visible = true;
        }

        /// <summary>
        /// Runs on every timer interval to pick up new log lines.
        /// </summary>
        private void tmrLog_Tick(object sender, EventArgs e)
        {
            try
            {
                GetLog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void rtxtLog_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                    cmRight.Show(MousePosition);
                if (txtLog.SelectionLength > 0)
                    cmCopy.Enabled = true;
                else
                    cmCopy.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                txtLog.SelectAll();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmCopy_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(txtLog.SelectedText);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmClearLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Calling GetLog right after clearing shows the new content without waiting for
                // the next timer tick.
                cmClearLog.Enabled = false;
                if (GlobalVariable.IsSyncLogForm)
                    LoggingHelper.ClearSyncLog();
                else
                    LoggingHelper.ClearErrorLog();
                GetLog();
                cmClearLog.Enabled = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmFullScreen_Click(object sender, EventArgs e)
        {
            try
            {
                fullScreen();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void frmLog_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape is the only key handled; it leaves full screen.
                if (e.KeyCode == Keys.Escape)
                    normalScreen();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void cmNormalScreen_Click(object sender, EventArgs e)
        {
            try
            {
                normalScreen();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void frmLog_Resize(object sender, EventArgs e)
        {
            try
            {
                // After a resize, scrolls back to the end of the log.
                txtLog.SelectionStart = txtLog.Text.Length;
                txtLog.ScrollToCaret();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        private void txtLog_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                    cmRight.Show(MousePosition);
                // Copy is enabled only when text is selected at the moment of the click.
                if (txtLog.SelectionLength > 0)
                    cmCopy.Enabled = true;
                else
                    cmCopy.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }
    }
}
