/*
 * Holds the shared state and helpers of the sync. Static fields carry the WebDAV credentials, the
 * disallow-property rules and the running log text that every sync step appends to.
 * setLocalProperties gives each Outlook item in a folder a unique uid stored in ReceivedByName.
 * createTmpFolder and emptyTmpFiles prepare and clear the temporary export and import folders, and
 * checkLogSize flushes the log once it grows large. checkDisallowProperty strips configured
 * properties from item text on upload or download.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Redemption;
using System.Runtime.InteropServices;
using Galleto.Enums;
using System.Linq;
using Galleto.Helpers;
using Galleto.CAM;
using Galleto.EventArguments;
using Independentsoft.Webdav;

namespace Galleto
{
    partial class Sync
    {
        private static bool enableEventReminder = false;
        /// <summary>
        /// When true, AddRemoteContactItem decodes quoted-printable values in an exported vCard
        /// before it is filtered and uploaded.
        /// </summary>
        private static bool quotedPrintableEncodingEnabled = false;
        private static Dictionary<int, string> remoteItemsList = new Dictionary<int, string>();
        private static int activeFolderID = 0;
        /// <summary>
        /// Progress text that every sync method appends to; checkLogSize hands it on and resets it
        /// once it reaches about 800 KiB.
        /// </summary>
        private static string log = "";
        /// <summary>
        /// Rules read by checkDisallowProperty. Each names a folder type, a sync direction, an
        /// Outlook folder name or "*", and a property whose lines are dropped.
        /// </summary>
        private static List<Helper.DisallowProperty> disallowProperties = new List<Helper.DisallowProperty>();
        private static System.Threading.Mutex syncMutex = new System.Threading.Mutex();
        /// <summary>
        /// Server address and credentials from which each upload method builds its own WebDAV
        /// resource.
        /// </summary>
        private static string davUrl = string.Empty;
        private static string davUsername = string.Empty;
        private static string davPassword = string.Empty;

        /// <summary>
        /// Ensures every item in localFolder has a non-empty uid in ReceivedByName that no other
        /// item in the folder shares, and saves only items whose value changes. folderType 1, 2 or
        /// 3 selects calendar, task or contact when a missing uid has to be computed.
        /// </summary>
        public static void setLocalProperties(RDOFolder localFolder, int folderType)
        {
            Sync.log += "-> Set UID";
            string errorLog = "";
            int affectedItems = 0;

            ItemType? itemType = null;
            if (folderType == 1)
            {
                itemType = ItemType.Calendar;
            }
            else if (folderType == 2)
            {
                itemType = ItemType.Task;
            }
            else if (folderType == 3)
            {
                itemType = ItemType.Contact;
            }

            RDOItems items = null;
            try
            {
                Database.updateData("[transfer_log]", "[error_state]=0", "WHERE [error_state] IS NULL");

                List<string> uids = new List<string>();
                items = localFolder.Items;
                foreach (dynamic item in items)
                {
                    if (item != null)
                    {
                        string uid;
                        if (String.IsNullOrEmpty(item.ReceivedByName))
                        {
                            // An item without a stored uid gets one from
                            // RedemptionHelper.GetOutlookItemUID. If folderType was not 1 to 3,
                            // itemType.Value throws here, and the catch below ends the walk with
                            // the message logged.
                            uid = RedemptionHelper.GetOutlookItemUID(item, itemType.Value);
                        }
                        else
                        {
                            uid = item.ReceivedByName;
                        }

                        // A uid already seen in this folder is replaced by a new GUID. With two
                        // items both holding "X", the first keeps "X" and the second is saved with
                        // a fresh GUID, so affectedItems becomes 1.
                        int c = uids.Where(s => s == uid).Count();
                        if (c > 0)
                        {
                            errorLog += "  + duplicate UID detected";
                            Guid guid = Guid.NewGuid();
                            uid = guid.ToString();
                        }
                        uids.Add(uid);

                        // Only a changed uid is written back and saved, so items that already hold
                        // a unique uid are left untouched.
                        if (item.ReceivedByName != uid)
                        {
                            errorLog += "  + new UID: " + uid + Environment.NewLine;
                            item.ReceivedByName = uid;
                            item.Save();
                            affectedItems++;
                        }
                        // Each item's COM reference is released as soon as it is handled, and the
                        // collection's reference in finally, even after an exception.
                        Marshal.ReleaseComObject(item);
                    }
                }
            }
            catch (Exception e)
            {
                errorLog += " " + e.Message + Environment.NewLine;
            }
            finally
            {
                if (items != null)
                {
                    Marshal.ReleaseComObject(items);
                }
            }

            // The count of changed items ends the "Set UID" line, followed by the per-item details
            // and any error message.
            Sync.log += " (" + affectedItems + ")" + Environment.NewLine;
            Sync.log += errorLog;
        }

        /// <summary>
        /// Deletes the files, but not the subfolders, in the six temporary folders. Every folder
        /// and every file has its own try, so a locked file or an absent folder skips only that
        /// entry.
        /// </summary>
        private static void emptyTmpFiles()
        {
            try
            {
                // DirectoryInfo resolves relative Tmp* names against the current directory, which
                // is why the current directory is set to TmpPath first.
                Directory.SetCurrentDirectory(GlobalVariable.TmpPath);
             
                DirectoryInfo tmp_x_incomingContact = new DirectoryInfo(GlobalVariable.TmpRemoteContact);
                DirectoryInfo tmp_x_outgoingContact = new DirectoryInfo(GlobalVariable.TmpLocalContact);
                DirectoryInfo tmp_x_incomingCalendar = new DirectoryInfo(GlobalVariable.TmpRemoteCalendar);
                DirectoryInfo tmp_x_outgoingCalendar = new DirectoryInfo(GlobalVariable.TmpLocalCalendar);
                DirectoryInfo tmp_x_incomingTask = new DirectoryInfo(GlobalVariable.TmpRemoteTask);
                DirectoryInfo tmp_x_outgoingTask = new DirectoryInfo(GlobalVariable.TmpLocalTask);

                try
                {
                    foreach (System.IO.FileInfo x in tmp_x_incomingContact.GetFiles())
                    {
                        try
                        {
                            x.Delete();
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    foreach (System.IO.FileInfo x in tmp_x_outgoingContact.GetFiles())
                    {
                        try
                        {
                            x.Delete();
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    foreach (System.IO.FileInfo x in tmp_x_incomingCalendar.GetFiles())
                    {
                        try
                        {
                            x.Delete();
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    foreach (System.IO.FileInfo x in tmp_x_outgoingCalendar.GetFiles())
                    {
                        try
                        {
                            x.Delete();
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    foreach (System.IO.FileInfo x in tmp_x_incomingTask.GetFiles())
                    {
                        try
                        {
                            x.Delete();
                        }
                        catch { }
                    }
                }
                catch { }

                try
                {
                    foreach (System.IO.FileInfo x in tmp_x_outgoingTask.GetFiles())
                    {
                        try
                        {
                            x.Delete();
                        }
                        catch { }
                    }
                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// Creates TmpPath and its six subfolders where they do not exist; the subfolders are
        /// created after switching into TmpPath, so relative names end up inside it. Any error is
        /// swallowed and leaves the later folders uncreated.
        /// </summary>
        private static void createTmpFolder()
        {
            try
            {
                if (!System.IO.Directory.Exists(GlobalVariable.TmpPath))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(new string[] { GlobalVariable.TmpPath }));
                }
                Directory.SetCurrentDirectory(GlobalVariable.TmpPath);

                if (!System.IO.Directory.Exists(GlobalVariable.TmpRemoteCalendar))
                {
                    System.IO.Directory.CreateDirectory(GlobalVariable.TmpRemoteCalendar);
                }

                if (!System.IO.Directory.Exists(GlobalVariable.TmpLocalCalendar))
                {
                    System.IO.Directory.CreateDirectory(GlobalVariable.TmpLocalCalendar);
                }

                if (!System.IO.Directory.Exists(GlobalVariable.TmpRemoteContact))
                {
                    System.IO.Directory.CreateDirectory(GlobalVariable.TmpRemoteContact);
                }

                if (!System.IO.Directory.Exists(GlobalVariable.TmpLocalTask))
                {
                    System.IO.Directory.CreateDirectory(GlobalVariable.TmpLocalTask);
                }

                if (!System.IO.Directory.Exists(GlobalVariable.TmpRemoteTask))
                {
                    System.IO.Directory.CreateDirectory(GlobalVariable.TmpRemoteTask);
                }

                if (!System.IO.Directory.Exists(GlobalVariable.TmpLocalContact))
                {
                    System.IO.Directory.CreateDirectory(GlobalVariable.TmpLocalContact);
                }
            }
            catch { }
        }

        /// <summary>
        /// Encoding.Unicode counts two bytes per UTF-16 unit, and the division is integer. 409,599
        /// characters give 819,198 bytes and 799, so nothing happens. 409,600 characters reach 800,
        /// and the log is passed to LoggingHelper.WriteSyncLog and reset. Each item method calls
        /// this first, which bounds the text kept in memory.
        /// </summary>
        private static void checkLogSize()
        {
            if ((Encoding.Unicode.GetByteCount(log) / 1024) >= 800)
            {
                LoggingHelper.WriteSyncLog(log);
                log = null;
            }
        }

        /// <summary>
        /// Returns content with matching property lines removed, applying every rule that matches
        /// on all three points. Folder type must be "both" or the folder's configured name. Sync
        /// type must be "both" or transferType, which is "upload" or "download". The Outlook folder
        /// name must be "*" or equal to folderName.
        /// </summary>
        private static string checkDisallowProperty(string folderName, string file, string content, string transferType, int folderType)
        {
            string newContent = null;

            foreach (Helper.DisallowProperty dp in disallowProperties)
            {
                if (dp.FolderType.ToLower() == "both" || Helper.FolderTypeIDToConfString(folderType) == dp.FolderType.ToLower())
                {
                    if (dp.SyncType.ToLower() == "both" || dp.SyncType.ToLower() == transferType)
                    {
                        if (dp.OutlookFolderName == "*" || folderName == dp.OutlookFolderName)
                        {
                            string[] delimiter1 = new string[] { "\r\n" };
                            string[] delimiter2 = new string[] { "\n" };
                            
                            // Rules compound: each matching rule filters the text left by the
                            // previous one, so two rules for PHOTO and NOTE remove both kinds of
                            // line.
                            string source = newContent ?? content;
                            newContent = null;
                            string[] strArr = source.Split(delimiter1, StringSplitOptions.None);
                            // Text is split on CRLF, and on LF only when CRLF yields fewer than
                            // two lines; text without any line break stays a single line.
                            if (strArr.Length < 2)
                            {
                                strArr = source.Split(delimiter2, StringSplitOptions.None);
                            }

                            foreach (string line in strArr)
                            {
                                // A line is dropped when it begins with the property name in all
                                // upper or all lower case. With PropertyName "Photo", lines
                                // starting "PHOTO" or "photo" go, but "Photo" stays. A name that
                                // is a prefix of another property also drops that property's
                                // lines.
                                if (line.IndexOf(dp.PropertyName.ToUpper()) != 0 && line.IndexOf(dp.PropertyName.ToLower()) != 0)
                                {
                                    // Kept lines are joined with a CRLF after each one, so a
                                    // matching rule rewrites line endings and adds a trailing CRLF
                                    // even when nothing is dropped.
                                    newContent += line + "\r\n";
                                }
                                else
                                {
                                    log += "    -> Property passed: " + dp.PropertyName + Environment.NewLine;;
                                }
                            }
                        }
                    }
                }
            }

            // newContent is null when no rule matched, and then the original text is returned
            // unchanged.
            if (newContent != null)
            {
                return newContent;
            }
            else
            {
                return content;
            }
        }
    }
}
