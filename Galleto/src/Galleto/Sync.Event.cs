/*
 * Moves calendar events and tasks between an Outlook folder, accessed through Redemption, and a
 * WebDAV calendar server, using temporary files named by a numeric index. On download, each
 * Add-local method reads a file already placed in a per-kind temp directory and keeps only
 * matching iCal components. It imports the file into a new Outlook item and replaces any item
 * carrying the same UID. On upload, the calendar method exports an Outlook item to iCal,
 * normalizes it, sends it with a conditional header and follows any server-assigned location.
 * Every path stores the UID in the item's ReceivedByName and records ETag and modification time in
 * transfer_log keyed by UID and folder_list_id, appending progress to the shared static log.
 */
using Independentsoft.Webdav;
using Galleto.Helpers;
using Galleto.Interfaces;
using Galleto.Providers;
using Redemption;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Galleto
{
    internal partial class Sync
    {
        /// <summary>
        /// Downloads one remote event into Outlook. The item must already be on disk as the index
        /// followed by the remote file's extension, so index 3 and "abc.ics" give "3.ics". Each
        /// failure is written to the log and the method returns without throwing.
        /// </summary>
        private static void AddLocalCalendarItem(RDOFolder localFolder, RDOItems localItems, string remoteItemFilename, string remoteItemETag, int folderListID, string remoteFolder, int index)
        {
            checkLogSize();

            // The process-wide current directory is changed here, and every relative temp-file
            // name below (read, rewrite, Import, delete) resolves against it, so this call must
            // come before any of them.
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpRemoteCalendar));
            string item = null;
            // The second argument turns on byte-order-mark detection, so the file's encoding is
            // taken from its BOM when one is present.
            using (StreamReader sr = new StreamReader(index.ToString() + Path.GetExtension(remoteItemFilename), true))
            {
                item = sr.ReadToEnd();
                sr.Dispose();
            }

            if (item == null)
            {
                log += "    -> DAV item content is null (FAIL)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            // This is a plain substring test anywhere in the text. A file without an event
            // component is skipped, and its temp file and transfer_log are left untouched.
            if (!item.Contains("BEGIN:VEVENT"))
            {
                log += "    -> Item pass (Not VEVENT item)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);

            // Loads this sync pair's folder_list row; its local_src and folder_type columns drive
            // the property filter below.
            IDataReader rsFolderList = Database.getData("[folder_list]", "*", "WHERE [id]=" + folderListID);
            rsFolderList.Read();

            // checkDisallowProperty returns the content, possibly changed, for the "download"
            // direction. The file is rewritten only when the text differs, because Import below
            // reads the file, not this string.
            string newItem = checkDisallowProperty(rsFolderList["local_src"].ToString(), remoteItemFilename, item, "download", Convert.ToInt32(rsFolderList["folder_type"].ToString()));
            if (newItem != item)
            {
                item = newItem;
                using (StreamWriter sw = new StreamWriter(index.ToString() + Path.GetExtension(remoteItemFilename), false))
                {
                    sw.WriteLine(item);
                    sw.Flush();
                    sw.Close();
                }
            }

            // The UID is read from the filtered content and becomes the key for ReceivedByName
            // lookups and transfer_log rows.
            string UID = Galleto.Helpers.ItemContentHelper.GetPropertyValueOfItem(item, "UID:", true);
            // A new, unsaved appointment is created in the target folder, and Import then loads
            // the iCal file into it.
            RDOAppointmentItem localItemNew = (RDOAppointmentItem)localFolder.Items.Add(rdoItemType.olAppointmentItem);
            try
            {
                localItemNew.Import(index.ToString() + Path.GetExtension(remoteItemFilename), rdoSaveAsType.olICal);
                log += "    -> Import item (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                log += "    -> Import item (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }
            // Single quotes are doubled to fit inside the filter literal, so UID o'x becomes
            // 'o''x'. This lookup runs before the new item's ReceivedByName is assigned below, and
            // a match is deleted so the folder keeps one copy per UID.
            if (localItems.Find("ReceivedByName='" + UID.Replace("'", "''") + "'") != null)
            {
                ((RDOMail)localItems.Find("ReceivedByName='" + UID.Replace("'", "''") + "'")).Delete();
                log += "    -> Remove current Outlook item (OK)" + Environment.NewLine;
                Thread.Sleep(100);
            }

            // ReceivedByName carries the remote UID; the later Find and every other method here
            // match items through it.
            localItemNew.ReceivedByName = UID;
            // Reminders are cleared only when the event starts before now (UTC) and
            // enableEventReminder is false. For example, a start of yesterday with the setting off
            // turns ReminderSet off, and a start of tomorrow keeps the imported reminder.
            if (localItemNew.StartUTC < DateTime.UtcNow && !enableEventReminder)
            {
                localItemNew.ReminderSet = false;
                log += "    -> Enable reminders for past events (OK)" + Environment.NewLine;
            }
            else
            {
                log += "    -> Enable reminders for past events (PASS)" + Environment.NewLine;
            }
            log += "    -> Content:" + Environment.NewLine + item + Environment.NewLine;

            try
            {
                localItemNew.Save();
                log += "    -> Import item save (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                // When the save fails, an existing transfer_log row for this UID is flagged with
                // error_state=1 and given the remote ETag. If no row exists, the update changes
                // nothing.
                Database.updateData("[transfer_log]", "[error_state]=1, [etag]='" + remoteItemETag.Replace("'", "''") + "'", "WHERE [uid]='" + UID.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
                log += "    -> Import item save (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }
            Thread.Sleep(300);

            // The temp file is removed only after a successful save, so every earlier return
            // leaves it on disk.
            if (File.Exists(index.ToString() + Path.GetExtension(remoteItemFilename)))
            {
                File.Delete(index.ToString() + Path.GetExtension(remoteItemFilename));
                log += "    -> Delete tmp file (OK)" + Environment.NewLine;
            }

            DateTime syncTimestamp;
            // The saved item is looked up again by UID to read its LastModificationTime. The
            // milliseconds are dropped and the value is converted to UTC, so local 10:15:30.742
            // becomes 10:15:30.000 before conversion.
            syncTimestamp = localItems.Find("ReceivedByName='" + UID.Replace("'", "''") + "'").LastModificationTime;
            syncTimestamp = syncTimestamp.AddMilliseconds(-syncTimestamp.Millisecond);
            syncTimestamp = syncTimestamp.ToUniversalTime();
            log += "    -> Outlook Last Modified: " + syncTimestamp.ToString() + " (OK)" + Environment.NewLine;

            // Upsert keyed by uid and folder_list_id. transfer_to_local=1 marks this row as last
            // written by a download, and only a new row records the remote filename. The timestamp
            // is embedded using DateTime's default string form.
            if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + UID.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID) > 0)
                Database.updateData("[transfer_log]", "[etag]='" + remoteItemETag.Replace("'", "''") + "', [last_modified]='" + syncTimestamp + "', [transfer_to_local]=1, [error_state]=0", "WHERE [uid]='" + UID.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
            else
                Database.insertData("[transfer_log]", "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]", "'" + UID.Replace("'", "''") + "','" + remoteItemETag.Replace("'", "''") + "','" + syncTimestamp + "',1," + folderListID + ",'" + remoteItemFilename.Replace("'", "''") + "',0");
            log += "    -> Log item details to database (OK)" + Environment.NewLine;

            log += "    -> Continue DAV items" + Environment.NewLine;

            try
            {
                // Releases the COM reference to the new item. Any exception from the release is
                // ignored.
                Marshal.ReleaseComObject(localItemNew);
            }
            catch { }
            localItemNew = null;
        }

        /// <summary>
        /// Uploads one Outlook appointment to remoteItemAddress. isCreate selects a create-only or
        /// an update-only request; localItemETag is used only for updates. The temp file is the
        /// index followed by localItemFilename's extension in the local calendar temp directory.
        /// </summary>
        private static void AddRemoteCalendarItem(RDOAppointmentItem localItem, string localItemFilename, string remoteItemAddress, int folderListID, string remoteFolder, string localFolder, bool isCreate, string localItemETag = null, int index = 0)
        {
            checkLogSize();

            // A fresh WebDAV resource is built for each call from the shared server URL,
            // credentials, user agent and proxy settings.
            IWebdavConnectionProvider webdavConnectionProvider = new WebdavConnectionProvider();
            Resource webdav = webdavConnectionProvider.GetWebdavResource(davUrl, davUsername, davPassword, GlobalVariable.UserAgent, Galleto.Helpers.SettingsHelper.Settings.ProxyAddress, Galleto.Helpers.SettingsHelper.Settings.ProxyPort, Galleto.Helpers.SettingsHelper.Settings.ProxyUsername, Galleto.Helpers.SettingsHelper.Settings.ProxyPassword);

            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalCalendar));
            log += "    -> Change Directory [" + Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalCalendar) + "] (OK)" + Environment.NewLine;

            try
            {
                // Exports the Outlook item as iCal to the relative temp file, which depends on the
                // directory change above.
                localItem.SaveAs(index.ToString() + Path.GetExtension(localItemFilename), rdoSaveAsType.olICal);
                log += "    -> Export item from Outlook => " + index + Path.GetExtension(localItemFilename) + " (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                log += "    -> Export item from Outlook => " + index + Path.GetExtension(localItemFilename) + " (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }

            //read exported tmp file
            string item = null;
            using (StreamReader sr = new StreamReader(index.ToString() + Path.GetExtension(localItemFilename), true))
            {
                item = sr.ReadToEnd();
                sr.Dispose();
            }

            if (item == null)
            {
                log += "    -> Outlook item content is null (FAIL)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);

            IDataReader rsFolderList = Database.getData("[folder_list]", "*", "WHERE [id]=" + folderListID);
            rsFolderList.Read();

            // Filters properties for the "upload" direction using the same folder_list columns as
            // the download path.
            item = checkDisallowProperty(rsFolderList["local_src"].ToString(), localItemFilename, item, "upload", Convert.ToInt32(rsFolderList["folder_type"].ToString()));

            // Each helper takes and returns the whole iCal text. UID is set from ReceivedByName,
            // PRODID from product name and version, and TZID data is then checked globally and for
            // DTSTART, DTEND and EXDATE.
            item = Galleto.Helpers.ItemContentHelper.CheckUID(item, localItem.ReceivedByName, Galleto.Enums.ItemType.Calendar);
            item = Galleto.Helpers.ItemContentHelper.CheckPRODID(item, GlobalVariable.ProductName + "/" + GlobalVariable.ProductVersionRevision, Galleto.Enums.ItemType.Calendar);
            item = Galleto.Helpers.ItemContentHelper.CheckTZID(item);
            item = Galleto.Helpers.ItemContentHelper.CheckTZIDofProperty(item, "DTSTART;");
            item = Galleto.Helpers.ItemContentHelper.CheckTZIDofProperty(item, "DTEND;");
            item = Galleto.Helpers.ItemContentHelper.CheckTZIDofProperty(item, "EXDATE;");

            // Under HTTP conditional requests, If-None-Match:* asks the server to refuse when a
            // resource already exists at the address. If-Match asks it to refuse when the stored
            // ETag no longer matches, so a newer server copy is not overwritten.
            if (isCreate)
            {
                string[] reqHeader = { "If-None-Match:*" };
                webdav.RequestHeader = reqHeader;
                log += "    -> Adding If-None-Match:* (OK)" + Environment.NewLine;
            }
            else
            {
                string[] reqHeader = { "If-Match:" + localItemETag };
                webdav.RequestHeader = reqHeader;
                log += "    -> Adding If-Match:" + localItemETag + " (OK)" + Environment.NewLine;
            }

            webdav.ContentType = "text/calendar; charset=utf-8";
            log += "    -> Content:" + Environment.NewLine + item + Environment.NewLine;

            // The normalized text is written back to the temp file because Upload sends the file
            // from disk, not the string.
            using (StreamWriter sw = new StreamWriter(index.ToString() + Path.GetExtension(localItemFilename), false))
            {
                sw.WriteLine(item);
                sw.Flush();
                sw.Close();
            }

            //upload item to remote server
            try
            {
                // After the upload, the status code and every response header are appended to the
                // log.
                webdav.Upload(remoteItemAddress, index.ToString() + Path.GetExtension(localItemFilename));
                
                string header = "   -> Response Header" + Environment.NewLine + "           Status Code: " + webdav.HttpWebResponse.StatusCode.ToString();
                for (int i = 0; i < webdav.HttpWebResponse.Headers.Count; i++)
                    header += Environment.NewLine + "           " + webdav.HttpWebResponse.Headers.Keys[i].ToString() + ": " + webdav.HttpWebResponse.Headers[i].ToString();
                log += "    -> Upload item (OK)" + Environment.NewLine + header + Environment.NewLine;

                // Statuscode is NoContent if item is updated and statuscode is Created if item is new.
                if (webdav.HttpWebResponse.StatusCode != HttpStatusCode.Created && webdav.HttpWebResponse.StatusCode != HttpStatusCode.NoContent)
                {
                    log += "    -> Response: NoContent/Created (FAIL) => " + webdav.HttpWebResponse.StatusCode.ToString() + Environment.NewLine;
                    return;
                }

                log += "    -> Response: NoContent/Created (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                // An exception during the upload marks the existing transfer_log row for this UID
                // as failed.
                Database.updateData("[transfer_log]", "[error_state]=1", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
                log += "    -> Upload Item (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);
            // Clears the content type so later requests on this resource, such as the property
            // lookup below, do not carry it.
            webdav.ContentType = null;

            //get new etag after upload
            string syncETag = webdav.HttpWebResponse.GetResponseHeader("Etag");
            if (syncETag == null || syncETag == "")
            {
                try
                {
                    log += "    -> Return ETag (FAIL -> Re-Sending)" + Environment.NewLine;

                    PropertyName names = new PropertyName("getetag", "DAV:");
                    Property returnETag;
                    returnETag = webdav.GetProperty(remoteItemAddress, names);
                    log += "    -> Re-sending ETag request (OK)" + Environment.NewLine;
                    syncETag = returnETag.Value;

                    log += "    -> ETag Response: " + syncETag + " (OK)" + Environment.NewLine;
                }
                catch (Exception ex)
                {
                    syncETag = "0";
                    log += "    -> ETag Response: " + syncETag + " (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                }
            }
            else
            {
                log += "    -> ETag: " + syncETag + " (OK)" + Environment.NewLine;
            }

            /* =================================================================
               If the server returns a new location after upload, the item
               is renamed to it, to prevent duplicates on servers that
               assign their own names to uploaded items.
            ================================================================= */
            string UIDremote = webdav.HttpWebResponse.GetResponseHeader("Location");
            if (UIDremote != null && UIDremote != "")
            {
                // Takes the last path segment of Location, unescapes it and re-escapes it so it
                // compares with the escaped filename form. For example, "/cal/a%20b.ics" gives "a
                // b.ics" and then "a%20b.ics".
                UIDremote = Uri.EscapeDataString(Uri.UnescapeDataString(UIDremote.Substring(UIDremote.LastIndexOf("/") + 1, UIDremote.Length - UIDremote.LastIndexOf("/") - 1)));

                if (localItemFilename != UIDremote)
                {
                    log += "    -> Detected new location: " + UIDremote + Environment.NewLine;

                    localItemFilename = UIDremote;
                    // The row is located by the old ReceivedByName, so this update must run before
                    // ReceivedByName is overwritten. It sets uid to the new name without its
                    // extension.
                    Database.updateData("[transfer_log]",
                        "uid='" + System.IO.Path.GetFileNameWithoutExtension(UIDremote).Replace("'", "''") + "', filename='" + localItemFilename.Replace("'", "''") + "', [error_state]=0",
                        "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
                    localItem.ReceivedByName = System.IO.Path.GetFileNameWithoutExtension(UIDremote);
                    // Saves the renamed UID into Outlook. That save also affects the
                    // LastModificationTime read below.
                    localItem.Save();

                    log += "    -> Setting new location: " + UIDremote + " (OK)" + Environment.NewLine;
                }
            }

            Thread.Sleep(100);

            // The temp file name is built from localItemFilename, which may have been replaced by
            // the server location above.
            if (File.Exists(index.ToString() + Path.GetExtension(localItemFilename)))
            {
                File.Delete(index.ToString() + Path.GetExtension(localItemFilename));
                log += "    -> Delete tmp file (OK)" + Environment.NewLine;
            }

            DateTime syncTimestamp;
            syncTimestamp = localItem.LastModificationTime;
            // The milliseconds are stripped and the value is converted to UTC, the same
            // normalization the download path uses, so both directions store comparable
            // timestamps.
            syncTimestamp = localItem.LastModificationTime.AddMilliseconds(-localItem.LastModificationTime.Millisecond);
            syncTimestamp = syncTimestamp.ToUniversalTime();

            // Upsert keyed by the current, possibly renamed, ReceivedByName. transfer_to_local=0
            // marks this row as last written by an upload.
            if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID) > 0)
                Database.updateData("[transfer_log]", "[etag]='" + syncETag.Replace("'", "''") + "',[last_modified]='" + syncTimestamp + "',[transfer_to_local]=0,[error_state]=0", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
            else
                Database.insertData("[transfer_log]", "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]", "'" + localItem.ReceivedByName.Replace("'", "''") + "','" + syncETag.Replace("'", "''") + "','" + syncTimestamp + "',0," + folderListID + ",'" + localItemFilename.Replace("'", "''") + "',0");
            log += "    -> Log item details to database (OK)" + Environment.NewLine;

            log += "    -> Continue Outlook items" + Environment.NewLine;

            //release tmp item
            try
            {
                // Releases the caller-supplied COM item reference. Any exception from the release
                // is ignored.
                Marshal.ReleaseComObject(localItem);
            }
            catch { }
        }

        /// <summary>
        /// Task counterpart of the calendar download. It reads from the remote task temp directory,
        /// keeps only VTODO content, imports as vToDo into a new task item and records transfer_log
        /// the same way.
        /// </summary>
        private static void AddLocalTaskItem(RDOFolder localFolder, RDOItems localItems, string remoteItemFilename, string remoteItemETag, int folderListID, string remoteFolder, int index)
        {
            checkLogSize();

            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpRemoteTask));
            string item = null;
            using (StreamReader sr = new StreamReader(index.ToString() + Path.GetExtension(remoteItemFilename), true))
            {
                item = sr.ReadToEnd();
                sr.Dispose();
            }

            if (item == null)
            {
                log += "    -> DAV item content is null (FAIL)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            if (!item.Contains("BEGIN:VTODO"))
            {
                log += "    -> Item pass (Not VTODO item)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);

            IDataReader rsFolderList = Database.getData("[folder_list]", "*", "WHERE [id]=" + folderListID);
            rsFolderList.Read();

            // Applies the same "download" property filter. The file is rewritten only when the
            // text changed, because Import reads from the file.
            string newItem = checkDisallowProperty(rsFolderList["local_src"].ToString(), remoteItemFilename, item, "download", Convert.ToInt32(rsFolderList["folder_type"].ToString()));
            if (newItem != item)
            {
                item = newItem;
                using (StreamWriter sw = new StreamWriter(index.ToString() + Path.GetExtension(remoteItemFilename), false))
                {
                    sw.WriteLine(item);
                    sw.Flush();
                    sw.Close();
                }
            }

            string UID = Galleto.Helpers.ItemContentHelper.GetPropertyValueOfItem(item, "UID:", true);
            RDOTaskItem localItemNew = (RDOTaskItem)localFolder.Items.Add(rdoItemType.olTaskItem);
            try
            {
                localItemNew.Import(index.ToString() + Path.GetExtension(remoteItemFilename), rdoSaveAsType.olVToDo);
                log += "    -> Import item (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                log += "    -> Import item (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }
            // Deletes the earlier task with this UID before the new one takes it, so one item per
            // UID remains.
            if (localItems.Find("ReceivedByName='" + UID.Replace("'", "''") + "'") != null)
            {
                ((RDOMail)localItems.Find("ReceivedByName='" + UID.Replace("'", "''") + "'")).Delete();
                log += "    -> Remove current Outlook item (OK)" + Environment.NewLine;
                Thread.Sleep(100);
            }

            localItemNew.ReceivedByName = UID;
            // Tasks use StartDate, converted to UTC here, rather than a UTC start property. The
            // same enableEventReminder setting decides whether past reminders are cleared.
            if (localItemNew.StartDate.ToUniversalTime() < DateTime.UtcNow && !enableEventReminder)
            {
                localItemNew.ReminderSet = false;
                log += "    -> Enable reminders for past events (OK)" + Environment.NewLine;
            }
            else
            {
                log += "    -> Enable reminders for past events (PASS)" + Environment.NewLine;
            }
            log += "    -> Content:" + Environment.NewLine + item + Environment.NewLine;

            try
            {
                localItemNew.Save();
                log += "    -> Import item save (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                // A failed save flags the existing transfer_log row and stores the remote ETag, as
                // in the calendar path.
                Database.updateData("[transfer_log]", "[error_state]=1, [etag]='" + remoteItemETag.Replace("'", "''") + "'", "WHERE [uid]='" + UID.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
                log += "    -> Import item save (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }
            Thread.Sleep(300);

            if (File.Exists(index.ToString() + Path.GetExtension(remoteItemFilename)))
            {
                File.Delete(index.ToString() + Path.GetExtension(remoteItemFilename));
                log += "    -> Delete tmp file (OK)" + Environment.NewLine;
            }

            DateTime syncTimestamp;
            // Re-reads the saved task by UID, then drops milliseconds and converts to UTC before
            // storing.
            syncTimestamp = localItems.Find("ReceivedByName='" + UID.Replace("'", "''") + "'").LastModificationTime;
            syncTimestamp = syncTimestamp.AddMilliseconds(-syncTimestamp.Millisecond);
            syncTimestamp = syncTimestamp.ToUniversalTime();
            log += "    -> Outlook Last Modified: " + syncTimestamp.ToString() + " (OK)" + Environment.NewLine;

            // Upsert keyed by uid and folder_list_id, with transfer_to_local=1 recording a
            // download.
            if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + UID.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID) > 0)
                Database.updateData("[transfer_log]", "[etag]='" + remoteItemETag.Replace("'", "''") + "', [last_modified]='" + syncTimestamp + "', [transfer_to_local]=1, [error_state]=0", "WHERE [uid]='" + UID.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
            else
                Database.insertData("[transfer_log]", "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]", "'" + UID.Replace("'", "''") + "','" + remoteItemETag.Replace("'", "''") + "','" + syncTimestamp + "',1," + folderListID + ",'" + remoteItemFilename.Replace("'", "''") + "',0");
            log += "    -> Log item details to database (OK)" + Environment.NewLine;

            log += "    -> Continue DAV items" + Environment.NewLine;

            try
            {
                // Releases the COM reference to the new task. Any exception from the release is
                // ignored.
                Marshal.ReleaseComObject(localItemNew);
            }
            catch { }
            localItemNew = null;
        }
    }
}
