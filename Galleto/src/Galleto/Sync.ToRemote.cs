/*
 * Pushes Outlook calendar, task and contact items to WebDAV folders, one configured row of
 * [folder_list] at a time. For each folder row it connects to the server, checks the server date,
 * and resolves the matching Outlook folder. Each Outlook item is then uploaded, updated, deleted
 * or skipped by comparing it with the remote listing and with the [transfer_log] rows kept per
 * item UID. The shared static state is the log string, remoteItemsList and activeFolderID. A
 * failure in one item or folder is logged and the loop moves on, so one bad row does not stop the
 * others.
 */
using Independentsoft.Webdav;
using main;
using Galleto;
using Redemption;
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Galleto.Helpers;
using Galleto.Interfaces;
using Galleto.Providers;

namespace Galleto
{
    partial class Sync
    {

        /// <summary>
        /// Runs one Outlook-to-DAV pass over every folder row. Setup failures go to the outer
        /// catch, folder failures to the per-folder catch, and item failures to the per-item catch.
        /// Each level logs the error and lets the next level continue.
        /// </summary>
        private static void SyncToRemote()
        {
            // createTmpFolder and emptyTmpFiles run before anything is logged, so an exception
            // from either ends the whole pass in the outer catch.
            try
            {
                // Create TMP Subfolders
                createTmpFolder();

                // Clear TMP Files
                emptyTmpFiles();

                // log is a shared string that grows with every step and is never reset here;
                // checkLogSize is called before each folder and each item because of this.
                log = log +
                    Environment.NewLine +
                    "From Outlook to DAV" +
                    Environment.NewLine + Environment.NewLine;

                // Setting the working directory makes any relative file path used later in the
                // process resolve under TmpPath.
                Directory.SetCurrentDirectory(GlobalVariable.TmpPath);
                log = log + "-> Change Directory [" + GlobalVariable.TmpPath + "] (OK)" + Environment.NewLine;
                // These status lines are appended unconditionally; reaching this point only proves
                // that the calls above did not throw.
                log = log + "-> Check license/trial (OK)" + Environment.NewLine;
                log = log + "-> Check TMP folders (OK)" + Environment.NewLine;
                log = log + "-> Clear TMP files (OK)" + Environment.NewLine;

                // Connect to Outlook
                try
                {
                    // When LoggedOn is false nothing is logged and the pass still continues; only
                    // an exception from the session marks a folder as failed.
                    if (GlobalVariable.LocalSession.LoggedOn)
                    {
                        log = log + "-> Connect to Outlook (OK)" + Environment.NewLine;
                    }
                }
                catch (Exception e5)
                {
                    // activeFolderID is shared state set outside this method, so the row flagged
                    // here is whichever folder was last active, not one from this pass.
                    Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + activeFolderID);
                    log = log + "-> Connect to Outlook (FAIL)" + Environment.NewLine + e5.Message + Environment.NewLine;
                }

                // Listing Folder in Database Table
                IDataReader listenerRd = Database.getData("[folder_list]", "*", "WHERE [transfer_type] NOT IN (0,3)");
                // i is the key counter for remoteItemsList, and the rows read above exclude
                // transfer types 0 and 3. i is not reset per folder, so keys keep growing across
                // folders until the list is cleared after the loop.
                int i = 0;

                // Select Active Folder
                while (listenerRd.Read())
                {
                    // Any exception escaping this block is caught at the folder level, logged, and
                    // the reader moves to the next folder row.
                    try
                    {
                        // Runs once per folder row so the shared log is checked before this folder
                        // adds its own lines.
                        checkLogSize();

                        // Rows already flagged with error_state 1, whether from an earlier run or
                        // earlier in this pass, are skipped; nothing in this method clears the
                        // flag.
                        if (listenerRd["error_state"].ToString() == "1")
                        {
                            continue;
                        }

                        // j counts processed items of this folder and drives the percentage shown
                        // in the status bar.
                        int j = 0;
                        davUrl = listenerRd["remote_src"].ToString();
                        davUsername = listenerRd["username"].ToString();
                        // The stored password is decrypted with the shared CryptoPaswd key before
                        // it is handed to the connection provider.
                        davPassword = Crypto.Decrypt(listenerRd["password"].ToString(), GlobalVariable.CryptoPaswd);

                        // A new provider and resource are built per folder row, so each folder can
                        // use its own URL and credentials while sharing the proxy settings.
                        IWebdavConnectionProvider connectionProvider = new WebdavConnectionProvider();

                        Resource resource = connectionProvider.GetWebdavResource(
                            davUrl,
                            davUsername,
                            davPassword,
                            GlobalVariable.UserAgent,
                            SettingsHelper.Settings.ProxyAddress,
                            SettingsHelper.Settings.ProxyPort,
                            SettingsHelper.Settings.ProxyUsername,
                            SettingsHelper.Settings.ProxyPassword);

                        // Only getetag is requested when listing the remote collection; the
                        // listing is used for addresses, not content.
                        PropertyName[] getProperties = new PropertyName[] { DavProperty.GetETag };

                        log = log + Environment.NewLine + ">> Next Folder" + Environment.NewLine;

                        // Timeout is in milliseconds and divided with integer division, e.g. 30000
                        // logs as "30 sec" and 1500 as "1 sec".
                        log = log + "-> Set connection timeout: " + resource.Timeout / 1000 + " sec (OK)" + Environment.NewLine;

                        try
                        {
                            // A missing collection and a failing request are handled alike: the
                            // folder row is flagged with error_state 1 and skipped.
                            if (!resource.Exists(listenerRd["remote_src"].ToString()))
                            {
                                Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                                log = log + "-> Connect to server " + listenerRd["remote_src"].ToString() + " (FAIL)" + Environment.NewLine;
                                continue;
                            }
                        }
                        catch (Exception e1)
                        {
                            Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                            log = log + "-> Connect to server " + listenerRd["remote_src"].ToString() + " (FAIL)" + Environment.NewLine + e1.Message + Environment.NewLine;
                            continue;
                        }

                        log = log + "-> Connect to server " + listenerRd["remote_src"].ToString() + " (OK)" + Environment.NewLine;

                        try
                        {
                            // The Date header comes from the response to the Exists request above.
                            // If the header is absent, ToString throws, the empty catch swallows
                            // it, and the date is logged as verified.
                            if (!Helper.VerifyDate(resource.HttpWebResponse.Headers["Date"].ToString()))
                            {
                                Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                                log = log + "-> Verified local date (FAIL)" + Environment.NewLine;
                                continue;
                            }
                        }
                        catch { }

                        log = log + "-> Verified local date (OK)" + Environment.NewLine;
                    

                    // Items are always looked up in the default store, unwrapped before use; other
                    // stores are not searched.
                    RDOStore store = GlobalVariable.LocalSession.Stores.DefaultStore;
                    RDOStore mainStore = GlobalVariable.LocalSession.Stores.UnwrapStore(store);

                    RDOFolder folderRoot = null;
                    RDOFolder selectedFolder = null;
                    RDOItems items = null;

                    // folder_type 1 selects calendars, 2 selects tasks, and any other number
                    // selects contacts. A non-numeric value throws and is caught at the folder
                    // level.
                    int folderType = Convert.ToInt16(listenerRd["folder_type"].ToString());
                    string filename = null;

                    if (folderType == 1)
                    {
                        // filename holds only the extension here; it is passed to getItemFilename
                        // together with each item UID.
                        filename = ".ics";

                        folderRoot = mainStore.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);
                        try
                        {
                            // The configured default calendar name maps to the store's default
                            // calendar; any other name must be a direct subfolder of it.
                            selectedFolder = listenerRd["local_src"].ToString() == GlobalVariable.DefaultCalendar ? mainStore.GetFolderFromID(mainStore.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar).EntryID) : folderRoot.Folders[listenerRd["local_src"].ToString()];

                            // Folder not found
                            if (selectedFolder == null)
                            {
                                Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                                // The exception is caught right below, which flags the row again,
                                // logs the message and skips the folder.
                                throw new Exception("Folder not found in Outlook :" + listenerRd["local_src"].ToString());
                            }

                            log = log + "-> Outlook Folder: " + listenerRd["local_src"].ToString() + " (OK)" + Environment.NewLine;
                        }
                        catch (Exception e4)
                        {

                            Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                            log = log + "-> Outlook Folder: " + listenerRd["local_src"].ToString() + " (FAIL)"
                                + Environment.NewLine + e4.Message + Environment.NewLine;

                            continue;
                        }


                    }
                    else if (folderType == 2)
                    {
                        filename = ".ics";
                        // Same lookup as the calendar branch, using the default Tasks folder and
                        // GlobalVariable.DefaultTask.
                        folderRoot = mainStore.GetDefaultFolder(rdoDefaultFolders.olFolderTasks);
                        try
                        {
                            selectedFolder = listenerRd["local_src"].ToString() == GlobalVariable.DefaultTask ? mainStore.GetFolderFromID(mainStore.GetDefaultFolder(rdoDefaultFolders.olFolderTasks).EntryID) : folderRoot.Folders[listenerRd["local_src"].ToString()];

                            // Folder not found
                            if (selectedFolder == null)
                            {
                                Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                                throw new Exception("Folder not found in Outlook :" + listenerRd["local_src"].ToString());
                            }

                            log = log + "-> Outlook Folder: " + listenerRd["local_src"].ToString() + " (OK)" + Environment.NewLine;
                        }
                        catch (Exception e4)
                        {

                            Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                            log = log + "-> Outlook Folder: " + listenerRd["local_src"].ToString() + " (FAIL)"
                                + Environment.NewLine + e4.Message + Environment.NewLine;

                            continue;
                        }

                    }
                    else
                    {
                        // Contacts use the .vcf extension, while calendars and tasks both use
                        // .ics.
                        filename = ".vcf";
                        folderRoot = mainStore.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                        try
                        {
                            // Same lookup as the calendar branch, using the default Contacts
                            // folder and GlobalVariable.DefaultContact.
                            selectedFolder = listenerRd["local_src"].ToString() == GlobalVariable.DefaultContact ? mainStore.GetFolderFromID(mainStore.GetDefaultFolder(rdoDefaultFolders.olFolderContacts).EntryID) : folderRoot.Folders[listenerRd["local_src"].ToString()];

                            // Folder not found
                            if (selectedFolder == null)
                            {
                                Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                                throw new Exception("Folder not found in Outlook :" + listenerRd["local_src"].ToString());
                            }

                            log = log + "-> Outlook Folder: " + listenerRd["local_src"].ToString() + " (OK)" + Environment.NewLine;
                        }
                        catch (Exception e4)
                        {

                            Database.updateData("[folder_list]", "[error_state]=1", "WHERE [id]=" + listenerRd["id"].ToString());
                            log = log + "-> Outlook Folder: " + listenerRd["local_src"].ToString() + " (FAIL)"
                                + Environment.NewLine + e4.Message + Environment.NewLine;

                            continue;
                        }

                    }

                    log = log + "-> Folder Type: " + Helper.FolderTypeIDToString(Convert.ToInt32(listenerRd["folder_type"].ToString())) + Environment.NewLine;

                    // setLocalProperties runs on the resolved folder before its items are read,
                    // and receives the folder type chosen above.
                    setLocalProperties(selectedFolder, folderType);

                    log = log + "-> DAV URL: " + listenerRd["remote_src"].ToString() + Environment.NewLine;
                    log = log + "-> Sync Type: " + Helper.TransferTypeIDToString(Convert.ToInt32(listenerRd["transfer_type"].ToString())) + Environment.NewLine;

                    // items stays a live Outlook collection; it is used for Find and Count, while
                    // iteration below works on a copied list.
                    items = selectedFolder.Items;

                    log = log + "-> Listing Outlook items: " + items.Count + " (OK)" + Environment.NewLine;

                    // ReceivedByName serves as the item UID throughout this method, both for log
                    // matching and for remote filenames.
                    foreach (dynamic item in items)
                    {
                        log = log + "  + " + item.ReceivedByName + Environment.NewLine;
                    }

                    // List all items that exist on the remote server if sync mode is outlook to remote
                    if (listenerRd["transfer_type"].ToString() == "1")
                    {
                        // The remote listing is fetched only for transfer type 1; for other types
                        // remoteItemsList is not refreshed in this method.
                        ResourceInfo[] resources = resource.List(listenerRd["remote_src"].ToString(), getProperties);

                        for (int k = 0; k < resources.Length; k++)
                        {
                            i++;
                            string uri = resources[k].Address;
                            // Each listed address is normalised so it matches URLs built later as
                            // remote_src + "/" + escaped filename.
                            if (uri.EndsWith("/"))
                            {
                                uri = uri.Substring(0, uri.Length - 1);
                            }
                            // For example, ".../cal/a b.ics/" loses its trailing slash, "a b.ics"
                            // is cut out as the last segment, and the stored value becomes
                            // ".../cal/a%20b.ics".
                            string uriSubString = uri.Substring(uri.LastIndexOf("/") + 1, uri.Length - uri.LastIndexOf("/") - 1);
                            uri = uri.Substring(0, uri.LastIndexOf("/") + 1) + Uri.EscapeDataString(uriSubString);

                            remoteItemsList[i] = uri;
                        }

                        // This reader is not wrapped in using; it is closed explicitly after the
                        // loop below.
                        IDataReader loggedRd = Database.getData("[transfer_log]", "[id],[uid],[filename],[error_state]", "WHERE [folder_list_id]=" + listenerRd["id"].ToString());

                        while (loggedRd.Read())
                        {
                            // A log row whose UID no longer matches any Outlook item means the
                            // item was removed locally. Single quotes are doubled so the UID is
                            // valid inside the Find filter, and rows with an error state are
                            // skipped.
                            if (items.Find("ReceivedByName='" + loggedRd["uid"].ToString().Replace("'", "''") + "'") == null && loggedRd["error_state"].ToString() == "0")
                            {
                                // The filename is escaped the same way the listed addresses were,
                                // so ContainsValue can match it.
                                string davNewUrlSub = Uri.EscapeDataString(loggedRd["filename"].ToString());
                                string davNewUrl = listenerRd["remote_src"].ToString() + "/" + davNewUrlSub;

                                // A remote delete is attempted only when the file still appears in
                                // the listing; otherwise the log row is left as it is.
                                if (remoteItemsList.ContainsValue(davNewUrl))
                                {
                                    log = log + "    -> Status: Delete" + Environment.NewLine;
                                    try
                                    {
                                        resource.Delete(davNewUrl);

                                        string hedairContent = "    -> Response Header" + Environment.NewLine +
                                                "           Status Code: " + resource.HttpWebResponse.StatusCode;

                                        // Every response header is appended to the log after the
                                        // delete, using index access on the header collection.
                                        for (int hydr = 0; hydr < resource.HttpWebResponse.Headers.Count; hydr++)
                                        {
                                            hedairContent = hedairContent + "\n           " + resource.HttpWebResponse.Headers.Keys[hydr].ToString() + ": " + ((NameValueCollection)resource.HttpWebResponse.Headers)[hydr].ToString();
                                        }

                                        log = log
                                            + "    -> Delete remote item (OK)" + Environment.NewLine
                                            + hedairContent
                                            + Environment.NewLine;

                                        // Only 200 and 204 count as success. On any other status
                                        // the log row is kept, so the delete is tried again on a
                                        // later pass.
                                        if (resource.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && resource.HttpWebResponse.StatusCode != HttpStatusCode.OK)
                                        {
                                            log = log + "    -> Response: NoContent (FAIL) => " + resource.HttpWebResponse.StatusCode + Environment.NewLine;
                                            continue;
                                        }

                                        // The log row is removed only after a successful delete,
                                        // and is matched by both row id and folder id.
                                        Database.deleteData("[transfer_log]", "WHERE [id]=" + loggedRd["id"].ToString() + " AND [folder_list_id]=" + listenerRd["id"].ToString());
                                        log = log + "    -> Response: NoContent (OK)" + Environment.NewLine;
                                        

                                    }
                                    catch (Exception e2)
                                    {
                                        log = log + "    -> Delete remote item (FAIL)" + Environment.NewLine + e2.Message + Environment.NewLine;
                                    }
                                }
                            }
                        }
                        loggedRd.Close();
                    }

                    // count is the 1-based position of the current item and is passed to each Add*
                    // call.
                    int count = 0;
                    // The items are copied into a list first, so that item.Delete() further down
                    // does not change the collection being iterated.
                    foreach (dynamic item in items.Cast<object>().ToList())
                    {
                        count++;
                        // Sync Item Loop
                        try
                        {
                            // Runs once per item, because each item appends several lines to the
                            // shared log.
                            checkLogSize();

                            // Integer percentage before the increment takes effect, e.g. with 4
                            // items the bar shows 0, 25, 50 and 75. An empty folder never enters
                            // this loop, so Count is never zero here.
                            main.fMain.ssSyncStatus.Text = LanguageHelper.GetText("SyncingToDavServer") + " (" + listenerRd["local_src"].ToString() + " - %" + (((j++) * 100) / items.Count) + ")";

                            log = log + Environment.NewLine + " >> Next Item" + Environment.NewLine;
                            string uid = item.ReceivedByName;

                            // Items without a UID cannot be mapped to a remote file or log row, so
                            // they are logged with their EntryID and skipped.
                            if (uid == null || uid == "")
                            {
                                log = log + "    Error: UID is null (EntryID => " + item.EntryID + ")" + Environment.NewLine;
                                continue;
                            }

                            // The URL is built in the same form as the entries of remoteItemsList,
                            // so the membership test below can match them.
                            string davNewUrlSubFilename = getItemFilename(uid, filename);
                            string davNewUrl = listenerRd["remote_src"].ToString() + "/" + davNewUrlSubFilename;

                            log = log + "    ## " + davNewUrlSubFilename + Environment.NewLine;
                            log = log + "    -> LastModified: " + item.LastModificationTime.ToString() + " (OK)" + Environment.NewLine;

                            // Not listed remotely means either new to the server or deleted there.
                            // The transfer log tells the two cases apart. Entries from earlier
                            // folders remain in the list because it is cleared only after all
                            // folders.
                            if (!remoteItemsList.ContainsValue(davNewUrl))
                            {
                                // Check Log Database If Exists
                                if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + uid.Replace("'", "''") + "' AND [folder_list_id]=" + listenerRd["id"].ToString() + " AND [error_state]=0") > 0)
                                {
                                    using (IDataReader loggedRd = Database.getData("[transfer_log]", "[uid],[last_modified],[error_state],[etag]", "WHERE [folder_list_id]=" + listenerRd["id"].ToString() + " AND [uid]='" + uid.Replace("'", "''") + "'"))
                                    {

                                    // For any transfer type other than 1, a previously synced item
                                    // missing remotely is taken as deleted on the server, so the
                                    // Outlook item and its log row are deleted.
                                    if (listenerRd["transfer_type"].ToString() != "1")
                                    {
                                        log = log + "    -> Status: Delete" + Environment.NewLine;
                                        try
                                        {
                                            item.Delete();
                                            log = log + "    -> Delete local item (OK)" + Environment.NewLine;

                                            Database.deleteData("[transfer_log]", "WHERE [uid]='" + uid.Replace("'", "''") + "' AND [folder_list_id]=" + listenerRd["id"].ToString());
                                            log = log + "    -> Delete item log from database (OK)" + Environment.NewLine;
                                        }
                                        catch (Exception e3)
                                        {
                                            log = log + "    -> Delete local item (FAIL)" + Environment.NewLine + e3.Message + Environment.NewLine;
                                            // On a failed local delete the log row is kept, so the
                                            // same deletion is tried again on the next pass.
                                            continue;
                                        }
                                    }
                                    else if (loggedRd.Read())
                                    {
                                        // Milliseconds are cut before converting to UTC, e.g.
                                        // 10:15:30.750 becomes 10:15:30.000. This matches stored
                                        // values, which are written through DateTime's default
                                        // string form without fractions. Only a strictly later
                                        // time triggers a re-upload.
                                        if (item.LastModificationTime.AddMilliseconds(-item.LastModificationTime.Millisecond).ToUniversalTime() > Helper.CDateTime(loggedRd["last_modified"].ToString()))
                                        {
                                            log = log + "    -> Status: Create (OK)" + Environment.NewLine;

                                            // If folder type is calendar.
                                            if (folderType == 1)
                                            {
                                                // For a create the call passes true and a null etag,
                                                // while the update branch passes false and the
                                                // stored etag.
                                                AddRemoteCalendarItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), true, null, count);
                                            }                                           
                                            else if (folderType == 2)
                                            {
                                                AddRemoteTaskItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), true, null, count);
                                            }
                                            else
                                            {
                                                AddRemoteContactItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), true, null, count);
                                            }
                                        }
                                        else
                                        {
                                            // Not modified since the logged time, so nothing is
                                            // sent for this item.
                                            log = log + "    -> Pass item" + Environment.NewLine;
                                            continue;
                                        }
                                    }
                                    }
                                }
                                else
                                {
                                    log = log + "    -> Status: Create (OK)" + Environment.NewLine;

                                    // If folder type is calendar.
                                    if (folderType == 1)
                                    {
                                        AddRemoteCalendarItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), true, null, count);
                                    }
                                    else if (folderType == 2)
                                    {
                                        AddRemoteTaskItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), true, null, count);
                                    }
                                    else
                                    {
                                        AddRemoteContactItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), true, null, count);
                                    }
                                }
                            }
                            else
                            {
                                // The item exists remotely; its log row decides between an update
                                // and adopting the existing remote file.
                                using (IDataReader loggedRd = Database.getData("[transfer_log]", "[uid],[last_modified],[error_state],[etag]", "WHERE [folder_list_id]=" + listenerRd["id"].ToString() + " AND [uid]='" + uid.Replace("'", "''") + "'"))
                                {

                                if (loggedRd.Read())
                                {
                                    // Same whole-second UTC comparison as in the create branch;
                                    // only a strictly later Outlook time causes an upload.
                                    if (item.LastModificationTime.AddMilliseconds(-item.LastModificationTime.Millisecond).ToUniversalTime() > Helper.CDateTime(loggedRd["last_modified"].ToString()))
                                    {
                                        log = log + "    -> Status: Update (OK)" + Environment.NewLine;

                                        // If folder type is calendar.
                                        if (folderType == 1)
                                        {
                                            // The logged etag is passed along with false, marking
                                            // this as an update of an existing remote file.
                                            AddRemoteCalendarItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), false, loggedRd["etag"].ToString(), count);
                                        }                                           
                                        else if (folderType == 2)
                                        {
                                            AddRemoteTaskItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), false, loggedRd["etag"].ToString(), count);
                                        }
                                        else
                                        {
                                            AddRemoteContactItem(item, davNewUrlSubFilename, davNewUrl, Convert.ToInt32(listenerRd["id"].ToString()), listenerRd["remote_src"].ToString(), listenerRd["local_src"].ToString(), false, loggedRd["etag"].ToString(), count);
                                        }
                                    }
                                    else
                                    {
                                        log = log + "    -> Pass item" + Environment.NewLine;
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Get Log Item From Server
                                    try
                                    {
                                        // The remote file exists but has no log row, so it is
                                        // recorded as in sync with the server's current etag and
                                        // no upload is made.
                                        log = log + "    -> Item transfer log not found in database" + Environment.NewLine;

                                        // If GetProperty throws, the catch below logs the error
                                        // and no log row is inserted for this item.
                                        string etag = "0";
                                        PropertyName getETag = new PropertyName("getetag", "DAV:");

                                        Property getResult = resource.GetProperty(davNewUrl, getETag);

                                        log = log + "    -> ETag request for transfer log (OK)" + Environment.NewLine;

                                        etag = getResult.Value;

                                        log = log + "    -> ETag Response: " + etag + " (OK)" + Environment.NewLine;

                                        // The time is truncated and converted exactly like the
                                        // comparisons above, so the next pass compares equal
                                        // values.
                                        DateTime itemIndateTime = (DateTime)item.LastModificationTime;
                                        itemIndateTime = itemIndateTime.AddMilliseconds(-itemIndateTime.Millisecond);
                                        itemIndateTime = itemIndateTime.ToUniversalTime();

                                        // All text values have single quotes doubled, and
                                        // transfer_to_local is recorded as 0 for this direction.
                                        // The timestamp is written in DateTime's default string
                                        // form.
                                        Database.insertData("[transfer_log]",
                                            "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]",
                                            "'"
                                            + uid.Replace("'", "''") + "','"
                                            + etag.Replace("'", "''") + "','"
                                            + itemIndateTime + "',0,"
                                            + Convert.ToInt32(listenerRd["id"].ToString()) + ",'"
                                            + davNewUrlSubFilename.Replace("'", "''") + "',0");

                                        log = log + "    -> Log item details to database (OK)" + Environment.NewLine;

                                    }
                                    catch (Exception e3)
                                    {
                                        // The item is skipped when a log row cannot be written, so
                                        // the whole adoption is retried on the next pass.
                                        log = log + "    -> Logging error: " + e3.Message + Environment.NewLine;
                                        continue;
                                    }
                                }
                                }
                            }
                        }
                        catch (Exception e2)
                        {
                            // Item failures are logged with the item UID, and the loop continues
                            // with the next item.
                            Galleto.Helpers.LoggingHelper.WriteSyncErrorLog(e2, "Sync From Outlook To DAV (Items Loop), UID: " + item.ReceivedByName + ", Continued");
                        }

                    }

                    try
                    {
                        // Releases the COM references held for this folder's items before the next
                        // folder row. Any failure here simply moves on to the next folder.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selectedFolder.Items);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(items);
                    }
                    catch { continue; }

                }
                catch (Exception e2)
                {
                    // Folder failures are written to the error log, and the reader advances to the
                    // next folder row.
                    Galleto.Helpers.LoggingHelper.WriteSyncErrorLog(e2, "Sync From Outlook To DAV (Folder Loop), Continued");
                }
                }

                // The folder reader is closed only after every row has been processed.
                listenerRd.Close();
                // A forced collection runs once after all folders, when the loops have left their
                // COM wrappers behind.
                GC.Collect();
                // The remote listing is cleared only here, at the end of the pass, not between
                // folders.
                remoteItemsList.Clear();
                log = log + "End sync..." + Environment.NewLine;
            }
            catch (Exception e2)
            {
                // Catches failures in setup and in the folder reader itself; the pass ends after
                // logging them.
                Galleto.Helpers.LoggingHelper.WriteSyncErrorLog(e2, "Sync From Outlook To DAV");
            }
        }
    }
}
