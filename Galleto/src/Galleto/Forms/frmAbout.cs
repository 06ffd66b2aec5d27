/*
 * Fills a read-only text box with product and license details on a form that opens maximized
 * without a control box. On load it first translates the captions, then positions the breadcrumb
 * labels, and appends the details last. Clicking the first breadcrumb shows the main form's home
 * panel and closes this form. Errors in either path are shown through ExceptionHelper instead of
 * being thrown.
 */
using System;
using System.Windows.Forms;
using Galleto.Helpers;
using Galleto.License.CAM.PublicHelpers;

namespace Galleto.Forms
{
    public partial class frmAbout : Form
    {
        #region Constructor

        public frmAbout()
        {
            InitializeComponent();
        }

        #endregion

        #region Local Events

        /// <summary>
        /// If main.fMain or its panel cannot be reached, the exception is caught before Close runs,
        /// so the form stays open.
        /// </summary>
        private void lblPath1_Click(object sender, EventArgs e)
        {

            try
            {
                main.fMain.pnlHome.Visible = true;
                Close();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

     

        #endregion

        #region Local Functions

        private void LocalTranslate()
        {
            // The window title and both breadcrumb labels come from language keys; the "/"
            // separator label keeps its designer text.
            Text = LanguageHelper.GetText("About");
            lblPath1.Text = LanguageHelper.GetText("Home");
            lblPath2.Text = LanguageHelper.GetText("About");
           
        }

    

        private void FillForm()
        {
            LicenseInfo li = LicenseHelper.CurrentLicenseInfo;
            
            // Each row is a translated label, some tabs, a colon and a value; the tab count varies
            // by row.
            txtProductData.AppendText(String.Format(" {0} \t\t: {1}  {2}\n",  LanguageHelper.GetText("ProductName"), GlobalVariable.ShortProductName, GlobalVariable.ProductVersionRevision));
            txtProductData.AppendText(String.Format(" {0} \t\t: {1}\n",  LanguageHelper.GetText("LicenseKey"), li.LicenseKey));
            txtProductData.AppendText(String.Format(" {0} \t\t: {1}\n",  LanguageHelper.GetText("ClientCode"), MachineKeyHelper.CryptedMachineKey));
            txtProductData.AppendText(String.Format(" {0} \t\t: {1}\n",  LanguageHelper.GetText("SupportEmail"), GlobalVariable.SupportEmailAddress));
            txtProductData.AppendText(String.Format(" {0} \t\t\t: {1}\n",  LanguageHelper.GetText("WebSite"), GlobalVariable.ProductWebSite));
            txtProductData.AppendText(String.Format(" {0} \t\t: {1}\n",  LanguageHelper.GetText("LicenseSite"), LicenseHelper.CamHostname));
            // The last row has no trailing newline; a null ExpirationDate formats as an empty
            // value instead of failing.
            txtProductData.AppendText(String.Format(" {0} \t: {1}",  LanguageHelper.GetText("LicenseExpirationDate"), li.ExpirationDate?.ToShortDateString()));

        }
        #endregion

        #region External Events

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // base.OnLoad raises the Load event before the form's own setup runs.
                base.OnLoad(e);
                LocalTranslate();
                // This runs after LocalTranslate, so it receives the translated captions.
                Helper.BreadcrumbLocation(lblPath1, lblPathDel1, lblPath2);
                this.ControlBox = false;
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                this.BringToFront();
                // AppendText adds to whatever text is already in the box; FillForm never clears
                // it.
                FillForm();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowExceptionMessage(ex);
            }
        }

        #endregion

        #region External Functions

        #endregion
    }
}
