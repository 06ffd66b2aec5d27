/*
 * Synchronizes WebDAV calendar, task and contact collections with Outlook folders reached through
 * RDO objects, in two passes over the configured folders. Run stores its arguments in fields and
 * awaits SyncToLocal, which downloads new or changed server items into temp files and imports them
 * through the AddLocal*Item methods. SyncToLocal then awaits SyncToRemote, even after an exception
 * it caught; that pass exports Outlook items and uploads them through the AddRemote*Item methods.
 * A transfer log table, searched by folder with UID or filename, holds each item's filename, last
 * seen ETag, Outlook modification time truncated to whole seconds in UTC, and an error flag, and
 * both passes compare against it to choose create, update, delete or pass. The remoteItemsList
 * field carries server addresses from the first pass into the second and is cleared at its end,
 * while temp files are named by an item counter relative to the working directory, which each step
 * sets before reading or writing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Independentsoft.Webdav;
using Galleto.Database.Modules;
using Galleto.Dav.Client.Helpers;
using Galleto.Dav.Client.Providers;
using Galleto.Helpers;
using Galleto.Outlook.Client.Interfaces;
using Galleto.Types;
using Galleto.Types.Entities;
using Galleto.Types.Enums;
using Galleto.Types.Helpers;
using Redemption;

namespace Galleto.Sync
{
    /// <summary>
    /// Synchronization engine version 1
    /// </summary>
    public partial class SyncEngineV1
    {
        /// <summary>
        /// Loads the folder list lazily for FoldersToSync and persists each folder's error flag
        /// through SetFolderErrorState, which only writes when the flag actually changes.
        /// </summary>
        FolderListModuleOperations opFolder = new FolderListModuleOperations();
        /// <summary>
        /// Transfer log rows pair a server file with an Outlook item; this instance searches them
        /// by folder, by folder and filename, and by UID and folder, and inserts, updates or
        /// deletes them as items move in either direction.
        /// </summary>
        TransferLogModuleOperations opTransferLog = new TransferLogModuleOperations();
        /// <summary>
        /// Backing field for FoldersToSync; null means the next read loads every configured folder
        /// from the database.
        /// </summary>
        List<FolderListEntity> foldersToSync;
        /// <summary>
        /// Callback invoked once per processed item with a localized caption, the Outlook folder
        /// path, the running item number within the folder and the folder's item total, for
        /// progress display.
        /// </summary>
        SyncStatusHandler statusHandler;
        /// <summary>
        /// Sent with every WebDAV connection, including the separate connections the AddRemote*Item
        /// methods open for their uploads.
        /// </summary>
        string userAgent;
        /// <summary>
        /// SyncToLocal writes under its running itemCount, and SyncToRemote adds LocalToRemote
        /// folders' entries under numbers continuing after the highest first-pass key; lookups only
        /// use ContainsValue, so keys just keep entries apart. Values hold the decoded address with
        /// its last segment re-escaped, e.g. ".../cal/my event.ics" is stored as
        /// ".../cal/my%20event.ics".
        /// </summary>
        Dictionary<Int32, String> remoteItemsList = new Dictionary<Int32, String>();//key: number(auto increament integer), value:item address
        string applicationDataPath;
        /// <summary>
        /// Product identifier passed to ItemContentHelper.CheckPRODID before each upload, for
        /// calendar, task and contact content alike.
        /// </summary>
        string itemProdId;
        /// <summary>
        /// Mutex
        /// </summary>
        readonly Mutex syncMutex = new Mutex();

        /// <summary>
        /// List both passes filter; once loaded or set, the same list and the same entity objects
        /// stay on this instance, so error flags the first pass sets on an entity are seen by the
        /// second pass.
        /// </summary>
        private List<FolderListEntity> FoldersToSync
        {
            get
            {
                // The first read loads all configured folders; when Run narrows the sync to one
                // folder it sets the list beforehand, so ReadAll is not called then.
                if (foldersToSync == null)
                    foldersToSync = opFolder.ReadAll();
                return foldersToSync;
            }
            // Setter used by Run to replace the cached list with a single folder.
            set { foldersToSync = value; }
        }

        /// <summary>
        /// Start sync
        /// </summary>
        public async Task Run(FolderListEntity folderToSync, SyncStatusHandler statusHandler, string userAgent, IOutlookClient outlookClient, string applicationDataPath, string itemProdId)
        {
            //select on folder
            if (folderToSync != null)
            {
                // A given folder replaces the cached list with a one-element list; with null,
                // whatever list is already cached, or a fresh ReadAll on first use, is synced.
                FoldersToSync = new List<FolderListEntity>();
                FoldersToSync.Add(folderToSync);
            }

            // Kept in fields because SyncToLocal, SyncToRemote and the item helpers read them
            // instead of taking parameters.
            this.statusHandler = statusHandler;
            this.userAgent = userAgent;
            this.outlookClient = outlookClient;
            this.applicationDataPath = applicationDataPath;
            this.itemProdId = itemProdId;
            // SyncToLocal awaits SyncToRemote at its end, so awaiting it here covers both
            // directions before Run completes.
            await SyncToLocal();
        }

        /// <summary>
        /// Synchronize data
        /// </summary>
        private async Task SyncToLocal()
        {
            // Failures outside the per-folder handlers land in the catch below, which only logs,
            // so the upload pass still runs afterwards.
            try
            {
                SyncLogger.Instance.Log("*** Sync DAV to Outlook ***");
                // Resets the working directory to the temp root; later steps switch into typed
                // subfolders before using relative temp file names.
                Directory.SetCurrentDirectory(GlobalVariable.TmpPath);
                // Folders that take server changes: any transfer type other than LocalToRemote and
                // Disabled, so RemoteToLocal folders and any other enabled type are visited here,
                // while LocalToRemote folders are handled only by SyncToRemote.
                List<FolderListEntity> enabledFolders = FoldersToSync.Where(s => s.TransferType != EnumTransferType.LocalToRemote && s.TransferType != EnumTransferType.Disabled).ToList();
                // Counts non-empty server entries across all folders of this pass and keys
                // remoteItemsList, so keys stay distinct within the pass, e.g. five entries in the
                // first folder and three in the second are numbered 1 to 8.
                int itemCount = 0;
                if (null != enabledFolders)
                {
                    foreach (FolderListEntity folder in enabledFolders)
                    {
                        //DAV Folder Engine
                        try
                        {
                            // Progress counter for this folder. The call after it clears the
                            // folder's error flag, so a folder that failed in an earlier run is
                            // retried; any failure below sets it again, and SyncToRemote then
                            // skips a flagged folder unless it is LocalToRemote.
                            int folderItemCount = 0;
                            //update local error state
                            SetFolderErrorState(folder, false);
                            #region Items
                            
                            //webdav client
                            Resource davFolder = new WebdavConnectionProvider().GetWebdavResource(folder.RemoteSrc, folder.Username, EncryptionHelper.Decrypt(folder.Password), userAgent);
                            // Only the ETag property is requested in the listing; it is compared
                            // with the ETag stored in the transfer log to detect server changes.
                            PropertyName[] pn = new PropertyName[] {DavProperty.GetETag};

                            
                            // Timeout is in milliseconds and integer division drops the remainder,
                            // e.g. 100000 logs as 100 seconds and 1500 as 1.
                            SyncLogger.Instance.Log("* Connection timeout: " + (davFolder.Timeout / 1000) + " seconds");
                            SyncLogger.Instance.Log("* Dav Folder: " + folder.RemoteSrc);
                            
                            //check remote folder existence
                            try
                            {
                                // A missing collection or any exception while checking marks the
                                // folder as failed and moves to the next folder before Outlook is
                                // touched.
                                if (!davFolder.Exists())
                                {
                                    SetFolderErrorState(folder, true);
                                    SyncLogger.Instance.Log("Remote folder does not exist: " + folder.RemoteSrc, LogLevel.ERROR);
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                SetFolderErrorState(folder, true);
                                SyncLogger.Instance.Log("Cannot connect to server: " + folder.RemoteSrc, LogLevel.ERROR);
                                SyncLogger.Instance.LogException(ex);
                                continue;
                            }

                            //check local time
                            try
                            {
                                // Passes the response left by the existence check to
                                // DavHelper.VerifyResponseDate; a false result flags and skips the
                                // folder, while an exception from the check is only logged and the
                                // folder proceeds.
                                if (!DavHelper.VerifyResponseDate(davFolder.HttpWebResponse))
                                {
                                    SetFolderErrorState(folder, true);
                                    SyncLogger.Instance.Log("Cannot verify local date", LogLevel.ERROR);
                                    continue;
                                }
                            }
                            catch(Exception ex)
                            {
                                SyncLogger.Instance.LogException(ex);
                            }
                            
                            SyncLogger.Instance.Log("* Outlook Folder: " + folder.LocalSrc);
                            
                            // outlookFolder and outlookItems are released after the item loop;
                            // davTmpFolder selects the temp subfolder that downloads go to.
                            RDOFolder outlookFolder = null;
                            RDOItems outlookItems = null;
                            string davTmpFolder = null;
                            //outlook
                            try
                            {
                                // Opens the Outlook folder for the configured type and path; a
                                // failure flags the folder and skips it.
                                outlookFolder = outlookClient.GetFolder((EnumDavFolderType) folder.FolderType, folder.LocalSrc);
                            }
                            catch (Exception ex)
                            {
                                SetFolderErrorState(folder, true);
                                SyncLogger.Instance.Log("Cannot connect to outlook Folder: " + folder.LocalSrc, LogLevel.ERROR);
                                SyncLogger.Instance.LogException(ex);
                                continue;
                            }
                            //set temp folder
                            if (folder.FolderType == EnumDavFolderType.Calendar || folder.FolderType == EnumDavFolderType.Task)
                            {
                                // Download subfolder by type: calendar and task each have their
                                // own, and every other type shares the contact subfolder, matching
                                // the subfolder each AddLocal*Item method reads from.
                                davTmpFolder = folder.FolderType == EnumDavFolderType.Calendar ? GlobalVariable.TmpRemoteCalendar : GlobalVariable.TmpRemoteTask;
                            }
                            else
                            {
                                davTmpFolder = GlobalVariable.TmpRemoteContact;
                            }
                            // The enum's GetHashCode result is passed to EnumHelper as the numeric
                            // value to name in the log.
                            SyncLogger.Instance.Log("* Sync Type: " + EnumHelper.GetEnumValue(typeof(EnumTransferType), folder.TransferType.GetHashCode()));
                            SyncLogger.Instance.Log("* Folder Type: " + EnumHelper.GetEnumValue(typeof(EnumDavFolderType), folder.FolderType.GetHashCode()));

                            //fix uids and delete duplicate entries
                            await outlookClient.FixFolderItemUIDsAsync((EnumDavFolderType)folder.FolderType, folder.LocalSrc);

                            //get items
                            outlookItems = outlookFolder.Items;

                            //gather directory items
                            ResourceInfo[] davCalendarItems = null;
                            try
                            {
                                // Lists the collection with ETags; a listing failure flags the
                                // folder and skips it, so no deletions or downloads happen on a
                                // partial view.
                                davCalendarItems = davFolder.List(folder.RemoteSrc.AbsoluteUri, pn );
                                SyncLogger.Instance.Log("Listing "+davCalendarItems.Length+" server items");
                            }
                            catch (Exception ex)
                            {
                                SetFolderErrorState(folder, true);
                                SyncLogger.Instance.Log("Cannot retreive server items", LogLevel.ERROR);
                                SyncLogger.Instance.LogException(ex);
                                continue;
                            }

                            // Logging only: prints the escaped last path segment of each entry,
                            // e.g. ".../cal/abc.ics" prints "abc.ics" while an address ending in
                            // "/" prints nothing.
                            for (Int32 jj = 0; jj < davCalendarItems.Length; jj++)
                            {
                                Int32 index = davCalendarItems[jj].Address.LastIndexOf("/");
                                if (Uri.EscapeDataString(davCalendarItems[jj].Address.Substring(index + 1, davCalendarItems[jj].Address.Length - index - 1)) != "")
                                {
                                    SyncLogger.Instance.Log(" - " + Uri.EscapeDataString(davCalendarItems[jj].Address.Substring(index + 1, davCalendarItems[jj].Address.Length - index - 1)));
                                }
                            }
                            
                            SyncLogger.Instance.Log("Iterate server items");
                            // RemoteToLocal only: removes Outlook items whose logged server file
                            // is no longer listed, since SyncToRemote never uploads for this
                            // transfer type and would not carry the deletion itself.
                            if (folder.TransferType == EnumTransferType.RemoteToLocal)
                            {
                                foreach (TransferLogEntity localItem in opTransferLog.SearchByFolder((int)folder.Id))
                                {

                                    // Rebuilds the server address from RemoteSrc and the logged
                                    // filename and unescapes it, then matches listed addresses
                                    // either raw or escaped, e.g. Filename "my%20event.ics"
                                    // becomes ".../my event.ics".
                                    string localItemlocation = Uri.UnescapeDataString(folder.RemoteSrc + "/" + localItem.Filename);
                                    //delete outlook item
                                    if (!Array.Exists(davCalendarItems, x => (x.Address == localItemlocation || Uri.EscapeDataString(x.Address) == localItemlocation)))
                                    {
                                        // Rows in error state are left alone, so an item whose
                                        // import failed is not deleted here.
                                        if (localItem.ErrorState == false)
                                        {
                                            SyncLogger.Instance.Log("Status: Delete");
                                            // The item UID lives in ReceivedByName, so this filter
                                            // finds the paired Outlook item; when none exists the
                                            // log row stays as well.
                                            if (outlookItems.Find("ReceivedByName='" + localItem.Uid + "'") != null)
                                            {
                                                RDOMail item = outlookItems.Find("ReceivedByName='" + localItem.Uid + "'");
                                                try
                                                {
                                                    // The Outlook item goes first and the row only
                                                    // after, so a failed delete keeps the row and the
                                                    // next run tries again.
                                                    item.Delete();
                                                    SyncLogger.Instance.Log("Local item deleted");
                                                    //delte transfer log
                                                    opTransferLog.Delete((int)localItem.Id);
                                                    SyncLogger.Instance.Log("Item deleted from database");
                                                }
                                                catch (Exception ex)
                                                {
                                                    SyncLogger.Instance.Log("Cannot delete local item", LogLevel.ERROR);
                                                    SyncLogger.Instance.LogException(ex);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Counts every listed entry, including skipped ones, and names the
                            // temp files, e.g. the seventh entry "abc.ics" is downloaded as
                            // "7.ics".
                            Int32 itemIndex = 0;
                            for (int i = 0; i < davCalendarItems.Length; i++)
                            {
                                itemIndex++;
                                // Each entry has its own try, so one failing item is logged with
                                // its address and the loop moves on.
                                try
                                {
                                    //get item uids
                                    String itemlocation = HttpUtility.UrlDecode(davCalendarItems[i].Address);
                                    // Last segment of the URL-decoded address, e.g.
                                    // ".../cal/my%20event.ics" yields "my event.ics"; an address
                                    // ending in "/" yields an empty name and is skipped next.
                                    String itemFilename = itemlocation.Substring(itemlocation.LastIndexOf("/") + 1, itemlocation.Length - itemlocation.LastIndexOf("/") - 1);
                                    if(String.IsNullOrEmpty(itemFilename))
                                        continue;
                                    // Reports progress before the work; folderItemCount counts
                                    // only non-empty entries while the total is the full listing
                                    // length.
                                    statusHandler(LanguageHelper.GetText("SyncingToOutlook"), folder.LocalSrc, folderItemCount++, davCalendarItems.Length);
                                    // Incremented before the ETag read, so an entry skipped for a
                                    // missing ETag still uses up a key.
                                    itemCount++;
                                    // Re-escapes the filename and puts it back into the decoded
                                    // address, e.g. "my event.ics" becomes "my%20event.ics"; this
                                    // escaped name is also what the log stores as Filename.
                                    String itemNameEscapeData = Uri.EscapeDataString(itemFilename);
                                    itemlocation = itemlocation.Replace(itemFilename, itemNameEscapeData);
                                    //get remote item etag
                                    String itemEtag = null;

                                    try
                                    {
                                        // Reads the ETag from the listing; an entry without one is
                                        // logged and skipped, and stays out of remoteItemsList for
                                        // the second pass.
                                        itemEtag = davCalendarItems[i].Properties[DavProperty.GetETag].Value;
                                    }
                                    catch (Exception ex)
                                    {
                                        SyncLogger.Instance.Log(itemIndex + ") " + itemNameEscapeData + "(Cannot get etag)", LogLevel.ERROR);
                                        SyncLogger.Instance.LogException(ex);
                                      continue;
                                    }
                                    SyncLogger.Instance.Log(itemIndex + ") " + itemNameEscapeData + " Etag: " + itemEtag);

                                    //find transfer log
                                    List<TransferLogEntity> tlogList = opTransferLog.SearchByFolderAndFilename((int)folder.Id, itemNameEscapeData);

                                    //item not found in database
                                    if (tlogList == null || tlogList.Count == 0)
                                    {
                                        //check for CAM
                                        if (outlookItems.Find("ReceivedByName='" + Path.GetFileNameWithoutExtension(itemNameEscapeData) + "'") != null)
                                        {
                                            //set remote item list for any delete status
                                            remoteItemsList[itemCount] = itemlocation;
                                            // No log row, but an Outlook item already carries the
                                            // filename without extension as UID, e.g. "abc.ics"
                                            // gives "abc": the pairing is recorded with the
                                            // current ETag and Outlook time instead of
                                            // downloading, and the address was already added to
                                            // remoteItemsList above.
                                            try
                                            {
                                                RDOMail item = outlookItems.Find("ReceivedByName='" + Path.GetFileNameWithoutExtension(itemNameEscapeData) + "'");

                                                //insert data into database
                                                SyncLogger.Instance.Log("Item transfer log not found in database");
                                                // Outlook time with milliseconds removed, then
                                                // converted to UTC, e.g. 10:15:30.456 local becomes
                                                // 10:15:30 in UTC; SyncToRemote truncates the same
                                                // way before comparing, so an untouched item is not
                                                // seen as newer.
                                                DateTime localLastModified = item.LastModificationTime;
                                                localLastModified = localLastModified.AddMilliseconds(-localLastModified.Millisecond).ToUniversalTime();
                                                // TransferToLocal true marks the row as last moved
                                                // from the server into Outlook.
                                                opTransferLog.Insert(new TransferLogEntity() { Uid = item.ReceivedByName, Etag = itemEtag, LastModified = localLastModified, TransferToLocal = true, FolderListId = folder.Id, Filename = itemNameEscapeData, ErrorState = false });
                                                SyncLogger.Instance.Log("Item transfer log inserted into database");
                                            }
                                            catch (Exception ex)
                                            {
                                                SyncLogger.Instance.Log("Cannot inserted transfer log into database", LogLevel.ERROR);
                                                SyncLogger.Instance.LogException(ex);
                                                continue;
                                            }
                                            // An adopted item skips the download below whether or
                                            // not the insert succeeded.
                                            continue;
                                        }
                                        //create item
                                        SyncLogger.Instance.Log("Status: Create");
                                        //check folder type
                                        Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, davTmpFolder));
                                        //calendar folder
                                        if (folder.FolderType == EnumDavFolderType.Calendar)
                                        {
                                            //download items
                                            try
                                            {
                                                // Downloads into the typed temp subfolder as
                                                // "<itemIndex><extension>", the name
                                                // AddLocalCalendarItem opens; a failed download
                                                // leaves no row and no remoteItemsList entry, so the
                                                // next run treats the item as new again.
                                                davFolder.Download(itemlocation, itemIndex + Path.GetExtension(itemNameEscapeData));
                                                SyncLogger.Instance.Log("Item downloaded: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)));
                                            }
                                            catch (Exception ex)
                                            {
                                                SyncLogger.Instance.Log("Cannot download item: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)), LogLevel.ERROR);
                                                SyncLogger.Instance.LogException(ex);
                                                continue;
                                            }
                                            //add item to local
                                            AddLocalCalendarItem(folder, outlookFolder, outlookItems, itemNameEscapeData, itemEtag, itemIndex);//file path and uid
                                        }
                                        //task folder folder
                                        else if (folder.FolderType == EnumDavFolderType.Task)
                                        {
                                            //download items
                                            try
                                            {
                                              
                                                // Same download as the calendar branch, into the
                                                // task subfolder that AddLocalTaskItem reads.
                                                davFolder.Download(itemlocation, itemIndex + Path.GetExtension(itemNameEscapeData));
                                          
                                                SyncLogger.Instance.Log("Item downloaded: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)));
                                            }
                                            catch (Exception ex)
                                            {
                                                SyncLogger.Instance.Log("Cannot download item: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)), LogLevel.ERROR);
                                                SyncLogger.Instance.LogException(ex);
                                                continue;
                                            }
                                            //add item to local
                                            AddLocalTaskItem(folder, outlookFolder, outlookItems, itemNameEscapeData, itemEtag, itemIndex);//file path and uid
                                        }
                                        else//contact folder
                                        {
                                            // Any folder type other than calendar or task is
                                            // handled as contacts, downloaded into the contact
                                            // subfolder for AddLocalContactItem.
                                            try
                                            {
                                                //download item
                                                davFolder.Download(itemlocation, itemIndex + Path.GetExtension(itemNameEscapeData));
                                                SyncLogger.Instance.Log("Item downloaded: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)));
                                            }
                                            catch (Exception ex)
                                            {
                                                SyncLogger.Instance.Log("Cannot download item: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)), LogLevel.ERROR);
                                                SyncLogger.Instance.LogException(ex);
                                                continue;
                                            }
                                            //add item to local
                                            AddLocalContactItem(folder, outlookFolder, outlookItems, itemNameEscapeData, itemEtag, itemIndex);//file path and uid
                                        }
                                        //set uid to remote items list
                                        remoteItemsList[itemCount] = itemlocation;
                                    }
                                    //item is found in database
                                    else
                                    {
                                        // Only the first matching row is used when several share
                                        // the filename.
                                        TransferLogEntity localDatabaseItem = tlogList[0];

                                        // The logged item is gone from Outlook. Unless the row is
                                        // in error state or the folder is RemoteToLocal, the
                                        // deletion is carried to the server; otherwise control
                                        // falls through to the ETag check, so the item is
                                        // downloaded again only if the server changed it.
                                        if (outlookItems.Find("ReceivedByName='" + localDatabaseItem.Uid + "'") == null)
                                        {
                                            //check error state...
                                            if (localDatabaseItem.ErrorState == false)
                                            {
                                                //check sync type
                                                if (folder.TransferType != EnumTransferType.RemoteToLocal)
                                                {
                                                    // A successfully deleted server item is left out of
                                                    // remoteItemsList, so SyncToRemote does not count it
                                                    // as present.
                                                    SyncLogger.Instance.Log("Status: Delete");
                                                    //remove remote item
                                                    try
                                                    {
                                                        //send delete request
                                                        davFolder.Delete(itemlocation);
                                                        // Collects the status code and every response header
                                                        // for the log.
                                                        string sout = "Response Header" + Environment.NewLine + " Status Code: " + davFolder.HttpWebResponse.StatusCode.ToString();
                                                        for (int ii = 0; ii < davFolder.HttpWebResponse.Headers.Count; ii++)
                                                        {
                                                            sout += "\n" + davFolder.HttpWebResponse.Headers.Keys[ii] + ": " + davFolder.HttpWebResponse.Headers[ii];
                                                        }
                                                        SyncLogger.Instance.Log("Delete remote item");
                                                        SyncLogger.Instance.Log(sout);
                                                        //check response code
                                                        if (davFolder.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && davFolder.HttpWebResponse.StatusCode != HttpStatusCode.OK)
                                                        {
                                                            // Only 204 or 200 counts as deleted; any other
                                                            // status keeps the row and also skips the
                                                            // remoteItemsList entry.
                                                            SyncLogger.Instance.Log("Response is not NoContent. Status Code: " + davFolder.HttpWebResponse.StatusCode, LogLevel.ERROR);
                                                            continue;
                                                        }

                                                        //delete transfer log if request checked out
                                                        SyncLogger.Instance.Log("Delete item log from database");
                                                        // The row is removed only once the server confirmed
                                                        // the delete.
                                                        opTransferLog.Delete((int)localDatabaseItem.Id);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        SyncLogger.Instance.Log("Cannot delete remote item", LogLevel.ERROR);
                                                        SyncLogger.Instance.LogException(ex);
                                                        continue;
                                                    }
                                                    // Skips the remaining steps, including the
                                                    // remoteItemsList entry below.
                                                    continue;
                                                }
                                            }
                                        }
                                        //set remote item list for any delete status
                                        remoteItemsList[itemCount] = itemlocation;

                                        //compare etag
                                        if (itemEtag != localDatabaseItem.Etag)
                                        {
                                            //update item
                                            SyncLogger.Instance.Log("Status: Update");
                                            // Update path: the typed helper deletes the Outlook
                                            // item with the same UID, imports the downloaded copy
                                            // in its place and stores the new ETag on the existing
                                            // row.
                                            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, davTmpFolder));
                                            if (folder.FolderType == EnumDavFolderType.Calendar)
                                            {
                                                // A failed download leaves the row with its old
                                                // ETag, so the next run still sees a difference and
                                                // retries.
                                                try
                                                {
                                                    //download items
                                                    davFolder.Download(itemlocation, itemIndex + Path.GetExtension(itemNameEscapeData));
                                                    SyncLogger.Instance.Log("Item downloaded: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)));
                                                }
                                                catch (Exception ex)
                                                {
                                                    SyncLogger.Instance.Log("Cannot download item: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)), LogLevel.ERROR);
                                                    SyncLogger.Instance.LogException(ex);
                                                    continue;
                                                }
                                                //import item
                                                AddLocalCalendarItem(folder, outlookFolder, outlookItems, itemNameEscapeData, itemEtag, itemIndex);//file path and uid
                                            }
                                            else if (folder.FolderType == EnumDavFolderType.Task)
                                            {
                                                //download items
                                                try
                                                {
                                                    
                                                    // Same download into the task subfolder that
                                                    // AddLocalTaskItem reads.
                                                    davFolder.Download(itemlocation, itemIndex + Path.GetExtension(itemNameEscapeData));
                                                    
                                                    SyncLogger.Instance.Log("Item downloaded: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)));
                                                }
                                                catch (Exception ex)
                                                {
                                                    SyncLogger.Instance.Log("Cannot download item: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)), LogLevel.ERROR);
                                                    SyncLogger.Instance.LogException(ex);
                                                    continue;
                                                }
                                                //import item
                                                AddLocalTaskItem(folder, outlookFolder, outlookItems, itemNameEscapeData, itemEtag, itemIndex);//file path and uid
                                            }
                                            else
                                            {
                                                // Contact update download, read back by
                                                // AddLocalContactItem from the contact subfolder.
                                                try
                                                {
                                                    //download item
                                                    davFolder.Download(itemlocation, itemIndex + Path.GetExtension(itemNameEscapeData));
                                                    SyncLogger.Instance.Log("Item downloaded: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)));
                                                }
                                                catch (Exception ex)
                                                {
                                                    SyncLogger.Instance.Log("Cannot download item: " + Path.Combine(GlobalVariable.TmpPath, davTmpFolder, itemIndex + Path.GetExtension(itemNameEscapeData)), LogLevel.ERROR);
                                                    SyncLogger.Instance.LogException(ex);
                                                    continue;
                                                }
                                                //import item
                                                AddLocalContactItem(folder, outlookFolder, outlookItems, itemNameEscapeData, itemEtag, itemIndex);//file path and uid
                                            }
                                        }
                                        else
                                        {
                                            //pass item
                                            SyncLogger.Instance.Log("Pass item");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Logs the raw listed address of the failing entry.
                                    SyncLogger.Instance.Log("Sync From DAV To Outlook (Items Loop), Item Address: " + davCalendarItems[i].Address, LogLevel.ERROR);
                                    SyncLogger.Instance.LogException(ex);
                                }
                            }
                            // Releases the folder's Outlook COM objects; if that throws, continue
                            // moves to the next folder and the assignments below are skipped.
                            try
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookFolder.Items);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookItems);
                            }
                            catch
                            {
                                continue;
                            }
                            //free up memory
                            davFolder = null;
                            // Local references are dropped so the GC.Collect after the folder loop
                            // can reclaim them.
                            pn = null;
                            outlookFolder = null;
                            davTmpFolder = null;
                            davCalendarItems = null;
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // Any failure not handled inside the folder flags it, which also makes
                            // SyncToRemote skip it unless it is LocalToRemote.
                            SetFolderErrorState(folder, true);
                            SyncLogger.Instance.Log("Sync From DAV To Outlook (Folders Loop)", LogLevel.ERROR);
                            SyncLogger.Instance.LogException(ex);
                            continue;
                        }
                    }
                }
                // Forces a collection once all folders are done and their local references
                // dropped.
                GC.Collect();
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Sync From DAV To Outlook", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
            }
            // Placed after the catch, so the upload pass runs even when this pass failed.
            await SyncToRemote();
        }

        /// <summary>
        /// Sync To Remote
        /// </summary>
        private async Task SyncToRemote()
        {
            try
            {
                //sync to remote as CALENDAR folder
                SyncLogger.Instance.Log("*** Sync Outlook to DAV ***");
                // Resets to the temp root as SyncToLocal does; the AddRemote*Item methods switch
                // into their own subfolders.
                Directory.SetCurrentDirectory(GlobalVariable.TmpPath);
                // Folders that send Outlook changes: any type other than RemoteToLocal and
                // Disabled.
                List<FolderListEntity> enabledFolders = FoldersToSync.Where(s => s.TransferType != EnumTransferType.RemoteToLocal && s.TransferType != EnumTransferType.Disabled).ToList();
                // Continues numbering after the first pass's highest key, or from 0 when the map
                // is empty, e.g. keys up to 12 make the first LocalToRemote entry 13.
                int itemCount = remoteItemsList.Keys.DefaultIfEmpty(0).Max();
                if (null != enabledFolders)
                {
                    foreach (FolderListEntity folder in enabledFolders)
                    {
                        //DAV Folder Engine
                        try
                        {
                            //skip folders in error state from the to-local pass
                            if (folder.TransferType == EnumTransferType.LocalToRemote)
                                SetFolderErrorState(folder, false);
                            else if (folder.ErrorState == true)
                                continue;
                            // A folder reaching this line is either LocalToRemote, whose error
                            // flag was just cleared because the first pass never visits it, or a
                            // folder whose flag is currently clear.
                            int folderItemCount = 0;
                            #region Items

                            //webdav client
                            Resource davFolder = new WebdavConnectionProvider().GetWebdavResource(folder.RemoteSrc, folder.Username, EncryptionHelper.Decrypt(folder.Password), userAgent);
                            // ETag-only listing property, used by the LocalToRemote listing below.
                            PropertyName[] pn = new PropertyName[] { DavProperty.GetETag };

                            
                            SyncLogger.Instance.Log("* Connection timeout: " + (davFolder.Timeout / 1000) + " seconds");
                            SyncLogger.Instance.Log("* DAV Folder: " + folder.RemoteSrc);

                            //check remote folder existence
                            try
                            {
                                // Same existence check as the first pass, flagging and skipping
                                // the folder on a missing collection or an exception.
                                if (!davFolder.Exists())
                                {
                                    SetFolderErrorState(folder, true);
                                    SyncLogger.Instance.Log("Remote folder does not exist: " + folder.RemoteSrc, LogLevel.ERROR);
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                SetFolderErrorState(folder, true);
                                SyncLogger.Instance.Log("Cannot connect to server: " + folder.RemoteSrc, LogLevel.ERROR);
                                SyncLogger.Instance.LogException(ex);
                                continue;
                            }

                            //check local time
                            try
                            {
                                // Same response check as in SyncToLocal, except that an exception
                                // here is ignored without logging and the folder proceeds.
                                if (!DavHelper.VerifyResponseDate(davFolder.HttpWebResponse))
                                {
                                    SetFolderErrorState(folder, true);
                                    SyncLogger.Instance.Log("Cannot verify local date", LogLevel.ERROR);
                                    continue;
                                }
                            }
                            catch
                            {
                            }

                            
                            SyncLogger.Instance.Log("* Outlook Folder: " + folder.LocalSrc);
                            
                            RDOFolder outlookFolder = null;
                            RDOItems outlookItems = null;
                            String itemFileExtension = null;
                            //outlook
                            try
                            {
                                // Opens the Outlook folder; failure flags the folder and skips it.
                                outlookFolder = outlookClient.GetFolder((EnumDavFolderType)folder.FolderType, folder.LocalSrc);
                            }
                            catch (Exception ex)
                            {
                                SetFolderErrorState(folder, true);
                                SyncLogger.Instance.Log("Cannot connect to outlook Folder: " + folder.LocalSrc, LogLevel.ERROR);
                                SyncLogger.Instance.LogException(ex);
                                continue;
                            }
                            //set file extension
                            if (folder.FolderType == EnumDavFolderType.Calendar || folder.FolderType == EnumDavFolderType.Task)
                            {
                                // Extension for an item that has no logged filename: .ics for
                                // calendar and task folders, .vcf for every other type.
                                itemFileExtension = ".ics";
                            }
                            else
                            {
                                itemFileExtension = ".vcf";
                            }
                            SyncLogger.Instance.Log("* Sync Type: " + EnumHelper.GetEnumValue(typeof(EnumTransferType), folder.TransferType.GetHashCode()));
                            SyncLogger.Instance.Log("* Folder Type: " + EnumHelper.GetEnumValue(typeof(EnumDavFolderType), folder.FolderType.GetHashCode()));

                            //fix uids and delete duplicate entries
                            await outlookClient.FixFolderItemUIDsAsync((EnumDavFolderType)folder.FolderType, folder.LocalSrc);

                            //sync to remote
                            //get items
                            outlookItems = outlookFolder.Items;
                            // Logs the count and each item's UID before any changes are made.
                            SyncLogger.Instance.Log("Listing "+outlookItems.Count+" outlook items");
                            // Items are enumerated as dynamic, so RDO members such as
                            // ReceivedByName resolve at run time.
                            foreach (dynamic item in outlookItems)
                            {
                                SyncLogger.Instance.Log(" - " + item.ReceivedByName);
                            }
                            
                            SyncLogger.Instance.Log("Iterate outlook items");
                            //delete remote item(remove from remote if removed from outlook)
                            if (folder.TransferType == EnumTransferType.LocalToRemote)
                            {
                                //gather remote items list
                                ResourceInfo[] davItems = davFolder.List(folder.RemoteSrc.AbsoluteUri, pn);
                                // LocalToRemote folders were not listed in the first pass, so
                                // their server entries are added here, numbered after the existing
                                // keys.
                                for (Int32 ii = 0; ii < davItems.Length; ii++)
                                {
                                    Int32 itemIndex = ++itemCount;
                                    //get item uids
                                    String itemNameDecode = HttpUtility.UrlDecode(davItems[ii].Address);
                                    //check directories
                                    if (itemNameDecode.EndsWith("/"))
                                    {
                                        // A trailing slash is trimmed so a collection entry yields
                                        // its own name rather than an empty segment, e.g.
                                        // ".../cal/" becomes ".../cal" with segment "cal".
                                        itemNameDecode = itemNameDecode.Substring(0, itemNameDecode.Length - 1);
                                    }

                                    //set address
                                    String itemFilename = itemNameDecode.Substring(itemNameDecode.LastIndexOf("/") + 1, itemNameDecode.Length - itemNameDecode.LastIndexOf("/") - 1);
                                    // Produces the same decoded-address-with-escaped-name form as
                                    // the first pass, so both passes fill remoteItemsList
                                    // consistently.
                                    String itemFilenameEscapeData = Uri.EscapeDataString(itemFilename);
                                    itemNameDecode = itemNameDecode.Replace(itemFilename, itemFilenameEscapeData);
                                    // Every listed address is recorded, including the collection's
                                    // own entry.
                                    remoteItemsList[itemIndex] = itemNameDecode;
                                }

                                //delete server item
                                foreach (TransferLogEntity localDatabaseItem in opTransferLog.SearchByFolder((int)folder.Id))
                                {
                                    //search for exist items on outlook
                                    if (outlookItems.Find("ReceivedByName='" + localDatabaseItem.Uid + "'") == null)
                                    {
                                        //check exist in ignore list
                                        if (localDatabaseItem.ErrorState == false)
                                        {
                                            //delete server items
                                            String remoteItemlocation = folder.RemoteSrc + "/" + Uri.EscapeDataString(localDatabaseItem.Filename);

                                            //search for exist item in remote
                                            if (remoteItemsList.ContainsValue(remoteItemlocation))
                                            {
                                                // Reached for a log row whose UID no longer exists
                                                // in Outlook, that is not in error state, and whose
                                                // address, RemoteSrc plus the escaped logged
                                                // filename, is in remoteItemsList: the Outlook
                                                // deletion is carried to the server.
                                                SyncLogger.Instance.Log("Status: Delete");

                                                //send delete request
                                                try
                                                {
                                                    // Deletes on the server, then logs status and
                                                    // headers.
                                                    davFolder.Delete(remoteItemlocation);
                                                    String sout = "    -> Response Header" + Environment.NewLine + "           Status Code: " + davFolder.HttpWebResponse.StatusCode.ToString();
                                                    for (int iii = 0; iii < davFolder.HttpWebResponse.Headers.Count; iii++)
                                                    {
                                                        sout += "\n           " + davFolder.HttpWebResponse.Headers.Keys[iii] + ": " + davFolder.HttpWebResponse.Headers[iii];
                                                    }
                                                    SyncLogger.Instance.Log("Delete remote item");
                                                    SyncLogger.Instance.Log(sout);
                                                    //check response code
                                                    if (davFolder.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && davFolder.HttpWebResponse.StatusCode != HttpStatusCode.OK)
                                                    {
                                                        // Any status other than 204 or 200 keeps the row so
                                                        // the delete is attempted again next run.
                                                        SyncLogger.Instance.Log("Response is not NoContent. Status Code: " + davFolder.HttpWebResponse.StatusCode, LogLevel.ERROR);
                                                        continue;
                                                    }

                                                    //remove from transfer log
                                                    SyncLogger.Instance.Log("Delete item log from database");
                                                    // The row is removed only after the server confirmed
                                                    // the delete.
                                                    opTransferLog.Delete((int)localDatabaseItem.Id);
                                                }
                                                catch (Exception ex)
                                                {
                                                    SyncLogger.Instance.Log("Cannot delete remote item", LogLevel.ERROR);
                                                    SyncLogger.Instance.LogException(ex);
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Numbers Outlook items from 1 and is passed to the AddRemote*Item
                            // methods as the temp file index, e.g. the third item of a calendar is
                            // exported as "3.ics".
                            int i = 0;
                            // Total taken before the loop for progress reporting.
                            int itemTotal = outlookItems.Count;
                            foreach (dynamic item in outlookItems)
                            {
                                //update item count
                                i++;
                                try
                                {
                                    TransferLogEntity tlog = null;
                                    // Progress is reported before the item is examined.
                                    statusHandler(LanguageHelper.GetText("SyncingToDavServer"), folder.LocalSrc, folderItemCount++, itemTotal);
                                    //get item uids
                                    String itemUid = item.ReceivedByName;
                                    //check uid
                                    if (String.IsNullOrEmpty(itemUid))
                                    {
                                        // Items without a UID are skipped, since every lookup and
                                        // remote filename is built from it.
                                        SyncLogger.Instance.Log("Error: UID is null (EntryID => " + item.EntryID

                                            + ")", LogLevel.ERROR);
                                        continue;
                                    }
                                    // Reuses the logged filename when one exists, otherwise UID
                                    // plus extension, e.g. UID "abc" in a calendar gives
                                    // "abc.ics".
                                    String itemFilename = GetItemFilename(itemUid, (int)folder.Id, itemFileExtension);
                                    // Address in the same form as remoteItemsList values, so
                                    // ContainsValue below tells whether the server listed it.
                                    String remoteItemlocation = folder.RemoteSrc + "/" + itemFilename;
                                    
                                    SyncLogger.Instance.Log(i + ") " + itemFilename + " LastModified: " + item.LastModificationTime.ToString());

                                    //find transfer log
                                    List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(itemUid, (int)folder.Id);
                                    // Only the first matching row is used.
                                    if (tlogList != null && tlogList.Count > 0)
                                    {
                                        tlog = tlogList[0];
                                    }

                                    //check remote items list
                                    if (!remoteItemsList.ContainsValue(remoteItemlocation))
                                    {
                                        //remote item not found
                                        if (tlog != null && tlog.ErrorState == false)
                                        {
                                            //check sync status- if sync type LOCALTOREMOTE, device will not
                                            //accept remote changes...
                                            if (folder.TransferType != EnumTransferType.LocalToRemote)
                                            {
                                                // Not on the server, logged without error, and the
                                                // folder also takes server changes: the item is
                                                // treated as deleted on the server, so the Outlook
                                                // item and its row are removed.
                                                SyncLogger.Instance.Log("Status: Delete");
                                                //delete local item
                                                try
                                                {
                                                    // The Outlook item goes first; if deleting it fails
                                                    // the row stays for the next run.
                                                    item.Delete();
                                                    SyncLogger.Instance.Log("Local item deleted");
                                                    opTransferLog.Delete((int)tlog.Id);
                                                    SyncLogger.Instance.Log("Transfer log deleted from database");
                                                }
                                                catch (Exception ex)
                                                {
                                                    SyncLogger.Instance.Log("Cannot delete local item", LogLevel.ERROR);
                                                    SyncLogger.Instance.LogException(ex);
                                                    continue;
                                                }
                                                continue;
                                            }
                                            //compare date to transfer log
                                            if (item.LastModificationTime.AddMilliseconds(-item.LastModificationTime.Millisecond).ToUniversalTime() > tlog.LastModified)
                                            {
                                                //create remote item
                                                SyncLogger.Instance.Log("Status: Create");

                                                // LocalToRemote: a logged item missing from the
                                                // server is recreated only if Outlook modified it
                                                // after the logged time, both sides in whole-second
                                                // UTC, e.g. logged 10:15:30 and modified
                                                // 10:15:30.800 compare equal and the item passes.
                                                if (folder.FolderType == EnumDavFolderType.Calendar)
                                                {
                                                    // isCreate true sends If-None-Match:* with no ETag;
                                                    // i names the temp file.
                                                    AddRemoteCalendarItem(folder, (RDOAppointmentItem)item, itemFilename, remoteItemlocation, true, null, i);
                                                }
                                                else if (folder.FolderType == EnumDavFolderType.Task)
                                                {
                                                    AddRemoteTaskItem(folder, (RDOTaskItem)item, itemFilename, remoteItemlocation, true, null, i);
                                                }
                                                else
                                                {
                                                    AddRemoteContactItem(folder, (RDOContactItem)item, itemFilename, remoteItemlocation, true, null, i);
                                                }
                                            }
                                            else
                                            {
                                                // Unchanged items are not recreated on the server.
                                                SyncLogger.Instance.Log("Pass item", LogLevel.INFO);
                                                continue;
                                            }
                                        }
                                        else//not found on transfer log
                                        {
                                            //create remote item
                                            SyncLogger.Instance.Log("Status: Create");

                                            // Reached with no log row, or with a row in error
                                            // state, so a create upload with If-None-Match:* is
                                            // attempted for either.
                                            if (folder.FolderType == EnumDavFolderType.Calendar)
                                            {
                                                AddRemoteCalendarItem(folder, (RDOAppointmentItem)item, itemFilename, remoteItemlocation, true, null, i);
                                            }
                                            else if (folder.FolderType == EnumDavFolderType.Task)
                                            {
                                                AddRemoteTaskItem(folder, (RDOTaskItem)item, itemFilename, remoteItemlocation, true, null, i);
                                            }
                                            else
                                            {
                                                AddRemoteContactItem(folder, (RDOContactItem)item, itemFilename, remoteItemlocation, true, null, i);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //remote item found
                                        if (tlog != null)
                                        {
                                            // On the server and logged: uploaded only if Outlook
                                            // changed it after the logged time, sending the logged
                                            // ETag as If-Match so the server refuses if its copy
                                            // changed since.
                                            if (item.LastModificationTime.AddMilliseconds(-item.LastModificationTime.Millisecond).ToUniversalTime() > tlog.LastModified)
                                            {
                                                //update remote item
                                                SyncLogger.Instance.Log("Status: Update");

                                                if (folder.FolderType == EnumDavFolderType.Calendar)
                                                {
                                                    AddRemoteCalendarItem(folder, (RDOAppointmentItem)item, itemFilename, remoteItemlocation, false, tlog.Etag, i);
                                                }
                                                else if (folder.FolderType == EnumDavFolderType.Task)
                                                {
                                                    AddRemoteTaskItem(folder, (RDOTaskItem)item, itemFilename, remoteItemlocation, false, tlog.Etag, i);
                                                }
                                                else
                                                {
                                                    AddRemoteContactItem(folder, (RDOContactItem)item, itemFilename, remoteItemlocation, false, tlog.Etag, i);
                                                }
                                            }
                                            else
                                            {
                                                //pass item
                                                SyncLogger.Instance.Log("Pass item", LogLevel.INFO);
                                                // Unchanged on both sides.
                                                continue;
                                            }
                                        }
                                        else//not found on transfer log
                                        {
                                            //save transfer log
                                            try
                                            {
                                                // On the server but unlogged: the pairing is
                                                // recorded with the server's current ETag, fetched
                                                // by a getetag property request, and Outlook's
                                                // truncated time, without uploading.
                                                SyncLogger.Instance.Log("Item transfer log not found in database");
                                                String itemLocalEtag = "0";
                                                PropertyName PROP = new PropertyName("getetag", "DAV:");
                                                Property p = null;
                                                p = davFolder.GetProperty(remoteItemlocation, PROP);
                                                SyncLogger.Instance.Log("ETag request for transfer log");
                                                // If the property request fails, the catch logs and
                                                // skips the item, leaving no row.
                                                itemLocalEtag = p.Value;
                                                SyncLogger.Instance.Log("ETag Response: " + itemLocalEtag);
                                                DateTime localItemModified = item.LastModificationTime;
                                                // Same truncation to whole seconds in UTC as the
                                                // comparisons above.
                                                localItemModified = localItemModified.AddMilliseconds(-localItemModified.Millisecond).ToUniversalTime();

                                                //insert data into database
                                                opTransferLog.Insert(new TransferLogEntity() { Uid = item.ReceivedByName, Etag = itemLocalEtag, LastModified = localItemModified, TransferToLocal = false, FolderListId = folder.Id, Filename = itemFilename, ErrorState = false });
                                                SyncLogger.Instance.Log("Item transfer log inserted into database");
                                            }
                                            catch (Exception ex)
                                            {
                                                SyncLogger.Instance.Log("Cannot inserted transfer log into database", LogLevel.ERROR);
                                                SyncLogger.Instance.LogException(ex);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Logs the failing item's UID through dynamic access.
                                    SyncLogger.Instance.Log("Sync From Outlook To DAV (Items Loop), UID: " + item.ReceivedByName, LogLevel.ERROR);
                                    SyncLogger.Instance.LogException(ex);
                                }
                            }
                            // Releases the folder's COM objects; a failure skips to the next
                            // folder.
                            try
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookFolder.Items);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookItems);
                            }
                            catch
                            {
                                continue;
                            }
                            //free up memory
                            davFolder = null;
                            pn = null;
                            outlookFolder = null;
                            itemFileExtension = null;
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // Unlike the first pass, a failure here does not flag the folder.
                            SyncLogger.Instance.Log("Sync From Outlook To DAV (Folder Loop)", LogLevel.ERROR);
                            SyncLogger.Instance.LogException(ex);
                            continue;
                        }
                    }
                }
                // After the collection, remoteItemsList is cleared, so the next run starts
                // numbering from zero and no stale address counts as present.
                GC.Collect();
                //free up memory
                remoteItemsList.Clear();
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Sync From Outlook To DAV", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Add local calendar item
        /// </summary>
        private void AddLocalCalendarItem(FolderListEntity folder, RDOFolder localFolder, RDOItems localItems, string remoteItemFilename, string remoteItemETag, Int32 index)
        {
            // Row for the UID read from the file, or null for an item not yet logged.
            TransferLogEntity tlog = null;
            //update temp folder path
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpRemoteCalendar));
            //get item content
            String remoteItemContent = null;
            // Opens "<index><extension>" in the calendar download subfolder, the name SyncToLocal
            // downloaded to, e.g. index 7 and "abc.ics" give "7.ics"; UTF-8 with byte-order-mark
            // detection.
            using (StreamReader reader = new StreamReader(index+Path.GetExtension(remoteItemFilename), Encoding.UTF8, true))
            {
                remoteItemContent = reader.ReadToEnd();
                reader.Dispose();
            }
            if (remoteItemContent == null)
            {
                SyncLogger.Instance.Log("DAV item content is null", LogLevel.ERROR);
                return;
            }

            //check vevent item...
            if (!remoteItemContent.Contains("BEGIN:VEVENT"))
            {
                // A file without a VEVENT block returns before any Outlook or log change.
                SyncLogger.Instance.Log("Item pass (Not VEVENT item)", LogLevel.ERROR);
                return;
            }

            //sleep...
            Thread.Sleep(100);

            //get event uid...
            String remoteItemUid = ItemContentHelper.GetPropertyValueOfItem(remoteItemContent, "UID:",true);
            //search transfer log by uid
            List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(remoteItemUid, (int)folder.Id);
            // The row is found by the UID in the content, not by filename.
            if (tlogList != null && tlogList.Count > 0)
            {
                tlog = tlogList[0];
            }            

            //create outlook item
            RDOAppointmentItem newOutlookItem = (RDOAppointmentItem)localFolder.Items.Add(rdoItemType.olAppointmentItem);

                //CHECK OUTLOOK ITEM
            if (localItems.Find("ReceivedByName='" + remoteItemUid + "'") != null)
            {
                // An Outlook item with the same UID is deleted before the import, so an update
                // replaces the item; the new item object was already created above.
                localItems.Find("ReceivedByName='" + remoteItemUid + "'").Delete();
                SyncLogger.Instance.Log("Outlook item removed");
                Thread.Sleep(100);
            }

            //import ics file-->outlook validates timezone
            try
            {
                // Imports the iCalendar file into the new item; a failure returns without touching
                // the log.
                newOutlookItem.Import(index+Path.GetExtension(remoteItemFilename), rdoSaveAsType.olICal);
                SyncLogger.Instance.Log("Outlook item imported");
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Cannot import Outlook item", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }

            //set uid
            newOutlookItem.ReceivedByName = remoteItemUid;

            //CHECK FOR PAST EVENTS
            if (newOutlookItem.StartUTC < DateTime.UtcNow)
            {
                // For events that started before now, the reminder follows the folder's
                // EnableReminderForPastEvents; future events keep the imported setting.
                newOutlookItem.ReminderSet = ((folder.EnableReminderForPastEvents == true) ? true : false);
            }

            //save outlook file
            SyncLogger.Instance.Log("Content:");
            SyncLogger.Instance.Log(remoteItemContent);
            try
            {
                // A failed save flags an existing row and stores the new ETag, so the next
                // SyncToLocal sees an unchanged ETag and passes the item, and deletion checks in
                // both passes skip error rows; a new item gets no row.
                newOutlookItem.Save();
                SyncLogger.Instance.Log("Item imported to Outlook");
            }
            catch (Exception ex)
            {
                //update remote item error state
                if (tlog != null)
                {
                    tlog.ErrorState = true;
                    tlog.Etag = remoteItemETag;
                    opTransferLog.Update(tlog);
                }
                SyncLogger.Instance.Log("Cannot import item to Outlook", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }
            // Released before the pause and the temp file delete.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(newOutlookItem);
            newOutlookItem = null;

            //sleep for a while- lock file handle
            Thread.Sleep(300);

            //delete temp file
            if (File.Exists(index+Path.GetExtension(remoteItemFilename)))
            {
                // The temp file is removed once the import is saved.
                File.Delete(index+Path.GetExtension(remoteItemFilename));
                SyncLogger.Instance.Log("Temp file deleted");
            }

            //get outlook last modified
            DateTime localItemModified = localItems.Find("ReceivedByName='" + remoteItemUid + "'").LastModificationTime;
            // Time read back from the saved item via its UID and truncated to whole seconds in
            // UTC, so SyncToRemote does not see the item as changed since this import.
            localItemModified = localItemModified.AddMilliseconds(-localItemModified.Millisecond).ToUniversalTime();
            SyncLogger.Instance.Log("Outlook Last Modified: " + localItemModified.ToString());

            //update database
            if (tlog != null)
            {
                // Existing row: new ETag, Outlook time, TransferToLocal true and error flag
                // cleared; otherwise a new row with the escaped filename is inserted.
                tlog.Etag = remoteItemETag;
                tlog.LastModified = localItemModified;
                tlog.TransferToLocal = true;
                tlog.ErrorState = false;
                opTransferLog.Update(tlog);
                SyncLogger.Instance.Log("Item transfer log updated in database");
            }
            else
            {
                //insert transfer log
                opTransferLog.Insert(new TransferLogEntity() { Uid = remoteItemUid, Etag = remoteItemETag, LastModified = localItemModified, TransferToLocal = true, FolderListId = folder.Id, Filename = remoteItemFilename, ErrorState = false });
                SyncLogger.Instance.Log("Item transfer log inserted into database");
            }
            SyncLogger.Instance.Log("Continue DAV items");
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(newOutlookItem);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add remote calendar item
        /// </summary>
        private void AddRemoteCalendarItem(FolderListEntity folder, RDOAppointmentItem localItem, string localItemFilename, String remoteItemAddress, bool isCreate, string localItemETag = null, Int32 index = 0)
        {
            // Row for the Outlook item's UID; null means the upload creates the first row.
            TransferLogEntity tlog = null;
            //search transfer log by uid and folder
            List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(localItem.ReceivedByName, (int)folder.Id);
            if (tlogList != null && tlogList.Count > 0)
            {
                tlog = tlogList[0];
            }
            
            //webdav client
            Resource davFolder = new WebdavConnectionProvider().GetWebdavResource(folder.RemoteSrc, folder.Username, EncryptionHelper.Decrypt(folder.Password), userAgent);
            //change directory
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalCalendar));
            //export outlook item as ics
            try
            {
                // Exports to "<index><extension>" in the local calendar temp subfolder, e.g. index
                // 3 and "abc.ics" give "3.ics"; an export failure is only logged and reading
                // proceeds.
                localItem.SaveAs(index+Path.GetExtension(localItemFilename), rdoSaveAsType.olICal);
                SyncLogger.Instance.Log("Item exported from Outlook: " + index + Path.GetExtension(localItemFilename));
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Cannot export item from Outlook: " + index + Path.GetExtension(localItemFilename), LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
            }

            //get item content
            String localItemContent = null;
            // Reads the exported file as UTF-8 with byte-order-mark detection.
            using (StreamReader reader = new StreamReader(index + Path.GetExtension(localItemFilename), Encoding.UTF8, true))
            {
                localItemContent = reader.ReadToEnd();
                reader.Dispose();
            }
            if (localItemContent == null)
            {
                SyncLogger.Instance.Log("Outlook item content is null", LogLevel.ERROR);
                return;
            }
            //sleep- wait 100ms for filesystem
            Thread.Sleep(100);

            //get event timezone name
            String timezone = TimeZoneHelper.GetTimeZoneName(ItemContentHelper.GetPropertyValueOfItem(localItemContent, "TZID:", false), false);

            //fix necessary values on item content...
            localItemContent = ItemContentHelper.CheckUID(localItemContent, localItem.ReceivedByName, EnumDavFolderType.Calendar);
            // The content passes through helper rewrites in order: UID set from ReceivedByName,
            // PRODID from itemProdId, then the calendar TZID from the name TimeZoneHelper derived.
            localItemContent = ItemContentHelper.CheckPRODID(localItemContent, itemProdId, EnumDavFolderType.Calendar);
            localItemContent = ItemContentHelper.CheckTZID(localItemContent, timezone);
            //correct tzid values
            localItemContent = ItemContentHelper.CheckTZIDofProperty(localItemContent, "DTSTART;", timezone);
            // TZID parameters of DTSTART, DTEND and EXDATE are given the same timezone name.
            localItemContent = ItemContentHelper.CheckTZIDofProperty(localItemContent, "DTEND;", timezone);
            localItemContent = ItemContentHelper.CheckTZIDofProperty(localItemContent, "EXDATE;", timezone);

            //prepare webdav request
            if (isCreate)
            {
                // HTTP If-None-Match: * makes the PUT fail when a resource already exists at the
                // address, so a create never overwrites a server item.
                davFolder.RequestHeader = new string[] { "If-None-Match:*" };
                SyncLogger.Instance.Log("Adding If-None-Match:*");
            }
            else
            {
                // HTTP If-Match with the logged ETag makes the PUT fail when the server copy
                // changed since it was last logged.
                davFolder.RequestHeader = new string[] { "If-Match:" + localItemETag };
                SyncLogger.Instance.Log("Adding If-Match:" + localItemETag);
            }
            davFolder.ContentType = "text/calendar; charset=utf-8";
            //fix ics file
            SyncLogger.Instance.Log("Content:");
            SyncLogger.Instance.Log(localItemContent);
            // Rewrites the temp file with the adjusted content; WriteLine appends a newline,
            // unlike the task and contact writers.
            using (StreamWriter sout = new StreamWriter(index + Path.GetExtension(localItemFilename), false))
            {
                sout.WriteLine(localItemContent);
                sout.Flush();
                sout.Close();
            }
            //upload file
            try
            {
                // Only 201 or 204 counts as stored; any other status returns with the row
                // untouched and the temp file left in place.
                davFolder.Upload(remoteItemAddress, index + Path.GetExtension(localItemFilename));
                string sout = "   -> Response Header" + Environment.NewLine + "           Status Code: " + davFolder.HttpWebResponse.StatusCode.ToString();
                for (int i = 0; i < davFolder.HttpWebResponse.Headers.Count; i++)
                {
                    sout += Environment.NewLine + "           " + davFolder.HttpWebResponse.Headers.Keys[i] + ": " + davFolder.HttpWebResponse.Headers[i];
                }
                SyncLogger.Instance.Log("Upload item");
                SyncLogger.Instance.Log(sout);
                if (davFolder.HttpWebResponse.StatusCode != HttpStatusCode.Created && davFolder.HttpWebResponse.StatusCode != HttpStatusCode.NoContent)
                {
                    SyncLogger.Instance.Log("Response: NoContent/Created. Status code: " + davFolder.HttpWebResponse.StatusCode, LogLevel.ERROR);
                    return;
                }
            }
            catch (Exception ex)
            {
                //update transfer log error state
                SetTransferLogErrorState(tlog, true);

                // An exception flags an existing row through SetTransferLogErrorState, which
                // ignores null for items not yet logged.
                SyncLogger.Instance.Log("Cannot upload item", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }
            //wait 100ms for server file
            Thread.Sleep(100);

            //REMOVE ALL PROPERTY HEADERS
            davFolder.ContentType = null;

            //get response etag...
            String remoteItemETag = davFolder.HttpWebResponse.GetResponseHeader("Etag");
            //send property request if etag is null
            if (String.IsNullOrEmpty(remoteItemETag))
            {
                // Without an ETag header the ETag is requested as a getetag property; if that
                // fails, "0" is stored instead.
                try
                {
                    SyncLogger.Instance.Log("Cannot get etag. Re-Sending..", LogLevel.ERROR);
                    PropertyName PROP = new PropertyName("getetag", "DAV:");
                    Property p = null;
                    p = davFolder.GetProperty(remoteItemAddress, PROP);
                    remoteItemETag = p.Value;
                    SyncLogger.Instance.Log("ETag Response: " + remoteItemETag);
                }
                catch (Exception ex)
                {
                    remoteItemETag = "0";
                    SyncLogger.Instance.Log("Cannot get etag", LogLevel.ERROR);
                    SyncLogger.Instance.LogException(ex);
                }
            }
            else
            {
                SyncLogger.Instance.Log("ETag: " + remoteItemETag);
            }
            //get remote item address
            String remoteItemResponseLocation = davFolder.HttpWebResponse.GetResponseHeader("Location");
            //check response location
            if (remoteItemResponseLocation != null && remoteItemResponseLocation != "")
            {
                // Takes the last segment of a Location header and escapes it, e.g.
                // ".../cal/xyz.ics" gives "xyz.ics"; when it differs from the filename, the
                // server's name replaces it.
                Int32 index2 = remoteItemResponseLocation.LastIndexOf("/");
                remoteItemResponseLocation = Uri.EscapeDataString(remoteItemResponseLocation.Substring(index2 + 1, remoteItemResponseLocation.Length - index2 - 1));
                //set file name
                if (localItemFilename != remoteItemResponseLocation)
                {
                    SyncLogger.Instance.Log("Detected new location: " + remoteItemResponseLocation);
                    // The new name also sets the extension used for the temp file deletion below.
                    localItemFilename = remoteItemResponseLocation;
                    if (tlog != null)
                    {
                        // The row takes the new name and its stem as UID, e.g. "xyz.ics" gives UID
                        // "xyz".
                        tlog.Uid = Path.GetFileNameWithoutExtension(remoteItemResponseLocation);
                        tlog.Filename = localItemFilename;
                        tlog.ErrorState = false;
                        opTransferLog.Update(tlog);
                    }
                    // The Outlook item gets the same UID and is saved, keeping it paired with the
                    // renamed row.
                    localItem.ReceivedByName = Path.GetFileNameWithoutExtension(remoteItemResponseLocation);
                    localItem.Save();
                    SyncLogger.Instance.Log("Setting new location: " + remoteItemResponseLocation);
                }
            }

            //sleep- wait 100ms for filesystem
            Thread.Sleep(100);

            //rm temp file
            if (File.Exists(index + Path.GetExtension(localItemFilename)))
            {
                // Temp file removed after the upload and any rename.
                File.Delete(index + Path.GetExtension(localItemFilename));
                SyncLogger.Instance.Log("Temp file deleted");
            }

            //get new localItemModified and fix-truncate miliseconds
            DateTime localItemModified = localItem.LastModificationTime;
            // Time read after the upload and any save above, truncated to whole seconds in UTC, so
            // the item is not seen as newer next run.
            localItemModified = localItemModified.AddMilliseconds(-localItemModified.Millisecond).ToUniversalTime();

            //upadte database
            if (tlog != null)
            {
                // Existing row: server ETag, Outlook time, TransferToLocal false and error flag
                // cleared; otherwise a new row is inserted under the final filename.
                tlog.Etag = remoteItemETag;
                tlog.LastModified = localItemModified;
                tlog.TransferToLocal = false;
                tlog.ErrorState = false;
                opTransferLog.Update(tlog);
                SyncLogger.Instance.Log("Item transfer log updated in database");
            }
            else
            {
                //insert transfer log
                opTransferLog.Insert(new TransferLogEntity() { Uid = localItem.ReceivedByName, Etag = remoteItemETag, LastModified = localItemModified, TransferToLocal = false, FolderListId = folder.Id, Filename = localItemFilename, ErrorState = false });
                SyncLogger.Instance.Log("Item transfer log inserted into database");
            }
            SyncLogger.Instance.Log("Continue Outlook items");
            try
            {
                // Releases the item the caller's loop is enumerating; the caller does not use it
                // again after this returns normally.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(localItem);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add local task item
        /// </summary>
        private void AddLocalTaskItem(FolderListEntity folder, RDOFolder localFolder, RDOItems localItems, string remoteItemFilename, string remoteItemETag, Int32 index)
        {
            // Row for the UID read from the file, or null for an unlogged task.
            TransferLogEntity tlog = null;
            //update temp folder path
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpRemoteTask));
            //get item content
            String remoteItemContent = null;
            // Opens "<index><extension>" in the task download subfolder, where SyncToLocal put the
            // file.
            using (StreamReader reader = new StreamReader(index + Path.GetExtension(remoteItemFilename), Encoding.UTF8, true))
            {
                remoteItemContent = reader.ReadToEnd();
                reader.Dispose();
            }
            if (remoteItemContent == null)
            {
                SyncLogger.Instance.Log("DAV item content is null", LogLevel.ERROR);
                return;
            }

            //check vtodo item...
            if (!remoteItemContent.Contains("BEGIN:VTODO"))
            {
                // A file without a VTODO block returns before any Outlook or log change.
                SyncLogger.Instance.Log("Item pass (Not VTODO item)", LogLevel.ERROR);
                return;
            }

            //sleep...
            Thread.Sleep(100);

            //get event uid...
            String remoteItemUid = ItemContentHelper.GetPropertyValueOfItem(remoteItemContent, "UID:",true);
            //search transfer log by uid
            List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(remoteItemUid, (int)folder.Id);
            // Row found by the UID in the content.
            if (tlogList != null && tlogList.Count > 0)
            {
                tlog = tlogList[0];
            }            

            //create outlook item
            RDOTaskItem newOutlookItem = (RDOTaskItem)localFolder.Items.Add(rdoItemType.olTaskItem);

            //CHECK OUTLOOK ITEM
            if (localItems.Find("ReceivedByName='" + remoteItemUid + "'") != null)
            {
                // An Outlook task with the same UID is deleted before the import, so an update
                // replaces it.
                localItems.Find("ReceivedByName='" + remoteItemUid + "'").Delete();
                SyncLogger.Instance.Log("Outlook item removed");
                Thread.Sleep(100);
            }

            //import ics file-->outlook validates timezone
            try
            {
                // Imports the file as a VTODO; a failure returns without a log change.
                newOutlookItem.Import(index + Path.GetExtension(remoteItemFilename), rdoSaveAsType.olVToDo);
                SyncLogger.Instance.Log("Outlook item imported");
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Cannot import Outlook item", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }

            //set uid
            newOutlookItem.ReceivedByName = remoteItemUid;

            //CHECK FOR PAST EVENTS
            if (newOutlookItem.StartDate.ToUniversalTime() < DateTime.UtcNow)
            {
                // Tasks whose start date, converted to UTC, lies before now take the reminder
                // setting from the folder.
                newOutlookItem.ReminderSet = ((folder.EnableReminderForPastEvents == true) ? true : false);
            }

            //save outlook file
            SyncLogger.Instance.Log("Content:");
            SyncLogger.Instance.Log(remoteItemContent);
            try
            {
                // A failed save flags an existing row with the new ETag, which makes the next run
                // pass the item; new tasks get no row.
                newOutlookItem.Save();
                SyncLogger.Instance.Log("Item imported to Outlook");
            }
            catch (Exception ex)
            {
                //update remote item error state
                if (tlog != null)
                {
                    tlog.ErrorState = true;
                    tlog.Etag = remoteItemETag;
                    opTransferLog.Update(tlog);
                }
                SyncLogger.Instance.Log("Cannot import item to Outlook", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(newOutlookItem);
            newOutlookItem = null;

            //sleep for a while- lock file handle
            Thread.Sleep(300);

            //delete temp file
            if (File.Exists(index + Path.GetExtension(remoteItemFilename)))
            {
                // Temp file removed once the task is saved.
                File.Delete(index + Path.GetExtension(remoteItemFilename));
                SyncLogger.Instance.Log("Temp file deleted");
            }

            //get outlook last modified
            DateTime localItemModified = localItems.Find("ReceivedByName='" + remoteItemUid + "'").LastModificationTime;
            // Time read back via the UID and truncated to whole seconds in UTC, matching
            // SyncToRemote's comparisons.
            localItemModified = localItemModified.AddMilliseconds(-localItemModified.Millisecond).ToUniversalTime();
            SyncLogger.Instance.Log("Outlook Last Modified: " + localItemModified.ToString());

            //update database
            if (tlog != null)
            {
                // Existing row updated with ETag, time, TransferToLocal true and cleared error
                // flag; otherwise a new row is inserted.
                tlog.Etag = remoteItemETag;
                tlog.LastModified = localItemModified;
                tlog.TransferToLocal = true;
                tlog.ErrorState = false;
                opTransferLog.Update(tlog);
                SyncLogger.Instance.Log("Item transfer log updated in database");
            }
            else
            {
                //insert transfer log
                opTransferLog.Insert(new TransferLogEntity() { Uid = remoteItemUid, Etag = remoteItemETag, LastModified = localItemModified, TransferToLocal = true, FolderListId = folder.Id, Filename = remoteItemFilename, ErrorState = false });
                SyncLogger.Instance.Log("Item transfer log inserted into database");
            }
            SyncLogger.Instance.Log("Continue DAV items");
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(newOutlookItem);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add remote task item
        /// </summary>
        private void AddRemoteTaskItem(FolderListEntity folder, RDOTaskItem localItem, string localItemFilename, String remoteItemAddress, bool isCreate, string localItemETag = null, Int32 index = 0)
        {
            // Row for the task's UID; null means a first upload.
            TransferLogEntity tlog = null;
            //search transfer log by uid and folder
            List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(localItem.ReceivedByName, (int)folder.Id);
            if (tlogList != null && tlogList.Count > 0)
            {
                tlog = tlogList[0];
            }
            
            //webdav client
            Resource davFolder = new WebdavConnectionProvider().GetWebdavResource(folder.RemoteSrc, folder.Username, EncryptionHelper.Decrypt(folder.Password), userAgent);
            //change directory
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalTask));
            //export outlook item as ics
            try
            {
                // Exports the task as VTODO to "<index><extension>" in the local task temp
                // subfolder; an export failure is only logged.
                localItem.SaveAs(index + Path.GetExtension(localItemFilename), rdoSaveAsType.olVToDo);
                SyncLogger.Instance.Log("Item exported from Outlook: " + index + Path.GetExtension(localItemFilename));
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Cannot export item from Outlook: " + index + Path.GetExtension(localItemFilename), LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
            }

            //get item content
            String localItemContent = null;
            // Reads the exported file as UTF-8.
            using (StreamReader reader = new StreamReader(index + Path.GetExtension(localItemFilename), Encoding.UTF8, true))
            {
                localItemContent = reader.ReadToEnd();
                reader.Dispose();
            }
            if (localItemContent == null)
            {
                SyncLogger.Instance.Log("Outlook item content is null", LogLevel.ERROR);
                return;
            }
            //sleep- wait 100ms for filesystem
            Thread.Sleep(100);

            //get event timezone name
            String timezone = TimeZoneHelper.GetTimeZoneName(ItemContentHelper.GetPropertyValueOfItem(localItemContent, "TZID:", false), false);

            //fix necessary values on item content...
            localItemContent = ItemContentHelper.CheckUID(localItemContent, localItem.ReceivedByName, EnumDavFolderType.Task);
            // Same UID, PRODID and TZID rewrites as calendar items, with the task type passed to
            // the helpers.
            localItemContent = ItemContentHelper.CheckPRODID(localItemContent, itemProdId, EnumDavFolderType.Task);
            localItemContent = ItemContentHelper.CheckTZID(localItemContent, timezone);
            //correct tzid values
            localItemContent = ItemContentHelper.CheckTZIDofProperty(localItemContent, "DTSTART;", timezone);
            // Tasks adjust DUE where calendar items adjust DTEND.
            localItemContent = ItemContentHelper.CheckTZIDofProperty(localItemContent, "DUE;", timezone);
            localItemContent = ItemContentHelper.CheckTZIDofProperty(localItemContent, "EXDATE;", timezone);

            //prepare webdav request
            if (isCreate)
            {
                // HTTP create-only condition, so an existing server item is not overwritten.
                davFolder.RequestHeader = new string[] { "If-None-Match:*" };
                SyncLogger.Instance.Log("Adding If-None-Match:*");
            }
            else
            {
                // HTTP If-Match with the logged ETag, refused if the server copy changed since.
                davFolder.RequestHeader = new string[] { "If-Match:" + localItemETag };
                SyncLogger.Instance.Log("Adding If-Match:" + localItemETag);
            }
            davFolder.ContentType = "text/calendar; charset=utf-8";
            //fix ics file
            SyncLogger.Instance.Log("Content:");
            SyncLogger.Instance.Log(localItemContent);
            using (StreamWriter sout = new StreamWriter(index + Path.GetExtension(localItemFilename), false))
            {
                // Writes without a trailing newline.
                sout.Write(localItemContent);
                sout.Flush();
                sout.Close();
            }
            //upload file
            try
            {
                // Only 201 or 204 counts as stored; another status returns with the row unchanged.
                davFolder.Upload(remoteItemAddress, index + Path.GetExtension(localItemFilename));
                string sout = "   -> Response Header" + Environment.NewLine + "           Status Code: " + davFolder.HttpWebResponse.StatusCode.ToString();
                for (int i = 0; i < davFolder.HttpWebResponse.Headers.Count; i++)
                {
                    sout += Environment.NewLine + "           " + davFolder.HttpWebResponse.Headers.Keys[i] + ": " + davFolder.HttpWebResponse.Headers[i];
                }
                SyncLogger.Instance.Log("Upload item");
                SyncLogger.Instance.Log(sout);
                if (davFolder.HttpWebResponse.StatusCode != HttpStatusCode.Created && davFolder.HttpWebResponse.StatusCode != HttpStatusCode.NoContent)
                {
                    SyncLogger.Instance.Log("Response: NoContent/Created. Status code: " + davFolder.HttpWebResponse.StatusCode, LogLevel.ERROR);
                    return;
                }
            }
            catch (Exception ex)
            {
                //update transfer log error state
                SetTransferLogErrorState(tlog, true);

                // An exception flags an existing row; a null row is ignored.
                SyncLogger.Instance.Log("Cannot upload item", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }
            //wait 100ms for server file
            Thread.Sleep(100);

            //REMOVE ALL PROPERTY HEADERS
            davFolder.ContentType = null;

            //get response etag...
            String remoteItemETag = davFolder.HttpWebResponse.GetResponseHeader("Etag");
            //send property request if etag is null
            if (String.IsNullOrEmpty(remoteItemETag))
            {
                // Missing ETag header falls back to a getetag request, then to "0".
                try
                {
                    SyncLogger.Instance.Log("Cannot get etag. Re-Sending..", LogLevel.ERROR);
                    PropertyName PROP = new PropertyName("getetag", "DAV:");
                    Property p = null;
                    p = davFolder.GetProperty(remoteItemAddress, PROP);
                    remoteItemETag = p.Value;
                    SyncLogger.Instance.Log("ETag Response: " + remoteItemETag);
                }
                catch (Exception ex)
                {
                    remoteItemETag = "0";
                    SyncLogger.Instance.Log("Cannot get etag", LogLevel.ERROR);
                    SyncLogger.Instance.LogException(ex);
                }
            }
            else
            {
                SyncLogger.Instance.Log("ETag: " + remoteItemETag);
            }
            //get remote item address
            String remoteItemResponseLocation = davFolder.HttpWebResponse.GetResponseHeader("Location");
            //check response location
            if (remoteItemResponseLocation != null && remoteItemResponseLocation != "")
            {
                // Location handling as for calendar items: a differing last segment renames the
                // row and the task's UID.
                Int32 index2 = remoteItemResponseLocation.LastIndexOf("/");
                remoteItemResponseLocation = Uri.EscapeDataString(remoteItemResponseLocation.Substring(index2 + 1, remoteItemResponseLocation.Length - index2 - 1));
                //set file name
                if (localItemFilename != remoteItemResponseLocation)
                {
                    SyncLogger.Instance.Log("Detected new location: " + remoteItemResponseLocation);
                    localItemFilename = remoteItemResponseLocation;
                    if (tlog != null)
                    {
                        tlog.Uid = Path.GetFileNameWithoutExtension(remoteItemResponseLocation);
                        tlog.Filename = localItemFilename;
                        tlog.ErrorState = false;
                        opTransferLog.Update(tlog);
                    }
                    // The task's UID follows the server's name and is saved.
                    localItem.ReceivedByName = Path.GetFileNameWithoutExtension(remoteItemResponseLocation);
                    localItem.Save();
                    SyncLogger.Instance.Log("Setting new location: " + remoteItemResponseLocation);
                }
            }

            //sleep- wait 100ms for filesystem
            Thread.Sleep(100);

            //rm temp file
            if (File.Exists(index + Path.GetExtension(localItemFilename)))
            {
                // Temp file removed after the upload and any rename.
                File.Delete(index + Path.GetExtension(localItemFilename));
                SyncLogger.Instance.Log("Temp file deleted");
            }

            //get new localItemModified and fix-truncate miliseconds
            DateTime localItemModified = localItem.LastModificationTime;
            // Post-upload time truncated to whole seconds in UTC.
            localItemModified = localItemModified.AddMilliseconds(-localItemModified.Millisecond).ToUniversalTime();

            //upadte database
            if (tlog != null)
            {
                // Row updated with ETag and time, TransferToLocal false and cleared flag;
                // otherwise inserted.
                tlog.Etag = remoteItemETag;
                tlog.LastModified = localItemModified;
                tlog.TransferToLocal = false;
                tlog.ErrorState = false;
                opTransferLog.Update(tlog);
                SyncLogger.Instance.Log("Item transfer log updated in database");
            }
            else
            {
                //insert transfer log
                opTransferLog.Insert(new TransferLogEntity() { Uid = localItem.ReceivedByName, Etag = remoteItemETag, LastModified = localItemModified, TransferToLocal = false, FolderListId = folder.Id, Filename = localItemFilename, ErrorState = false });
                SyncLogger.Instance.Log("Item transfer log inserted into database");
            }
            SyncLogger.Instance.Log("Continue Outlook items");
            try
            {
                // Releases the caller's enumerated task item.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(localItem);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add Local Contact Item
        /// </summary>
        private void AddLocalContactItem(FolderListEntity folder, RDOFolder localFolder, RDOItems localItems, string remoteItemFilename, string remoteItemETag, Int32 index)
        {
            // Row for the contact's UID, or null when unlogged.
            TransferLogEntity tlog = null;
            //update temp folder path
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpRemoteContact));
            //get item content
            String remoteItemContent = null;
            // Opens "<index><extension>" in the contact download subfolder; contact content is not
            // checked for a VCARD block.
            using (StreamReader reader = new StreamReader(index + Path.GetExtension(remoteItemFilename), Encoding.UTF8, true))
            {
                remoteItemContent = reader.ReadToEnd();
                reader.Dispose();
            }
            if (remoteItemContent == null)
            {
                SyncLogger.Instance.Log("DAV item content is null", LogLevel.ERROR);
                return;
            }

            //sleep...
            Thread.Sleep(100);

            //get contact uid...
            String remoteItemUid = ItemContentHelper.GetPropertyValueOfItem(remoteItemContent, "UID:",true);
            //search transfer log by uid
            List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(remoteItemUid, (int)folder.Id);
            // Row found by the UID in the content.
            if (tlogList != null && tlogList.Count > 0)
            {
                tlog = tlogList[0];
            }

            //prepare remote item content for photo
            String photoString = ItemContentHelper.GetPropertyValueOfItem(remoteItemContent, "PHOTO;", false);
            // A PHOTO whose parameters lack TYPE= gets "TYPE=PNG;ENCODING=" put in front, e.g.
            // "PHOTO;BASE64:..." becomes "PHOTO;TYPE=PNG;ENCODING=BASE64:...".
            if (photoString != null && !photoString.Contains("TYPE="))
            {
                //replace photo string
                remoteItemContent = remoteItemContent.Replace("PHOTO;" + photoString, "PHOTO;TYPE=PNG;ENCODING=" + photoString);
                //update temp contact file
                using (StreamWriter sout = new StreamWriter(index + Path.GetExtension(remoteItemFilename), false))
                {
                    // The temp file is rewritten so the import below reads the adjusted PHOTO
                    // line.
                    sout.Write(remoteItemContent);
                    sout.Flush();
                    sout.Close();
                }
                SyncLogger.Instance.Log("PHOTO prop replaced");
            }

            //create outlook item
            RDOContactItem newOutlookItem = (RDOContactItem)localFolder.Items.Add(rdoItemType.olContactItem);

            //CHECK OUTLOOK ITEM
            if (localItems.Find("ReceivedByName='" + remoteItemUid + "'") != null)
            {
                // An Outlook contact with the same UID is deleted before the import, so an update
                // replaces it.
                localItems.Find("ReceivedByName='" + remoteItemUid + "'").Delete();
                SyncLogger.Instance.Log("Outlook item removed");
                Thread.Sleep(100);
            }

            //import vcf file
            try
            {
                // Imports the vCard; contacts get no reminder handling.
                newOutlookItem.Import(index + Path.GetExtension(remoteItemFilename), rdoSaveAsType.olVCard);
                SyncLogger.Instance.Log("Outlook item imported");
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Cannot import Outlook item", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }

            //set uid
            newOutlookItem.ReceivedByName = remoteItemUid;

            //save outlook file
            SyncLogger.Instance.Log("Content:");
            SyncLogger.Instance.Log(remoteItemContent);
            try
            {
                // A failed save flags an existing row with the new ETag; new contacts get no row.
                newOutlookItem.Save();
                SyncLogger.Instance.Log("Item imported to Outlook");
            }
            catch (Exception ex)
            {
                //update remote item error state
                if (tlog != null)
                {
                    tlog.ErrorState = true;
                    tlog.Etag = remoteItemETag;
                    opTransferLog.Update(tlog);
                }
                SyncLogger.Instance.Log("Cannot import item to Outlook", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }
            System.Runtime.InteropServices.Marshal.ReleaseComObject(newOutlookItem);
            newOutlookItem = null;

            //sleep for a while- lock file handle
            Thread.Sleep(300);

            //delete temp file
            if (File.Exists(index + Path.GetExtension(remoteItemFilename)))
            {
                // Temp file removed once the contact is saved.
                File.Delete(index + Path.GetExtension(remoteItemFilename));
                SyncLogger.Instance.Log("Temp file deleted");
            }

            //get outlook last modified
            DateTime localItemModified = localItems.Find("ReceivedByName='" + remoteItemUid + "'").LastModificationTime;
            // Time read back via the UID and truncated to whole seconds in UTC.
            localItemModified = localItemModified.AddMilliseconds(-localItemModified.Millisecond).ToUniversalTime();
            SyncLogger.Instance.Log("Outlook Last Modified: " + localItemModified.ToString());

            //update database
            if (tlog != null)
            {
                // Existing row updated with TransferToLocal true and cleared flag; otherwise a new
                // row is inserted.
                tlog.Etag = remoteItemETag;
                tlog.LastModified = localItemModified;
                tlog.TransferToLocal = true;
                tlog.ErrorState = false;
                opTransferLog.Update(tlog);
                SyncLogger.Instance.Log("Item transfer log updated in database");
            }
            else
            {
                //insert transfer log
                opTransferLog.Insert(new TransferLogEntity() { Uid = remoteItemUid, Etag = remoteItemETag, LastModified = localItemModified, TransferToLocal = true, FolderListId = folder.Id, Filename = remoteItemFilename, ErrorState = false });
                SyncLogger.Instance.Log("Item transfer log inserted into database");
            }
            SyncLogger.Instance.Log("Continue DAV items");
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(newOutlookItem);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Add Remote Contact Item
        /// </summary>
        private void AddRemoteContactItem(FolderListEntity folder, RDOContactItem localItem, string localItemFilename, String remoteItemAddress, bool isCreate, string localItemETag = null, Int32 index = 0)
        {
            // Row for the contact's UID; null means a first upload.
            TransferLogEntity tlog = null;
            //search transfer log by uid and folder
            List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(localItem.ReceivedByName, (int)folder.Id);
            if (tlogList != null && tlogList.Count > 0)
            {
                tlog = tlogList[0];
            }
            
            //webdav client
            Resource davFolder = new WebdavConnectionProvider().GetWebdavResource(folder.RemoteSrc, folder.Username, EncryptionHelper.Decrypt(folder.Password), userAgent);
            //change directory
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalContact));
            //export outlook item as vcf
            try
            {
                // Exports as vCard to "<index><extension>" in the local contact temp subfolder; an
                // export failure is only logged.
                localItem.SaveAs(index + Path.GetExtension(localItemFilename), rdoSaveAsType.olVCard);
                SyncLogger.Instance.Log("Item exported from Outlook: " + index + Path.GetExtension(localItemFilename));
            }
            catch (Exception ex)
            {
                SyncLogger.Instance.Log("Cannot export item from Outlook: " + index + Path.GetExtension(localItemFilename), LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
            }

            //get item content
            String localItemContent = null;
            // Reads the exported vCard as UTF-8.
            using (StreamReader reader = new StreamReader(index + Path.GetExtension(localItemFilename), Encoding.UTF8, true))
            {
                localItemContent = reader.ReadToEnd();
                reader.Dispose();
            }
            if (localItemContent == null)
            {
                SyncLogger.Instance.Log("Outlook item content is null", LogLevel.ERROR);
                return;
            }
            //check quoted-printable values
            if (ItemContentHelper.QuotedPrintableExists(localItemContent))
            {
                // Quoted-printable values are decoded before any other rewrite.
                SyncLogger.Instance.Log("Quoted printables detected");
                //decode quoted printables...
                localItemContent = ItemContentHelper.DecodeQuotedPrintableInVcard(localItemContent);
                SyncLogger.Instance.Log("Quoted printables decoded");
            }
            //sleep- wait 100ms for filesystem
            Thread.Sleep(100);

            //fix necessary values on item content...
            localItemContent = ItemContentHelper.CheckUID(localItemContent, localItem.ReceivedByName, EnumDavFolderType.Contact);
            // UID and PRODID rewrites; contacts have no timezone handling.
            localItemContent = ItemContentHelper.CheckPRODID(localItemContent, itemProdId, EnumDavFolderType.Contact);
            //fix/replace local photo property
            String photoString = ItemContentHelper.GetPropertyValueOfItem(localItemContent, "PHOTO;", false);
            // Outbound PHOTO rewrite: without TYPE= the "ENCODING=" text is removed; with it,
            // "ENCODING=BASE64" becomes "ENCODING=b", e.g. "TYPE=JPEG;ENCODING=BASE64:..." becomes
            // "TYPE=JPEG;ENCODING=b:...".
            if (photoString != null)
            {
                String newPhotoString = "";
                if (!photoString.Contains("TYPE="))
                {
                    //replace type value "ENCODING=" with ""
                    newPhotoString = photoString.Replace("ENCODING=", string.Empty);
                }
                else
                {
                    //replace type value "ENCODING=<value>" with "ENCODING=b"
                    newPhotoString = photoString.Replace("ENCODING=BASE64", "ENCODING=b");
                }
                //replace photo string
                localItemContent = localItemContent.Replace("PHOTO;" + photoString, "PHOTO;" + newPhotoString);
                SyncLogger.Instance.Log("PHOTO prop replaced");
            }


            //prepare webdav request
            if (isCreate)
            {
                // HTTP create-only condition for a new contact.
                davFolder.RequestHeader = new string[] { "If-None-Match:*" };
                SyncLogger.Instance.Log("Adding If-None-Match:*");
            }
            else
            {
                // HTTP If-Match with the logged ETag for an update.
                davFolder.RequestHeader = new string[] { "If-Match:" + localItemETag };
                SyncLogger.Instance.Log("Adding If-Match:" + localItemETag);
            }
            // Content type for vCard uploads.
            davFolder.ContentType = "text/vcard; charset=utf-8";
            //fix vcf file
            SyncLogger.Instance.Log("Content:");
            SyncLogger.Instance.Log(localItemContent);
            using (StreamWriter sout = new StreamWriter(index + Path.GetExtension(localItemFilename), false))
            {
                // Writes the adjusted vCard without a trailing newline.
                sout.Write(localItemContent);
                sout.Flush();
                sout.Close();
            }
            //upload file
            try
            {
                // Only 201 or 204 counts as stored; another status returns with the row unchanged.
                davFolder.Upload(remoteItemAddress, index + Path.GetExtension(localItemFilename));
                string sout = "   -> Response Header" + Environment.NewLine + "           Status Code: " + davFolder.HttpWebResponse.StatusCode.ToString();
                for (int i = 0; i < davFolder.HttpWebResponse.Headers.Count; i++)
                {
                    sout += Environment.NewLine + "           " + davFolder.HttpWebResponse.Headers.Keys[i] + ": " + davFolder.HttpWebResponse.Headers[i];
                }
                SyncLogger.Instance.Log("Upload item");
                SyncLogger.Instance.Log(sout);
                if (davFolder.HttpWebResponse.StatusCode != HttpStatusCode.Created && davFolder.HttpWebResponse.StatusCode != HttpStatusCode.NoContent)
                {
                    SyncLogger.Instance.Log("Response: NoContent/Created. Status code: " + davFolder.HttpWebResponse.StatusCode, LogLevel.ERROR);
                    return;
                }
            }
            catch (Exception ex)
            {
                //update transfer log error state
                SetTransferLogErrorState(tlog, true);

                // An exception flags an existing row; null is ignored.
                SyncLogger.Instance.Log("Cannot upload item", LogLevel.ERROR);
                SyncLogger.Instance.LogException(ex);
                return;
            }
            //wait 100ms for server file
            Thread.Sleep(100);

            //REMOVE ALL PROPERTY HEADERS
            davFolder.ContentType = null;

            //rm temp file
            if (File.Exists(index + Path.GetExtension(localItemFilename)))
            {
                // Unlike the calendar and task versions, the temp file is deleted before the ETag
                // and Location handling, so a rename below does not affect it.
                File.Delete(index + Path.GetExtension(localItemFilename));
                SyncLogger.Instance.Log("Temp file deleted");
            }

            //get response etag...
            String remoteItemETag = davFolder.HttpWebResponse.GetResponseHeader("Etag");
            //send property request if etag is null
            if (String.IsNullOrEmpty(remoteItemETag))
            {
                // Missing ETag header falls back to a getetag request, then to "0".
                try
                {
                    SyncLogger.Instance.Log("Cannot get etag. Re-Sending..", LogLevel.ERROR);
                    PropertyName PROP = new PropertyName("getetag", "DAV:");
                    Property p = null;
                    p = davFolder.GetProperty(remoteItemAddress, PROP);
                    remoteItemETag = p.Value;
                    SyncLogger.Instance.Log("ETag Response: " + remoteItemETag);
                }
                catch (Exception ex)
                {
                    remoteItemETag = "0";
                    SyncLogger.Instance.Log("Cannot get etag", LogLevel.ERROR);
                    SyncLogger.Instance.LogException(ex);
                }
            }
            else
            {
                SyncLogger.Instance.Log("ETag: " + remoteItemETag);
            }
            //get remote item address
            String remoteItemResponseLocation = davFolder.HttpWebResponse.GetResponseHeader("Location");
            //check response location
            if (remoteItemResponseLocation != null && remoteItemResponseLocation != "")
            {
                // Location handling: a differing last segment renames the row and the contact's
                // UID.
                Int32 index2 = remoteItemResponseLocation.LastIndexOf("/");
                remoteItemResponseLocation = Uri.EscapeDataString(remoteItemResponseLocation.Substring(index2 + 1, remoteItemResponseLocation.Length - index2 - 1));
                //set file name
                if (localItemFilename != remoteItemResponseLocation)
                {
                    SyncLogger.Instance.Log("Detected new location: " + remoteItemResponseLocation);
                    localItemFilename = remoteItemResponseLocation;
                    if (tlog != null)
                    {
                        tlog.Uid = Path.GetFileNameWithoutExtension(remoteItemResponseLocation);
                        tlog.Filename = localItemFilename;
                        tlog.ErrorState = false;
                        opTransferLog.Update(tlog);
                    }
                    // The contact's UID follows the server's name and is saved.
                    localItem.ReceivedByName = Path.GetFileNameWithoutExtension(remoteItemResponseLocation);
                    localItem.Save();
                    SyncLogger.Instance.Log("Setting new location: " + remoteItemResponseLocation);
                }
            }

            //get new localItemModified and fix-truncate miliseconds
            DateTime localItemModified = localItem.LastModificationTime;
            // Post-upload time truncated to whole seconds in UTC.
            localItemModified = localItemModified.AddMilliseconds(-localItemModified.Millisecond).ToUniversalTime();

            //upadte database
            if (tlog != null)
            {
                // Row updated with ETag and time, TransferToLocal false and cleared flag;
                // otherwise inserted.
                tlog.Etag = remoteItemETag;
                tlog.LastModified = localItemModified;
                tlog.TransferToLocal = false;
                tlog.ErrorState = false;
                opTransferLog.Update(tlog);
                SyncLogger.Instance.Log("Item transfer log updated in database");
            }
            else
            {
                //insert transfer log
                opTransferLog.Insert(new TransferLogEntity() { Uid = localItem.ReceivedByName, Etag = remoteItemETag, LastModified = localItemModified, TransferToLocal = false, FolderListId = folder.Id, Filename = localItemFilename, ErrorState = false });
                SyncLogger.Instance.Log("Item transfer log inserted into database");
            }
            SyncLogger.Instance.Log("Continue Outlook items");
            try
            {
                // Releases the caller's enumerated contact item.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(localItem);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get Item Filename
        /// </summary>
        string GetItemFilename(String itemUid, Int32 folderId, String @extension)
        {
            //item file name (exchange clear 'ReceivedByName' property if item move another folder)
            String tmpFilename = itemUid + @extension;
            // Looks up the row for the UID within this folder.
            List<TransferLogEntity> tlogList = opTransferLog.SearchByUidAndFolder(itemUid, folderId);
            // A stored non-blank filename wins, e.g. UID "abc" with ".ics" gives "abc.ics" unless
            // the row holds a server-assigned "xyz.ics".
            if (tlogList != null && tlogList.Count > 0 && !String.IsNullOrWhiteSpace(tlogList[0].Filename))
            {
                tmpFilename = tlogList[0].Filename;
            }
            // Result is appended to RemoteSrc to address the item on the server.
            return tmpFilename;
        }

        /// <summary>
        /// Set Folder Error State
        /// </summary>
        void SetFolderErrorState(FolderListEntity entity, bool errorState)
        {
            // Writes only when the flag changes, avoiding a database update for every folder on
            // every run.
            if (entity.ErrorState != errorState)
            {
                //update local error state
                entity.ErrorState = errorState;
                opFolder.Update(entity);
            }
        }

        /// <summary>
        /// Set Transfer Log Error State
        /// </summary>
        void SetTransferLogErrorState(TransferLogEntity entity, bool errorState)
        {
            // Null rows come from items not yet logged and are ignored.
            if (entity == null)
                return;
            // Writes only when the flag changes.
            if (entity.ErrorState != errorState)
            {
                //update local error state
                entity.ErrorState = errorState;
                opTransferLog.Update(entity);
            }
        }
    }
}
