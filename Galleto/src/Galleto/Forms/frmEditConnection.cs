/*
 * Lets the user set how one server folder syncs with an Outlook folder, and stores the result as a
 * FolderListEntity row. Both constructors end with one entity held in connection: either an
 * existing row, or a new one built from a DavFolder with default sync options and the proxy values
 * from the settings. OnLoad copies the entity into the controls and lists the Outlook folders of
 * its type. btnSave_Click checks the input, creates a missing Outlook folder, writes the controls
 * back onto the same entity, then inserts or updates it depending on whether it has an Id. After a
 * save the owner form is refreshed if it is a frmConnections or frmNewConnection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Galleto.Database.Modules;
using Galleto.Forms.BaseForms;
using Galleto.Helpers;
using Galleto.Types.CustomTypes;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;

namespace Galleto.Forms
{
    /// <summary>
    /// Saves a connection: a server folder found by frmNewConnection mapped to an Outlook folder,
    /// or an existing connection edited from frmConnections. The owner form is refreshed after a save.
    /// </summary>
    public partial class frmEditConnection : GalletoForm
    {
        /// <summary>
        /// Used only after a successful save, to refresh the caller; an owner of any other form
        /// type gets no refresh.
        /// </summary>
        private readonly Form ownerForm;
        /// <summary>
        /// Edited in place: btnSave_Click writes the control values onto this object before the
        /// database call, so if Insert or Update throws, the caller's object already holds the new
        /// values.
        /// </summary>
        private readonly FolderListEntity connection;

        /// <summary>
        /// Edits a stored connection
        /// </summary>
        public frmEditConnection(Form ownerForm, FolderListEntity connection)
        {
            InitializeComponent();
            this.ownerForm = ownerForm;
            this.connection = connection;
        }

        /// <summary>
        /// Makes a new connection from a server folder
        /// </summary>
        public frmEditConnection(Form ownerForm, DavFolder davFolder)
            : this(ownerForm, new FolderListEntity
            {
                RemoteSrc = davFolder.FolderURL,
                RemoteDisplayName = davFolder.DisplayName,
                FolderType = davFolder.FolderType,
                DavProvider = davFolder.DavProvider,
                Username = davFolder.Username,
                Password = EncryptionHelper.Encrypt(davFolder.Password),
                TransferType = EnumTransferType.TwoWaySync,
                ConflictResolution = EnumConflictResolution.OutlookWins,
                DaysToSyncInPast = 60,
                DaysToSyncInFuture = 120,
                EnableAbnormalityCheck = true,
                EnableReminderForPastEvents = false,
                SyncedBefore = false,
                ErrorState = false,
                // the connection syncs through the proxy that the settings gave its test and discovery
                UseSystemProxy = SettingsHelper.Settings.UseSystemProxy == true,
                UseCustomProxy = SettingsHelper.Settings.UseCustomProxy == true,
                ProxyAddress = SettingsHelper.CustomProxy.ProxyAddress,
                ProxyPort = SettingsHelper.CustomProxy.ProxyPort,
                ProxyUsername = SettingsHelper.CustomProxy.ProxyUsername,
                ProxyPassword = SettingsHelper.CustomProxy.ProxyPassword
            })
        {
        }

        public override string FormName
        {
            // A connection built from a DavFolder has no Id until it is inserted, so it gets the
            // "NewConnection" title.
            get { return LanguageHelper.GetText(connection.Id.HasValue ? "EditConnection" : "NewConnection"); }
        }

        public override void TranslateControlNames()
        {
            base.TranslateControlNames();

            lblDisplayName.Text = LanguageHelper.GetText("DisplayName");
            lblOutlookFolder.Text = LanguageHelper.GetText("OutlookFolder");
            lblTransferType.Text = LanguageHelper.GetText("TransferType");
            lblConflictResolution.Text = LanguageHelper.GetText("ConflictResolution");
            lblDaysToSyncInPast.Text = LanguageHelper.GetText("DaysToSyncInPast");
            lblDaysToSyncInFuture.Text = LanguageHelper.GetText("DaysToSyncInFuture");
            cboxAbnormalityCheck.Text = LanguageHelper.GetText("EnableAbnormalityCheck");
            cboxReminderForPastEvents.Text = LanguageHelper.GetText("EnableReminderForPastEvents");
            btnSave.Text = LanguageHelper.GetText("Save");
            btnCancel.Text = LanguageHelper.GetText("Cancel");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // connection.FolderType.Value throws when FolderType is null; the catch shows the
            // error and leaves the form open with whatever controls were filled before it.
            try
            {
                // The stored enum values are passed as int? so the current choice is preselected;
                // btnSave_Click later unboxes SelectedValue as an int.
                UIHelper.PopulateEnumComboboxItems(cmbTransferType, typeof(EnumTransferType), (int?)connection.TransferType);
                UIHelper.PopulateEnumComboboxItems(cmbConflictResolution, typeof(EnumConflictResolution), (int?)connection.ConflictResolution);

                txtDisplayName.Text = connection.RemoteDisplayName;
                txtUrl.Text = connection.RemoteSrc?.OriginalString;
                // The fallbacks 60 and 120 cover stored rows without values and match the defaults
                // the DavFolder constructor sets.
                numDaysToSyncInPast.Value = connection.DaysToSyncInPast ?? 60;
                numDaysToSyncInFuture.Value = connection.DaysToSyncInFuture ?? 120;
                // Comparing with true turns a null flag into an unchecked box.
                cboxAbnormalityCheck.Checked = connection.EnableAbnormalityCheck == true;
                cboxReminderForPastEvents.Checked = connection.EnableReminderForPastEvents == true;

                // The Outlook folders of the connection's type; a typed name that is not among them is created on save
                cmbOutlookFolder.Items.AddRange(OutlookClientHelper.Instance.OutlookClient.GetFolderNames(connection.FolderType.Value).ToArray());
                // Without a stored LocalSrc the first listed folder is proposed; with no folders
                // the text is empty, and saving then stops at the required-field check.
                cmbOutlookFolder.Text = connection.LocalSrc ?? (cmbOutlookFolder.Items.Count > 0 ? cmbOutlookFolder.Items[0].ToString() : string.Empty);
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed so surrounding spaces neither fail the lookup in the list nor end up in
                // LocalSrc.
                var outlookFolder = cmbOutlookFolder.Text.Trim();
                // Only the transfer type is required; conflict resolution may stay unset and is
                // saved as null.
                if (string.IsNullOrEmpty(outlookFolder) || cmbTransferType.SelectedValue == null)
                {
                    UIHelper.ShowDialogMessageBox("PleaseFillRequiredFields", PopupForms.MessageType.Warning);
                    return;
                }

                // Items.Contains compares strings exactly, so with "Calendar" listed, typing
                // "calendar" creates a new folder. The folder is created before the entity is
                // saved and stays if the save fails.
                if (!cmbOutlookFolder.Items.Contains(outlookFolder))
                {
                    OutlookClientHelper.Instance.OutlookClient.CreateFolder(outlookFolder, connection.FolderType.Value);
                }

                connection.LocalSrc = outlookFolder;
                connection.RemoteDisplayName = txtDisplayName.Text;
                // SelectedValue holds a boxed int, so it is unboxed to int before the cast to the
                // enum.
                connection.TransferType = (EnumTransferType)(int)cmbTransferType.SelectedValue;
                connection.ConflictResolution = cmbConflictResolution.SelectedValue == null ? (EnumConflictResolution?)null : (EnumConflictResolution)(int)cmbConflictResolution.SelectedValue;
                connection.DaysToSyncInPast = (int)numDaysToSyncInPast.Value;
                connection.DaysToSyncInFuture = (int)numDaysToSyncInFuture.Value;
                connection.EnableAbnormalityCheck = cboxAbnormalityCheck.Checked;
                connection.EnableReminderForPastEvents = cboxReminderForPastEvents.Checked;

                var operations = new FolderListModuleOperations();
                // The Id decides between updating an existing row and inserting a new one.
                if (connection.Id.HasValue)
                {
                    operations.Update(connection);
                }
                else
                {
                    operations.Insert(connection);
                }

                (ownerForm as frmConnections)?.FillConnections(true);
                (ownerForm as frmNewConnection)?.RefreshFolders();

                // Reached only when the save and the owner refresh threw nothing; on an error the
                // form stays open with the user's input.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                ex.ShowExceptionMessage();
            }
        }
    }
}
