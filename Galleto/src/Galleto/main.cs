using Galleto.Forms;

namespace Galleto
{
    /// <summary>
    /// Holds the running main window; MainForm and fMain are two names of that one window.
    /// </summary>
    public static class main
    {
        public static frmMain MainForm;

        public static frmMain fMain
        {
            get { return MainForm; }
        }
    }
}
