/*
 * Drives the licence dialog. On load it asks LicenseHelper whether a valid licence exists: if so,
 * it shows the stored key, client code and expiry date, and turns the register button into a
 * delete button; if not, it offers a choice between registering a key and starting a trial. Two
 * paths need the user-details panel, a valid key that has no user info and a trial request, and
 * the panel's Tag records which one is active so SaveUser calls the matching LicenseHelper method.
 * Validation marks fields through the shared errorProvider before any service call is made, and
 * success closes the form with DialogResult.OK.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Galleto.Forms.BaseForms;
using Galleto.Forms.PopupForms;
using Galleto.Helpers;
using Galleto.Types.Enums;
using System.Text.RegularExpressions;

namespace Galleto.Forms
{
    public partial class frmLicense : GalletoForm
    {
        #region Properties

        /// <summary>
        /// Caption text comes from LanguageHelper, so it follows the current UI language.
        /// </summary>
        public override string FormName { get { return LanguageHelper.GetText("License"); } }

        #endregion

        #region Contructors

        public frmLicense()
        {
            InitializeComponent();
            // Both top-level choice radios are handed to the base form's TabRadioList.
            TabRadioList.Add(radioRegister);
            TabRadioList.Add(radioTrial);

            // Setting Checked raises radioRegister_CheckedChanged right away, which shows
            // pnlRegister and hides the licence-info and user panels.
            radioRegister.Checked = true;
        }

        #endregion

        #region Events

        #region Load

        /// <summary>
        /// All four panels start hidden in the designer, and this async handler reveals them only
        /// after CheckLicense completes. The form therefore appears empty until the check returns.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The result decides the mode for the rest of the dialog: the view-or-delete mode for
            // a valid licence, or the selection mode otherwise.
            var checkResult = await LicenseHelper.CheckLicense();
            if (checkResult.Valid == true)
            {
                pnlRegister.Visible = true;
                pnlLicenseInfo.Visible = true;

                // This caption is what btnRegister_Click reads to choose between deleting and
                // registering, so it must match the "Delete" lookup there.
                btnRegister.Text = LanguageHelper.GetText("Delete");
                linkBuyNow.Visible = false;

                // The key box becomes read-only and borderless so it reads as a value, not an
                // input.
                txtLicenseKey.ReadOnly = true;
                txtLicenseKey.BorderStyle = BorderStyle.None;
                txtLicenseKey.Text = LicenseHelper.CurrentLicenseInfo.LicenseKey;

                txtClientCode.Text = License.CAM.PublicHelpers.MachineKeyHelper.CryptedMachineKey;
                lblExpirationDate.Text = LicenseHelper.CurrentLicenseInfo.ExpirationDate.ToString();

                // pnlSelection stays hidden in this branch, so both panels move up 40 pixels into
                // its space. For example, pnlRegister goes from y=52 to y=12 and pnlLicenseInfo
                // from y=88 to y=48.
                pnlRegister.Location = new System.Drawing.Point(pnlRegister.Location.X, pnlRegister.Location.Y - 40);
                pnlLicenseInfo.Location = new System.Drawing.Point(pnlLicenseInfo.Location.X, pnlLicenseInfo.Location.Y - 40);
            }
            else
            {
                // Without a valid licence the Register/Trial choice is shown, and pnlRegister
                // remains the default view because radioRegister was checked in the constructor.
                pnlSelection.Visible = true;
                pnlRegister.Visible = true;
            }
        }

        #endregion        

        #region Click

        #region Buy Now

        private void linkBuyNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Process.Start with a URL opens it in the default handler. Any failure, such as
                // no registered handler, is shown to the user instead of propagating.
                System.Diagnostics.Process.Start(LicenseHelper.CamBuyPage);
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        #endregion

        #region Register

        private async void btnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                // The button's mode is taken from its localized caption: "Register" as set by
                // TranslateControlNames, or "Delete" as set in OnLoad. Any other caption does
                // nothing.
                if (btnRegister.Text == LanguageHelper.GetText("Register"))
                {
                    // An empty or whitespace-only key only sets an error icon, and no service call
                    // is made.
                    if (ValidateRegisterFields())
                    {
                        await RegisterLicenseKey(txtLicenseKey.Text);
                    }
                }
                else if (btnRegister.Text == LanguageHelper.GetText("Delete"))
                {
                    // The licence file is removed only after an explicit Yes.
                    var result = UIHelper.ShowDialogMessageBox("ConfirmDeleteMessage", MessageType.Confirmation, MessageBoxMode.YesNo);
                    if (result.FormDialogResult == DialogResult.Yes)
                    {
                        LicenseHelper.DeleteLocalLicenseFile();
                        // The application restarts so that it starts again without the deleted
                        // licence file.
                        Application.Restart();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        private void linkCamRegisteration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens LicenseHelper.CamHostname. Failures are shown, not thrown.
                System.Diagnostics.Process.Start(LicenseHelper.CamHostname);
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        #endregion

        #region UserInfo

        private void radioUserIndividual_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both user-type radios raise CheckedChanged on every switch, so this guard makes
                // the toggle run once, from the radio that became checked.
                if (radioUserIndividual.Checked)
                {
                    ToggleUserType();

                    // The company field is now disabled and cleared, so any leftover error icon on
                    // it is removed.
                    errorProvider.SetError(txtUserCompanyName, "");
                }
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        private void radioUserCorporate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioUserCorporate.Checked)
                {
                    ToggleUserType();

                    // The name fields are now disabled and cleared, so their error icons are
                    // removed.
                    errorProvider.SetError(txtUserFirstName, "");
                    errorProvider.SetError(txtUserLastName, "");
                }
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // SaveUser runs only when every required field for the current user type passes
                // validation.
                if (ValidateUserFields())
                {
                    await SaveUser();
                }
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        private void cmbUserCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedValue is null when nothing is selected, and the state list is then left
                // as it is.
                if ((sender as ComboBox).SelectedValue != null)
                {
                    var selectedCountryCode = (sender as ComboBox).SelectedValue as string;
                    if (!string.IsNullOrWhiteSpace(selectedCountryCode))
                    {
                        // Each country change rebinds the state list to the states returned for
                        // that country's key. A null result is still bound, but the display and
                        // value members are set only for a non-null list.
                        var states = LicenseHelper.GetCamStates(selectedCountryCode);
                        this.cmbUserState.DataSource = new System.Windows.Forms.BindingSource(states, null);
                        if (states != null)
                        {
                            // Items expose Key and Value: Value is shown to the user and Key is
                            // what SaveUser sends as the state.
                            this.cmbUserState.DisplayMember = "Value";
                            this.cmbUserState.ValueMember = "Key";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        #endregion      

        #region TryOut

        private void linkCam_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)

        {
            try
            {
                // Opens the licence website, which is the same target as
                // linkCamRegisteration_LinkClicked.
                System.Diagnostics.Process.Start(LicenseHelper.CamHostname);
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        #endregion

        #endregion

        #region RadioButton

        private void radioRegister_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the radio that became checked acts, because the unchecked one also raises
                // CheckedChanged.
                if (radioRegister.Checked)
                {
                    pnlRegister.Visible = true;
                    pnlLicenseInfo.Visible = false;
                    pnlUserInfo.Visible = false;
                }
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        private void radioTrial_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioTrial.Checked)
                {
                    pnlRegister.Visible = false;
                    pnlLicenseInfo.Visible = false;
                    pnlUserInfo.Visible = true;
                    // The TRIAL tag tells SaveUser to call CreateTrial rather than
                    // GetLicenseForCustomer.
                    this.pnlUserInfo.Tag = EnumLicenseType.Trial;
                    // pnlRegister is hidden in trial mode, so the user panel takes its place
                    // directly under the selection bar.
                    this.pnlUserInfo.Location = pnlRegister.Location;

                    //Binding countries
                    this.cmbUserCountry.DataSource = new System.Windows.Forms.BindingSource(LicenseHelper.GetCamCountries(), null);
                    this.cmbUserCountry.DisplayMember = "Value";
                    this.cmbUserCountry.ValueMember = "Key";                   
                }
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Runs after the base translation. The Register caption set here is the value that
        /// btnRegister_Click compares against.
        /// </summary>
        public override void TranslateControlNames()
        {
            base.TranslateControlNames();

            //Selection
            radioRegister.Text = LanguageHelper.GetText("RegisterKey");
            radioTrial.Text = LanguageHelper.GetText("ThirtyDaysFree");
            linkCam.Text = LanguageHelper.GetText("LicenseSite");

            //pnlRegister
            lblLicenseKey.Text = LanguageHelper.GetText("LicenseKey");
            btnRegister.Text = LanguageHelper.GetText("Register");
            linkBuyNow.Text = LanguageHelper.GetText("BuyNow");

            //pnlLicenseInfo
            lblClientCode.Text = LanguageHelper.GetText("ClientCode");
            lblExpirationDateLabel.Text = LanguageHelper.GetText("ExpirationDate");

            //pnlUserInfo
            radioUserIndividual.Text = LanguageHelper.GetText("Individual");
            radioUserCorporate.Text = LanguageHelper.GetText("Corporate");
            lblUserFirstName.Text = LanguageHelper.GetText("FirstName");
            lblUserLastName.Text = LanguageHelper.GetText("LastName");
            lblUserCompanyName.Text = LanguageHelper.GetText("CompanyName");
            lblUserEmailAddress.Text = LanguageHelper.GetText("EmailAddress");
            lblUserPassword.Text = LanguageHelper.GetText("Password");
            lblUserPhone.Text = LanguageHelper.GetText("Phone");
            lblUserAddress.Text = LanguageHelper.GetText("Address");
            lblUserCountry.Text = LanguageHelper.GetText("Country");
            lblUserState.Text = LanguageHelper.GetText("State");
            lblUserCity.Text = LanguageHelper.GetText("City");
            lblUserPostalCode.Text = LanguageHelper.GetText("PostalCode");
            btnSave.Text = LanguageHelper.GetText("Save");
        }

        private async Task RegisterLicenseKey(string licenseKey)
        {
            // A valid key may still have no user details on record. In that case, instead of
            // activating at once, the user-details form is shown to complete the activation.
            var licenseResult = await LicenseHelper.CheckLicenseKey(licenseKey, true);
            if (licenseResult.Valid == true)
            {
                if (licenseResult.UserInfoExists == false)
                {
                    //Binding countries
                    this.cmbUserCountry.DataSource = new System.Windows.Forms.BindingSource(LicenseHelper.GetCamCountries(), null);
                    this.cmbUserCountry.DisplayMember = "Value";
                    this.cmbUserCountry.ValueMember = "Key";                    

                    // The ENDPOINT tag makes SaveUser send the key together with the user details
                    // through GetLicenseForCustomer.
                    pnlUserInfo.Tag = EnumLicenseType.ENDPOINT;
                    pnlUserInfo.Visible = true;
                    // Restores the designer position below the licence-info area, undoing any move
                    // made by trial mode.
                    pnlUserInfo.Location = new System.Drawing.Point(12, 148);

                    UIHelper.ShowDialogMessageBox("UserInfoNotExists", MessageType.Warning, MessageBoxMode.Information);
                }
                else
                {
                    UIHelper.ShowDialogMessageBox("LicenseKeyActivated", MessageType.Information, MessageBoxMode.Information);
                    // Setting DialogResult before Close lets the caller see a successful
                    // activation.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                // Only the ReachedMaximumEndpoints error gets special handling: it offers to open
                // the ChangeEndpointDocument page. Every other failure shows the result's own
                // message.
                if (licenseResult.Code == EnumCamErrorCodes.ReachedMaximumEndpoints.GetHashCode())
                {
                    var result = UIHelper.ShowDialogMessageBox("LicenseReachedMaximumEndpoints", MessageType.Warning, MessageBoxMode.YesNo);
                    if (result.FormDialogResult == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(GlobalVariable.ChangeEndpointDocument);
                    }
                }
                else
                {
                    UIHelper.ShowDialogMessageBox(licenseResult.Message, MessageType.Warning, MessageBoxMode.Information);
                }
            }
        }

        private async Task SaveUser()
        {
            // A null Tag means neither the trial nor the endpoint path has been entered yet, so
            // Save does nothing.
            if (pnlUserInfo.Tag != null)
            {
                LicenseMethodResult result = null;
                if ((EnumLicenseType)pnlUserInfo.Tag == EnumLicenseType.ENDPOINT)
                {
                    // A null SelectedValue is sent as an empty string, and a non-string value
                    // becomes null through the as cast. The company name is sent even for
                    // individuals, for whom ToggleUserType has cleared it.
                    result = await LicenseHelper.GetLicenseForCustomer(txtLicenseKey.Text, 
                                                                    txtUserEmailAddress.Text,
                                                                    txtUserFirstName.Text,
                                                                    txtUserLastName.Text,
                                                                    txtUserPassword.Text,
                                                                    txtUserPhone.Text,
                                                                    txtUserAddress.Text,
                                                                    txtUserPostalCode.Text,
                                                                    cmbUserCountry.SelectedValue == null ? "" : cmbUserCountry.SelectedValue as string,
                                                                    cmbUserState.SelectedValue == null ? "" : cmbUserState.SelectedValue as string,
                                                                    txtUserCity.Text,
                                                                    txtUserCompanyName.Text);

                    if (result.Success == true)
                    {
                        UIHelper.ShowDialogMessageBox("LicenseKeyActivated", MessageType.Information, MessageBoxMode.Information);
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        UIHelper.ShowDialogMessageBox(result.Message, MessageType.Error, MessageBoxMode.Information);
                    }
                }
                else if ((EnumLicenseType)pnlUserInfo.Tag == EnumLicenseType.Trial)
                {
                    result = await LicenseHelper.CreateTrial(txtUserEmailAddress.Text,
                                                            txtUserFirstName.Text,
                                                            txtUserLastName.Text,
                                                            txtUserPassword.Text,
                                                            txtUserPhone.Text,
                                                            txtUserAddress.Text,
                                                            txtUserPostalCode.Text,
                                                            cmbUserCountry.SelectedValue == null ? "" : cmbUserCountry.SelectedValue as string,
                                                            cmbUserState.SelectedValue == null ? "" : cmbUserState.SelectedValue as string,
                                                            txtUserCity.Text,
                                                            txtUserCompanyName.Text);

                    if (result.Success == true)
                    {
                        // A trial success shows the service's own message rather than the fixed
                        // activation text used for keys.
                        UIHelper.ShowDialogMessageBox(result.Message, MessageType.Information, MessageBoxMode.Information);
                        this.DialogResult = DialogResult.OK;
                        this.Close(); 
                    }
                    else
                    {
                        UIHelper.ShowDialogMessageBox(result.Message, MessageType.Error, MessageBoxMode.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Clears and disables the fields that belong to the other user type, so stale names or a
        /// stale company name never reach SaveUser.
        /// </summary>
        private void ToggleUserType()
        {
            if (radioUserCorporate.Checked)
            {
                txtUserFirstName.Text = string.Empty;
                txtUserFirstName.Enabled = false;
                txtUserLastName.Text = string.Empty;
                txtUserLastName.Enabled = false;
                txtUserCompanyName.Enabled = true;
            }
            else if (radioUserIndividual.Checked)
            {
                txtUserFirstName.Enabled = true;
                txtUserLastName.Enabled = true;
                txtUserCompanyName.Text = string.Empty;
                txtUserCompanyName.Enabled = false;
            }
        }

        private bool ValidateRegisterFields()
        {
            bool result = true;

            if (string.IsNullOrWhiteSpace(txtLicenseKey.Text))
            {
                // The error text is a single space: ErrorProvider removes the icon for an empty
                // string, so a space shows the icon with no message.
                errorProvider.SetError(txtLicenseKey, " ");
                result = false;
            }
            else
            {
                errorProvider.SetError(txtLicenseKey, "");
            }

            return result;
        }

        private bool ValidateUserFields()
        {
            bool result = true;

            // Only the name fields or the company field are required, depending on the selected
            // user type. Email and password are always checked.
            if (radioUserIndividual.Checked)
            {
                if (string.IsNullOrWhiteSpace(txtUserFirstName.Text))
                {
                    errorProvider.SetError(txtUserFirstName, " ");
                    result = false;
                }
                else
                {
                    errorProvider.SetError(txtUserFirstName, "");
                }

                if (string.IsNullOrWhiteSpace(txtUserLastName.Text))
                {
                    errorProvider.SetError(txtUserLastName, " ");
                    result = false;
                }
                else
                {
                    errorProvider.SetError(txtUserLastName, "");
                }
            }
            else if (radioUserCorporate.Checked)
            {
                if (string.IsNullOrWhiteSpace(txtUserCompanyName.Text))
                {
                    errorProvider.SetError(txtUserCompanyName, " ");
                    result = false;
                }
                else
                {
                    errorProvider.SetError(txtUserCompanyName, "");
                }
            }

            if (string.IsNullOrWhiteSpace(txtUserEmailAddress.Text))
            {
                errorProvider.SetError(txtUserEmailAddress, " ");
                result = false;
            }
            else
            {
                string strRegex = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
                bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(this.txtUserEmailAddress.Text, strRegex);
                if (string.IsNullOrWhiteSpace(txtUserEmailAddress.Text) || (!isMatch))
                {
                    errorProvider.SetError(txtUserEmailAddress, LanguageHelper.GetText("InvalidEmailAddress"));
                    result = false;
                }
                else
                {
                    errorProvider.SetError(txtUserEmailAddress, "");
                }
            }

            // Whitespace-only passwords and anything shorter than 8 characters fail. For example,
            // "abc1234" (7 characters) fails and "abc12345" passes.
            if (string.IsNullOrWhiteSpace(txtUserPassword.Text) || txtUserPassword.Text.Length < 8)
            {
                errorProvider.SetError(txtUserPassword, "Minimum 8 characters");
                result = false;
            }
            else
            {
                errorProvider.SetError(txtUserPassword, "");
            }

            // Every rule is evaluated before returning, so all invalid fields get their icons at
            // once instead of stopping at the first failure.
            return result;
        }

        #endregion
    }
}
