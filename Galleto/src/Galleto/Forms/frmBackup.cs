/*
 * Backs up the local calendar, task and contact folders that have a sync entry, and their remote
 * DAV copies, into a timestamped folder under a directory the user picks. FillFolders lists the
 * candidate folders as "Kind: name" entries. A button handler checks that one is ticked, asks for
 * the target directory, seeds the manifest with "<backup>" and disables the window while a
 * background worker runs BackupOutlook or BackupDav. Each pass writes one numbered file per item
 * and appends folder and item records to the manifest. "Backup All" runs the Outlook pass and
 * chains into the DAV pass, whose end writes backup.outdav and re-enables the window on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Data;
using System.Data.SQLite;
using Galleto.Helpers;
using Galleto.Providers;
using Galleto.Interfaces;
using Redemption;
using System.Runtime.InteropServices;



namespace Galleto.Forms
{
  public class frmBackup : Form
  {
    /// <summary>
    /// Manifest text built across one run: a click handler sets it to "&lt;backup&gt;", each pass
    /// appends &lt;outlook&gt; or &lt;dav&gt; with &lt;folder&gt;, &lt;type&gt;, &lt;src&gt;,
    /// &lt;dst&gt; and &lt;item&gt; elements, and the last pass closes it and writes it to disk.
    /// </summary>
    private string backupFile;
    private System.ComponentModel.IContainer components;
    private CheckedListBox chkListFolders;
    /// <summary>
    /// Target folder for one run: the picked directory plus "Backup_", year, month and day, "-",
    /// hour, minute and second, then ".outdav". The d2 format pads only to two digits, so the year
    /// stays four digits and a month of 3 gives "03". Nothing here creates the folder; the first
    /// Directory.CreateDirectory in a pass creates it together with its subfolder.
    /// </summary>
    private string backupPath()
    {
      return System.IO.Path.Combine(fbdBackup.SelectedPath, "Backup_" + System.DateTime.Now.Year.ToString("d2") + System.DateTime.Now.Month.ToString ("d2") + System.DateTime.Now.Day.ToString ("d2") + "-" + System.DateTime.Now.Hour.ToString ("d2") + System.DateTime.Now.Minute.ToString ("d2") + System.DateTime.Now.Second.ToString ("d2") + ".outdav");
    }

    public Button btnBackupOutlook;

    public Button btnBackupDav;

    public Button btnBackupAll;

    private FolderBrowserDialog fbdBackup;

    private CheckBox chkSelectAll;

    public Button btnCancel;


    public frmBackup()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Replaces the designer's English captions with text looked up by key; OnLoad calls it before
    /// the list is filled.
    /// </summary>
    private void LocalTranslate()
    {
      base.Text = LanguageHelper.GetText("Backup");
      this.btnBackupAll.Text = LanguageHelper.GetText("BackupAll");
      this.btnBackupDav.Text = LanguageHelper.GetText("BackupDav");
      this.btnBackupOutlook.Text = LanguageHelper.GetText("BackupOutlook");
      this.btnCancel.Text = LanguageHelper.GetText("Cancel");
      this.chkSelectAll.Text = LanguageHelper.GetText("SelectAll");
    }

    /// <summary>
    /// Exports each ticked folder from the default store through Redemption, one file per item,
    /// into outlook/&lt;dst&gt; under path. With thisOnly true the run ends here; with false the
    /// same path and manifest go on to BackupDav, so both sections end up in one backup.outdav.
    /// </summary>
    private void BackupOutlook(bool thisOnly, string path)
    {
      this.backupFile += "<outlook>";
      if (!Directory.Exists(Path.Combine(path, "outlook")))
      {
        Directory.CreateDirectory(Path.Combine(path, "outlook"));
      }
      string[] separator = new string[]
			{
				": "
			};
      // The default store is unwrapped, and every folder below is looked up in the unwrapped
      // store.
      Redemption.RDOStore Store = GlobalVariable.LocalSession.Stores.DefaultStore;
	  Redemption.RDOStore rdoStore = GlobalVariable.LocalSession.Stores.UnwrapStore(Store);
	  Redemption.RDOFolder entryOutlookFolder;
	  Redemption.RDOFolder entryEWSFolder = null;
      foreach (object checkedItem in this.chkListFolders.CheckedItems)
      {
        string text = null;
        this.backupFile += "<folder>";
        // Entries come from FillFolders as "Kind: name"; index 0 picks the kind and index 1 the
        // folder name, so a name that itself contains ": " keeps only its text before that.
        string[] strArrayY = checkedItem.ToString().Split(separator, StringSplitOptions.None);
        // The directory name swaps "* " for "!# ", so "* Work" becomes a folder named "!# Work";
        // <src> records the unchanged name and <dst> this one.
        string text2 = strArrayY[1].Replace("* ", "!# ");
        if (!Directory.Exists(Path.Combine(path, "outlook", text2)))
        {
          Directory.CreateDirectory(Path.Combine(path, "outlook", text2));
        }
        // Defaults suit calendars: vCal, .ics and type 1. Tasks change only the format and type
        // and keep .ics; contacts switch to vCard, .vcf and type 3.
        Redemption.rdoSaveAsType saveType = Redemption.rdoSaveAsType.olVCal;
        text = ".ics";
        int type = 1;
        if (strArrayY[0] == "Calendar")
        {
          this.backupFile += "<type>calendar</type>";
          entryOutlookFolder = rdoStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
          // A name equal to the stored default is the store's default folder itself; any other
          // name is looked up as a subfolder of that default folder.
          if (strArrayY[1].ToString() == GlobalVariable.DefaultCalendar)
          {
            entryEWSFolder = rdoStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderCalendar);
          }
          else
          {
            entryEWSFolder = entryOutlookFolder.Folders[strArrayY[1]];
          }
        }
        else if (strArrayY[0] == "Task")
        {
          type = 2;
          this.backupFile += "<type>task</type>";
          saveType = Redemption.rdoSaveAsType.olVToDo;
          entryOutlookFolder = rdoStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks);
          if (strArrayY[1].ToString() == GlobalVariable.DefaultTask)
          {
            entryEWSFolder = rdoStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderTasks);
          }
          else
          {
            entryEWSFolder = entryOutlookFolder.Folders[strArrayY[1]];
          }
        }
        else if (strArrayY[0] == "Contact")
        {
          type = 3;
          this.backupFile += "<type>contact</type>";
          saveType = Redemption.rdoSaveAsType.olVCard;
          text = ".vcf";
          entryOutlookFolder = rdoStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
          if (strArrayY[1].ToString() == GlobalVariable.DefaultContact)
          {
            entryEWSFolder = rdoStore.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
          }
          else
          {
            entryEWSFolder = entryOutlookFolder.Folders[strArrayY[1]];
          }
        }
        Sync.setLocalProperties(entryEWSFolder, type);
        this.backupFile += string.Concat(new string[]
				{
					"<src>",
					strArrayY[1].ToString(),
					"</src><dst>",
					text2,
					"</dst>"
				});
        int num = 1;
        // Items are numbered from 1 in each folder; the number is both the file name (1.ics,
        // 2.ics, ...) and the manifest <name>, paired with the EntryID, or with ReceivedByName
        // when that is set and not empty.
        foreach (dynamic current in entryEWSFolder.Items)
        {
          string text3 = current.EntryID;
          if (current.ReceivedByName != null && current.ReceivedByName != "")
            text3 = current.ReceivedByName;
          this.backupFile = string.Concat(new object[]
					{
						this.backupFile,
						"<item><name>",
						num,
						"</name><uid>",
						text3,
						"</uid></item>"
					});
          // num++ uses the current number for this file and then advances, so the record above and
          // this file share one number.
          current.SaveAs(Path.Combine(path, "outlook", text2, num++ + text), saveType);
          try
          {
            // Each item's COM reference is released once it is saved; a failed release is ignored
            // and the loop goes on.
            Marshal.ReleaseComObject(current);
          }
          catch
          {
          }
        }
        this.backupFile += "</folder>";
      }
      this.backupFile += "</outlook>";
      if (thisOnly)
      {
        // Only the finishing pass closes the manifest; backup.outdav lands inside the timestamped
        // folder next to its outlook and dav subfolders.
        this.backupFile += "</backup>";
        File.WriteAllText(Path.Combine(path, "backup.outdav"), this.backupFile);
        // the backup runs in a background worker; the window's controls change on its own thread
        this.Invoke((MethodInvoker)delegate
        {
          MessageBox.Show(LanguageHelper.GetText("BackupSuccess"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          // The session is prepared again and the list rebuilt, with Select All cleared, before
          // the window is enabled for the next run.
          Helper.PrepareLocalSession();
          this.FillFolders();
          this.chkSelectAll.Checked = false;
          base.Enabled = true;
        });
        return;
      }
      // The DAV pass appends its section to the same manifest and writes the file.
      this.BackupDav(true, path);
    }

    /// <summary>
    /// Downloads each ticked folder's remote copy over WebDAV and saves each returned item as a
    /// numbered file under dav/&lt;dst&gt; in path. The remote URL and login come from the
    /// folder_list row for the folder's local name and type.
    /// </summary>
    private void BackupDav(bool thisOnly, string path)
    {
      this.backupFile += "<dav>";
      if (!Directory.Exists(Path.Combine(path, "dav")))
      {
        Directory.CreateDirectory(Path.Combine(path, "dav"));
      }
      string[] separator = new string[]
			{
				": "
			};
      foreach (object checkedItem in this.chkListFolders.CheckedItems)
      {
        this.backupFile += "<folder>";
        string[] strArrayY = checkedItem.ToString().Split(separator, StringSplitOptions.None);
        string text = strArrayY[1].Replace("* ", "!# ");
        if (!Directory.Exists(Path.Combine(path, "dav", text)))
        {
          Directory.CreateDirectory(Path.Combine(path, "dav", text));
        }
        // Kinds map as in BackupOutlook: calendar 1 and task 2 use .ics, contact 3 uses .vcf.
        string extension = ".ics";
        int type = 1;
        if (strArrayY[0] == "Calendar")
        {
          type = 1;
          this.backupFile += "<type>calendar</type>";
        }
        else if (strArrayY[0] == "Task")
        {
          type = 2;
          this.backupFile += "<type>task</type>";
        }
        else if (strArrayY[0] == "Contact")
        {
          type = 3;
          this.backupFile += "<type>contact</type>";
          extension = ".vcf";
        }
        // Single quotes in the name are doubled for the SQL text, so Team's becomes Team''s. Only
        // the first matching row is read, and a row must exist; FillFolders lists only folders
        // that have one.
        IDataReader dataReader = Database.getData("[folder_list]", "*", string.Concat(new object[]
				{
					"WHERE [local_src]='",
					strArrayY[1].Replace("'", "''"),
					"' AND folder_type=",
					type
				}));
        dataReader.Read();
        // The stored password is decrypted with the app-wide key, and the reader is closed before
        // the HTTP call.
        NetworkCredential networkCredential = new NetworkCredential(dataReader["username"].ToString(), Crypto.Decrypt(dataReader["password"].ToString(), GlobalVariable.CryptoPaswd));
        string remoteSrc = dataReader["remote_src"].ToString();
        dataReader.Close();
        string xml = null;
        string method = null;
        // Calendars and tasks use a CalDAV REPORT calendar-query for each resource's etag and
        // calendar data, filtered to VCALENDAR; contacts use a CardDAV PROPFIND for etag,
        // last-modified and address data.
        if (type != 3)
        {
          method = "REPORT";
          xml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><c:calendar-query xmlns:d=\"DAV:\" xmlns:c=\"urn:ietf:params:xml:ns:caldav\"><d:prop><d:getetag /><c:calendar-data /></d:prop><c:filter><c:comp-filter name=\"VCALENDAR\" /></c:filter></c:calendar-query>";
        }
        else
        {
          method = "PROPFIND";
          xml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><D:propfind xmlns:D=\"DAV:\" xmlns:C=\"urn:ietf:params:xml:ns:carddav\"><D:prop><D:getetag/><D:getlastmodified/><C:address-data/></D:prop></D:propfind>";
        }
        IHttpConnectionProvider httpConnectionProvider = new HttpConnectionProvider();
        // The URL gets a trailing slash and the request carries Depth:1, so the server answers for
        // the collection's direct members; proxy and user agent come from the app settings.
        string xmlString = httpConnectionProvider.GetHttpResponse(remoteSrc + "/", networkCredential.UserName, networkCredential.Password, SettingsHelper.Settings.ProxyAddress, SettingsHelper.Settings.ProxyPort, SettingsHelper.Settings.ProxyUsername, SettingsHelper.Settings.ProxyPassword, GlobalVariable.UserAgent, method, null, xml, new List<string>
				{
					"Depth:1"
				});
        // The response is parsed into resource key and item text; for a DAV folder, <src> below
        // records the remote URL, not the local name.
        Dictionary<string, string> dictionary = Helper.RemoteItemPropertyListFromXml(xmlString, type);
        this.backupFile = string.Concat(new string[]
				{
					this.backupFile,
					"<src>",
					remoteSrc,
					"</src><dst>",
					text,
					"</dst>"
				});
        int num = 1;
        foreach (KeyValuePair<string, string> current in dictionary)
        {
          // Only keys containing .vcf, .ics or .eml are saved, each with this folder's extension;
          // skipped keys use no number, so file numbers run without gaps.
          if (current.Key.Contains(".vcf") || current.Key.Contains(".ics") || current.Key.Contains(".eml"))
          {
            // The <uid> is the value of the item's UID: property, read from its text.
            string text2 = ItemContentHelper.GetPropertyValueOfItem(current.Value, "UID:", true);
            this.backupFile = string.Concat(new object[]
						{
							this.backupFile,
							"<item><name>",
							num,
							"</name><uid>",
							text2,
							"</uid></item>"
						});
            File.WriteAllText(Path.Combine(path, "dav", text, num++ + extension), current.Value);
          }
        }
        this.backupFile += "</folder>";
      }
      this.backupFile += "</dav>";
      if (thisOnly)
      {
        // Every caller passes true here, so this pass always closes and writes the manifest.
        this.backupFile += "</backup>";
        File.WriteAllText(Path.Combine(path, "backup.outdav"), this.backupFile);
        // the backup runs in a background worker; the window's controls change on its own thread
        this.Invoke((MethodInvoker)delegate
        {
          MessageBox.Show(LanguageHelper.GetText("BackupSuccess"), LanguageHelper.GetText("Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          Helper.PrepareLocalSession();
          this.FillFolders();
          this.chkSelectAll.Checked = false;
          base.Enabled = true;
        });
      }
    }

    /// <summary>
    /// Rebuilds the list from the local folders of type 1, 2 and 3, keeping only those with a
    /// folder_list row of the same type. Both backup passes split on the "Calendar: ", "Task: " and
    /// "Contact: " prefixes, so the prefixes must stay in step with them.
    /// </summary>
    private void FillFolders()
    {
      this.chkListFolders.Items.Clear();
      foreach (string current in Helper.LocalFolders(1))
      {
        if (Database.dataCount("folder_list", "WHERE local_src='" + current.ToString().Replace("'", "''") + "' AND folder_type=1") > 0)
        {
          this.chkListFolders.Items.Add("Calendar: " + current.ToString());
        }
      }
      foreach (string current2 in Helper.LocalFolders(2))
      {
        if (Database.dataCount("folder_list", "WHERE local_src='" + current2.ToString().Replace("'", "''") + "' AND folder_type=2") > 0)
        {
          this.chkListFolders.Items.Add("Task: " + current2.ToString());
        }
      }
      foreach (string current3 in Helper.LocalFolders(3))
      {
        if (Database.dataCount("folder_list", "WHERE local_src='" + current3.ToString().Replace("'", "''") + "' AND folder_type=3") > 0)
        {
          this.chkListFolders.Items.Add("Contact: " + current3.ToString());
        }
      }
    }

    /// <summary>
    /// Base load runs first, then the captions, the session and the folder list; any failure is
    /// shown in a message rather than thrown.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      try
      {
        base.OnLoad(e);
        this.LocalTranslate();
        Helper.PrepareLocalSession();
        this.FillFolders();
      }
      catch (Exception e2)
      {
        ExceptionHelper.ShowExceptionMessage(e2, null, null);
      }
    }

    /// <summary>
    /// Runs only when at least one folder is ticked and a target directory is chosen. The manifest
    /// is reset and the window disabled before the worker starts; the success callback or the catch
    /// below enables it again.
    /// </summary>
    private void btnBackupOutlook_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.chkListFolders.CheckedItems.Count < 1)
        {
          MessageBox.Show(LanguageHelper.GetText("PleaseSelectFolder"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else if (this.fbdBackup.ShowDialog() == DialogResult.OK)
        {
          this.backupFile = "<backup>";
          base.Enabled = false;
          ThreadHelper.RunMethodInBackgroundWorker(delegate
          {
            try
            {
              this.BackupOutlook(true, this.backupPath());
            }
            catch
            {
              // the worker shows the error; the window is usable again
              this.Invoke((MethodInvoker)delegate { base.Enabled = true; });
              throw;
            }
          }, null);
        }
      }
      catch (Exception e2)
      {
        ExceptionHelper.ShowExceptionMessage(e2, null, null);
      }
    }

    /// <summary>
    /// Ticks or clears every entry to match the box; unticking one entry by hand does not change
    /// the box.
    /// </summary>
    private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.chkSelectAll.Checked)
        {
          for (int i = 0; i < this.chkListFolders.Items.Count; i++)
          {
            this.chkListFolders.SetItemChecked(i, true);
          }
        }
        else
        {
          for (int j = 0; j < this.chkListFolders.Items.Count; j++)
          {
            this.chkListFolders.SetItemChecked(j, false);
          }
        }
      }
      catch (Exception e2)
      {
        ExceptionHelper.ShowExceptionMessage(e2, null, null);
      }
    }

    /// <summary>
    /// Same flow as the Outlook button, but only the DAV pass runs.
    /// </summary>
    private void btnBackupDav_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.chkListFolders.CheckedItems.Count < 1)
        {
          MessageBox.Show(LanguageHelper.GetText("PleaseSelectFolder"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else if (this.fbdBackup.ShowDialog() == DialogResult.OK)
        {
          this.backupFile = "<backup>";
          base.Enabled = false;
          ThreadHelper.RunMethodInBackgroundWorker(delegate
          {
            try
            {
              this.BackupDav(true, this.backupPath());
            }
            catch
            {
              // the worker shows the error; the window is usable again
              this.Invoke((MethodInvoker)delegate { base.Enabled = true; });
              throw;
            }
          }, null);
        }
      }
      catch (Exception e2)
      {
        ExceptionHelper.ShowExceptionMessage(e2, null, null);
      }
    }

    /// <summary>
    /// Starts the Outlook pass with thisOnly false, so it carries on into the DAV pass with the
    /// same path and manifest.
    /// </summary>
    private void btnBackupAll_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.chkListFolders.CheckedItems.Count < 1)
        {
          MessageBox.Show(LanguageHelper.GetText("PleaseSelectFolder"), LanguageHelper.GetText("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else if (this.fbdBackup.ShowDialog() == DialogResult.OK)
        {
          this.backupFile = "<backup>";
          base.Enabled = false;
          ThreadHelper.RunMethodInBackgroundWorker(delegate
          {
            try
            {
              this.BackupOutlook(false, this.backupPath());
            }
            catch
            {
              // the worker shows the error; the window is usable again
              this.Invoke((MethodInvoker)delegate { base.Enabled = true; });
              throw;
            }
          }, null);
        }
      }
      catch (Exception e2)
      {
        ExceptionHelper.ShowExceptionMessage(e2, null, null);
      }
    }

    /// <summary>
    /// Gives the main window back its ribbon and home panel, then closes this form.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      try
      {
        main.fMain.ribbonMenuControl(true);
        main.fMain.pnlHome.Visible = true;
        base.Close();
      }
      catch (Exception e2)
      {
        ExceptionHelper.ShowExceptionMessage(e2, null, null);
      }
    }

    /// <summary>
    /// Runs on every close, including the Cancel path, so the ribbon is re-enabled however the form
    /// is closed.
    /// </summary>
    private void frmBackup_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        main.fMain.ribbonMenuControl(true);
      }
      catch (Exception e2)
      {
        ExceptionHelper.ShowExceptionMessage(e2, null, null);
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container when one was created.
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: the list on the left, four buttons at x 347 spaced 38 pixels apart, and no
    /// control box in the title bar. LocalTranslate replaces the captions set here when the form
    /// loads.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBackup));
      this.chkListFolders = new CheckedListBox();
      this.btnBackupOutlook = new Button();
      this.btnBackupDav = new Button();
      this.btnBackupAll = new Button();
      this.fbdBackup = new FolderBrowserDialog();
      this.chkSelectAll = new CheckBox();
      this.btnCancel = new Button();
      base.SuspendLayout();
      this.chkListFolders.BorderStyle = BorderStyle.FixedSingle;
      this.chkListFolders.FormattingEnabled = true;
      this.chkListFolders.Location = new System.Drawing.Point(12, 12);
      this.chkListFolders.Name = "chkListFolders";
      this.chkListFolders.Size = new System.Drawing.Size(313, 167);
      this.chkListFolders.TabIndex = 0;
      this.btnBackupOutlook.FlatStyle = FlatStyle.Flat;
      this.btnBackupOutlook.Image = (System.Drawing.Image)resources.GetObject("btnBackupOutlook.Image");
      this.btnBackupOutlook.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnBackupOutlook.Location = new System.Drawing.Point(347, 12);
      this.btnBackupOutlook.Name = "btnBackupOutlook";
      this.btnBackupOutlook.Size = new System.Drawing.Size(152, 23);
      this.btnBackupOutlook.TabIndex = 72;
      this.btnBackupOutlook.TabStop = false;
      this.btnBackupOutlook.Text = "Backup Outlook";
      this.btnBackupOutlook.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnBackupOutlook.UseVisualStyleBackColor = true;
      this.btnBackupOutlook.Click += new EventHandler(this.btnBackupOutlook_Click);
      this.btnBackupDav.FlatStyle = FlatStyle.Flat;
      this.btnBackupDav.Image = (System.Drawing.Image)resources.GetObject("btnBackupDav.Image");
      this.btnBackupDav.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnBackupDav.Location = new System.Drawing.Point(347, 50);
      this.btnBackupDav.Name = "btnBackupDav";
      this.btnBackupDav.Size = new System.Drawing.Size(152, 23);
      this.btnBackupDav.TabIndex = 73;
      this.btnBackupDav.TabStop = false;
      this.btnBackupDav.Text = "Backup DAV";
      this.btnBackupDav.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnBackupDav.UseVisualStyleBackColor = true;
      this.btnBackupDav.Click += new EventHandler(this.btnBackupDav_Click);
      this.btnBackupAll.FlatStyle = FlatStyle.Flat;
      this.btnBackupAll.Image = (System.Drawing.Image)resources.GetObject("btnBackupAll.Image");
      this.btnBackupAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnBackupAll.Location = new System.Drawing.Point(347, 88);
      this.btnBackupAll.Name = "btnBackupAll";
      this.btnBackupAll.Size = new System.Drawing.Size(152, 23);
      this.btnBackupAll.TabIndex = 74;
      this.btnBackupAll.TabStop = false;
      this.btnBackupAll.Text = "Backup All";
      this.btnBackupAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnBackupAll.UseVisualStyleBackColor = true;
      this.btnBackupAll.Click += new EventHandler(this.btnBackupAll_Click);
      this.chkSelectAll.AutoSize = true;
      this.chkSelectAll.Location = new System.Drawing.Point(14, 188);
      this.chkSelectAll.Name = "chkSelectAll";
      this.chkSelectAll.Size = new System.Drawing.Size(70, 17);
      this.chkSelectAll.TabIndex = 75;
      this.chkSelectAll.Text = "Select All";
      this.chkSelectAll.UseVisualStyleBackColor = true;
      this.chkSelectAll.CheckedChanged += new EventHandler(this.chkSelectAll_CheckedChanged);
      this.btnCancel.FlatStyle = FlatStyle.Flat;
      this.btnCancel.Image = (System.Drawing.Image)resources.GetObject("btnCancel.Image");
      this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnCancel.Location = new System.Drawing.Point(347, 126);
      this.btnCancel.MaximumSize = new System.Drawing.Size(152, 23);
      this.btnCancel.MinimumSize = new System.Drawing.Size(152, 23);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(152, 23);
      this.btnCancel.TabIndex = 76;
      this.btnCancel.TabStop = false;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      base.ClientSize = new System.Drawing.Size(518, 215);
      base.ControlBox = false;
      base.Controls.Add(this.btnCancel);
      base.Controls.Add(this.chkSelectAll);
      base.Controls.Add(this.btnBackupAll);
      base.Controls.Add(this.btnBackupDav);
      base.Controls.Add(this.btnBackupOutlook);
      base.Controls.Add(this.chkListFolders);
      base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      base.MaximumSize = new System.Drawing.Size(579, 254);
      base.Name = "frmBackup";
      base.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Backup";
      base.FormClosing += new FormClosingEventHandler(this.frmBackup_FormClosing);
      base.ResumeLayout(false);
      base.PerformLayout();
    }
  }
}
