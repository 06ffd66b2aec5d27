/*
 * Pulls calendar, task and contact items from each configured WebDAV collection into the default
 * Outlook store through Redemption, then hands off to SyncToRemote. Each qualifying
 * `[folder_list]` row is handled in turn. Its remote listing is compared with the `[transfer_log]`
 * rows, which tie a remote file name to a local item uid (kept in `ReceivedByName`) and the ETag
 * last seen. From that comparison each item is adopted, created, updated, passed over, or deleted
 * on one side. Progress and failures accumulate in the shared `log` string, while
 * `activeFolderID`, the dav* credentials and `remoteItemsList` are class-level state shared with
 * the rest of the partial Sync class. The folder's `[error_state]` flag is reset to 0 when it
 * starts and set to 1 whenever a folder-level step fails.
 */
using System;
using Independentsoft.Webdav;
using Galleto.Helpers;
using Galleto.Interfaces;
using Galleto.Providers;
using Redemption;

namespace Galleto
{
    internal partial class Sync
    {
        /// <summary>
        /// Runs the remote-to-local pass. Every failure is caught at item, folder or whole-run
        /// level, so the method itself does not throw, and SyncToRemote is reached in all cases.
        /// </summary>
        static private void SyncToLocal()
        {
            #region if catch
            try
#endregion
            {
                // All progress text goes into the shared `log` string rather than straight to a
                // file; checkLogSize is called per folder and per item to keep it bounded.
                log += "Begin sync..." + Environment.NewLine;

                #region [TMPCreate]
                // The temporary folders must exist before the working directory is switched into
                // them below and before any download writes files there.
                createTmpFolder();
#endregion

                #region [TMPCleaner]
                // Leftover files from a previous run are cleared, because downloads below reuse
                // short numeric file names that would otherwise collide with stale files.
                emptyTmpFiles();
#endregion

                #region Direct
                log += Environment.NewLine
                    + "From DAV to Outlook" + Environment.NewLine
                    + Environment.NewLine;

                #region set up environment
                // Downloads later use relative file names, so the process working directory
                // decides where they land; it is narrowed to a per-type subfolder before each
                // download.
                System.IO.Directory.SetCurrentDirectory(GlobalVariable.TmpPath);
                log += "-> Change Directory [" + GlobalVariable.TmpPath + "] (OK)" + Environment.NewLine;
                // These three status lines are appended without any check being made at this
                // point.
                log += "-> Check license/trial (OK)" + Environment.NewLine;
                log += "-> Check TMP folders (OK)" + Environment.NewLine;
                log += "-> Clear TMP files (OK)" + Environment.NewLine;

                #region RDO create session
                try
                {
                    // Touching `LoggedOn` is what surfaces a broken Outlook session as an
                    // exception; when it is simply false, nothing is logged and the run carries
                    // on.
                    if (GlobalVariable.LocalSession.LoggedOn)
                    {
                        log += "-> Connect to Outlook (OK)" + Environment.NewLine;
                    }
                }
                catch (Exception x8)
                {
                    // This marks whatever row `activeFolderID` holds at this moment, since no
                    // folder row has been read yet in this call.
                    Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                    log += "-> Connect to Outlook (FAIL)" + Environment.NewLine + x8.Message + Environment.NewLine;
                }
#endregion
#endregion

                #region Begin transfer
                // Counts items across all folders and is never reset between folders, so it serves
                // as a running index into `remoteItemsList` for the whole run.
                int itemCounter = 0;
                // Rows whose transfer type is 1 or 3 are excluded from this pass; types 0 and 2
                // (and any other value) are processed. The reader stays open for the whole loop.
                using (System.Data.IDataReader dataSet1 = Database.getData("[folder_list]", "*", "WHERE [transfer_type] NOT IN (1,3)"))
                while (dataSet1.Read())
                {
                    #region try catch
                    try
#endregion
                    {

                        #region convert dave: http/https -> webdav

                        // Called at the start of every folder so a long run with many folders
                        // cannot let the `log` string grow without a check.
                        checkLogSize();
                        // Per-folder progress counter used only for the percentage shown in the
                        // status bar; it restarts at zero for every folder.
                        int processCounter = 0;
                        // Assigned first so that every later error path, including the outer
                        // folder catch, flags the correct row.
                        activeFolderID = Convert.ToInt32(dataSet1["id"].ToString());
                        // The error flag is cleared up front; any failing step below sets it back
                        // to 1, so a folder that completes every step ends with 0.
                        Database.updateData("[folder_list]", "[error_state]=0", "WHERE [id]=" + activeFolderID);
                        davUrl = dataSet1["remote_src"].ToString();
                        davUsername = dataSet1["username"].ToString();
                        // The stored password is encrypted with the application key and decrypted
                        // only for building this connection.
                        davPassword = Crypto.Decrypt(dataSet1["password"].ToString(), GlobalVariable.CryptoPaswd);

                        // The connection honours the global proxy settings and user agent; no
                        // request is made until `Exists` is called below.
                        IWebdavConnectionProvider webdavProvider = new WebdavConnectionProvider();
                        Resource remoteWebdav = webdavProvider.GetWebdavResource(
                            davUrl,
                            davUsername,
                            davPassword,
                            GlobalVariable.UserAgent,
                            SettingsHelper.Settings.ProxyAddress,
                            SettingsHelper.Settings.ProxyPort,
                            SettingsHelper.Settings.ProxyUsername,
                            SettingsHelper.Settings.ProxyPassword
                            );

                        // Only the ETag is requested in the listing, as it is the sole remote
                        // property used to detect changes.
                        PropertyName[] propertyNames = new PropertyName[] { DavProperty.GetETag };
#endregion

                        #region Verifi connect to server and get date

                        log += Environment.NewLine + ">> Next Folder" + Environment.NewLine;

                        // The timeout is held in milliseconds; dividing by 1000 logs it in
                        // seconds, e.g. 30000 is shown as 30.
                        log += "-> Set connection timeout: " + (remoteWebdav.Timeout / 1000) + " sec (OK)" + Environment.NewLine;
                        #region connect to webdav
                        try
                        {
                            // A missing collection or a failed request both flag the folder and
                            // move to the next row without touching Outlook.
                            if (!remoteWebdav.Exists(dataSet1["remote_src"].ToString()))
                            {
                                Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                log += "-> Connect to server " + dataSet1["remote_src"].ToString() + " (FAIL)" + Environment.NewLine;
                                continue;
                            }
                        }
                        catch (Exception x2)
                        {
                            // Exceptions such as authentication or network errors are logged with
                            // their message and end work on this folder.
                            Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                            log += "-> Connect to server " + dataSet1["remote_src"].ToString() + " (FAIL)" + Environment.NewLine + x2.Message + Environment.NewLine;
                            continue;
                        }
                        #endregion
                        log += "-> Connect to server " + dataSet1["remote_src"].ToString() + " (OK)" + Environment.NewLine;

                        #region verify date
                        try
                        {
                            // Compares the server's HTTP Date header against the local clock
                            // through Helper.VerifyDate, and a mismatch stops this folder. If the
                            // header is absent or the check throws, the empty catch lets
                            // processing continue and the log still records OK.
                            if (!Helper.VerifyDate(remoteWebdav.HttpWebResponse.Headers["Date"].ToString()))
                            {
                                Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                log += "-> Verified local date (FAIL)" + Environment.NewLine;
                                continue;
                            }
                        }
                        catch { }
#endregion
                        log += "-> Verified local date (OK)" + Environment.NewLine;
#endregion

                        #region Retrive item
                        // Items always go into the default store; UnwrapStore yields the
                        // underlying store object that GetDefaultFolder and GetFolderFromID are
                        // called on.
                        RDOStore defaultStore = GlobalVariable.LocalSession.Stores.DefaultStore;
                        RDOStore store = GlobalVariable.LocalSession.Stores.UnwrapStore(defaultStore);

                        RDOFolder base_folder = null;
                        RDOFolder task_folder = null;
                        RDOItems local_items = null;
                        string task_path = null;
                        // folder_type picks the Outlook folder family: 1 is calendar, 2 is tasks,
                        // and every other value falls through to contacts.
                        int folder_type = Convert.ToInt16(dataSet1["folder_type"].ToString());

                        #region get local items
                        switch (folder_type)
                        {
                            case 1:
                                base_folder = store.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);
                                task_path = GlobalVariable.TmpRemoteCalendar;
                                try
                                {
                                    // The configured default name maps to the default calendar
                                    // itself, reopened by its EntryID. Any other name is looked up
                                    // only as a direct child of the default calendar, so deeper
                                    // folders are not found this way.
                                    task_folder = dataSet1["local_src"].ToString() == GlobalVariable.DefaultCalendar
                                        ? store.GetFolderFromID(store.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar).EntryID)
                                        : base_folder.Folders[dataSet1["local_src"].ToString()];

                                    // A null result is turned into an exception so the catch below
                                    // handles it like any other lookup failure: it flags the row,
                                    // logs FAIL with the message, and continues to the next
                                    // folder.
                                    if (task_folder == null)
                                    {
                                        Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                        throw new Exception("Folder not found in Outlook :" + dataSet1["local_src"].ToString());
                                    }

                                    log += "-> Outlook Folder: " + dataSet1["local_src"].ToString() + " (OK)" + Environment.NewLine;
                                }
                                catch (Exception x9)
                                {
                                    // `continue` inside this switch applies to the enclosing
                                    // folder loop, so a missing Outlook folder skips the whole
                                    // folder row.
                                    Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                    log += "-> Outlook Folder: " + dataSet1["local_src"].ToString() + " (FAIL)" + Environment.NewLine + x9.Message + Environment.NewLine;
                                    continue;
                                }
                                break;
                            // Same resolution as the calendar case, against the default Tasks
                            // folder and the task temp subfolder.
                            case 2:
                                base_folder = store.GetDefaultFolder(rdoDefaultFolders.olFolderTasks);
                                task_path = GlobalVariable.TmpRemoteTask;
                                try
                                {
                                    task_folder = dataSet1["local_src"].ToString() == GlobalVariable.DefaultTask
                                        ? store.GetFolderFromID(store.GetDefaultFolder(rdoDefaultFolders.olFolderTasks).EntryID)
                                        : base_folder.Folders[dataSet1["local_src"].ToString()];

                                    if (task_folder == null)
                                    {
                                        Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                        throw new Exception("Folder not found in Outlook :" + dataSet1["local_src"].ToString());
                                    }

                                    log += "-> Outlook Folder: " + dataSet1["local_src"].ToString() + " (OK)" + Environment.NewLine;
                                }
                                catch (Exception x10)
                                {
                                    Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                    log += "-> Outlook Folder: " + dataSet1["local_src"].ToString() + " (FAIL)" + Environment.NewLine + x10.Message + Environment.NewLine;
                                    continue;
                                }
                                break;
                            // Any folder_type other than 1 or 2, such as 0 or 3, is handled as
                            // contacts.
                            default:
                                base_folder = store.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                                task_path = GlobalVariable.TmpRemoteContact;
                                try
                                {
                                    task_folder = dataSet1["local_src"].ToString() == GlobalVariable.DefaultContact
                                        ? store.GetFolderFromID(store.GetDefaultFolder(rdoDefaultFolders.olFolderContacts).EntryID)
                                        : base_folder.Folders[dataSet1["local_src"].ToString()];

                                    if (task_folder == null)
                                    {
                                        Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                        throw new Exception("Folder not found in Outlook :" + dataSet1["local_src"].ToString());
                                    }

                                    log += "-> Outlook Folder: " + dataSet1["local_src"].ToString() + " (OK)" + Environment.NewLine;
                                }
                                catch (Exception x11)
                                {
                                    Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                                    log += "-> Outlook Folder: " + dataSet1["local_src"].ToString() + " (FAIL)" + Environment.NewLine + x11.Message + Environment.NewLine;
                                    continue;
                                }
                                break;
                        }
#endregion

                        // folder_type is converted again from the row text here; the value matches
                        // the one parsed above.
                        log += "-> Folder Type: " + Helper.FolderTypeIDToString(Convert.ToInt32(dataSet1["folder_type"].ToString())) + Environment.NewLine;

                        #region set
                        // setLocalProperties receives the resolved folder before any items are
                        // read or written.
                        setLocalProperties(task_folder, folder_type);
#endregion

                        log += "-> DAV URL: " + dataSet1["remote_src"].ToString() + Environment.NewLine;
                        log += "-> Sync Type: " + Helper.TransferTypeIDToString(Convert.ToInt32(dataSet1["transfer_type"].ToString())) + Environment.NewLine;
                        // The folder's item collection serves all `Find` lookups below, matching
                        // items by `ReceivedByName`, which holds the uid stored in the transfer
                        // log.
                        local_items = task_folder.Items;

                        #region list remote items
                        ResourceInfo[] list_items;
                        try
                        {
                            // The listing includes an entry for the collection itself as well as
                            // its members, so its length is one more than the number of real
                            // items.
                            list_items = remoteWebdav.List(dataSet1["remote_src"].ToString(), propertyNames);
                            log += "-> Listing server items: " + list_items.Length + " (OK)" + Environment.NewLine;
                        }
                        catch (Exception x3)
                        {
                            Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                            log += "-> Listing server items (FAIL)" + Environment.NewLine + x3.Message + Environment.NewLine;
                            continue;
                        }

                        // Only entries with a non-empty last path segment are logged; an address
                        // ending in "/", such as the collection itself, yields an empty name and
                        // is left out.
                        for (int i = 0; i < list_items.Length; i++)
                        {
                            if (Uri.EscapeDataString(list_items[i].Address.Substring(list_items[i].Address.LastIndexOf("/") + 1, list_items[i].Address.Length - list_items[i].Address.LastIndexOf("/") - 1)) != "")
                            {
                                log += "  + " + Uri.EscapeDataString(list_items[i].Address.Substring(list_items[i].Address.LastIndexOf("/") + 1, list_items[i].Address.Length - list_items[i].Address.LastIndexOf("/") - 1)) + Environment.NewLine;
                            }
                        }
#endregion
                        #endregion

                        #region delete local
                       
                        // Local deletions driven by the server happen only for transfer type "0".
                        // For other types, a remote removal does not delete the Outlook copy in
                        // this pass.
                        if (dataSet1["transfer_type"].ToString() == "0")
                        {

                            // Walks every item previously recorded for this folder to find ones
                            // that have disappeared from the server.
                            using (System.Data.IDataReader dataSetTransferLog = Database.getData("[transfer_log]", "[id],[uid],[filename],[error_state]", "WHERE [folder_list_id]=" + dataSet1["id"].ToString()))

                            while (dataSetTransferLog.Read())
                            {
                                // The log stores the escaped file name from the item loop, so it
                                // is unescaped before comparison. For example, "my%20event.ics"
                                // becomes "my event.ics".
                                string cp = System.Uri.UnescapeDataString(dataSetTransferLog["filename"].ToString());
                                // Each remote address is URL-decoded and its last segment
                                // compared, so ".../my%20event.ics" decodes to "my event.ics" and
                                // matches the example above.
                                bool found = Array.Exists(list_items, x => { string d = System.Web.HttpUtility.UrlDecode(x.Address); return d.Substring(d.LastIndexOf("/") + 1) == cp; });
                                // Rows marked with an error are never used to delete a local item.
                                if (!found && dataSetTransferLog["error_state"].ToString() == "0")
                                {
                                    log += "    -> Status: Delete" + Environment.NewLine;
                                    // When no local item carries this uid, the log row is left in
                                    // place, so it is checked again on the next run.
                                    if (local_items.Find("ReceivedByName='" + dataSetTransferLog["uid"].ToString().Replace("'", "''") + "'") != null)
                                    {
                                        RDOMail tmpitem0 = local_items.Find("ReceivedByName='" + dataSetTransferLog["uid"].ToString().Replace("'", "''") + "'");
                                        try
                                        {
                                            tmpitem0.Delete();
                                            log += "    -> Delete local item (OK)" + Environment.NewLine;
                                            // The log row is removed only after the local delete
                                            // succeeds; if Delete throws, the row stays and the
                                            // deletion is retried next time.
                                            Database.deleteData("[transfer_log]", "WHERE [id]=" + dataSetTransferLog["id"].ToString() + " AND [folder_list_id]=" + dataSet1["id"].ToString());
                                            log += "    -> Delete item log from database (OK)" + Environment.NewLine;
                                        }
                                        catch (Exception x12)
                                        {
                                            log += "    -> Delete local item (FAIL)" + Environment.NewLine + x12.Message + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                        }
#endregion

                        #region loop item

                        // Counts every listing entry, including the skipped root, and gives each
                        // downloaded temp file its name. For example, if the root is first, the
                        // next entry "work.ics" is saved as "2.ics".
                        int c = 0;
                        for (int i = 0; i < list_items.Length; i++)
                        {
                            // Incremented before any skip, so c stays unique per entry within this
                            // folder even when items are skipped.
                            c = c + 1;
                            #region try catch
                            try
#endregion
                            {
                                checkLogSize();
                                // Skips the entry for the collection itself, which has an empty
                                // last segment.
                                if (Uri.EscapeDataString(list_items[i].Address.Substring(list_items[i].Address.LastIndexOf("/") + 1, list_items[i].Address.Length - list_items[i].Address.LastIndexOf("/") - 1)) == "")
                                {
                                    /* ignore first root path */
                                    continue;
                                }

                                // Integer percentage over the full listing length. For example,
                                // with 11 entries the fifth real item shows 4 * 100 / 11 = 36%;
                                // the first real item always shows 0%.
                                main.fMain.ssSyncStatus.Text = string.Format("{0} ({1} - %{2})", LanguageHelper.GetText("SyncingToOutlook"), dataSet1["local_src"].ToString(), processCounter++ * 100 / list_items.Length);

                                log += Environment.NewLine + " >> Next Item" + Environment.NewLine;
                                // Counted before the ETag check, so items that later fail still
                                // consume a `remoteItemsList` slot index.
                                itemCounter++;
                                #region list
                                // Decoding and then re-escaping only the last segment gives one
                                // canonical escaped file name, whatever escaping the server used.
                                string address = System.Web.HttpUtility.UrlDecode(list_items[i].Address);
                                // item_uri_name is the escaped form, and this exact string is what
                                // the transfer log stores and is queried by as the filename.
                                string item_uri_name = Uri.EscapeDataString(address.Substring(address.LastIndexOf("/") + 1, address.Length - address.LastIndexOf("/") - 1));
                                // The rebuilt address keeps the decoded directory part and the
                                // escaped file name. For example, ".../Team%20Cal/a%20b.ics"
                                // becomes ".../Team Cal/a%20b.ics".
                                address = address.Substring(0, address.LastIndexOf("/") + 1) + item_uri_name;
                                string item_etag = null;
#endregion
                                #region etag
                                try
                                {
                                    // Without an ETag the item cannot be change-tracked, so it is
                                    // logged (with a null ETag) and skipped.
                                    item_etag = list_items[i].Properties[DavProperty.GetETag].Value;
                                }
                                catch
                                {
                                    log += "    ## " + item_uri_name + Environment.NewLine + "    -> ETag: " + item_etag + " (FAIL)" + Environment.NewLine;
                                    continue;
                                }
#endregion
                                log += "    ## " + item_uri_name + Environment.NewLine;
                                log += "    -> ETag: " + item_etag + " (OK)" + Environment.NewLine;

                                #region check transfer item log from database
                                // With no log row for this filename, the item is either adopted
                                // (if a matching Outlook item already exists) or created.
                                if (Database.dataCount("[transfer_log]", "WHERE [folder_list_id]=" + dataSet1["id"].ToString() + " AND [filename]='" + item_uri_name.Replace("'", "''") + "'") < 1)
                                {
                                    // An existing local item whose uid equals the file name
                                    // without its extension is taken to be the same item. For
                                    // example, "abc123.ics" matches uid "abc123".
                                    if (local_items.Find("ReceivedByName='" + System.IO.Path.GetFileNameWithoutExtension(item_uri_name).Replace("'", "''") + "'") != null)
                                    {
                                        #region exist
                                        // Recorded before the log insert, so the address is kept
                                        // in `remoteItemsList` even if the insert below fails.
                                        remoteItemsList[itemCounter] = address;
                                        try
                                        {
                                            RDOMail task_item2 = local_items.Find("ReceivedByName='" + System.IO.Path.GetFileNameWithoutExtension(item_uri_name).Replace("'", "''") + "'");
                                            log += "    -> Item transfer log not found in database" + Environment.NewLine;

                                            #region get the last modification time
                                            // The adopted item is not downloaded; only its current
                                            // local timestamp and the remote ETag are written to
                                            // the log.
                                            DateTime last_modified_time = task_item2.LastModificationTime;
                                            // Milliseconds are dropped before conversion to UTC.
                                            // For example, 10:15:30.750 local becomes
                                            // 10:15:30.000, which in a UTC+2 zone is stored as
                                            // 08:15:30.
                                            last_modified_time = last_modified_time.AddMilliseconds(-last_modified_time.Millisecond).ToUniversalTime();
#endregion

                                            // transfer_to_local is 1 and error_state is 0. The uid
                                            // comes from the Outlook item itself, and every string
                                            // value has its single quotes doubled before being
                                            // placed into the SQL text.
                                            Database.insertData("[transfer_log]", "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]",
                                                "'" + task_item2.ReceivedByName.Replace("'", "''") + "'," +
                                                "'" + item_etag.Replace("'", "''") + "'," +
                                                "'" + last_modified_time + "'," +
                                                "1," +
                                                Convert.ToInt32(dataSet1["id"].ToString()) + "," +
                                                "'" + item_uri_name.Replace("'", "''") + "'," +
                                                "0");
                                            log += "    -> Log item details to database (OK)" + Environment.NewLine;
                                        }
                                        catch (Exception x13)
                                        {
                                            log += "    -> Log item details to database (FAIL): " + x13.Message + Environment.NewLine;
                                            continue;
                                        }
#endregion
                                    }
                                    else
                                    {
                                        // The item is new on both sides: download it to the temp
                                        // folder and create it in Outlook.
                                        log += "    -> Status: Create" + Environment.NewLine;
                                        // Download uses a relative file name, so the working
                                        // directory must be the temp subfolder for this item type.
                                        System.IO.Directory.SetCurrentDirectory(System.IO.Path.Combine(GlobalVariable.TmpPath, task_path));
                                        if (folder_type == 1)
                                        {
                                            try
                                            {
                                                // Saved as the counter plus the original extension,
                                                // e.g. c = 5 with "x.ics" gives "5.ics"; a failed
                                                // download skips the item without creating anything.
                                                remoteWebdav.Download(address, c + System.IO.Path.GetExtension(item_uri_name));
                                                log += "    -> [GET] Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (OK)" + Environment.NewLine;
                                            }
                                            catch (Exception x14)
                                            {
                                                log += "    -> [GET] Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (FAIL)" + Environment.NewLine + x14.Message + Environment.NewLine;
                                                continue;
                                            }
                                            // The add helper receives the same c used to name the
                                            // downloaded file, together with the ETag, folder id
                                            // and remote URL it needs for this item.
                                            AddLocalCalendarItem(task_folder, local_items, item_uri_name, item_etag, Convert.ToInt32(dataSet1["id"].ToString()), dataSet1["remote_src"].ToString(), c);
                                        }
                                        else if (folder_type == 2)
                                        {
                                            try
                                            {
                                                remoteWebdav.Download(address, c + System.IO.Path.GetExtension(item_uri_name));
                                                log += "    -> [GET] Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (OK)" + Environment.NewLine;
                                            }
                                            catch (Exception x15)
                                            {
                                                log += "    -> [GET] Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (FAIL)" + Environment.NewLine + x15.Message + Environment.NewLine;
                                                continue;
                                            }
                                            // Tasks follow the same download-then-add sequence,
                                            // through the task helper.
                                            AddLocalTaskItem(task_folder, local_items, item_uri_name, item_etag, Convert.ToInt32(dataSet1["id"].ToString()), dataSet1["remote_src"].ToString(), c);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                remoteWebdav.Download(address, c + System.IO.Path.GetExtension(item_uri_name));
                                                log += "    -> [GET] Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (OK)" + Environment.NewLine;
                                            }
                                            catch (Exception x16)
                                            {
                                                log += "    -> [GET] Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (FAIL)" + Environment.NewLine + x16.Message + Environment.NewLine;
                                                continue;
                                            }
                                            // Contacts follow the same sequence, through the
                                            // contact helper.
                                            AddLocalContactItem(task_folder, local_items, item_uri_name, item_etag, Convert.ToInt32(dataSet1["id"].ToString()), dataSet1["remote_src"].ToString(), c);
                                        }
                                        // Only reached when the download succeeded; the add helper
                                        // has been called by this point.
                                        remoteItemsList[itemCounter] = address;
                                    }
                                }
                                else
                                {
                                    // The count check above guarantees at least one matching row,
                                    // so only the first row is read.
                                    using (System.Data.IDataReader dataSet2 = Database.getData("[transfer_log]", "[uid],[etag],[error_state]", "WHERE [folder_list_id]=" + dataSet1["id"].ToString() + " AND [filename]='" + item_uri_name.Replace("'", "''") + "'"))
                                    {
                                    // The return value of Read is not checked; the earlier count
                                    // makes a row available here.
                                    dataSet2.Read();
                                    string log_uid = dataSet2["uid"].ToString();
                                    // A remote item is deleted only when its logged uid no longer
                                    // exists in Outlook, the log row has no error, and the
                                    // transfer type is not "0". Type "0" falls to the ETag
                                    // comparison instead.
                                    if (local_items.Find("ReceivedByName='" + log_uid.Replace("'", "''") + "'") == null && dataSet2["error_state"].ToString() == "0" && dataSet1["transfer_type"].ToString() != "0")
                                    {
                                        log += "    -> Status: Delete" + Environment.NewLine;
                                        try
                                        {
                                            // The local deletion is propagated to the server.
                                            remoteWebdav.Delete(address);

                                            #region get last operation additional info
                                            // Collects the status code and every response header
                                            // so the log shows the full server reply to the
                                            // delete.
                                            string status = "    -> Response Header" + Environment.NewLine +
                                                            "           Status Code: " + remoteWebdav.HttpWebResponse.StatusCode;
                                            for (int j = 0; j < remoteWebdav.HttpWebResponse.Headers.Count; j++)
                                            {
                                                status += "\n           " + remoteWebdav.HttpWebResponse.Headers.Keys[j] + ": " + remoteWebdav.HttpWebResponse.Headers[j];
                                            }
#endregion

                                            log += "    -> Delete remote item (OK)" + Environment.NewLine + status + Environment.NewLine;
                                            // Only 204 and 200 count as success. Any other status
                                            // keeps the log row, so the same delete is attempted
                                            // on a later run.
                                            if (remoteWebdav.HttpWebResponse.StatusCode != System.Net.HttpStatusCode.NoContent && remoteWebdav.HttpWebResponse.StatusCode != System.Net.HttpStatusCode.OK)
                                            {
                                                log += "    -> Response: NoContent (FAIL) => " + remoteWebdav.HttpWebResponse.StatusCode + Environment.NewLine;
                                                continue;
                                            }
                                            log += "    -> Response: NoContent (OK)" + Environment.NewLine;
                                            // The log row is removed by uid rather than filename
                                            // once the server confirms the delete.
                                            Database.deleteData("[transfer_log]", "WHERE [uid]='" + log_uid.Replace("'", "''") + "' AND [folder_list_id]=" + dataSet1["id"].ToString());
                                            log += "    -> Delete item log from database (OK)" + Environment.NewLine;
                                            continue;
                                        }
                                        catch (Exception x17)
                                        {
                                            log += "    -> Delete remote item (FAIL)" + Environment.NewLine + x17.Message + Environment.NewLine;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // Both updated and unchanged items are recorded as present
                                        // on the server.
                                        remoteItemsList[itemCounter] = address;
                                        // A changed ETag means the server copy differs from the
                                        // last transfer, so it is downloaded again; an equal ETag
                                        // means nothing to do.
                                        if (item_etag != dataSet2["etag"].ToString())
                                        {
                                            log += "    -> Status: Update" + Environment.NewLine;
                                            // Updates need the same working directory as creates,
                                            // because the downloaded file name is relative.
                                            System.IO.Directory.SetCurrentDirectory(System.IO.Path.Combine(GlobalVariable.TmpPath, task_path));
                                            if (folder_type == 1)
                                            {
                                                try
                                                {
                                                    remoteWebdav.Download(address, c + System.IO.Path.GetExtension(item_uri_name));
                                                    log += "    -> Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (OK)" + Environment.NewLine;
                                                }
                                                catch (Exception x18)
                                                {
                                                    log += "    -> Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (FAIL)" + Environment.NewLine + x18.Message + Environment.NewLine;
                                                    continue;
                                                }
                                                // Updates go through the same add helper as
                                                // creation, with the new ETag.
                                                AddLocalCalendarItem(task_folder, local_items, item_uri_name, item_etag, Convert.ToInt32(dataSet1["id"].ToString()), dataSet1["remote_src"].ToString(), c);
                                            }
                                            else if (folder_type == 2)
                                            {
                                                try
                                                {
                                                    remoteWebdav.Download(address, c + System.IO.Path.GetExtension(item_uri_name));
                                                    log += "    -> Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (OK)" + Environment.NewLine;
                                                }
                                                catch (Exception x19)
                                                {
                                                    log += "    -> Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (FAIL)" + Environment.NewLine + x19.Message + Environment.NewLine;
                                                    continue;
                                                }
                                                // Task updates use the same download-then-add
                                                // sequence.
                                                AddLocalTaskItem(task_folder, local_items, item_uri_name, item_etag, Convert.ToInt32(dataSet1["id"].ToString()), dataSet1["remote_src"].ToString(), c);
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    remoteWebdav.Download(address, c + System.IO.Path.GetExtension(item_uri_name));
                                                    log += "    -> Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (OK)" + Environment.NewLine;
                                                }
                                                catch (Exception x20)
                                                {
                                                    log += "    -> Download item => " + System.IO.Path.Combine(GlobalVariable.TmpPath, task_path, c + System.IO.Path.GetExtension(item_uri_name)) + " (FAIL)" + Environment.NewLine + x20.Message + Environment.NewLine;
                                                    continue;
                                                }
                                                // Contact updates use the same download-then-add
                                                // sequence.
                                                AddLocalContactItem(task_folder, local_items, item_uri_name, item_etag, Convert.ToInt32(dataSet1["id"].ToString()), dataSet1["remote_src"].ToString(), c);
                                            }
                                        }
                                        else
                                        {
                                            // The unchanged item is passed over and nothing is
                                            // written locally or to the log table.
                                            log += "    -> Pass item" + Environment.NewLine;
                                            continue;
                                        }
                                    }
                                    }
                                }
                                #endregion
                            }
                            catch (Exception x23)
                            {
                                // Any unexpected error on one item is written to the sync error
                                // log with its address, and the loop moves on to the next item.
                                LoggingHelper.WriteSyncErrorLog(x23, "Sync From DAV To Outlook (Items Loop), Item Address: " + list_items[i].Address + ", Continued");
                            }
                        }
                        #endregion

                        #region close com object
                        try
                        {
                            #region clear com
                            // Both item-collection references are released once this folder's
                            // items are done; if the release throws, the loop simply goes on to
                            // the next folder.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(task_folder.Items);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(local_items);
#endregion
                        }
                        catch { continue; }
#endregion
                    }
                    catch (Exception x22)
                    {
                        // Only a non-zero id is flagged, so the error flag is set only when a
                        // folder row id is held.
                        if (activeFolderID != 0)
                        {
                            Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                        }
                        // Logs folder-level failures and continues with the next folder row.
                        LoggingHelper.WriteSyncErrorLog(x22, "Sync From DAV To Outlook (Folders Loop), Continued");
                    }
                }
                #endregion
                // Forces a garbage collection once every folder has been processed.
                GC.Collect();
            }
            catch (Exception x24)
            {
                // Catches anything thrown outside the folder loop, such as temp folder setup or
                // opening the folder query.
                LoggingHelper.WriteSyncErrorLog(x24, "Sync From DAV To Outlook");
            }
#endregion

            // Called after the try/catch, so the local-to-remote pass runs even when this pass
            // failed.
            SyncToRemote();
        }
    }
}
