/*
 * Wraps a Redemption RDOSession to list MAPI profiles, find and create calendar, task and contact
 * folders, and move items between those folders and iCalendar, vTodo or vCard files. The
 * constructor creates the session and Logon logs it on. Each item operation runs on the thread
 * pool: it resolves the folder by name with GetFolder, works on items, then releases the item and
 * the folder's Items collection. Items are tracked by a sync uid kept in ReceivedByName. GetItem
 * finds an item by that uid and falls back to EntryID, and the listing methods write a uid into
 * every item that lacks one or repeats one.
 */
using Galleto.Logger;
using Galleto.Outlook.Client.Interfaces;
using Galleto.Types.CustomTypes;
using Galleto.Types.Enums;
using Redemption;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Galleto.Outlook.Client.Clients
    {
    public class OutlookClient : IOutlookClient
        {
        public OutlookClient()
            {
            // The session exists from construction on, so Logon and GetMapiProfiles can use
            // OutlookSession without a null check.
            CreateOutlookSession();
            }
        //------------------------------------------------------------------------
        public RDOSession OutlookSession { get; set; }
        //------------------------------------------------------------------------
        public string DefaultCalendar
            {
            get
                {
                // The three Default* strings are sentinel folder names. GetFolder compares them
                // exactly, case included, and returns the store's default folder instead of
                // searching by name.
                return "* Default Calendar Folder";
                }
            }
        //------------------------------------------------------------------------
        public string DefaultTask
            {
            get
                {
                return "* Default Task Folder";
                }
            }
        //------------------------------------------------------------------------
        public string DefaultContact
            {
            get
                {
                return "* Default Contact Folder";
                }
            }
        //------------------------------------------------------------------------
        public void Logon(string mapiProfile)
            {
            // When the session is already logged on this returns at once, so a different profile
            // passed in a later call has no effect.
            if (OutlookSession.LoggedOn == true) return;
            OutlookSession.MAPITimeoutShort = false;
            OutlookSession.Logon(mapiProfile);
            }
        //------------------------------------------------------------------------
        public void Logoff()
            {
            OutlookSession.Logoff();
            // After the COM release the property still points at the released wrapper, so
            // CreateOutlookSession has to run before the client is used again.
            if (this.OutlookSession != null && Marshal.IsComObject(this.OutlookSession)) Marshal.ReleaseComObject(this.OutlookSession);
            }
        //------------------------------------------------------------------------
        public void CreateOutlookSession()
            {
            this.OutlookSession = new RDOSession();
            }
        //------------------------------------------------------------------------
        public List<string> GetMapiProfiles()
            {
            RDOProfiles mapi = OutlookSession.Profiles;
            List<string> profiles = new List<string>();

            // A missing or empty profile collection gives an empty list, not null.
            if (mapi == null || mapi.Count <= 0) return profiles;

            // The profile collection is indexed from 1 to Count inclusive, not from 0.
            for (int i = 1; i <= mapi.Count; i++)
                {
                profiles.Add(mapi.Item(i));
                }

            return profiles;
            }
        //------------------------------------------------------------------------
        public List<string> GetFolderNames(EnumDavFolderType folderType)
            {
            List<string> outlookFolders = new List<string>();

            // The names come from GetFolders: the default folder first, then its direct
            // subfolders, in that order.
            foreach (RDOFolder folder in GetFolders(folderType))
                {
                outlookFolders.Add(folder.Name);
                }

            return outlookFolders;
            }
        //------------------------------------------------------------------------
        public RDOFolder GetFolder(EnumDavFolderType folderType, string folderName)
            {
            // && binds tighter than ||, so each type is paired only with its own sentinel. A Task
            // lookup for the calendar sentinel falls through to the name search.
            if (folderType == EnumDavFolderType.Calendar && folderName == DefaultCalendar ||
                folderType == EnumDavFolderType.Task && folderName == DefaultTask ||
                folderType == EnumDavFolderType.Contact && folderName == DefaultContact)
                {
                return GetDefaultFolder(folderType);
                }

            // The match is exact and case-sensitive. The default folder's real name can match here
            // as well as through the sentinel.
            List<RDOFolder> folders = GetFolders(folderType).Where(n => n.Name == folderName).ToList();

            // Both a missing name and a name held by two folders throw, so callers always get
            // exactly one folder or an exception.
            if (folders.Count == 0) throw new Exception("Outlook folder can not be found: " + folderName);
            if (folders.Count > 1) throw new Exception("There are more than one Outlook folder with the same name: " + folderName);

            return folders[0];
            }
        //------------------------------------------------------------------------
        public bool CreateFolder(string folderName, EnumDavFolderType folderType)
            {
            // Existence is checked without regard to case. If "Work" exists, CreateFolder("work")
            // adds nothing and returns false, but GetFolder("work") would still not find it.
            bool folderExist = GetFolderNames(folderType).Exists(x => x.ToUpper() == folderName.ToUpper());
            // New folders go directly under the default folder, which is the one level GetFolders
            // enumerates, so they show up in GetFolderNames.
            RDOFolder parentFolder = GetDefaultFolder(folderType);

            if(folderExist == false)
                {
                //Create Folder
                switch (folderType)
                    {
                    case EnumDavFolderType.Calendar:
                        // The default-folder kind passed here makes the new folder hold the same
                        // item class as its parent.
                        parentFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderCalendar);
                        break;
                    case EnumDavFolderType.Task:
                        parentFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderTasks);
                        break;
                    case EnumDavFolderType.Contact:
                        parentFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderContacts);
                        break;
                    }
                }

            // Returns true when no folder of that name existed beforehand. For a folder type
            // outside the three cases it returns true without creating anything.
            return !folderExist;
            }
        //------------------------------------------------------------------------
        public Task<DateTime> ImportItemAsync(string filePath, EnumDavFolderType folderType, string outlookFolder, string uid, bool? setReminder = false)
            {
            // All COM work happens on a thread-pool thread, not on the caller's thread.
            return Task.Run(async () =>
                {
                RDOFolder localFolder = GetFolder(folderType, outlookFolder);
                DateTime lastModified;
                dynamic localItem;

                // Deleting the item that holds this uid first makes the import a replacement
                // rather than a second copy. DeleteItemAsync ignores a uid that is not found.
                if (string.IsNullOrWhiteSpace(uid) == false)
                    {
                    await DeleteItemAsync(uid, folderType, outlookFolder);
                    }

                if (folderType == EnumDavFolderType.Calendar)
                    {
                    // The empty item is created in the target folder and then filled from the
                    // file, using the format that matches the folder type.
                    localItem = (RDOAppointmentItem)localFolder.Items.Add(rdoItemType.olAppointmentItem);
                    localItem.Import(filePath, rdoSaveAsType.olICal);

                    // The reminder is changed only for items that started in the past: a true
                    // setReminder sets it, false or null clears it. Future items keep whatever
                    // reminder the file imported.
                    if (localItem.StartUTC < DateTime.UtcNow)
                        {
                        localItem.ReminderSet = setReminder == true;
                        }
                    }
                else if (folderType == EnumDavFolderType.Task)
                    {
                    localItem = (RDOTaskItem)localFolder.Items.Add(rdoItemType.olTaskItem);
                    localItem.Import(filePath, rdoSaveAsType.olVToDo);

                    // Task StartDate is converted to UTC before the comparison, while appointments
                    // use StartUTC directly.
                    if (localItem.StartDate.ToUniversalTime() < DateTime.UtcNow)
                        {
                        localItem.ReminderSet = setReminder == true;
                        }
                    }
                else
                    {
                    // Any folder type other than Calendar or Task is imported as a contact.
                    localItem = (RDOContactItem)localFolder.Items.Add(rdoItemType.olContactItem);
                    localItem.Import(filePath, rdoSaveAsType.olVCard);
                    }

                if (string.IsNullOrWhiteSpace(uid) == false)
                    {
                    // Storing the uid in ReceivedByName is what lets GetItem, export, delete and
                    // UpdateItemUidAsync find this item later.
                    localItem.ReceivedByName = uid;
                    }

                localItem.Save();
                // Converts to UTC and subtracts the millisecond part, giving whole-second
                // precision. A local 10:15:30.742 becomes its UTC equivalent at :30.000, so values
                // compare cleanly with second-precision timestamps.
                lastModified = ((DateTime)localItem.LastModificationTime.ToUniversalTime()).AddMilliseconds(-localItem.LastModificationTime.Millisecond);
                ReleaseComItem(localItem);
                ReleaseComFolderItems(localFolder);

                return lastModified;
                });
            }
        //------------------------------------------------------------------------
        public Task ExportItemAsync(string uid, EnumDavFolderType folderType, string outlookFolder, string path)
            {
            return Task.Run(() =>
                {
                RDOFolder localFolder = GetFolder(folderType, outlookFolder);

                // The format stays null for a folder type that is none of the three, and that null
                // is passed to SaveAs unchanged.
                rdoSaveAsType? format = null;
                if (folderType == EnumDavFolderType.Calendar)
                    {
                    format = rdoSaveAsType.olICal;
                    }
                else if (folderType == EnumDavFolderType.Task)
                    {
                    format = rdoSaveAsType.olVToDo;
                    }
                else if (folderType == EnumDavFolderType.Contact)
                    {
                    format = rdoSaveAsType.olVCard;
                    }

                dynamic localItem = GetItem(localFolder, uid);
                // Unlike DeleteItemAsync, an unknown uid here is an error.
                if (localItem == null) throw new Exception("Outlook item can not be found: " + uid);
                localItem.SaveAs(path, format);

                ReleaseComItem(localItem);
                ReleaseComFolderItems(localFolder);
                });
            }
        //------------------------------------------------------------------------
        public Task DeleteItemAsync(string uid, EnumDavFolderType folderType, string outlookFolder)
            {
            return Task.Run(() =>
                {
                RDOFolder localFolder = GetFolder(folderType, outlookFolder);

                dynamic localItem = GetItem(localFolder, uid);
                // A missing item is a no-op, which ImportItemAsync relies on when it replaces
                // items.
                if (localItem != null) localItem.Delete();

                // ReleaseComItem accepts null, so this runs even when nothing was found.
                ReleaseComItem(localItem);
                ReleaseComFolderItems(localFolder);
                });
            }
        //------------------------------------------------------------------------
        public Task<DateTime> UpdateItemUidAsync(string oldUid, string newUid, EnumDavFolderType folderType, string outlookFolder)
            {
            return Task.Run<DateTime>(() =>
                {
                DateTime lastModified;
                RDOFolder localFolder = GetFolder(folderType, outlookFolder);

                dynamic localItem = GetItem(localFolder, oldUid);
                if (localItem == null) throw new Exception("Outlook item can not be found: " + oldUid);

                // After this change the old uid no longer matches through ReceivedByName. It can
                // still match through the EntryID fallback if it was the EntryID.
                localItem.ReceivedByName = newUid;
                localItem.Save();
                // The timestamp is read after Save, so it reflects this change, with whole-second
                // UTC precision as in ImportItemAsync.
                lastModified = ((DateTime)localItem.LastModificationTime.ToUniversalTime()).AddMilliseconds(-localItem.LastModificationTime.Millisecond);

                ReleaseComItem(localItem);
                ReleaseComFolderItems(localFolder);
                return lastModified;
                });
            }
        //------------------------------------------------------------------------
        public Task<List<OutlookItem>> GetFolderItemsAsync(EnumDavFolderType folderType, string outlookFolder, int daysToSyncInPast, int daysToSyncInFuture)
            {
            return Task.Run<List<OutlookItem>>(() =>
                {
                RDOFolder localFolder = GetFolder(folderType, outlookFolder);

                //Dates (Dont Remove)
                string startDate = DateTime.UtcNow.AddDays(-daysToSyncInPast).ToString("yyyy-MM-dd");
                // The end date adds one day so items on the last day still pass the strict "<"
                // bounds. With 30 past and 7 future days, the window runs from 30 days ago to 8
                // days ahead, both as UTC date-only strings.
                string endDate = DateTime.UtcNow.AddDays(daysToSyncInFuture + 1).ToString("yyyy-MM-dd");

                RDOItems folderItems = null;

                switch (folderType)
                    {
                    case EnumDavFolderType.Calendar:
                        // The three clauses match items that lie inside the window, start inside
                        // it, or end inside it. All bounds are strict, so an item that starts
                        // before the window and ends after it matches none of them.
                        folderItems = localFolder.Items.Restrict("([StartUTC] > '" + startDate + "' and [EndUTC] < '" + endDate + "') or " +
                                                                 "([StartUTC] > '" + startDate + "' and [StartUTC] < '" + endDate + "') or " +
                                                                 "([EndUTC] > '" + startDate + "' and [EndUTC] < '" + endDate + "')");
                        break;
                    case EnumDavFolderType.Task:
                        // Tasks use StartDate and DueDate in the same way, plus a clause that
                        // keeps tasks with neither date set.
                        folderItems = localFolder.Items.Restrict("([StartDate] > '" + startDate + "' and [DueDate] < '" + endDate + "') or " +
                                                                 "([StartDate] > '" + startDate + "' and [StartDate] < '" + endDate + "') or " +
                                                                 "([DueDate] > '" + startDate + "' and [DueDate] < '" + endDate + "') or " +
                                                                 "([StartDate] = null and [DueDate] = null)");
                        break;
                    case EnumDavFolderType.Contact:
                        // Contacts have no dates, so every item in the folder is returned.
                        folderItems = localFolder.Items;
                        break;
                    }

                List<string> outlookUids = new List<string>(folderItems.Count);
                List<OutlookItem> folderItemModels = new List<OutlookItem>(folderItems.Count);

                foreach (dynamic localItem in folderItems)
                    {
                    // The uid is ReceivedByName if set; otherwise the GlobalAppointmentID for
                    // appointments, then the EntryID, then a new GUID.
                    string uid = GetItemUID(localItem, folderType);

                    // The first item keeps a repeated uid and every later one gets a fresh GUID.
                    // The scan is linear for each item, so the cost grows quadratically with
                    // folder size.
                    if (outlookUids.Where(s => s == uid).Count() > 0)
                        {
                        //Duplicate UID
                        ActiveLogger.Instance.Log("Duplicate uid detected: " + uid);
                        uid = System.Guid.NewGuid().ToString();
                        }
                    outlookUids.Add(uid);

                    // Writing the chosen uid back makes later passes and GetItem see the same
                    // value. The Save changes LastModificationTime before MapOutlookItem reads it.
                    if (localItem.ReceivedByName != uid)
                        {
                        ActiveLogger.Instance.Log("New uid set: " + uid);
                        localItem.ReceivedByName = uid;
                        localItem.Save();
                        }

                    // Passing the resolved uid stops MapOutlookItem from computing it again, which
                    // could yield a different GUID.
                    OutlookItem itemModel = MapOutlookItem(localItem, folderType, uid);
                    folderItemModels.Add(itemModel);

                    ReleaseComItem(localItem);
                    }

                ReleaseComFolderItems(localFolder);
                return folderItemModels;
                });
            }
        //------------------------------------------------------------------------
        public Task FixFolderItemUIDsAsync(EnumDavFolderType folderType, string outlookFolder)
           {
            // Applies the same uid assignment and duplicate handling as GetFolderItemsAsync, but
            // to every item in the folder with no date filter and without building models.
            return Task.Run(() =>
            {
                RDOFolder localFolder = GetFolder(folderType, outlookFolder);
                List<string> outlookUids = new List<string>();

                foreach (dynamic localItem in localFolder.Items)
                {
                    string uid = GetItemUID(localItem, folderType);

                    if (outlookUids.Where(s => s == uid).Count() > 0)
                    {
                        //Duplicate UID
                        ActiveLogger.Instance.Log("Duplicate uid detected: " + uid);
                        uid = System.Guid.NewGuid().ToString();
                    }
                    outlookUids.Add(uid);

                    if (localItem.ReceivedByName != uid)
                    {
                        ActiveLogger.Instance.Log("New uid set: " + uid);
                        localItem.ReceivedByName = uid;
                        localItem.Save();
                    }

                    ReleaseComItem(localItem);
                }

                ReleaseComFolderItems(localFolder);
            });
        }
        //------------------------------------------------------------------------
        private object GetItem(RDOFolder folder, string uid)
            {
            // Searches by sync uid first and then by EntryID, so items without a ReceivedByName
            // can still be reached by their EntryID. Any exception from the EntryID search is
            // swallowed, and the method then returns null.
            dynamic localItem = folder.Items.Find("ReceivedByName='" + EscapeFilterValue(uid) + "'");
            if (localItem == null)
                {
                try
                    {
                    localItem = folder.Items.Find("EntryID='" + EscapeFilterValue(uid) + "'");
                    }
                catch { }
                }

            return localItem;
            }
        //------------------------------------------------------------------------
        private string EscapeFilterValue(string value)
            {
            // Doubles single quotes so a value like O'Brien becomes O''Brien and cannot end the
            // quoted filter literal early. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
            }
        //------------------------------------------------------------------------
        private string GetItemUID(dynamic localItem, EnumDavFolderType folderType)
            {
            // A null item yields an empty string.
            string uid = string.Empty;

            if (localItem != null)
                {
                if (string.IsNullOrEmpty(localItem.ReceivedByName) == true)
                    {
                    if (folderType == EnumDavFolderType.Calendar)
                        {
                        // The as cast gives null for a non-appointment, which skips this source.
                        RDOAppointmentItem calenderItem = localItem as RDOAppointmentItem;
                        try
                            {
                            if (calenderItem != null && string.IsNullOrEmpty(calenderItem.GlobalAppointmentID) == false)
                                {
                                uid = calenderItem.GlobalAppointmentID;
                                }
                            }
                        catch(Exception ex)
                            {
                            // A failure reading GlobalAppointmentID is logged and not rethrown, so
                            // the EntryID fallback still runs.
                            ActiveLogger.Instance.Log("Exception while retieving GlobalAppointmentID");
                            ActiveLogger.Instance.LogException(ex);
                            }
                        }

                    if (string.IsNullOrEmpty(uid))
                        {
                        if (string.IsNullOrEmpty(localItem.EntryID))
                            {
                            // Each call makes a different GUID, so it stays stable only if the
                            // caller writes it back to ReceivedByName, as both listing methods do.
                            uid = Guid.NewGuid().ToString();
                            }
                        else
                            {
                            uid = localItem.EntryID;
                            }
                        }
                    }
                else
                    {
                    uid = localItem.ReceivedByName;
                    }
                }

            return uid;
            }
        //------------------------------------------------------------------------
        private RDOFolder GetDefaultFolder(EnumDavFolderType folderType)
            {
            RDOStore mapiStore = OutlookSession.Stores.DefaultStore;
            // Default folders are read from the store returned by UnwrapStore, not from
            // DefaultStore directly.
            RDOStore realStore = OutlookSession.Stores.UnwrapStore(mapiStore);

            RDOFolder folder = null;

            if (folderType == EnumDavFolderType.Calendar)
                {
                folder = realStore.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar);
                }
            else if (folderType == EnumDavFolderType.Task)
                {
                folder = realStore.GetDefaultFolder(rdoDefaultFolders.olFolderTasks);
                }
            else if (folderType == EnumDavFolderType.Contact)
                {
                folder = realStore.GetDefaultFolder(rdoDefaultFolders.olFolderContacts);
                }

            // Stays null for any folder type other than the three handled ones.
            return folder;
            }
        //------------------------------------------------------------------------
        private List<RDOFolder> GetFolders(EnumDavFolderType folderType)
            {
            List<RDOFolder> folderCollection = new List<RDOFolder>();
            RDOFolder folder = GetDefaultFolder(folderType);

            if (folderType == EnumDavFolderType.Calendar)
                {
                // The default folder is listed first only when its Name is non-null. All three
                // branches do the same thing.
                if (folder.Name != null) folderCollection.Add(folder);
                }
            else if (folderType == EnumDavFolderType.Task)
                {
                if (folder.Name != null) folderCollection.Add(folder);
                }
            else if (folderType == EnumDavFolderType.Contact)
                {
                if (folder.Name != null) folderCollection.Add(folder);
                }

            // Only direct children are added; folders nested deeper are not listed, matched or
            // named.
            foreach (RDOFolder subFolder in folder.Folders)
                {
                folderCollection.Add(subFolder);
                }

            return folderCollection;
            }
        //------------------------------------------------------------------------
        private OutlookItem MapOutlookItem(dynamic localItem, EnumDavFolderType folderType, string uid = null)
            {
            OutlookItem outlookItem = new OutlookItem();

            if (string.IsNullOrEmpty(uid))
                {
                // With no uid given, the uid is derived again through GetItemUID without being
                // written back.
                outlookItem.Uid = GetItemUID(localItem, folderType);
                }
            else
                {
                outlookItem.Uid = uid;
                }

            // Uses the same UTC, whole-second rounding as the import and uid-update results, so
            // the timestamps compare equal.
            outlookItem.LastModified = ((DateTime)localItem.LastModificationTime.ToUniversalTime()).AddMilliseconds(-localItem.LastModificationTime.Millisecond);

            // Title uses Subject when it is non-empty, then FullName for contacts; otherwise Title
            // keeps the OutlookItem default.
            if (localItem.Subject != null && localItem.Subject != "")
                {
                outlookItem.Title = localItem.Subject;
                }
            else if (localItem is RDOContactItem && localItem.FullName != null && localItem.FullName != "")
                {
                outlookItem.Title = localItem.FullName;
                }

            return outlookItem;
            }
        //------------------------------------------------------------------------
        private void ReleaseComFolderItems(RDOFolder localFolder)
            {
            try
                {
                // Only the folder's Items collection is released, not the folder itself. Any
                // exception is ignored so cleanup never hides the operation's result.
                if (localFolder.Items != null && Marshal.IsComObject(localFolder.Items)) Marshal.FinalReleaseComObject(localFolder.Items);
                }
            catch { }
            }
        //------------------------------------------------------------------------
        private void ReleaseComItem(dynamic localItem)
            {
            try
                {
                // FinalReleaseComObject drops every runtime reference to the item, so it must not
                // be touched afterwards. The loops call this last for each item.
                if (localItem != null && Marshal.IsComObject(localItem)) Marshal.FinalReleaseComObject(localItem);
                }
            catch { }
            }
        }
    }
