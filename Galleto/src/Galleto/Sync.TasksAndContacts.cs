/*
 * Moves single task and contact items between Outlook, through Redemption, and a WebDAV server,
 * and keeps the transfer_log table in step. AddRemoteTaskItem and AddRemoteContactItem export an
 * item to a temp file named after index, clean its text and upload it with a conditional header.
 * They then record the returned ETag, any new Location name and the item's modification time.
 * AddLocalContactItem cleans a downloaded vCard temp file, replaces the Outlook contact with the
 * same uid and records it. All three append to the shared log and use bare temp names valid only
 * after their switch of the process-wide current directory.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Independentsoft.Webdav;
using Galleto;
using Galleto.Enums;
using Galleto.Helpers;
using Galleto.Interfaces;
using Galleto.Providers;
using Redemption;

 namespace Galleto
{
    internal partial class Sync
    {
        /// <summary>
        /// Uploads one Outlook task as iCalendar: isCreate selects If-None-Match:* for a new
        /// resource, and otherwise If-Match with localItemETag is sent. index only names the temp
        /// file, so index 3 with localItemFilename "abc.ics" gives "3.ics". Export, status or
        /// upload failures return after logging, and an upload exception also sets error_state=1 on
        /// the row.
        /// </summary>
        private static void AddRemoteTaskItem(RDOTaskItem localItem, string localItemFilename, string remoteItemAddress, int folderListID, string remoteFolder, string localFolder, bool isCreate, string localItemETag = null, int index = 0)
        {
            // Check Log Size
            checkLogSize();

            // Initial Providers
            IWebdavConnectionProvider webdavConnectionProvider = new WebdavConnectionProvider();

            // Resource
            Resource WebdavConnection = webdavConnectionProvider.GetWebdavResource(davUrl, davUsername, davPassword, GlobalVariable.UserAgent, SettingsHelper.Settings.ProxyAddress, SettingsHelper.Settings.ProxyPort, SettingsHelper.Settings.ProxyUsername, SettingsHelper.Settings.ProxyPassword);

            // Change to tmp directory
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalTask));
            log += "    -> Change Directory [" + (object)Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalTask) + "] (OK)" + Environment.NewLine;

            // Export item to file
            try
            {
                // The task is exported in vToDo format under the relative temp name. The reader,
                // writer, Upload and File.Delete below all use that name, which resolves inside
                // TmpLocalTask only because of the directory switch above.
                localItem.SaveAs(index.ToString() + Path.GetExtension(localItemFilename), rdoSaveAsType.olVToDo);
                log = log + "    -> Export item from Outlook => " + (object)index + Path.GetExtension(localItemFilename) + " (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                log = log + "    -> Export item from Outlook => " + (object)index + Path.GetExtension(localItemFilename) + " (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }

            string str1 = (string)null;
            // detectEncodingFromByteOrderMarks is true, so a byte order mark written by the export
            // selects the encoding used to read the text.
            StreamReader streamReader = new StreamReader(index.ToString() + Path.GetExtension(localItemFilename), true);
            try
            {
                str1 = streamReader.ReadToEnd();
                streamReader.Dispose();
            }
            finally
            {
                if (streamReader != null)
                    ((IDisposable)streamReader).Dispose();
            }

            if (str1 == null)
            {
                log = log + "    -> Outlook item content is null (FAIL)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);

            // Check Disallow Property
            IDataReader data1 = Database.getData("[folder_list]", "*", "WHERE [id]=" + (object)folderListID);
            // Read moves to the folder_list row whose local_src and folder_type decide which
            // disallow rules apply to this upload.
            data1.Read();
            string content1 = checkDisallowProperty(data1["local_src"].ToString(), localItemFilename, str1, "upload", Convert.ToInt32((object)data1["folder_type"].ToString()));

            // Check UID in case of new resource
            content1 = ItemContentHelper.CheckUID(content1, localItem.ReceivedByName, ItemType.Task);

            // Check PRODID
            content1 = ItemContentHelper.CheckPRODID(content1, GlobalVariable.ProductName + "/" + GlobalVariable.ProductVersionRevision, ItemType.Task);

            // Check TZID
            content1 = ItemContentHelper.CheckTZID(content1);

            // Check TZID of Property
            content1 = ItemContentHelper.CheckTZIDofProperty(content1, "DTSTART;");
            // The same per-property TZID check runs for the three date properties handled for
            // tasks: DTSTART, DUE and EXDATE.
            content1 = ItemContentHelper.CheckTZIDofProperty(content1, "DUE;");
            content1 = ItemContentHelper.CheckTZIDofProperty(content1, "EXDATE;");

            // Check Create
            if (isCreate)
            {
                // If-None-Match:* asks the server to refuse the PUT when a resource already exists
                // at remoteItemAddress, so a create cannot overwrite another item.
                string[] strArray = new string[1] { "If-None-Match:*" };
                WebdavConnection.RequestHeader = strArray;
                log = log + "    -> Adding If-None-Match:* (OK)" + Environment.NewLine;
            }
            else
            {
                // If-Match asks the server to accept the PUT only while its copy still has the
                // ETag last recorded. A changed server copy is refused, and the refusal ends up in
                // the status check or the catch below.
                string[] strArray = new string[1] { "If-Match:" + localItemETag };
                WebdavConnection.RequestHeader = strArray;
                log = log + "    -> Adding If-Match:" + localItemETag + " (OK)" + Environment.NewLine;
            }

            // Content Type
            WebdavConnection.ContentType = "text/calendar; charset=utf-8";

            // Log
            log = log + "    -> Content:" + Environment.NewLine + content1 + Environment.NewLine;

            // Write file
            StreamWriter streamWriter1 = new StreamWriter(index.ToString() + Path.GetExtension(localItemFilename), false);
            // The cleaned text replaces the exported file, since Upload sends the file's contents
            // and not the string.
            try
            {
                streamWriter1.Write(content1);
                streamWriter1.Flush();
                streamWriter1.Close();
            }
            finally
            {
                if (streamWriter1 != null)
                    ((IDisposable)streamWriter1).Dispose();
            }

            // Upload vCalendar to DAV
            try
            {
                WebdavConnection.Upload(remoteItemAddress, index.ToString() + Path.GetExtension(localItemFilename));

                // The status code and every response header are collected for the log, such as
                // "Status Code: Created" followed by one "Name: value" line per header.
                string str2 = "   -> Response Header" + Environment.NewLine + "           Status Code: " + (object)WebdavConnection.HttpWebResponse.StatusCode;
                int index1 = 0;
                while (index1 < WebdavConnection.HttpWebResponse.Headers.Count)
                {
                    string str3 = str2;
                    str2 = str3 + Environment.NewLine + "           " + WebdavConnection.HttpWebResponse.Headers.Keys[index1].ToString() + ": " + WebdavConnection.HttpWebResponse.Headers[index1].ToString();
                    checked { ++index1; }
                }

                log = log + "    -> Upload item (OK)" + Environment.NewLine + str2 + Environment.NewLine;

                // Only 204 No Content and 201 Created count as success. Any other code returns
                // before transfer_log is touched, and the temp file stays in place.
                if (WebdavConnection.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && WebdavConnection.HttpWebResponse.StatusCode != HttpStatusCode.Created)
                {
                    log = log + "    -> Response: NoContent/Created (FAIL) => " + (object)WebdavConnection.HttpWebResponse.StatusCode + Environment.NewLine;
                    return;
                }
                else
                    log = log + "    -> Response: NoContent/Created (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                // Update error_state field in transfer_log
                Database.updateData("[transfer_log]", "[error_state]=1", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);

                log = log + "    -> Upload Item (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);

            // Reset Content Type
            WebdavConnection.ContentType = (string)null;

            // Return Etag from Response Header
            string etag = WebdavConnection.HttpWebResponse.GetResponseHeader("Etag");

            // An empty or absent ETag header is followed by a request for the DAV:getetag
            // property. If that request fails too, "0" is used so the row still receives an etag.
            if (etag == null || etag == "")
            {
                // Log
                log = log + "    -> Return ETag (FAIL -> Re-Sending)" + Environment.NewLine;

                // Try to request property again
                try
                {
                    PropertyName Name = new PropertyName("getetag", "DAV:");
                    Property prop = WebdavConnection.GetProperty(remoteItemAddress, Name);

                    log = log + "    -> Re-sending ETag Request (OK)" + Environment.NewLine;
                    etag = prop.Value;
                    log = log + "    -> ETag Response: " + etag + " (OK)" + Environment.NewLine;
                }
                catch (Exception ex)
                {
                    etag = "0";
                    log = log + "    -> ETag Response: " + etag + " (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                }
            }
            else
                log = log + "    -> ETag: " + (object)etag + " (OK)" + Environment.NewLine;

            // Captured before the Location handling can change localItemFilename, so the delete
            // below targets the file actually written even if the new name has another extension.
            string tmpFilename = index.ToString() + Path.GetExtension(localItemFilename);

            // Return Location
            string str7 = WebdavConnection.HttpWebResponse.GetResponseHeader("Location");

            // Check location is null
            if (str7 != null && str7 != "")
            {
                // Keeps only the last path segment of Location, escaped. "/dav/tasks/new-id.ics"
                // gives "new-id.ics", which becomes the filename and, without its extension, the
                // new uid.
                str7 = Uri.EscapeDataString(str7.Substring(str7.LastIndexOf("/") + 1, str7.Length - str7.LastIndexOf("/") - 1));

                // Check file name is modified
                if (localItemFilename != str7)
                {
                    log += "    -> Detected new location: " + str7 + Environment.NewLine;
                    localItemFilename = str7;

                    // Update new filename and uid in transfer_log table
                    Database.updateData("[transfer_log]", "uid='" + Path.GetFileNameWithoutExtension(str7).Replace("'", "''") + "', filename='" + localItemFilename.Replace("'", "''") + "', [error_state]=0", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);

                    // Set new uid
                    localItem.ReceivedByName = Path.GetFileNameWithoutExtension(str7);
                    // The new uid is saved on the Outlook item too, so later lookups by
                    // ReceivedByName and the transfer_log write below use the same value as the
                    // renamed row.
                    localItem.Save();
                    log += "    -> Setting new location" + Environment.NewLine;
                }
            }

            Thread.Sleep(100);

            // Delete temp file
            if (File.Exists(tmpFilename))
            {
                File.Delete(tmpFilename);
                log = log + "    -> Delete tmp file (OK)" + Environment.NewLine;
            }

            // Get Last Modified Time
            DateTime lastModificationTime = localItem.LastModificationTime;
            // Milliseconds are removed before converting to UTC, so 10:15:30.742 local becomes
            // 10:15:30.000 and then its UTC equivalent, giving the stored time whole-second
            // precision.
            DateTime toUniversalTime = lastModificationTime.AddMilliseconds((double)-lastModificationTime.Millisecond).ToUniversalTime();

            // Upsert keyed on uid and folderListID. An existing row gets the new etag and time,
            // transfer_to_local=0 (as both upload methods write) and error_state cleared.
            // Otherwise a new row is inserted that also records the filename.
            if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID) > 0)
                Database.updateData("[transfer_log]", "[etag]='" + etag.Replace("'", "''") + "',[last_modified]='" + (object)toUniversalTime + "',[transfer_to_local]=0,[error_state]=0", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
            else
                Database.insertData("[transfer_log]", "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]", "'" + localItem.ReceivedByName.Replace("'", "''") + "','" + etag.Replace("'", "''") + "','" + toUniversalTime + "',0," + folderListID + ",'" + localItemFilename.Replace("'", "''") + "',0");

            log = log + "    -> Log item details to database (OK)" + Environment.NewLine;
            log = log + "    -> Continue Outlook items" + Environment.NewLine;
            try
            {
                Marshal.ReleaseComObject((object)localItem);
            }
            catch
            {
                // Nothing
            }
        }

        /// <summary>
        /// Imports one downloaded vCard into Outlook. The temp file, named index plus the extension
        /// of remoteItemFilename, is read, filtered for download and given a PHOTO TYPE if it lacks
        /// one. It is imported into a new contact after any contact with the same uid is deleted.
        /// localItems is the collection searched for that uid before and after the import, and the
        /// transfer_log row then gets remoteItemETag and transfer_to_local=1.
        /// </summary>
        private static void AddLocalContactItem(RDOFolder localFolder, RDOItems localItems, string remoteItemFilename, string remoteItemETag, int folderListID, string remoteFolder, int index)
        {
            // Check Log Size
            checkLogSize();

            // Change to tmp directory
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpRemoteContact));
            log += "    -> Change Directory [" + (object)Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpRemoteContact) + "] (OK)" + Environment.NewLine;

            // Read File
            string str1 = (string)null;
            // The file is opened by its relative name, so it must already exist in the
            // TmpRemoteContact folder just made current.
            StreamReader streamReader = new StreamReader(index.ToString() + Path.GetExtension(remoteItemFilename), true);
            try
            {
                str1 = streamReader.ReadToEnd();
                streamReader.Dispose();
            }
            finally
            {
                if (streamReader != null)
                    ((IDisposable)streamReader).Dispose();
            }

            if (str1 == null)
            {
                log = log + "    -> DAV item content is null (FAIL)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);

            // Check sync disallow property and set to blank
            IDataReader data1 = Database.getData("[folder_list]", "*", "WHERE [id]=" + (object)folderListID);
            data1.Read();
            string content1 = checkDisallowProperty(data1["local_src"].ToString(), remoteItemFilename, str1, "download", Convert.ToInt32((object)data1["folder_type"].ToString()));

            // checkDisallowProperty returns new text whenever any rule matched, even if nothing
            // was removed, because it rewrites line endings. The file is then rewritten so Import
            // reads the filtered text.
            if (content1 != str1)
            {
                str1 = content1;

                // Replace file
                StreamWriter streamWriter1 = new StreamWriter(index.ToString() + Path.GetExtension(remoteItemFilename), false);
                try
                {
                    // WriteLine adds one more line break after the text, unlike the Write used for
                    // the PHOTO rewrite below.
                    streamWriter1.WriteLine(str1);
                    streamWriter1.Flush();
                    streamWriter1.Close();
                }
                finally
                {
                    if (streamWriter1 != null)
                        ((IDisposable)streamWriter1).Dispose();
                }
            }

            // Return UID; a vCard may have none, then the item's file name stands for it
            string str2 = ItemContentHelper.GetPropertyValueOfItem(str1, "UID:", true) ?? Path.GetFileNameWithoutExtension(remoteItemFilename);
            // A Redemption Find filter on ReceivedByName, the field that holds each item's uid. A
            // quote in the uid is doubled, so a'b becomes 'a''b'.
            string uidFilter = "ReceivedByName='" + (str2 ?? string.Empty).Replace("'", "''") + "'";

            // Check PHOTO property is correct.
            string str3 = ItemContentHelper.GetPropertyValueOfItem(str1, "PHOTO;", false);

            // A PHOTO whose parameters lack TYPE= gets "TYPE=PNG;ENCODING=" in front. If the text
            // after "PHOTO;" were "BASE64:…", it becomes "PHOTO;TYPE=PNG;ENCODING=BASE64:…", and
            // the temp file is rewritten with it.
            if (str3 != null && !str3.Contains("TYPE="))
            {
                str1 = str1.Replace("PHOTO;" + str3, "PHOTO;TYPE=PNG;ENCODING=" + str3);
                StreamWriter streamWriter1 = new StreamWriter(index.ToString() + Path.GetExtension(remoteItemFilename), false);
                try
                {
                    streamWriter1.Write(str1);
                    streamWriter1.Flush();
                    streamWriter1.Close();
                }
                finally
                {
                    if (streamWriter1 != null)
                        ((IDisposable)streamWriter1).Dispose();
                }

                log = log + "    -> PHOTO prop replaced (OK)" + Environment.NewLine;
            }

            // The new contact is created here, before any existing contact with the same uid is
            // deleted and before Import fills it.
            RDOContactItem localItem = (RDOContactItem)localFolder.Items.Add(rdoItemType.olContactItem);

            // Check item is already existed.
            if (localItems.Find(uidFilter) != null)
            {
                ((RDOMail)localItems.Find(uidFilter)).Delete();
                log = log + "    -> Remove current Outlook item (OK)" + Environment.NewLine;

                Thread.Sleep(100);
            }

            // Import
            try
            {
                // Import reads the temp file in vCard format, including any filtering or PHOTO
                // rewrite above, into the new, still unsaved contact.
                localItem.Import(index.ToString() + Path.GetExtension(remoteItemFilename), rdoSaveAsType.olVCard);
                log = log + "    -> Import item (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                log = log + "    -> Import item (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }

            // The uid is set after Import, and the later Find by uidFilter locates the saved
            // contact through this value.
            localItem.ReceivedByName = str2;
            log = log + "    -> Content:" + Environment.NewLine + str1 + Environment.NewLine;

            // Save
            try
            {
                localItem.Save();
                log = log + "    -> Import item save (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                // Update error_state field in transfer_log
                Database.updateData("[transfer_log]", "[error_state]=1, [etag]='" + remoteItemETag.Replace("'", "''") + "'", "WHERE [uid]='" + str2.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);

                // The row keeps the server's ETag together with error_state=1 even though the
                // contact was not saved.
                log = log + "    -> Import item save (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }

            Marshal.ReleaseComObject((object)localItem);
            localItem = (RDOContactItem)null;

            // A longer pause than the 100 ms used elsewhere follows the release, before the temp
            // file is deleted and the saved contact is looked up again.
            Thread.Sleep(300);

            // Delete temp file
            if (File.Exists((object)index + Path.GetExtension(remoteItemFilename)))
            {
                File.Delete((object)index + Path.GetExtension(remoteItemFilename));
                log = log + "    -> Delete tmp file (OK)" + Environment.NewLine;
            }

            // Get Last Modified Time
            DateTime lastModificationTime = localItems.Find(uidFilter).LastModificationTime;
            // The same whole-second UTC conversion as in the upload methods, taken from the
            // contact found again by uid after the save.
            DateTime toUniversalTime = lastModificationTime.AddMilliseconds((double)-lastModificationTime.Millisecond).ToUniversalTime();

            log = log + "    -> Outlook Last Modified: " + (object)toUniversalTime + " (OK)" + Environment.NewLine;

            // Upsert with transfer_to_local=1, the value this download writes where the upload
            // methods write 0. A new row stores remoteItemFilename as its filename.
            if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + str2.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID) > 0)
                Database.updateData("[transfer_log]", "[etag]='" + remoteItemETag.Replace("'", "''") + "',[last_modified]='" + (object)toUniversalTime + "',[transfer_to_local]=1, [error_state]=0", "WHERE [uid]='" + str2.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
            else
                Database.insertData("[transfer_log]", "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]", "'" + str2.Replace("'", "''") + "','" + remoteItemETag.Replace("'", "''") + "','" + toUniversalTime + "',1," + folderListID + ",'" + remoteItemFilename.Replace("'", "''") + "',0");

            log = log + "    -> Log item details to database (OK)" + Environment.NewLine;
            log = log + "    -> Continue DAV items" + Environment.NewLine;
            try
            {
                Marshal.ReleaseComObject((object)localItem);
            }
            catch
            {
                // Nothing
            }
        }

        /// <summary>
        /// Uploads one Outlook contact as a vCard, following the same steps as AddRemoteTaskItem
        /// with contact-specific handling. That handling covers optional quoted-printable decoding,
        /// PHOTO parameter rewriting and a text/vcard content type. The temp file is deleted right
        /// after a successful upload rather than after the Location handling.
        /// </summary>
        private static void AddRemoteContactItem(RDOContactItem localItem, string localItemFilename, string remoteItemAddress, int folderListID, string remoteFolder, string localFolder, bool isCreate, string localItemETag = null, int index = 0)
        {
            // Check Log Size
            checkLogSize();

            // Intial Providers
            IWebdavConnectionProvider webdavConnectionProvider = new WebdavConnectionProvider();

            // Resource
            Resource WebdavConnection = webdavConnectionProvider.GetWebdavResource(davUrl, davUsername, davPassword, GlobalVariable.UserAgent, SettingsHelper.Settings.ProxyAddress, SettingsHelper.Settings.ProxyPort, SettingsHelper.Settings.ProxyUsername, SettingsHelper.Settings.ProxyPassword);

            // Change to tmp directory
            Directory.SetCurrentDirectory(Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalContact));
            log += "    -> Change Directory [" + (object)Path.Combine(GlobalVariable.TmpPath, GlobalVariable.TmpLocalContact) + "] (OK)" + Environment.NewLine;

            // Export item to file
            try
            {
                // The contact is exported in vCard format to the relative temp name inside
                // TmpLocalContact, the folder made current above.
                localItem.SaveAs(index.ToString() + Path.GetExtension(localItemFilename), rdoSaveAsType.olVCard);
                log = log + "    -> Export item from Outlook => " + (object)index + Path.GetExtension(localItemFilename) + " (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                log = log + "    -> Export item from Outlook => " + (object)index + Path.GetExtension(localItemFilename) + " (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
            }

            string content = (string)null;
            // The export is read back as text so the decoding, filtering, UID, PRODID and PHOTO
            // steps below can work on it before it is written out again.
            StreamReader streamReader = new StreamReader(index.ToString() + Path.GetExtension(localItemFilename), true);
            try
            {
                content = streamReader.ReadToEnd();
                streamReader.Dispose();
            }
            finally
            {
                if (streamReader != null)
                    ((IDisposable)streamReader).Dispose();
            }

            if (content == null)
            {
                log = log + "    -> Outlook item content is null (FAIL)" + Environment.NewLine + Environment.NewLine;
                return;
            }

            // Decoding runs only when quotedPrintableEncodingEnabled is set and the text contains
            // quoted-printable values, and it happens before the disallow filter sees the text.
            if (quotedPrintableEncodingEnabled && ItemContentHelper.QuotedPrintableExists(content))
            {
                log = log + "    -> Quoted printables detected (OK)" + Environment.NewLine;
                // Decode quoted-printables
                content = ItemContentHelper.DecodeQuotedPrintableInVcard(content);
                log = log + "    -> Quoted printables decoded (OK)" + Environment.NewLine;
            }
            Thread.Sleep(100);

            // Check sync disallow property and set to blank
            IDataReader data1 = Database.getData("[folder_list]", "*", "WHERE [id]=" + (object)folderListID);
            data1.Read();
            // Upload-direction rules apply here, matched against the folder's local_src and
            // folder_type.
            string content1 = checkDisallowProperty(data1["local_src"].ToString(), localItemFilename, content, "upload", Convert.ToInt32((object)data1["folder_type"].ToString()));

            // Check UID in case of new resource
            content1 = ItemContentHelper.CheckUID(content1, localItem.ReceivedByName, ItemType.Contact);

            // Check PRODID
            content1 = ItemContentHelper.CheckPRODID(content1, GlobalVariable.ProductName + "/" + GlobalVariable.ProductVersionRevision, ItemType.Contact);

            // Check PHOTO property is correct.
            string propertyValueOfItem = ItemContentHelper.GetPropertyValueOfItem(content1, "PHOTO;", false);

            // PHOTO parameters are rewritten before upload. Without TYPE=, the text "ENCODING=" is
            // removed, so "ENCODING=BASE64:…" becomes "BASE64:…". With TYPE=, BASE64 becomes b, so
            // "ENCODING=BASE64;TYPE=JPEG:…" becomes "ENCODING=b;TYPE=JPEG:…".
            if (propertyValueOfItem != null)
            {
                string str = "";
                if (!propertyValueOfItem.Contains("TYPE="))
                {
                    str = propertyValueOfItem.Replace("ENCODING=", string.Empty);
                }
                else
                {
                    str = propertyValueOfItem.Replace("ENCODING=BASE64", "ENCODING=b");
                }

                content1 = content1.Replace("PHOTO;" + propertyValueOfItem, "PHOTO;" + str);
                log = log + "    -> PHOTO prop replaced (OK)" + Environment.NewLine;
            }

            // Check Create
            if (isCreate)
            {
                // The same conditional headers as for tasks: a create succeeds only where no
                // resource exists, and an update only while the server copy still matches
                // localItemETag.
                string[] strArray = new string[1] { "If-None-Match:*" };
                WebdavConnection.RequestHeader = strArray;
                log = log + "    -> Adding If-None-Match:* (OK)" + Environment.NewLine;
            }
            else
            {
                string[] strArray = new string[1] { "If-Match:" + localItemETag };
                WebdavConnection.RequestHeader = strArray;
                log = log + "    -> Adding If-Match:" + localItemETag + " (OK)" + Environment.NewLine;
            }

            // Content Type
            WebdavConnection.ContentType = "text/vcard; charset=utf-8";

            // Log
            log = log + "    -> Content:" + Environment.NewLine + content1;

            // Write file
            StreamWriter streamWriter1 = new StreamWriter(index.ToString() + Path.GetExtension(localItemFilename), false);
            // Upload sends this file, so the cleaned text has to be written back before the PUT.
            try
            {
                streamWriter1.Write(content1);
                streamWriter1.Flush();
                streamWriter1.Close();
            }
            finally
            {
                if (streamWriter1 != null)
                    ((IDisposable)streamWriter1).Dispose();
            }

            // Upload vcard to DAV
            try
            {
                WebdavConnection.Upload(remoteItemAddress, index.ToString() + Path.GetExtension(localItemFilename));

                string str = "   -> Response Header" + Environment.NewLine + "           Status Code: " + (object)WebdavConnection.HttpWebResponse.StatusCode;
                int index1 = 0;
                while (index1 < WebdavConnection.HttpWebResponse.Headers.Count)
                {
                    string str1 = str;
                    str = str1 + Environment.NewLine + "           " + WebdavConnection.HttpWebResponse.Headers.Keys[index1].ToString() + ": " + WebdavConnection.HttpWebResponse.Headers[index1].ToString();
                    checked { ++index1; }
                }

                log = log + "    -> Upload item (OK)" + Environment.NewLine + str + Environment.NewLine;

                // Any status other than 204 or 201 returns before the temp file is deleted and
                // before transfer_log changes.
                if (WebdavConnection.HttpWebResponse.StatusCode != HttpStatusCode.NoContent && WebdavConnection.HttpWebResponse.StatusCode != HttpStatusCode.Created)
                {
                    log = log + "    -> Response: NoContent/Created (FAIL) => " + (object)WebdavConnection.HttpWebResponse.StatusCode + Environment.NewLine;
                    return;
                }
                else
                    log = log + "    -> Response: NoContent/Created (OK)" + Environment.NewLine;
            }
            catch (Exception ex)
            {
                // Update error_state field in transfer_log
                Database.updateData("[transfer_log]", "[error_state]=1", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);

                log = log + "    -> Upload Item (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                return;
            }

            Thread.Sleep(100);

            // Reset Content Type
            WebdavConnection.ContentType = (string)null;

            // Delete temp file
            if (File.Exists((object)index + Path.GetExtension(localItemFilename)))
            {
                File.Delete((object)index + Path.GetExtension(localItemFilename));
                log = log + "    -> Delete tmp file (OK)" + Environment.NewLine;
            }

            // Return Etag from Response Header
            string etag = WebdavConnection.HttpWebResponse.GetResponseHeader("Etag");

            // An empty or absent ETag header falls back to requesting DAV:getetag, and then to
            // "0", as for tasks.
            if (etag == null || etag == "")
            {
                // Log
                log = log + "    -> Return ETag (FAIL -> Re-Sending)" + Environment.NewLine;

                // Try to request property again
                try
                {
                    PropertyName Name = new PropertyName("getetag", "DAV:");
                    Property prop = WebdavConnection.GetProperty(remoteItemAddress, Name);

                    log = log + "    -> Re-sending ETag Request (OK)" + Environment.NewLine;
                    etag = prop.Value;
                    log = log + "    -> ETag Response: " + etag + " (OK)" + Environment.NewLine;
                }
                catch (Exception ex)
                {
                    etag = "0";
                    log = log + "    -> ETag Response: " + etag + " (FAIL)" + Environment.NewLine + ex.Message + Environment.NewLine;
                }
            }
            else
                log = log + "    -> ETag: " + (object)etag + " (OK)" + Environment.NewLine;

            // Return Location
            string str3 = WebdavConnection.HttpWebResponse.GetResponseHeader("Location");

            // Check location is null
            if (str3 != null && str3 != "")
            {
                // The last Location segment, escaped, is compared with the current file name. A
                // different name renames the row and the contact's uid, so "/dav/contacts/xyz.vcf"
                // yields filename "xyz.vcf" and uid "xyz".
                str3 = Uri.EscapeDataString(str3.Substring(str3.LastIndexOf("/") + 1, str3.Length - str3.LastIndexOf("/") - 1));

                // Check file name is modified
                if (localItemFilename != str3)
                {
                    log += "    -> Detected new location: " + str3 + Environment.NewLine;
                    localItemFilename = str3;

                    // Update new filename and uid in transfer_log table
                    Database.updateData("[transfer_log]", "uid='" + Path.GetFileNameWithoutExtension(str3).Replace("'", "''") + "', filename='" + localItemFilename.Replace("'", "''") + "', [error_state]=0", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);

                    // Set new uid
                    localItem.ReceivedByName = Path.GetFileNameWithoutExtension(str3);
                    localItem.Save();
                    log = log + "    -> Setting new location: " + str3 + " (OK)" + Environment.NewLine;
                }
            }

            // Get Last Modified Time
            DateTime lastModificationTime = localItem.LastModificationTime;
            // Milliseconds are dropped before the UTC conversion, as in the other two methods, so
            // the stored time has whole-second precision.
            DateTime toUniversalTime = lastModificationTime.AddMilliseconds((double)-lastModificationTime.Millisecond).ToUniversalTime();

            // Create record in database
            if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND folder_list_id=" + folderListID) > 0)
                Database.updateData("[transfer_log]", "[etag]='" + etag.Replace("'", "''") + "',[last_modified]='" + (object)toUniversalTime + "',[transfer_to_local]=0,[error_state]=0", "WHERE [uid]='" + localItem.ReceivedByName.Replace("'", "''") + "' AND [folder_list_id]=" + folderListID);
            else
                Database.insertData("[transfer_log]", "[uid],[etag],[last_modified],[transfer_to_local],[folder_list_id],[filename],[error_state]", "'" + localItem.ReceivedByName.Replace("'", "''") + "','" + etag.Replace("'", "''") + "','" + toUniversalTime + "',0," + folderListID + ",'" + localItemFilename.Replace("'", "''") + "',0");

            log = log + "    -> Log item details to database (OK)" + Environment.NewLine;
            log = log + "    -> Continue Outlook items" + Environment.NewLine;
            try
            {
                Marshal.ReleaseComObject((object)localItem);
            }
            catch
            {
                // Nothing
            }
        }

        /// <summary>
        /// Returns the filename stored for itemUid in transfer_log, matching the uid in any folder
        /// and taking the first row read. With no row, a null or DBNull filename, or any database
        /// error, it falls back to uid plus extension, so "abc" and ".vcf" give "abc.vcf".
        /// </summary>
        private static string getItemFilename(string itemUid, string extension)
        {
            try
            {
                if (Database.dataCount("[transfer_log]", "WHERE [uid]='" + itemUid.Replace("'", "''") + "'") > 0)
                {
                    IDataReader data = Database.getData("[transfer_log]", "[filename]", "WHERE [uid]='" + itemUid.Replace("'", "''") + "'");
                    data.Read();
                    return data["filename"] == null || data["filename"] == DBNull.Value ? itemUid + extension : data["filename"].ToString();
                }
            }
            catch
            {
                // Nothing
            }

            return itemUid + extension;
        }
    }
}
