/*
 * Sets up a dialog from a message, a message type and a mode. The mode decides which controls show
 * and which DialogResult each button returns. TranslateControlNames then labels the buttons from
 * those results.
 */
using System.Windows.Forms;
using Galleto.Forms.BaseForms;
using Galleto.Helpers;

namespace Galleto.Forms.PopupForms
{
    /// <summary>
    /// The program's message box: information (OK), a yes/no question, or an input line
    /// </summary>
    public partial class frmDialogBox : GalletoForm
    {
        private readonly string title;
        private readonly MessageBoxMode mode;

        public frmDialogBox(string message, MessageType type, MessageBoxMode mode, string title)
        {
            InitializeComponent();

            this.title = title;
            this.mode = mode;
            lblMessage.Text = message;
            // the box grows to show every line of its message
            Height += System.Math.Max(0, lblMessage.GetPreferredSize(new System.Drawing.Size(lblMessage.Width, 0)).Height - lblMessage.Height);
            txtInput.Visible = mode == MessageBoxMode.Input;
            btnNo.Visible = mode != MessageBoxMode.Information;

            // Enter and Escape still press these buttons, so in YesNo mode they answer Yes and No.
            if (mode == MessageBoxMode.YesNo)
            {
                btnOk.DialogResult = DialogResult.Yes;
                btnNo.DialogResult = DialogResult.No;
            }

            if (type == MessageType.Error)
            {
                lblMessage.ForeColor = System.Drawing.Color.Firebrick;
            }
        }

        /// <summary>
        /// Gets the text typed in Input mode
        /// </summary>
        public string InputValue
        {
            // Null outside Input mode.
            get { return mode == MessageBoxMode.Input ? txtInput.Text : null; }
        }

        public override string FormName
        {
            get { return title; }
        }

        public override void TranslateControlNames()
        {
            base.TranslateControlNames();

            // Reads the DialogResult values set in the constructor, so YesNo mode shows Yes and No
            // and the other modes show OK and Cancel.
            btnOk.Text = LanguageHelper.GetText(btnOk.DialogResult == DialogResult.Yes ? "Yes" : "OK");
            btnNo.Text = LanguageHelper.GetText(btnNo.DialogResult == DialogResult.No ? "No" : "Cancel");
        }
    }
}
